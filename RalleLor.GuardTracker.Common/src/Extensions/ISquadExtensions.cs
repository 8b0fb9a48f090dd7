/*
 * Returns a squad's Name unchanged as its display caption.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.Extensions
{
    public static class ISquadExtensions
    {
        public static string GetCaption(this ISquad squad)
        {
            return squad.Name;
        }
    }
}
