/*
 * Provides the "TestVoiceCallFailAlarm" unit-grid column as a bool per unit. The value and the
 * cell's SuperToolTip are both computed by UnitAlarmHelper, so this descriptor holds no state of
 * its own.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Client.UnitAlarms;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
    internal class TestVoiceCallFailAlarmPropertyDescriptor : UnitPropertyDescriptorBase<bool>
    {
        public TestVoiceCallFailAlarmPropertyDescriptor()
            : base("TestVoiceCallFailAlarm")
        {
        }

        protected override bool GetValueCore(IUnit item)
        {
            return UnitAlarmHelper.GetTestVoiceCallFailAlarmValue(item);
        }

        public override SuperToolTip GetToolTipCore(IUnit item)
        {
            return UnitAlarmHelper.GetTestVoiceCallFailAlarmToolTip(item);
        }
    }
}
