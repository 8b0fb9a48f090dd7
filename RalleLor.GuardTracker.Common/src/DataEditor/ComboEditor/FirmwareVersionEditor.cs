/*
 * Builds drop-down choices from the firmware versions that FirmwareVersionProvider returns for the
 * edited device's type, modification and hardware version. Each choice is labeled by its
 * ConvertToString text.
 */
using System.ComponentModel;
using System.Linq;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.DataEditor.ComboEditor
{
    public class FirmwareVersionEditor :
        ComboEditorBase<FirmwareVersion>
    {
        protected override ComboItem<FirmwareVersion>[] CreateComboItems(ITypeDescriptorContext context)
        {
            // The filter values come from the IDevice in context.Instance at the moment the
            // drop-down opens, so the choices follow the device's current settings.
            var device = (IDevice)context.Instance;
            var firmwareVersions =
                FirmwareVersionProvider.GetSupportedFirmwareVersions(device.DeviceType, device.DeviceModification, device.HardwareVersion);

            return (from firmwareVersion in firmwareVersions
                    select new ComboItem<FirmwareVersion>(
                              firmwareVersion,
                              firmwareVersion.ConvertToString())).ToArray();
        }
    }
}
