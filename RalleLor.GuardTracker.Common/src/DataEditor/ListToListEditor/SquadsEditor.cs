/*
 * Configures the two-list assignment dialog for two element kinds, squads and groups. Each gets
 * localized captions for the dialog and for its not-assigned and assigned lists, plus its own
 * comparer for ordering.
 */
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.DataEditor.ListToListEditor
{
    public class SquadsEditor :
        ListToListEditorBase<ISquad>
    {
        public override string FormCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_AssignSquads); }
        }
        public override string LeftListCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_NotAssignedSquads); }
        }
        public override string RightListCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_AssignedSquads); }
        }
        protected override System.Collections.IComparer Comparer
        {
            // Returns a new comparer on each access, which the base reads once per edit.
            get { return new SquadsComparer(); }
        }
    }

    /// <summary>
    /// Follows the same pattern for IGroup; since CustomToString is not overridden, items use the
    /// form's default text.
    /// </summary>
    public class GroupsEditor :
        ListToListEditorBase<IGroup>
    {
        public override string FormCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_AssignGroups); }
        }
        public override string LeftListCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_NotAssignedGroups); }
        }
        public override string RightListCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_AssignedGroups); }
        }
        protected override System.Collections.IComparer Comparer
        {
            get { return new GroupsComparer(); }
        }
    }
}
