/*
 * Fills in the shared two-list picker for groups by supplying localized captions for the dialog
 * and its left and right lists, plus the comparer that orders the listed items.
 */
using System.Collections;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor
{
	/// <summary>
	/// Dialog for picking groups, sorted by name.
	/// </summary>
	public class GroupsEditor : ListToListEditorBase<IGroup>
	{
		#region Overrides of ListToListEditorBase<IGroup>

		public override string FormCaption
		{
			get { return Localization.GTLocalizer.GetString(Localization.GTStringId.Caption_AssignGroups); } 
		}

		/// <summary>
		/// The left list is captioned as the groups not yet assigned.
		/// </summary>
		public override string LeftListCaption
		{
			get { return Localization.GTLocalizer.GetString(Localization.GTStringId.Caption_NotAssignedGroups); } 
		}

		public override string RightListCaption
		{
			get { return Localization.GTLocalizer.GetString(Localization.GTStringId.Caption_AssignedGroups); }
		}

		protected override IComparer Comparer
		{
			// Each read of this property creates a new comparer.
			get { return new GroupsComparer(); }
		}

		#endregion
	}
}
