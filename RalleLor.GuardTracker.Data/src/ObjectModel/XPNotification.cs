/*
 * Stores, for one unit, whether notifications are sent and which parts and kinds of event they
 * include, along with the responsibles who receive them. The unit and the responsibles are XPO
 * associations. Responsibles exposes the responsibles under the interface type through a wrapper
 * that is built once. Assign copies the flags from another notification and adds its recipients.
 * The visitor methods dispatch to the overload for the persistent type or the interface type, and
 * ToString shows the caption of the owning unit.
 */
using System.ComponentModel;
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
    /// <summary>
    /// Notification settings of one unit (which it belongs to, aggregated) for the responsibles
    /// linked to it; the flags choose the content and the kinds of events sent.
    /// </summary>
    internal class XPNotification : XPElement, INotification
    {
        public XPNotification(Session session)
            : base(session)
        { }

        [Association]
        [Browsable(false)]
        public XPUnit Unit
        {
            get { return unit; }
            set { SetPropertyValue(nameof(Unit), ref unit, value); }
        }

        /// <summary>
        /// Linked from the responsible's side (XPResponsible.InnerNotifications).
        /// </summary>
        [Association]
        [Browsable(false)]
        public XPCollection<XPResponsible> InnerResponsibles
        {
            get { return GetCollection<XPResponsible>(nameof(InnerResponsibles)); }
        }

        [Browsable(false)]
        public IElementList<IResponsible> Responsibles
        {
            get
            {
                // Built on the first read and kept, so every caller shares the same wrapper over
                // InnerResponsibles.
                if (responsiblesWrapper == null)
                    responsiblesWrapper = new XPElementList<XPResponsible, IResponsible>(InnerResponsibles);
                return responsiblesWrapper;
            }
        }

        /// <summary>
        /// SortOrder values 0 to 8 fix the display order of the flags, from Enabled to
        /// CaseOpenAlarms.
        /// </summary>
        [LocalizedDisplayName("Common.Enabled")]
        [SortOrder(0)]
        public bool Enabled
        {
            get { return enabled; }
            set { SetPropertyValue(nameof(Enabled), ref enabled, value); }
        }

        /// <summary>
        /// UnitNumber, UnitName, UnitAddress and ResponsibleInfo choose what text a notification
        /// carries; the four flags after them choose which kinds of events are sent.
        /// </summary>
        [LocalizedDisplayName("Notification.UnitNumber")]
        [SortOrder(1)]
        public bool UnitNumber
        {
            get { return unitNumber; }
            set { SetPropertyValue(nameof(UnitNumber), ref unitNumber, value); }
        }

        [LocalizedDisplayName("Notification.UnitName")]
        [SortOrder(2)]
        public bool UnitName
        {
            get { return unitName; }
            set { SetPropertyValue(nameof(UnitName), ref unitName, value); }
        }

        [LocalizedDisplayName("Notification.UnitAddres")]
        [SortOrder(3)]
        public bool UnitAddress
        {
            get { return unitAddress; }
            set { SetPropertyValue(nameof(UnitAddress), ref unitAddress, value); }
        }

        [LocalizedDisplayName("Notification.ResponsibleInfo")]
        [SortOrder(4)]
        public bool ResponsibleInfo
        {
            get { return responsibleInfo; }
            set { SetPropertyValue(nameof(ResponsibleInfo), ref responsibleInfo, value); }
        }

        [LocalizedDisplayName("Notification.ArmDisarmEvents")]
        [SortOrder(5)]
        public bool ArmDisarmEvents
        {
            get { return armDisarmEvents; }
            set { SetPropertyValue(nameof(ArmDisarmEvents), ref armDisarmEvents, value); }
        }

        [LocalizedDisplayName("Notification.InputAlarmsAndAlarmCalls")]
        [SortOrder(6)]
        public bool InputAlarmsAndAlarmCalls
        {
            get { return inputAlarmsAndAlarmCalls; }
            set { SetPropertyValue(nameof(InputAlarmsAndAlarmCalls), ref inputAlarmsAndAlarmCalls, value); }
        }

        [LocalizedDisplayName("Notification.PowerAlarms")]
        [SortOrder(7)]
        public bool PowerAlarms
        {
            get { return powerAlarms; }
            set { SetPropertyValue(nameof(PowerAlarms), ref powerAlarms, value); }
        }

        [LocalizedDisplayName("Notification.CaseOpenAlarms")]
        [SortOrder(8)]
        public bool CaseOpenAlarms
        {
            get { return caseOpenAlarms; }
            set { SetPropertyValue(nameof(CaseOpenAlarms), ref caseOpenAlarms, value); }
        }

        /// <summary>
        /// Copies the flags and adds the other notification's responsibles; the unit is not copied
        /// (XPUnit.Assign adds the copy to its own unit).
        /// </summary>
        public override void Assign(XPElement obj)
        {
            // Any other element type leaves this notification unchanged.
            var notification = obj as XPNotification;
            if (notification == null)
                return;

            // Each flag goes through its setter, so XPO marks every changed property for saving.
            Enabled = notification.Enabled;
            UnitNumber = notification.UnitNumber;
            UnitName = notification.UnitName;
            UnitAddress = notification.UnitAddress;
            ResponsibleInfo = notification.ResponsibleInfo;
            ArmDisarmEvents = notification.ArmDisarmEvents;
            InputAlarmsAndAlarmCalls = notification.InputAlarmsAndAlarmCalls;
            PowerAlarms = notification.PowerAlarms;
            CaseOpenAlarms = notification.CaseOpenAlarms;
            // The other notification's responsibles are added to the ones already here rather than
            // replacing them, so a target that already has recipients keeps them.
            InnerResponsibles.AddRange(notification.InnerResponsibles);
        }

        public override void Visit(IXPElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override void Visit(IElementVisitor visitor)
        {
            // The cast selects the visitor's INotification overload, not the one for the
            // persistent type.
            visitor.Visit((INotification)this);
        }

        /// <summary>
        /// Shown in the responsible's notification list as the caption of its unit.
        /// </summary>
        public override string ToString()
        {
            // A notification with no unit yet gives an empty caption instead of throwing.
            return Unit == null ? string.Empty : Unit.ToString();
        }

        IUnit INotification.Unit
        {
            get { return Unit; }
            // The cast lets only an XPUnit or null through; any other IUnit implementation throws
            // InvalidCastException.
            set { Unit = (XPUnit)value; }
        }

        /// <summary>
        /// The explicit interface members forward to this object's own Reload and Delete.
        /// </summary>
        void IElement.Reload() => Reload();

        void IElement.Delete() => Delete();

        private XPUnit unit;
        private bool enabled;
        private bool unitNumber;
        private bool unitName;
        private bool unitAddress;
        private bool responsibleInfo;
        private bool armDisarmEvents;
        private bool inputAlarmsAndAlarmCalls;
        private bool powerAlarms;
        private bool caseOpenAlarms;
        /// <summary>
        /// Created lazily by Responsibles; it stays null until the first read.
        /// </summary>
        private XPElementList<XPResponsible, IResponsible> responsiblesWrapper;
    }
}
