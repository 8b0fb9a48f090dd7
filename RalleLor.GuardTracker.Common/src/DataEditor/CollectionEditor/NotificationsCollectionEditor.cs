/*
 * Gives the notification collection editor a localized caption, no sort properties and
 * modifications enabled. It also attaches each newly created notification to its owning unit
 * inside the element's session transaction.
 */
using System.ComponentModel;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.CollectionEditor
{
    public class NotificationsCollectionEditor :
        CollectionEditorBase<INotification>
    {
        public override string FormCaption
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_Notifications); }
        }
        protected override string[] SortPropertyNames
        {
            // An empty array means no property names are given for sorting.
            get { return new string[] {}; }
        }
        protected override bool IsEnableModifications
        {
            get { return true; }
        }

        /// <summary>
        /// Casts context.Instance to IUnit and uses its Id to look up that unit in the new
        /// element's session transaction, so the notification is added to the transaction's copy of
        /// the unit.
        /// </summary>
        protected override void InitNewElement(ITypeDescriptorContext context, INotification element)
        {
            var unit = element.Session.FindElementInTransaction<IUnit>(((IUnit) context.Instance).Id);
            unit.Notifications.Add(element);
        }
    }
}
