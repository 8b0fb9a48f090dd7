using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.UI.DataEditor.ComboEditor;
using DevExpress.XtraEditors.DXErrorProvider;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel
{
    /// <summary>
    /// Represents editor's input.
    /// </summary>
    public class Input : ValidatedElement, IInput, ICopyable
    {
        int number;
        bool analog;
        String smsIdentifier;
        String name;
        String activeStateSmsIdentifier;
        String passiveStateSmsIdentifier;
        String activeStateDescription;
        String passiveStateDescription;
        bool hidden;

        Device device;
        Sensor sensor;
        InputEventMode eventMode;
        String activeStateEventSound;
        String passiveStateEventSound;
        double factor;

        /// <summary>
        /// Initializes an instance of the <see cref="Input" />. class.
        /// </summary>
        /// <param name="session">The management session.</param>
        public Input(ElementSession session)
            : base(session)
        {
        }

        #region Synchronized properties

        /// <summary>
        /// Gets or sets the sensor associated with this input.
        /// </summary>
        [LocalizedDisplayName("Input.Sensor")]
        [Editor(typeof(LookUpEditor<ISensor>), typeof(UITypeEditor))]
        [TypeConverter(typeof(NonExpandableTypeConverter))]
        [SortOrder(11)]
        public Sensor Sensor
        {
            get { return sensor; }
            set { SetPropertyValue("Sensor", ref sensor, value); }
        }

        /// <summary>
        /// Gets or sets the device containing this input.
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
        /// Throws if Device is null. The SMS filter and the SMS checks both require the input to
        /// already belong to a device.
        /// </summary>
        Boolean IsSmsIdentifiersVisible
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
            if(!IsSmsIdentifiersVisible)
            {
                list.Add("SmsIdentifier");
                list.Add("ActiveStateSmsIdentifier");
                list.Add("PassiveStateSmsIdentifier");
            }
        }

        #endregion
        #region Overrides

        protected override void AfterConstruction()
        {
            base.AfterConstruction();
            ((IInput)this).State = DtoFactory.Instance.CreateObject<IInputState>();
            EventMode = InputEventMode.None;
            // A factor of 1.0 leaves values unscaled. The double default of 0 would scale every
            // reading to zero.
            Factor = 1.0;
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
        /// <returns>Input caption.</returns>
        public override String ToString()
        {
            return this.GetCaption();
        }

        protected override void GetErrorCore(ErrorInfo info)
        {
            // The three SMS fields are checked in order, and only the first invalid one gets
            // reported.
            if(!ValidateSmsIdentifier(info))
                return;
            if(!ValidateActiveStateSmsIdentifier(info))
                return;
            if(!ValidatePassiveStateSmsIdentifier(info))
                return;
        }

        protected override void GetPropertyErrorCore(String propertyName, ErrorInfo info)
        {
            switch(propertyName)
            {
                case "SmsIdentifier":
                    ValidateSmsIdentifier(info);
                    break;
                case "ActiveStateSmsIdentifier":
                    ValidateActiveStateSmsIdentifier(info);
                    break;
                case "PassiveStateSmsIdentifier":
                    ValidatePassiveStateSmsIdentifier(info);
                    break;
            }
        }

        private bool ValidateSmsIdentifier(ErrorInfo info)
        {
            return ValidateSmsIdentifierCore(info, SmsIdentifier);
        }

        private bool ValidateActiveStateSmsIdentifier(ErrorInfo info)
        {
            return ValidateSmsIdentifierCore(info, ActiveStateSmsIdentifier);
        }

        private bool ValidatePassiveStateSmsIdentifier(ErrorInfo info)
        {
            return ValidateSmsIdentifierCore(info, PassiveStateSmsIdentifier);
        }

        private bool ValidateSmsIdentifierCore(ErrorInfo info, string value)
        {
            // Hidden fields are never validated, so a bad value stored on a device without SMS
            // support passes.
            if (!IsSmsIdentifiersVisible)
                return true;

            if (!DataValidator.IsSmsIdentifierValid(value))
            {
                // The message text is the same for all three fields, so the error does not say
                // which one failed.
                info.ErrorText = GTLocalizer.GetString(GTStringId.Sentence_InvalidSmsIdentifier);
                info.ErrorType = ErrorType.Critical;
                return false;
            }
            return true;
        }

        #endregion

        #region IInput members

        /// <summary>
        /// Gets or sets the input number.
        /// </summary>
        [LocalizedDisplayName("Input.Number")]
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
        [LocalizedDisplayName("Input.Hidden")]
        [SortOrder(1)]
        public bool Hidden
        {
            get { return hidden; }
            set { SetPropertyValue("Hidden", ref hidden, value); }
        }

        /// <summary>
        /// Gets or sets a flag indicating whether input is analog or discrete.
        /// </summary>
        [LocalizedDisplayName("Input.Analog")]
        [SortOrder(2)]
        public bool Analog
        {
            get { return analog; }
            set { SetPropertyValue("Analog", ref analog, value); }
        }

        /// <summary>
        /// Gets or sets an input name.
        /// </summary>
        [LocalizedDisplayName("Input.Name")]
        [SortOrder(3)]
        public String Name
        {
            get { return name; }
            set { SetPropertyValue("Name", ref name, value); }
        }

        /// <summary>
        /// Gets or sets the active state description.
        /// </summary>
        [LocalizedDisplayName("Input.ActiveStateDescription")]
        [SortOrder(5)]
        public String ActiveStateDescription
        {
            get { return activeStateDescription; }
            set { SetPropertyValue("ActiveStateDescription", ref activeStateDescription, value); }
        }

        /// <summary>
        /// Gets or sets the passive state description.
        /// </summary>
        [LocalizedDisplayName("Input.PassiveStateDescription")]
        [SortOrder(6)]
        public String PassiveStateDescription
        {
            get { return passiveStateDescription; }
            set { SetPropertyValue("PassiveStateDescription", ref passiveStateDescription, value); }
        }

        /// <summary>
        /// Gets or sets an input identifier for SMS messages.
        /// </summary>
        [LocalizedDisplayName("Input.SmsIdentifier")]
        [SortOrder(7)]
        public String SmsIdentifier
        {
            get { return smsIdentifier; }
            set { SetPropertyValue("SmsIdentifier", ref smsIdentifier, value); }
        }

        /// <summary>
        /// Gets or sets the active state identifier for SMS messages.
        /// </summary>
        [LocalizedDisplayName("Input.ActiveStateSmsIdentifier")]
        [SortOrder(8)]
        public String ActiveStateSmsIdentifier
        {
            get { return activeStateSmsIdentifier; }
            set { SetPropertyValue("ActiveStateSmsIdentifier", ref activeStateSmsIdentifier, value); }
        }

        /// <summary>
        /// Gets or sets the passive state identifier for SMS messages.
        /// </summary>
        [LocalizedDisplayName("Input.PassiveStateSmsIdentifier")]
        [SortOrder(9)]
        public String PassiveStateSmsIdentifier
        {
            get { return passiveStateSmsIdentifier; }
            set { SetPropertyValue("PassiveStateSmsIdentifier", ref passiveStateSmsIdentifier, value); }
        }

        /// <summary>
        /// Gets or sets the factor.
        /// </summary>
        [LocalizedDisplayName("Input.Factor")]
        [SortOrder(10)]
        public double Factor
        {
            get { return factor; }
            set { SetPropertyValue("Factor", ref factor, value); }
        }

        /// <summary>
        /// Gets or sets the event mode.
        /// </summary>
        [LocalizedDisplayName("Input.EventMode")]
        [SortOrder(12)]
        public InputEventMode EventMode
        {
            get { return eventMode; }
            set { SetPropertyValue("EventMode", ref eventMode, value); }
        }

        /// <summary>
        /// Gets or sets an event sound name used when input switches to active state.
        /// </summary>
        [LocalizedDisplayName("Input.ActiveStateEventSound")]
        [SortOrder(13)]
        [Browsable(false)]
        public String ActiveStateEventSound
        {
            get { return activeStateEventSound; }
            set { SetPropertyValue("ActiveStateEventSound", ref activeStateEventSound, value); }
        }

        /// <summary>
        /// Gets or sets an event sound name used when input switches to passive state.
        /// </summary>
        [LocalizedDisplayName("Input.PassiveStateEventSound")]
        [SortOrder(14)]
        [Browsable(false)]
        public String PassiveStateEventSound
        {
            get { return passiveStateEventSound; }
            set { SetPropertyValue("PassiveStateEventSound", ref passiveStateEventSound, value); }
        }

        #endregion


        #region Server synchronized properties

        /// <summary>
        /// The cast throws if a device from another implementation of IDevice is assigned.
        /// </summary>
        IDevice IInput.Device
        {
            get { return Device; }
            set { Device = (Device)value; }
        }

        ISensor IInput.Sensor
        {
            get { return Sensor; }
            set { Sensor = (Sensor)value; }
        }

        /// <summary>
        /// Kept apart from the Sensor property. Setting one does not update the other.
        /// </summary>
        ObjectId IInput.SensorId
        {
            get;
            set;
        }

        IInputState IInput.State
        {
            get;
            set;
        }

        #endregion
    }
}
