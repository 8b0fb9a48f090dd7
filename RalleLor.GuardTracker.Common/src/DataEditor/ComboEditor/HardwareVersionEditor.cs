/*
 * Builds drop-down choices from the hardware versions that HardwareVersionProvider returns for the
 * edited device's type and modification. Each choice is labeled by its ConvertToString text.
 */
using System.ComponentModel;
using System.Linq;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.DataEditor.ComboEditor
{
    public class HardwareVersionEditor :
        ComboEditorBase<HardwareVersion>
    {
        protected override ComboItem<HardwareVersion>[] CreateComboItems(ITypeDescriptorContext context)
        {
            var device = (IDevice)context.Instance;
            // Holds the supported hardware versions; unlike the firmware and board lists, this
            // filter uses only the device type and modification.
            var extBoards = 
                HardwareVersionProvider.GetSupportedHardwareVersions(device.DeviceType, device.DeviceModification);

            return (from hardwareVersion in extBoards
                    select new ComboItem<HardwareVersion>(
                              hardwareVersion,
                              hardwareVersion.ConvertToString())).ToArray();
        }
    }
}
