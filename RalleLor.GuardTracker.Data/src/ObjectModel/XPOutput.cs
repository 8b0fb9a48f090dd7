/*
 * Persists one output of a device as a DevExpress XPO object and exposes it through IOutput. Each
 * new output creates its own XPOutputState on construction. The State property here and the Output
 * property on XPOutputState keep the link two-way: setting either side updates the other and
 * clears the back-reference of the object it replaced. The SMS identifier is validated and shown
 * in editors only when the owning device's features support the Tq102 protocol family. Otherwise
 * it goes into the filtered property list and validation skips it.
 */
using System.Collections.Generic;
using System.ComponentModel;
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
    internal class XPOutput : XPValidatedElement, IOutput
    {
        public XPOutput(Session session) : base(session)
        {
        }

        public override void AfterConstruction()
        {
            base.AfterConstruction();
            // Assigning through the property rather than the field makes the setter point the new
            // state back at this output, so both ends of the aggregation are linked from the
            // start.
            State = new XPOutputState(Session);
        }

        public override string ToString()
        {
            return this.GetCaption();
        }

        /// <summary>
        /// Copies the user-editable settings from another output. Number, Device and State stay as
        /// they are, so the target keeps its own number, owner and live state. Any object that is
        /// not an XPOutput, including null, is ignored.
        /// </summary>
        public override void Assign(XPElement obj)
        {
            var o = obj as XPOutput;
            if (o == null) return;

            Hidden = o.Hidden;
            Relay = o.Relay;
            Name = o.Name;
            ActionOnDescription = o.ActionOnDescription;
            ActionOffDescription = o.ActionOffDescription;
            ActiveStateDescription = o.ActiveStateDescription;
            PassiveStateDescription = o.PassiveStateDescription;
            SmsIdentifier = o.SmsIdentifier;
        }

        public override void Visit(IXPElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        public override void Visit(IElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        #region Validations

        /// <summary>
        /// Object-level validation runs the SMS identifier check, which writes into info only when
        /// the identifier is visible and invalid.
        /// </summary>
        protected override void GetErrorCore(DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
        {
            if (ValidateSmsIdentifier(info))
            {
            }
        }

        /// <summary>
        /// Only SmsIdentifier has a per-property rule; any other property name leaves info
        /// untouched.
        /// </summary>
        protected override void GetPropertyErrorCore(string propertyName, DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
        {
            switch (propertyName)
            {
                case nameof(SmsIdentifier):
                    ValidateSmsIdentifier(info);
                    break;
            }
        }

        private bool ValidateSmsIdentifier(DevExpress.XtraEditors.DXErrorProvider.ErrorInfo info)
        {
            // A hidden identifier never produces an error, so outputs of devices without Tq102
            // support pass validation whatever value the field holds.
            if (!IsSmsIdentifierVisible) return true;
            if (!DataValidator.IsSmsIdentifierValid(SmsIdentifier))
            {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Sentence_InvalidSmsIdentifier);
                info.ErrorType = DevExpress.XtraEditors.DXErrorProvider.ErrorType.Critical;
                return false;
            }
            return true;
        }

        #endregion

        #region Filter

        protected override void FillFilteredProperties(List<string> list)
        {
            base.FillFilteredProperties(list);
            // The same visibility check drives both filtering and validation, so an identifier is
            // never flagged while it is hidden from editing.
            if (!IsSmsIdentifierVisible) list.Add(nameof(SmsIdentifier));
        }

        /// <summary>
        /// Evaluated on every call from the current device's feature set, so it follows changes to
        /// Device; it dereferences Device directly.
        /// </summary>
        private bool IsSmsIdentifierVisible => Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Tq102);

        #endregion Filter

        #region Members

        private int number;

        /// <summary>
        /// ReadOnly keeps the number out of editing in property grids, and Assign does not copy it
        /// either.
        /// </summary>
        [LocalizedDisplayName("Output.Number")]
        [SortOrder(0)]
        [ReadOnly(true)]
        public int Number
        {
            get { return number; }
            set { SetPropertyValue(nameof(Number), ref number, value); }
        }

        private bool hidden;

        [LocalizedDisplayName("Output.Hidden")]
        [SortOrder(1)]
        public bool Hidden
        {
            get { return hidden; }
            set { SetPropertyValue(nameof(Hidden), ref hidden, value); }
        }

        private bool relay;

        [LocalizedDisplayName("Output.Relay")]
        [SortOrder(2)]
        public bool Relay
        {
            get { return relay; }
            set { SetPropertyValue(nameof(Relay), ref relay, value); }
        }

        private string name;

        [LocalizedDisplayName("Output.Name")]
        [Size(255)]
        [SortOrder(3)]
        public string Name
        {
            get { return name; }
            set { SetPropertyValue(nameof(Name), ref name, value); }
        }

        private string actionOnDescription;

        [LocalizedDisplayName("Output.ActionOnDescription")]
        [Size(255)]
        [SortOrder(4)]
        public string ActionOnDescription
        {
            get { return actionOnDescription; }
            set { SetPropertyValue(nameof(ActionOnDescription), ref actionOnDescription, value); }
        }

        private string actionOffDescription;

        [LocalizedDisplayName("Output.ActionOffDescription")]
        [Size(255)]
        [SortOrder(5)]
        public string ActionOffDescription
        {
            get { return actionOffDescription; }
            set { SetPropertyValue(nameof(ActionOffDescription), ref actionOffDescription, value); }
        }

        private string activeStateDescription;

        [LocalizedDisplayName("Output.ActiveStateDescription")]
        [Size(255)]
        [SortOrder(6)]
        public string ActiveStateDescription
        {
            get { return activeStateDescription; }
            set { SetPropertyValue(nameof(ActiveStateDescription), ref activeStateDescription, value); }
        }

        private string passiveStateDescription;

        [LocalizedDisplayName("Output.PassiveStateDescription")]
        [Size(255)]
        [SortOrder(7)]
        public string PassiveStateDescription
        {
            get { return passiveStateDescription; }
            set { SetPropertyValue(nameof(PassiveStateDescription), ref passiveStateDescription, value); }
        }

        private string smsIdentifier;

        [LocalizedDisplayName("Output.SmsIdentifier")]
        [Size(255)]
        [SortOrder(8)]
        public string SmsIdentifier
        {
            get { return smsIdentifier; }
            set { SetPropertyValue(nameof(SmsIdentifier), ref smsIdentifier, value); }
        }

        private XPDevice device;

        private XPOutputState state;

        #endregion

        #region Relations

        [Association, Browsable(false)]
        public XPDevice Device
        {
            get { return device; }
            set { SetPropertyValue(nameof(Device), ref device, value); }
        }

        [Aggregated, Browsable(false)]
        public XPOutputState State
        {
            get { return state; }
            set
            {
                // The equality check ends the mutual recursion: setting state.Output below calls
                // back into this setter with the same value, which returns here.
                if (value == state) return;
                var oldOutputState = state;
                state = value;
                // While XPO is loading the object, only the field is restored; the back-reference
                // and the change notification are skipped.
                if (IsLoading) return;
                // The old state is detached only if it still points here, so a state already
                // attached to another output is left alone.
                if (oldOutputState != null && oldOutputState.Output == this) oldOutputState.Output = null;
                if (state != null) state.Output = this;
                OnChanged(nameof(State));
            }
        }

        /// <summary>
        /// The interface setters cast to the XPO types, so passing another IDevice or IOutputState
        /// implementation throws InvalidCastException, while null passes through unchanged.
        /// </summary>
        IDevice IOutput.Device
        {
            get { return this.Device; }
            set { this.Device = (XPDevice)value; }
        }

        IOutputState IOutput.State
        {
            get { return this.State; }
            set { this.State = (XPOutputState)value; }
        }

        #endregion

        /// <summary>
        /// Explicit IElement members forward to the XPO base Reload and Delete.
        /// </summary>
        void IElement.Reload() => base.Reload();
        void IElement.Delete() => base.Delete();
    }
}
