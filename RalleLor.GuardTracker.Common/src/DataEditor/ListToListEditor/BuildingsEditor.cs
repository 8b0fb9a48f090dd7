/*
 * Configures the two-list editor for assigning buildings: it supplies localized captions for the
 * form, for the unassigned list on the left and for the assigned list on the right, and it orders
 * items with UnitsComparer.
 */
using System.Collections;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.DataEditor.ListToListEditor
{
    public class BuildingsEditor : ListToListEditorBase<IBuilding>
    {
        public override string FormCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_AssignBuildings); }
        }
        public override string LeftListCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_NotAssignedBuildings); }
        }
        public override string RightListCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_AssignedBuildings); }
        }
        /// <summary>
        /// A new comparer is created on each read, and it compares items as IUnit by their Number.
        /// </summary>
        protected override IComparer Comparer
        {
            get { return new UnitsComparer(); }
        }
    }
}
