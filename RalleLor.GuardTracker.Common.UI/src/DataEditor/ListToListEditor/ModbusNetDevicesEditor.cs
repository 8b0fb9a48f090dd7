/*
 * Accepts a device into the list only when its features report Modbus support.
 */
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor;

public class ModbusNetDevicesEditor : DevicesEditor
{
  protected override bool IsItemSupported(IDevice item)
  {
    return item.GetFeatures().Modbus;
  }
}
