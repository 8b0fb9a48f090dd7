/*
 * Supplies the "Arm" column of the unit grid. Each unit gets a DeviceArmState value, and
 * UnitHelper builds the SuperToolTip shown for that cell.
 */
using DevExpress.Utils;

using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.Extensions;
using RalleLor.GuardTracker.Client.ObjectModel;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
    internal class ArmPropertyDescriptor : UnitPropertyDescriptorBase<DeviceArmState>
    {
        public ArmPropertyDescriptor()
            : base("Arm")
        {
        }

        protected override DeviceArmState GetValueCore(IUnit item)
        {
            // The state is read through an extension method on the unit's device, not from a
            // property of the unit itself.
            return item.Device.GetDeviceArmState();
        }

        public override SuperToolTip GetToolTipCore(IUnit item)
        {
            return UnitHelper.GetArmToolTip(item);
        }
    }
}
