/*
 * Configures the two-list assignment dialog for units: localized captions for the dialog, the
 * unassigned list and the assigned list, and a UnitsComparer to order the entries.
 */
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.DataEditor.ListToListEditor
{
    public class UnitsEditor :
        ListToListEditorBase<IUnit>
    {
        public override string FormCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_AssignUnits); }
        }
        public override string LeftListCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_NotAssignedUnits); }
        }
        public override string RightListCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_AssignedUnits); }
        }
        protected override System.Collections.IComparer Comparer
        {
            // IsItemSupported is not overridden, so every unit in the transaction is offered.
            get { return new UnitsComparer(); }
        }
    }
}
