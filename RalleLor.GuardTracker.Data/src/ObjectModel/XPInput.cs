/*
 * Defines a persisted input of a device, with its user-editable settings and a one-to-one link to
 * an XPInputState that holds its live reading. Every setting is stored through the XPO
 * SetPropertyValue call. The State setter and XPInputState.Input keep both ends of the link
 * pointing at each other. When the owning device does not support the TrueTrack protocol,
 * IsSmsIdentifiersVisible turns off the three SMS identifier properties. They are then added to
 * the filtered property list and skipped by validation. Validation reports one critical error when
 * an identifier fails DataValidator.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpo;
using DevExpress.XtraEditors.DXErrorProvider;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.UI.DataEditor.ComboEditor;
using RalleLor.GuardTracker.Common.Utils;
using System.ComponentModel;
using System.Drawing.Design;

namespace RalleLor.GuardTracker.Data.ObjectModel
{
  internal class XPInput : XPValidatedElement, IInput
  {
    #region Fields
    private int number;
    private bool analog;
    private string smsIdentifier;
    private string name;
    private string activeStateSmsIdentifier;
    private string passiveStateSmsIdentifier;
    private string activeStateDescription;
    private string passiveStateDescription;
    private bool hidden;
    private XPDevice device;
    private XPSensor sensor;
    private XPInputState state;
    private InputEventMode eventMode;
    private string activeStateEventSound;
    private string passiveStateEventSound;
    private double factor;
    #endregion

    public XPInput(Session session) : base(session)
    {
    }

    #region Properties

    [LocalizedDisplayName("Input.Sensor")]
    [Editor(typeof(LookUpEditor<ISensor>), typeof(UITypeEditor))]
    [TypeConverter(typeof(NonExpandableTypeConverter))]
    [SortOrder(11)]
    [Association]
    public XPSensor Sensor
    {
      get { return sensor; }
      set { SetPropertyValue("Sensor", ref sensor, value); }
    }

    [Association]
    [Browsable(false)]
    public XPDevice Device
    {
      get { return device; }
      set { SetPropertyValue("Device", ref device, value); }
    }

    /// <summary>
    /// Aggregated makes XPO treat the state as owned by this input, so it is saved and deleted
    /// together with it.
    /// </summary>
    [Browsable(false)]
    [Aggregated]
    public XPInputState State
    {
      get { return state; }
      set
      {
        // This early return stops the mutual recursion with XPInputState.Input, which calls back
        // into this setter with the same value.
        if (state == value)
          return;
        XPInputState inputState = state;
        // The field is assigned before the old state is detached. When the old state then checks
        // whether its input still points at it, the check fails, and this input is not reset to
        // null. Example: input A holding S1 gets S2. S1.Input is set to null, S1 sees A.State ==
        // S2, and A is left alone.
        state = value;
        // While XPO loads the object, both ends come from storage, so there is no back-reference
        // sync and no change notification.
        if (IsLoading)
          return;
        if (inputState != null && inputState.Input == this)
          inputState.Input = null;
        // Setting the new state's Input re-enters this setter, which returns at once because state
        // already equals the value.
        if (state != null)
          state.Input = this;
        OnChanged(nameof (State));
      }
    }
    #endregion

    #region IInput Members

    /// <summary>
    /// The explicit interface setters cast to the XPO types. Assigning any other IDevice, ISensor
    /// or IInputState implementation throws InvalidCastException.
    /// </summary>
    IDevice IInput.Device
    {
      get { return this.Device; }
      set { this.Device = (XPDevice) value; }
    }

    ISensor IInput.Sensor
    {
      get { return this.Sensor; }
      set { this.Sensor = (XPSensor) value; }
    }

    /// <summary>
    /// This object stores the sensor reference itself rather than an id, so SensorId throws through
    /// the interface in both directions.
    /// </summary>
    ObjectId IInput.SensorId
    {
      get { throw new NotSupportedException(); }
      set { throw new NotSupportedException(); }
    }

    IInputState IInput.State
    {
      get { return this.State; }
      set { this.State = (XPInputState) value; }
    }
    #endregion

    #region IElement Members

    void IElement.Reload()
    {
      this.Reload();
    }

    void IElement.Delete()
    {
      this.Delete();
    }
    #endregion

    #region XPElement overrides
    
    /// <summary>
    /// XPO runs this only for newly created objects, not for loaded ones. A new input therefore
    /// always starts with its own empty state, EventMode Off and Factor 1.0.
    /// </summary>
    public override void AfterConstruction()
    {
      base.AfterConstruction();
      this.State = new XPInputState(this.Session);
      this.EventMode = InputEventMode.Off;
      this.Factor = 1.0;
    }

    /// <summary>
    /// The SMS identifier names are appended only when the device lacks TrueTrack support, so that
    /// they are filtered out together with whatever the base class adds.
    /// </summary>
    protected override void FillFilteredProperties(List<string> list)
    {
      base.FillFilteredProperties(list);

      if (IsSmsIdentifiersVisible)
      {
        return;
      }

      list.Add("SmsIdentifier");
      list.Add("ActiveStateSmsIdentifier");
      list.Add("PassiveStateSmsIdentifier");
    }

    public override string ToString()
    {
      return this.GetCaption(); 
    }

    /// <summary>
    /// Copies the editable settings from another input, including the same Sensor reference.
    /// Number, Device, State and both event sounds keep their current values. A null argument or
    /// one that is not an XPInput changes nothing.
    /// </summary>
    public override void Assign(XPElement obj)
    {
      XPInput input = obj as XPInput;
      if (input == null)
      {
        return;
      }

      this.Hidden               = input.Hidden;
      this.Analog               = input.Analog;
      this.Name                 = input.Name;
      this.ActiveStateDescription  = input.ActiveStateDescription;
      this.PassiveStateDescription = input.PassiveStateDescription;
      this.SmsIdentifier           = input.SmsIdentifier;
      this.ActiveStateSmsIdentifier  = input.ActiveStateSmsIdentifier;
      this.PassiveStateSmsIdentifier = input.PassiveStateSmsIdentifier;
      this.Factor               = input.Factor;
      this.Sensor               = input.Sensor;
      this.EventMode            = input.EventMode;
    }
    #endregion
    /// <summary>
    /// Double dispatch: the visitor overload is picked by the static type, so XPO-level visitors
    /// receive XPInput and interface-level visitors receive IInput.
    /// </summary>
    public override void Visit(IXPElementVisitor visitor)
    {

      visitor.Visit(this);
    }

    public override void Visit(IElementVisitor visitor)
    {
      visitor.Visit((IInput)this);
    }

    #region IInput Members

    /// <summary>
    /// ReadOnly only affects the property editor; code can still assign the number through the
    /// setter.
    /// </summary>
    [LocalizedDisplayName("Input.Number")]
    [SortOrder(0)]
    [ReadOnly(true)]
    public int Number
    {
      get { return number; }
      set { SetPropertyValue("Number", ref number, value); }
    }

    [LocalizedDisplayName("Input.Hidden")]
    [SortOrder(1)]
    public bool Hidden
    {
      get { return hidden; }
      set { SetPropertyValue("Hidden", ref hidden, value); }
    }

    [LocalizedDisplayName("Input.Analog")]
    [SortOrder(2)]
    public bool Analog
    {
      get { return analog; }
      set { SetPropertyValue("Analog", ref analog, value); }
    }

    [LocalizedDisplayName("Input.Name")]
    [Size(255)]
    [SortOrder(3)]
    public string Name
    {
      get { return name; }
      set { SetPropertyValue("Name", ref name, value); }
    }

    [LocalizedDisplayName("Input.ActiveStateDescription")]
    [Size(255)]
    [SortOrder(5)]
    public string ActiveStateDescription
    {
      get { return activeStateDescription; }
      set { SetPropertyValue("ActiveStateDescription", ref activeStateDescription, value); }
    }

    [LocalizedDisplayName("Input.PassiveStateDescription")]
    [Size(255)]
    [SortOrder(6)]
    public string PassiveStateDescription
    {
      get { return passiveStateDescription; }
      set { SetPropertyValue("PassiveStateDescription", ref passiveStateDescription, value); }
    }

    [LocalizedDisplayName("Input.SmsIdentifier")]
    [Size(255)]
    [SortOrder(7)]
    public string SmsIdentifier
    {
      get { return smsIdentifier; }
      set { SetPropertyValue("SmsIdentifier", ref smsIdentifier, value); }
    }

    [LocalizedDisplayName("Input.ActiveStateSmsIdentifier")]
    [Size(255)]
    [SortOrder(8)]
    public string ActiveStateSmsIdentifier
    {
      get { return activeStateSmsIdentifier; }
      set { SetPropertyValue("ActiveStateSmsIdentifier", ref activeStateSmsIdentifier, value); }
    }

    [LocalizedDisplayName("Input.PassiveStateSmsIdentifier")]
    [Size(255)]
    [SortOrder(9)]
    public string PassiveStateSmsIdentifier
    {
      get { return passiveStateSmsIdentifier; }
      set { SetPropertyValue("PassiveStateSmsIdentifier", ref passiveStateSmsIdentifier, value); }
    }

    [LocalizedDisplayName("Input.Factor")]
    [SortOrder(10)]
    public double Factor
    {
      get { return factor; }
      set { SetPropertyValue("Factor", ref factor, value); }
    }
    
    [LocalizedDisplayName("Input.EventMode")]
    [SortOrder(12)]
    public InputEventMode EventMode
    {
      get { return eventMode; }
      set { SetPropertyValue("EventMode", ref eventMode, value); }
    }

    /// <summary>
    /// Persisted with a 255-character column but hidden from the property editor, and not copied by
    /// Assign.
    /// </summary>
    [LocalizedDisplayName("Input.ActiveStateEventSound")]
    [Size(255)]
    [SortOrder(13)]
    [Browsable(false)]
    public string ActiveStateEventSound
    {
      get { return activeStateEventSound; }
      set { SetPropertyValue("ActiveStateEventSound", ref activeStateEventSound, value); }
    }

    [LocalizedDisplayName("Input.PassiveStateEventSound")]
    [Size(255)]
    [SortOrder(14)]
    [Browsable(false)]
    public string PassiveStateEventSound
    {
      get { return passiveStateEventSound; }
      set { SetPropertyValue("PassiveStateEventSound", ref passiveStateEventSound, value); }
    }

    #endregion

    #region XPValidatedElement Members
    /// <summary>
    /// Checks the three identifiers in a fixed order and stops at the first failure. This way info
    /// keeps the error text of the first invalid identifier instead of being overwritten by a later
    /// one.
    /// </summary>
    protected override void GetErrorCore(ErrorInfo info)
    {
      if (!this.ValidateSmsIdentifier(info))
      {
        return;
      }

      if (!this.ValidateActiveStateSmsIdentifier(info))
      {
        return;
      }

      if (!this.ValidatePassiveStateSmsIdentifier(info))
      {
        return;
      }
    }

    /// <summary>
    /// Validates only the named SMS identifier property. Any other property name leaves info
    /// untouched.
    /// </summary>
    protected override void GetPropertyErrorCore(string propertyName, ErrorInfo info)
    {
      switch (propertyName)
      {
        case "SmsIdentifier":
          this.ValidateSmsIdentifier(info);
          break;
        case "ActiveStateSmsIdentifier":
          this.ValidateActiveStateSmsIdentifier(info);
          break;
        case "PassiveStateSmsIdentifier":
          this.ValidatePassiveStateSmsIdentifier(info);
          break;
      }
    }

    private bool ValidateSmsIdentifier(ErrorInfo info)
    {
      return this.ValidateSmsIdentifierCore(info, this.SmsIdentifier);
    }

    private bool ValidateActiveStateSmsIdentifier(ErrorInfo info)
    {
      return this.ValidateSmsIdentifierCore(info, this.ActiveStateSmsIdentifier);
    }

    private bool ValidatePassiveStateSmsIdentifier(ErrorInfo info)
    {
      return this.ValidateSmsIdentifierCore(info, this.PassiveStateSmsIdentifier);
    }

    /// <summary>
    /// When the device does not support TrueTrack, every value passes, including null or empty.
    /// Otherwise a value that DataValidator rejects sets a localized critical error on info and
    /// returns false, so that GetErrorCore can stop.
    /// </summary>
    private bool ValidateSmsIdentifierCore(ErrorInfo info, string value)
    {
      if (!this.IsSmsIdentifiersVisible)
      {
        return true;
      }

      if (!DataValidator.IsSmsIdentifierValid(value))
      {
        info.ErrorText = GTLocalizer.GetString(GTStringId.Sentence_InvalidSmsIdentifier);
        info.ErrorType = ErrorType.Critical;
        return false;
      }
      else
      {
        return true;
      }
    }
    #endregion

    #region Private

    /// <summary>
    /// Reads the features of the owning Device on every call. Changing the device's protocol
    /// support therefore changes both filtering and validation at once.
    /// </summary>
    private bool IsSmsIdentifiersVisible
    {
      get
      {
        return this.Device.GetFeatures().IsProtocolSupported(ProtocolFamily.TrueTrack);
      }
    }

    #endregion
  }
}
