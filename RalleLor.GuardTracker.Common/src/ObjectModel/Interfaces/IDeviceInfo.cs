/*
 * Device-reported identification with setters. The new members hide the read-only ones of
 * IFirmwareInfo, so code typed as IFirmwareInfo sees only getters. One public get/set property per
 * name satisfies both interfaces.
 */
using System;
using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IDeviceInfo : IFirmwareInfo, IElement, ICopyable
    {
        new string DeviceType { get; set; }
        new string DeviceModification { get; set; }
        new string HardwareVersion { get; set; }
        new string FirmwareVersion { get; set; }
        new string BootLoaderVersion { get; set; }
        new string FirmwareBuildDate { get; set; }
        new string CountryCode { get; set; }
        new string SerialNumber { get; set; }
        string Imei { get; set; }
        DateTime? ReceiveTime { get; set; }
    }
}
