/*
 * Describes one device: how to reach it, which hardware and firmware it is, and its inputs,
 * outputs and partitions. Each of these child collections is offered both as a settable array and
 * as a read-only editor list. The device also links to its unit, its current state, its reported
 * device info and its configuration data.
 */
using System;
using RalleLor.GuardTracker.Common.Communications.Gsm;
using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;
using RalleLor.GuardTracker.Common.DataEditort.TypeConverters;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IDevice : IElement, ICopyable
    {
        string MobileNumber { get; set; }
        string Imei { get; set; }
        /// <summary>
        /// A nullable byte, so the address is 0 to 255 or unset; IModbusNet lists its devices from
        /// the other side of the link.
        /// </summary>
        Byte? ModbusNetAddress { get; set; }
        IModbusNet ModbusNet { get; set; }
        string SmsPassword { get; set; }
        CsdProtocol CsdProtocol { get; set; }
        
        DeviceType DeviceType { get; set; }
        DeviceModification DeviceModification { get; set; }
        FirmwareVersion FirmwareVersion  { get; set; }
        HardwareVersion HardwareVersion { get; set; }
        ExtBoard ExtBoard { get; set; }

        IDeviceState State { get; set; }
        IUnit Unit { get; set; }
        IInput[] Inputs { get; set; }
        IElementList<IInput> EditorInputs { get; }
        IOutput[] Outputs { get; set; }
        IElementList<IOutput> EditorOutputs { get; }
        IPartition[] Partitions { get; set; }
        IElementList<IPartition> EditorPartitions { get; }
        IDeviceInfo DeviceInfo { get; set; }
        IConfigurationInfo ConfigurationInfo { get; set; }
    }
}
