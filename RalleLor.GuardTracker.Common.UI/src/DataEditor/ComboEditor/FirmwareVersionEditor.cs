/*
 * Offers the firmware versions supported for the edited device's type, modification and hardware
 * version, captioned by ConvertToString, so the available firmware follows the hardware chosen.
 */
using System.ComponentModel;
using System.Linq;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ComboEditor;

public class FirmwareVersionEditor : ComboEditorBase<FirmwareVersion>
{
  protected override ComboItem<FirmwareVersion>[] CreateComboItems(ITypeDescriptorContext context)
  {
    // The cast throws if the edited instance is not an IDevice.
    var device = (IDevice)context.Instance;
    var types = FirmwareVersionProvider.GetSupportedFirmwareVersions(device.DeviceType, device.DeviceModification, 
      device.HardwareVersion);

    return types.Select(firmwareVersion => 
      new ComboItem<FirmwareVersion>(firmwareVersion, firmwareVersion.ConvertToString())).ToArray();
  }
}
