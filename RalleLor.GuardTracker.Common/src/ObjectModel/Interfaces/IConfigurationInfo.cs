/*
 * Raw configuration bytes of one device, with a nullable receive time and a link back to the
 * device.
 */
using System;
using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IConfigurationInfo : IElement, ICopyable
    {
        DateTime? ReceiveTime { get; set; }
        byte[] Data { get; set; }
        
        IDevice Device { get; set; }
    }
}
