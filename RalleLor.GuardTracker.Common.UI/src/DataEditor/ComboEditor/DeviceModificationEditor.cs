/*
 * Offers the device modifications supported for the edited device's unit type and device type,
 * each captioned by ConvertToString.
 */
using System.ComponentModel;
using System.Linq;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ComboEditor;

public class DeviceModificationEditor : ComboEditorBase<DeviceModification>
{
  protected override ComboItem<DeviceModification>[] CreateComboItems(ITypeDescriptorContext context)
  {
    // The edited object must be an IDevice with a Unit; any other instance makes the cast throw.
    var device = (IDevice)context.Instance;
    var types = DeviceModificationProvider.GetSupportedDeviceModifications(device.Unit.UnitType, device.DeviceType);

    return types.Select(deviceModification => 
      new ComboItem<DeviceModification>(deviceModification, deviceModification.ConvertToString())).ToArray();
  }
}
