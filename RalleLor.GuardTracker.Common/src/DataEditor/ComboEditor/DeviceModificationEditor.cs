/*
 * Lists the device modifications that DeviceModificationProvider reports as supported for the
 * edited device's unit type and device type. Each is labeled with its ConvertToString text for the
 * base drop-down.
 */
using System.ComponentModel;
using System.Linq;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;


namespace RalleLor.GuardTracker.Common.DataEditor.ComboEditor
{
    public class DeviceModificationEditor :
        ComboEditorBase<DeviceModification>
    {
        protected override ComboItem<DeviceModification>[] CreateComboItems(ITypeDescriptorContext context)
        {
            // context.Instance must be an IDevice with a Unit, because the unit's type is part of
            // the filter.
            var device = (IDevice)context.Instance;
            var deviceModifications =
                DeviceModificationProvider.GetSupportedDeviceModifications(device.Unit.UnitType, device.DeviceType);

            return (from deviceModification in deviceModifications
                    select new ComboItem<DeviceModification>(deviceModification,
                                  deviceModification.ConvertToString())).ToArray();
        }
    }
}
