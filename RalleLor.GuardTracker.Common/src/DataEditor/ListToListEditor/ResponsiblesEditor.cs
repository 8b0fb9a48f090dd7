/*
 * Configures the two-list assignment dialog for responsibles: localized captions for the dialog
 * and both lists, and a ResponsibleComparer to order the entries.
 */
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.DataEditor.ListToListEditor
{
    public class ResponsiblesEditor :
        ListToListEditorBase<IResponsible>
    {
        public override string FormCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_AssignResponsibles); }
        }
        public override string LeftListCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_NotAssignedResponsibles); }
        }
        public override string RightListCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_AssignedResponsibles); }
        }
        protected override System.Collections.IComparer Comparer
        {
            // Creates a new comparer on each access; the base reads it once per edit when it
            // builds the form.
            get { return new ResponsibleComparer(); }
        }
    }
}
