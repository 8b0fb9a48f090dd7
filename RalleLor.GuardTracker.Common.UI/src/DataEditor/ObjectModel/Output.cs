using System;
using System.Collections.Generic;
using System.ComponentModel;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ObjectFactory;
using DevExpress.XtraEditors.DXErrorProvider;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel
{
    /// <summary>
    /// Represents editor's output.
    /// </summary>
    public class Output : ValidatedElement, IOutput, ICopyable
    {
        int number;
        String actionOffDescription;
        String actionOnDescription;
        String activeStateDescription;
        String passiveStateDescription;
        String smsIdentifier;
        String name;
        bool relay;
        bool hidden;

        Device device;

        /// <summary>
        /// Initializes an instance of the <see cref="Output" />. class.
        /// </summary>
        /// <param name="session">The management session.</param>
        public Output(ElementSession session)
            : base(session)
        {
        }

        #region Server synchronized properties

        /// <summary>
        /// Gets or sets the device containing this output.
        /// </summary>
        [Browsable(false)]
        public Device Device
        {
            get { return device; }
            set { SetPropertyValue("Device", ref device, value); }
        }

        #endregion

        #region Support for Sms
        /// <summary>
        /// Throws if Device is null. The output must be attached to a device before it is filtered
        /// or validated.
        /// </summary>
        Boolean IsSmsIdentifierVisible
        {
            get
            {
                return Device.GetFeatures().IsProtocolSupported(ProtocolFamily.Mobile);
            }
        }

        /// <summary>
        /// Populates the list of properties to be filtered out by editor's property filter.
        /// </summary>
        /// <param name="list">The list of property names.</param>
        protected override void FillFilteredProperties(List<String> list)
        {
            base.FillFilteredProperties(list);

            // filter out sms-related attributes
            if(!IsSmsIdentifierVisible)
            {
                list.Add("SmsIdentifier");
            }
        }

        #endregion
        #region Overrides

        protected override void AfterConstruction()
        {
            base.AfterConstruction();
            ((IOutput)this).State = DtoFactory.Instance.CreateObject<IOutputState>();
        }

        /// <summary>
        /// Visits the specified visitor.
        /// </summary>
        /// <param name="visitor">The visitor.</param>
        public override void Visit(IElementVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// Returns a string representation for this object.
        /// </summary>
        /// <returns>Output caption.</returns>
        public override String ToString()
        {
            return this.GetCaption();
        }

        protected override void GetErrorCore(ErrorInfo info)
        {
            if(!ValidateSmsIdentifier(info))
                return;
        }

        protected override void GetPropertyErrorCore(String propertyName, ErrorInfo info)
        {
            switch(propertyName)
            {
                case "SmsIdentifier":
                    ValidateSmsIdentifier(info);
                    break;
            }
        }

        private bool ValidateSmsIdentifier(ErrorInfo info)
        {
            // skip validation if identifier is not visible
            if (!IsSmsIdentifierVisible)
                return true;

            if (!DataValidator.IsSmsIdentifierValid(SmsIdentifier))
            {
                // This reuses the input's message ID. Outputs and inputs show the same text for a
                // bad SMS identifier.
                info.ErrorText = GTLocalizer.GetString(GTStringId.Sentence_InvalidSmsIdentifier);
                info.ErrorType = ErrorType.Critical;
                return false;
            }
            return true;
        }

        #endregion

        #region IOutput members

        /// <summary>
        /// Gets or sets the output number.
        /// </summary>
        [LocalizedDisplayName("Output.Number")]
        [SortOrder(0)]
        [ReadOnly(true)]
        public int Number
        {
            get { return number; }
            set { SetPropertyValue("Number", ref number, value); }
        }

        /// <summary>
        /// Gets or sets a hidden flag.
        /// </summary>
        [LocalizedDisplayName("Output.Hidden")]
        [SortOrder(1)]
        public bool Hidden
        {
            get { return hidden; }
            set { SetPropertyValue("Hidden", ref hidden, value); }
        }

        /// <summary>
        /// Gets or sets a relay flag.
        /// </summary>
        [LocalizedDisplayName("Output.Relay")]
        [SortOrder(2)]
        public bool Relay
        {
            get { return relay; }
            set { SetPropertyValue("Relay", ref relay, value); }
        }

        /// <summary>
        /// Gets or sets an output name.
        /// </summary>
        [LocalizedDisplayName("Output.Name")]
        [SortOrder(3)]
        public String Name
        {
            get { return name; }
            set { SetPropertyValue("Name", ref name, value); }
        }

        /// <summary>
        /// Gets or sets the action ON description.
        /// </summary>
        [LocalizedDisplayName("Output.ActionOnDescription")]
        [SortOrder(4)]
        public String ActionOnDescription
        {
            get { return actionOnDescription; }
            set { SetPropertyValue("ActionOnDescription", ref actionOnDescription, value); }
        }

        /// <summary>
        /// Gets or sets the action OFF description.
        /// </summary>
        [LocalizedDisplayName("Output.ActionOffDescription")]
        [SortOrder(5)]
        public String ActionOffDescription
        {
            get { return actionOffDescription; }
            set { SetPropertyValue("ActionOffDescription", ref actionOffDescription, value); }
        }

        /// <summary>
        /// Gets or sets the active state description.
        /// </summary>
        [LocalizedDisplayName("Output.ActiveStateDescription")]
        [SortOrder(6)]
        public String ActiveStateDescription
        {
            get { return activeStateDescription; }
            set { SetPropertyValue("ActiveStateDescription", ref activeStateDescription, value); }
        }

        /// <summary>
        /// Gets or sets the passive state description.
        /// </summary>
        [LocalizedDisplayName("Output.PassiveStateDescription")]
        [SortOrder(7)]
        public String PassiveStateDescription
        {
            get { return passiveStateDescription; }
            set { SetPropertyValue("PassiveStateDescription", ref passiveStateDescription, value); }
        }

        /// <summary>
        /// Gets or sets an output identifier for SMS messages.
        /// </summary>
        [LocalizedDisplayName("Output.SmsIdentifier")]
        [SortOrder(8)]
        public String SmsIdentifier
        {
            get { return smsIdentifier; }
            set { SetPropertyValue("SmsIdentifier", ref smsIdentifier, value); }
        }

        #endregion

        #region Server synchronized properties

        IDevice IOutput.Device
        {
            get { return Device; }
            // The cast throws if an IDevice that is not the editor's Device type is assigned.
            set { Device = (Device)value; }
        }

        IOutputState IOutput.State
        {
            get;
            set;
        }

        #endregion
    }
}
