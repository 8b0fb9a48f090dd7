/*
 * Configures the two-list editor for assigning devices, with localized captions, ordering by the
 * Number of each device's unit, and item text that shows the unit before the device.
 */
using System.Collections;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.DataEditor.ListToListEditor
{
    public class DevicesEditor : ListToListEditorBase<IDevice>
    {
        public override string FormCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_AssignDevices); }
        }
        public override string LeftListCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_NotAssignedDevices); }
        }
        public override string RightListCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_AssignedDevices); }
        }
        protected override bool CustomToString
        {
            get { return true; }
        }
        /// <summary>
        /// Devices of the same unit compare as equal here, so this comparer does not set their
        /// order relative to each other.
        /// </summary>
        protected override IComparer Comparer
        {
            get { return new DevicesComparer(); }
        }
        /// <summary>
        /// For a unit whose text is "7" and a device whose text is "Radio", this returns "7 -
        /// Radio".
        /// </summary>
        protected override string GetItemTextCore(IDevice item)
        {
            return $"{item.Unit.ToString()} - {item.ToString()}";
        }
    }
}
