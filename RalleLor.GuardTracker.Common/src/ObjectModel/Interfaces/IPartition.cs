/*
 * Describes one numbered partition of a device, with its display name, SMS identifier, owning
 * IDevice and an IPartitionState holding its arm state.
 */
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    /// <summary>
    /// Device partition that can be armed.
    /// </summary>
    public interface IPartition : IElement, ICopyable
    {
        int Number { get; set; }
        bool Hidden { get; set; }
        
        string Name  { get; set; }
        string SmsIdentifier { get; set; }
        
        IDevice Device { get; set; }
        IPartitionState State { get; set; }
    }
}
