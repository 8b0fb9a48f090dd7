/*
 * Returns a partition's Name unchanged as its display caption.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.Extensions
{
    public static class IPartitionExtension
    {
        public static string GetCaption(this IPartition partition)
        {
            return partition.Name;
        }
    }
}
