/*
 * Specializes the generic two-list assignment editor for buildings. It supplies localized captions
 * for the dialog and for its lists of unassigned and assigned buildings, and it names the comparer
 * the base editor is given.
 */
using System.Collections;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor
{
	public class BuildingsEditor : ListToListEditorBase<IBuilding>
	{
		#region Overrides of ListToListEditorBase<IBuilding>

		public override string FormCaption
		{
			get { return Localization.GTLocalizer.GetString(Localization.GTStringId.Caption_AssignBuildings); }
		}

		public override string LeftListCaption
		{
			get { return Localization.GTLocalizer.GetString(Localization.GTStringId.Caption_NotAssignedBuildings); }
		}

		public override string RightListCaption
		{
			get { return Localization.GTLocalizer.GetString(Localization.GTStringId.Caption_AssignedBuildings); }
		}

		protected override IComparer Comparer 
		{ 
			// A new comparer instance is returned on every read of this property.
			get { return new UnitsComparer(); }
		}

		#endregion
	}
}
