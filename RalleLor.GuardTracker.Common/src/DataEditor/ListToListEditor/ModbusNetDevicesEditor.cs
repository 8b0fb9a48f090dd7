/*
 * Narrows the device assignment editor to devices whose features report Modbus support, and keeps
 * its captions, ordering and item text.
 */
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.DataEditor.ListToListEditor
{
    public class ModbusNetDevicesEditor : DevicesEditor
    {
        protected override bool IsItemSupported(IDevice item)
        {
            return item.GetFeatures().Modbus;
        }
    }
}
