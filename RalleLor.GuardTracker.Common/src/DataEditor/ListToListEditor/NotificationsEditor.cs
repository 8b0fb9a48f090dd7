/*
 * Configures the two-list editor for assigning notifications: it supplies localized captions for
 * the form and for both lists, and it orders items by the Number of each notification's Unit.
 */
using System.Collections;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.DataEditor.ListToListEditor
{
    public class NotificationsEditor : ListToListEditorBase<INotification>
    {
        public override string FormCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_AssignNotifications); }
        }
        public override string LeftListCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_NotAssignedNotifications); }
        }
        public override string RightListCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_AssignedNotifications); }
        }
        /// <summary>
        /// A new comparer is returned on each read, and it casts items to INotification.
        /// </summary>
        protected override IComparer Comparer
        {
            get { return new NotificationsComparer(); }
        }
    }
}
