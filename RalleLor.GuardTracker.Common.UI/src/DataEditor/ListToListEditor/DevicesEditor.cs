/*
 * Specializes the two-list assignment editor for devices. It supplies localized captions, orders
 * devices by their unit's number through DevicesComparer, and turns on custom item text so each
 * device is shown together with the unit it belongs to.
 */
using System.Collections;
using System.Drawing.Design;
using DevExpress.LookAndFeel;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ListToListEditor
{
	public class DevicesEditor : ListToListEditorBase<IDevice>
	{
		#region Overrides of ListToListEditorBase<IDevice>

		public override string FormCaption
		{
			get { return Localization.GTLocalizer.GetString(Localization.GTStringId.Caption_AssignDevices); }
		}

		public override string LeftListCaption
		{
			get { return Localization.GTLocalizer.GetString(Localization.GTStringId.Caption_NotAssignedDevices); }
		}

		public override string RightListCaption
		{
			get { return Localization.GTLocalizer.GetString(Localization.GTStringId.Caption_AssignedDevices); }
		}

		protected override bool CustomToString
		{
			get { return true; }
		}

		protected override IComparer Comparer
		{
			get { return new DevicesComparer(); }
		}

		protected override string GetItemTextCore(IDevice item)
		{
			// For example, a device belonging to a unit whose caption is "Car 7" appears as "Car 7
			// - " followed by the device's own text.
			return string.Format("{0} - {1}", item.Unit.ToString(), item.ToString());
		}

		#endregion
	}
}
