/*
 * Supplies a boolean unit grid column named "ExistsOnSelectedMap". Its value asks the main form's
 * map collection whether the unit's map item lies on the currently selected map. Its tooltip comes
 * from UnitHelper, which makes the same check.
 */
using DevExpress.Utils;
using RalleLor.GuardTracker.Client.Extensions;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.InputVirtualization;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.OutputVirtualization;
using RalleLor.GuardTracker.Client.Resources;
using RalleLor.GuardTracker.Client.Utils;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.RemoteCommandVirtualization;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Client.ObjectModel;

namespace RalleLor.GuardTracker.Client.ObjectExplorer.UnitGridView.UnitVirtualization
{
    internal class ExistsOnSelectedMapPropertyDescriptor : UnitPropertyDescriptorBase<bool>
    {
        public ExistsOnSelectedMapPropertyDescriptor()
            : base("ExistsOnSelectedMap")
        {
        }

        protected override bool GetValueCore(IUnit item)
        {
            // Computed on every request rather than cached, so the cell follows changes of the
            // selected map. UnitHelper.GetExistsOnSelectedMapToolTip repeats this exact call, so
            // the cell and its tooltip always agree.
            return GTClient.Instance.MainForm.Maps.IsOnSelectedMap(item.GetMapItem());
        }

        public override SuperToolTip GetToolTipCore(IUnit item)
        {
            return UnitHelper.GetExistsOnSelectedMapToolTip(item);
        }
    }
}
