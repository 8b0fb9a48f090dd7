/*
 * Lists the device types that the edited device's unit type supports, captioned by
 * ConvertToString, so the choice depends on the unit the device belongs to.
 */
using System.ComponentModel;
using System.Linq;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ComboEditor
{
  public class DeviceTypeEditor : ComboEditorBase<DeviceType>
  {
    protected override ComboItem<DeviceType>[] CreateComboItems(ITypeDescriptorContext context)
    {
      // A non-IDevice instance makes this cast throw.
      var device = (IDevice)context.Instance;
      var types = DeviceTypeProvider.GetSupportedDeviceTypes(device.Unit.UnitType);

      return types.Select(deviceType => 
        new ComboItem<DeviceType>(deviceType, deviceType.ConvertToString())).ToArray();
    }
  }
}
