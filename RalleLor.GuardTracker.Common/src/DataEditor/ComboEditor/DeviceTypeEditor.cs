/*
 * Offers the device types that DeviceTypeProvider returns for the edited device's unit type, each
 * labeled with its ConvertToString text.
 */
using System.ComponentModel;
using System.Linq;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.DataEditor.ComboEditor
{
    public class DeviceTypeEditor :
        ComboEditorBase<DeviceType>
    {
        protected override ComboItem<DeviceType>[] CreateComboItems(ITypeDescriptorContext context)
        {
            // The choices depend only on the owning unit's type, so a different unit type yields a
            // different list.
            var device = (IDevice)context.Instance;
            var deviceTypes =
                DeviceTypeProvider.GetSupportedDeviceTypes(device.Unit.UnitType);

            return (from deviceType in deviceTypes
                    select new ComboItem<DeviceType>(
                               deviceType,
                               deviceType.ConvertToString())).ToArray();
        }
    }
}
