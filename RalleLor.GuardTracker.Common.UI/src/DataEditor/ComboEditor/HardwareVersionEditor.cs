/*
 * Offers the hardware versions supported for the edited device's type and modification, captioned
 * by ConvertToString; the list depends on neither firmware nor unit.
 */
using System.ComponentModel;
using System.Linq;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ComboEditor
{
  public class HardwareVersionEditor : ComboEditorBase<HardwareVersion>
  {
    protected override ComboItem<HardwareVersion>[] CreateComboItems(ITypeDescriptorContext context)
    {
      // The cast throws when the edited instance is not an IDevice.
      var device = (IDevice)context.Instance;
      var types = HardwareVersionProvider.GetSupportedHardwareVersions(device.DeviceType, 
        device.DeviceModification);

      return types.Select(hardwareVersion => 
        new ComboItem<HardwareVersion>(hardwareVersion, hardwareVersion.ConvertToString())).ToArray();
    }
  }
}
