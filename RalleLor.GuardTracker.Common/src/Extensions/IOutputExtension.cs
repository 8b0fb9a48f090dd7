/*
 * Returns an output's Name unchanged as its display caption.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.Extensions
{
    public static class IOutputExtension
    {
        public static string GetCaption(this IOutput output)
        {
            return output.Name;
        }
    }
}
