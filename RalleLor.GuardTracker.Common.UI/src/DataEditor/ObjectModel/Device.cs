/*
 * Represents a device in the data editor and its editable settings, together with the default
 * inputs, outputs and partitions it owns. Device features decide which properties the grid hides
 * and which fields get validated. Changing the device type or modification resets the dependent
 * versions and board to provider defaults. Mobile number and IMEI uniqueness are checked against
 * per-session lookup dictionaries. Those dictionaries are cached weakly in static fields, built
 * lazily on first validation, and cleared whenever a relevant property changes, a device is
 * created or a device is deleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using DevExpress.XtraEditors.DXErrorProvider;
using RalleLor.GuardTracker.Common.Communications.Gsm;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.UI.DataEditor.CollectionEditor;
using RalleLor.GuardTracker.Common.UI.DataEditor.ComboEditor;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.UI.DataEditor.ObjectModel
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid show a Device as an expandable node with its
    /// own properties.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class Device : ValidatedElement, IDevice
    {
        #region Fields

        private string smsPassword;
        private string mobileNumber;
        private CsdProtocol csdProtocol;
        private Unit unit;
        private DeviceType deviceType;
        private DeviceModification deviceModification;
        private HardwareVersion hardwareVersion;
        private FirmwareVersion firmwareVersion;
        private ExtBoard extBoard;
        /// <summary>
        /// Editor list wrappers are built lazily by the EditorInputs, EditorOutputs and
        /// EditorPartitions getters. OnChanged sets the inputs and partitions wrappers back to null
        /// so the next read rebuilds them.
        /// </summary>
        private ElementList<Input, IInput> editorInputsWrapper;
        private ElementList<Output, IOutput> editorOutputsWrapper;
        private ElementList<Partition, IPartition> editorPartitionsWrapper;
        private string imei;
        private byte? modbusNetAddress;
        /// <summary>
        /// Shared by every Device in the process and keyed by Session.GetHashCode(). Devices in the
        /// same session therefore reuse one mobile-number dictionary. The weak reference lets a
        /// dictionary be collected once no device anchors it.
        /// </summary>
        private static Dictionary<int, WeakReference> mobileNumberDictCache = new Dictionary<int, WeakReference>();
        /// <summary>
        /// A strong reference to the session's shared dictionary. It keeps the weakly cached
        /// dictionary alive for as long as this device is alive. The MobileNumberDict getter sets
        /// it on every access.
        /// </summary>
        private Dictionary<string, HashSet<Device>> mobileNumberDictAnchor;
        /// <summary>
        /// Same scheme as mobileNumberDictCache, but for IMEI lookups.
        /// </summary>
        private static Dictionary<int, WeakReference> imeiDictCache = new Dictionary<int, WeakReference>();
        private Dictionary<string, HashSet<Device>> imeiDictAnchor;

        #endregion

        #region Construction/Destruction/Initialization

        public Device(ElementSession session) :
            base(session)
        {
            // Reading the dictionaries here anchors them and clears any cached grouping in this
            // session. The next validation then rebuilds them with this new device included.
            ClearMobileNumberDict();
            ClearImeiDict();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Explicitly implemented IDevice members such as State, Inputs and Partitions are only
        /// reachable through the interface, so this cast exposes them inside the class.
        /// </summary>
        private IDevice AsIDevice
        {
            get
            {
                return this;
            }
        }

        [Browsable(false)]
        public Unit Unit
        {
            get
            {
                return unit;
            }
            set
            {
                // The equality check also stops a reciprocal assignment of the same value from
                // recursing back into this setter.
                if (value == unit)
                    return;
                var oldValue = unit;
                unit = value;
                // While loading, only the field is stored. No back-links are changed and no change
                // notification is raised.
                if (IsLoading)
                    return;
                // Detaches the old unit only if it still points to this device, so another
                // device's link is left alone. Then attaches the new unit to keep the two-way link
                // consistent.
                if (oldValue != null && oldValue.Device == this)
                    oldValue.Device = null;
                if (unit != null)
                    unit.Device = this;
                OnChanged("Unit");
            }
        }

        private bool IsSmsPasswordVisible
        {
            get
            {
                return AsIDevice.GetFeatures().IsProtocolSupported(ProtocolFamily.Gsm);
            }
        }

        private bool IsImeiVisisble
        {
            get
            {
                return AsIDevice.GetFeatures().IMEI;
            }
        }

        private bool IsCsdProtocolVisisble
        {
            get
            {
                return AsIDevice.GetFeatures().CSD;
            }
        }

        private bool IsPartitionsVisisble
        {
            get
            {
                return AsIDevice.GetFeatures().Partitions;
            }
        }

        private bool IsModbusNetSupported
        {
            get
            {
                return AsIDevice.GetFeatures().Modbus;
            }
        }

        private bool IsModbusNetAddressVisible
        {
            get
            {
                // The address is only relevant when the feature exists and the device is actually
                // attached to a Modbus net.
                return IsModbusNetSupported && ModbusNet != null;
            }
        }

        private Dictionary<string, HashSet<Device>> MobileNumberDict
        {
            get
            {
                Dictionary<string, HashSet<Device>> dict = null;
                WeakReference weakReference;
                // Looks up this session's dictionary. A missing key and a collected target both
                // leave dict null.
                if (mobileNumberDictCache.TryGetValue(Session.GetHashCode(), out weakReference))
                    dict = weakReference.Target as Dictionary<string, HashSet<Device>>;
                if (dict == null)
                {
                    // Dead entries are pruned first because Dictionary.Add throws on a duplicate
                    // key. If this session's entry exists but its target was collected, it is
                    // removed here, and the Add below succeeds.
                    var deadKeys = mobileNumberDictCache.Where(keyValuePair => !keyValuePair.Value.IsAlive).Select(keyValuePair => keyValuePair.Key).ToArray();
                    foreach (var key in deadKeys)
                        mobileNumberDictCache.Remove(key);
                    dict = new Dictionary<string, HashSet<Device>>();
                    mobileNumberDictCache.Add(Session.GetHashCode(), new WeakReference(dict));
                }
                // Anchoring on every read keeps the dictionary reachable through this device.
                mobileNumberDictAnchor = dict;
                return dict;
            }
        }

        private Dictionary<string, HashSet<Device>> ImeiDict
        {
            get
            {
                Dictionary<string, HashSet<Device>> dict = null;
                WeakReference weakReference;
                // Identical weak-cache lookup to MobileNumberDict, over the separate IMEI cache.
                if (imeiDictCache.TryGetValue(Session.GetHashCode(), out weakReference))
                    dict = weakReference.Target as Dictionary<string, HashSet<Device>>;
                if (dict == null)
                {
                    var deadKeys = imeiDictCache.Where(keyValuePair => !keyValuePair.Value.IsAlive).Select(keyValuePair => keyValuePair.Key).ToArray();
                    foreach (var key in deadKeys)
                        imeiDictCache.Remove(key);
                    dict = new Dictionary<string, HashSet<Device>>();
                    imeiDictCache.Add(Session.GetHashCode(), new WeakReference(dict));
                }
                imeiDictAnchor = dict;
                return dict;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Adds the names of properties the grid should hide for the current device features. Each
        /// Is...Visible check is re-evaluated on every call, so a type change alters the shown
        /// properties once the grid refreshes.
        /// </summary>
        protected override void FillFilteredProperties(List<string> list)
        {
            base.FillFilteredProperties(list);
            if (!IsSmsPasswordVisible)
                list.Add("SmsPassword");
            if (!IsPartitionsVisisble)
                list.Add("EditorPartitions");
            if (!IsImeiVisisble)
                list.Add("Imei");
            if (!IsCsdProtocolVisisble)
                list.Add("CsdProtocol");
            if (!IsModbusNetSupported)
                list.Add("ModbusNet");
            if (!IsModbusNetAddressVisible)
                list.Add("ModbusNetAddress");
        }

        protected override void OnChanged(string propertyName, object oldValue, object newValue)
        {
            // These properties change the feature set, which sets the inputs count and whether
            // partitions exist. The filtered wrappers are dropped so they are rebuilt with the new
            // filter. The outputs wrapper is not filtered by features and is kept.
            if (propertyName == "DeviceType" ||
                propertyName == "DeviceModification" ||
                propertyName == "FirmwareVersion" ||
                propertyName == "HardwareVersion" ||
                propertyName == "ExtBoard")
            {
                editorInputsWrapper = null;
                editorPartitionsWrapper = null;
            }
            // Any number change can alter the grouping, so the whole session dictionary is emptied
            // and rebuilt on the next validation.
            if (propertyName == "MobileNumber")
                ClearMobileNumberDict();
            // IMEI grouping depends on the IMEI itself and on whether the IMEI feature is visible.
            // Hardware-shaping properties change visibility, so they also invalidate the
            // dictionary.
            if (propertyName == "Imei" ||
                propertyName == "DeviceType" ||
                propertyName == "DeviceModification" ||
                propertyName == "FirmwareVersion" ||
                propertyName == "HardwareVersion" ||
                propertyName == "ExtBoard")
                ClearImeiDict();
            base.OnChanged(propertyName, oldValue, newValue);
        }

        protected override void OnDeleted()
        {
            // Clearing first means later validation of other devices no longer counts this device
            // as a duplicate.
            ClearMobileNumberDict();
            ClearImeiDict();
            // Deletes every owned output, input and partition, including ones hidden from the
            // editor lists by feature filters.
            foreach (var output in AsIDevice.Outputs)
                output.Delete();
            foreach (var input in AsIDevice.Inputs)
                input.Delete();
            foreach (var partition in AsIDevice.Partitions)
                partition.Delete();
            base.OnDeleted();
        }

        public override void Visit(IElementVisitor visitor)
        {
            // Double dispatch: the visitor's Device overload is chosen at compile time here.
            visitor.Visit(this);
        }

        public override string ToString()
        {
            return AsIDevice.GetCaption();
        }

        /// <summary>
        /// Numbers 1 and 2 become relays named "Relay 1" and "Relay 2". Higher numbers become plain
        /// outputs numbered from 1. For example, number 3 is named with the output caption and 1,
        /// and number 7 with 5. The SMS identifier always follows the raw number.
        /// </summary>
        private Output CreateDefaultOutput(int number)
        {
            var output = new Output(Session)
            {
                Number = number,
                Hidden = false,
                Device = this
            };
            if (number <= 2)
            {
                output.Relay = true;
                output.Name = string.Format("{0} {1}", GTLocalizer.GetString(GTStringId.Caption_Relay), number);
                output.ActionOnDescription = GTLocalizer.GetString(GTStringId.Caption_RelayActionOn);
                output.ActiveStateDescription = GTLocalizer.GetString(GTStringId.Caption_RelayActiveStateDescription);
                output.ActionOffDescription = GTLocalizer.GetString(GTStringId.Caption_RelayActionOff);
                output.PassiveStateDescription = GTLocalizer.GetString(GTStringId.Caption_RelayPassiveStateDescription);
            }
            else
            {
                output.Relay = false;
                output.Name = string.Format("{0} {1}", GTLocalizer.GetString(GTStringId.Caption_Output), number - 2);
                output.ActionOnDescription = GTLocalizer.GetString(GTStringId.Caption_OutputActionOn);
                output.ActiveStateDescription = GTLocalizer.GetString(GTStringId.Caption_OutputActiveStateDescription);
                output.ActionOffDescription = GTLocalizer.GetString(GTStringId.Caption_OutputActionOff);
                output.PassiveStateDescription = GTLocalizer.GetString(GTStringId.Caption_OutputPassiveStateDescription);
            }
            output.SmsIdentifier = DefaultData.GetOutputSmsIdentifier(number);
            return output;
        }

        /// <summary>
        /// Builds a digital, visible input named after its number, with "ON"/"OFF" as its SMS state
        /// identifiers and localized state descriptions.
        /// </summary>
        private Input CreateDefaultInput(int number)
        {
            var input = new Input(Session)
            {
                Number = number,
                Analog = false,
                Name = string.Format("{0} {1}", GTLocalizer.GetString(GTStringId.Caption_Input), number),
                ActiveStateSmsIdentifier = "ON",
                ActiveStateDescription = GTLocalizer.GetString(GTStringId.Caption_InputActiveStateDescription),
                PassiveStateSmsIdentifier = "OFF",
                PassiveStateDescription = GTLocalizer.GetString(GTStringId.Caption_InputPassiveStateDescription),
                SmsIdentifier = DefaultData.GetInputSmsIdentifier(number),
                Hidden = false,
                Device = this
            };
            return input;
        }

        private Partition CreateDefaultPartition(int number)
        {
            // The partition name comes from a localized format string with the number as its
            // single argument.
            var partition = new Partition(Session)
            {
                Number = number,
                SmsIdentifier = DefaultData.GetPartitionSmsIdentifier(number),
                Name = string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_DefaultPartitionName), number),
                Hidden = false,
                Device = this
            };
            return partition;
        }

        protected override void AfterConstruction()
        {
            base.AfterConstruction();
            // Creates fresh DTO instances for state, device info and configuration info through
            // the shared factory, so a new device never starts with null parts.
            AsIDevice.State = DtoFactory.Instance.CreateObject<IDeviceState>();
            SmsPassword = "PASSWORD";
            CsdProtocol = CsdProtocol.AT;
            AsIDevice.DeviceInfo = DtoFactory.Instance.CreateObject<IDeviceInfo>();
            AsIDevice.ConfigurationInfo = DtoFactory.Instance.CreateObject<IConfigurationInfo>();
            var outputList = new List<IOutput>();
            // Always creates 7 outputs, 16 inputs and 4 partitions. The editor lists later show
            // only the inputs and partitions that the device's features allow.
            for (int i = 1; i <= 7; i++)
                outputList.Add(CreateDefaultOutput(i));
            AsIDevice.Outputs = outputList.ToArray();
            var inputList = new List<IInput>();
            for (int i = 1; i <= 16; i++)
                inputList.Add(CreateDefaultInput(i));
            AsIDevice.Inputs = inputList.ToArray();
            var partitionList = new List<IPartition>();
            for (var i = 1; i <= 4; i++)
                partitionList.Add(CreateDefaultPartition(i));
            AsIDevice.Partitions = partitionList.ToArray();
        }

        /// <summary>
        /// Builds the dictionary only when it is empty, so it acts as a cache until a clear. It
        /// groups every device in the session storage by normalized mobile key and skips devices
        /// with invalid numbers.
        /// </summary>
        private void BuildMobileNumberDict()
        {
            if (MobileNumberDict.Count > 0)
                return;
            var devices = Session.GetElementStorageCollection<Device>();
            foreach (var device in devices)
            {
                if (!DataValidator.IsMobileValid(device.MobileNumber))
                    continue;
                HashSet<Device> deviceSet;
                // Grouping uses CompareUtils' normalized key, not the raw string, so numbers that
                // map to the same key count as duplicates.
                var key = CompareUtils.GetMobileNumberKey(device.MobileNumber);
                if (!MobileNumberDict.TryGetValue(key, out deviceSet))
                {
                    deviceSet = new HashSet<Device>();
                    MobileNumberDict.Add(key, deviceSet);
                }
                deviceSet.Add(device);
            }
        }

        private void ClearMobileNumberDict()
        {
            MobileNumberDict.Clear();
        }

        /// <summary>
        /// Precondition: MobileNumber has passed IsMobileValid. This device's own entry must then
        /// have been added by the build, otherwise the indexer throws KeyNotFoundException. A count
        /// of 1 means only this device uses the number.
        /// </summary>
        private bool IsMobileNumberUnique(out HashSet<Device> deviceSet)
        {
            BuildMobileNumberDict();
            var key = CompareUtils.GetMobileNumberKey(MobileNumber);
            deviceSet = MobileNumberDict[key];
            return deviceSet.Count == 1;
        }

        private bool ValidateMobileNumber(ErrorInfo info)
        {
            // A device on a Modbus net may have no mobile number. A blank number then passes
            // without format or uniqueness checks.
            if (IsModbusNetAddressVisible && string.IsNullOrEmpty(MobileNumber))
                return true;
            if (!DataValidator.IsMobileValid(MobileNumber))
            {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_InvalidMobile);
                info.ErrorType = ErrorType.Critical;
                return false;
            }
            else
            {
                HashSet<Device> deviceSet;
                if (!IsMobileNumberUnique(out deviceSet))
                {
                    // Lists the other devices sharing the number by their unit captions, sorted by
                    // unit number. For example, this device plus units 5 and 2 gives unit 2's
                    // caption, then unit 5's. Each device must have a non-null Unit.
                    var deviceCaptions = deviceSet.Where(device => device != this)
                        .OrderBy(device => device.Unit.Number).Select(device => device.Unit.GetCaption()).ToArray();
                    // Each caption starts on its own line after a leading line break, and the
                    // block goes into the localized duplicate message.
                    info.ErrorText = string.Format(GTLocalizer.GetString(GTStringId.MsgFmt_DuplicateMobile), "\r\n" + StringUtils.ConcatStrings("\r\n", deviceCaptions));
                    info.ErrorType = ErrorType.Critical;
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Unlike the mobile dictionary, this one is keyed by the raw Imei string. It only includes
        /// devices whose features expose an IMEI and whose IMEI is valid.
        /// </summary>
        private void BuildImeiDictionary()
        {
            if (ImeiDict.Count > 0)
                return;
            var devices = Session.GetElementStorageCollection<Device>();
            foreach (var device in devices)
            {
                if (!device.IsImeiVisisble)
                    continue;
                if (!DataValidator.IsImeiValid(device.Imei))
                {
                    continue;
                }
                HashSet<Device> deviceSet;
                if (!ImeiDict.TryGetValue(device.Imei, out deviceSet))
                {
                    deviceSet = new HashSet<Device>();
                    ImeiDict.Add(device.Imei, deviceSet);
                }
                deviceSet.Add(device);
            }
        }

        private void ClearImeiDict()
        {
            ImeiDict.Clear();
        }

        /// <summary>
        /// Called only for a visible, non-empty, valid IMEI, so this device's own key should exist
        /// after the build. A count of 1 means no other device shares it.
        /// </summary>
        private bool IsImeiUnique()
        {
            BuildImeiDictionary();
            return ImeiDict[Imei].Count == 1;
        }

        private bool ValidateImei(ErrorInfo info)
        {
            // A hidden or blank IMEI is accepted, so only filled-in IMEIs are format- and
            // uniqueness-checked.
            if (!IsImeiVisisble)
                return true;
            if (string.IsNullOrEmpty(Imei))
                return true;
            if (!DataValidator.IsImeiValid(Imei))
            {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Sentence_InvalidImei);
                info.ErrorType = ErrorType.Critical;
                return false;
            }
            else if (!IsImeiUnique())
            {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Sentence_DuplicateImei);
                info.ErrorType = ErrorType.Critical;
                return false;
            }
            return true;
        }

        private bool ValidateSmsPassword(ErrorInfo info)
        {
            // SMS password rules apply only when the device supports the GSM protocol family.
            if (!IsSmsPasswordVisible)
                return true;
            if (!DataValidator.IsSmsPasswordValid(SmsPassword))
            {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Sentence_InvalidSmsPassword);
                info.ErrorType = ErrorType.Critical;
                return false;
            }
            return true;
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, so info carries the
        /// first error among mobile number, SMS password and IMEI.
        /// </summary>
        protected override void GetErrorCore(ErrorInfo info)
        {
            if (!ValidateMobileNumber(info))
                return;
            if (!ValidateSmsPassword(info))
                return;
            if (!ValidateImei(info))
                return;
        }

        /// <summary>
        /// Per-property validation for the grid. Other property names leave info untouched, meaning
        /// no error.
        /// </summary>
        protected override void GetPropertyErrorCore(string propertyName, ErrorInfo info)
        {
            switch (propertyName)
            {
                case "MobileNumber":
                    ValidateMobileNumber(info);
                    break;
                case "SmsPassword":
                    ValidateSmsPassword(info);
                    break;
                case "Imei":
                    ValidateImei(info);
                    break;
            }
        }

        #endregion

        #region Serialized Properties

        [LocalizedDisplayName("Device.DeviceType")]
        [SortOrder(0)]
        [Editor(typeof(DeviceTypeEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        public DeviceType DeviceType
        {
            get
            {
                return deviceType;
            }
            set
            {
                // Skips equal values, so a re-selection of the same type keeps the current
                // modification and versions.
                if (value == deviceType)
                    return;
                deviceType = value;
                if (IsLoading)
                    return;
                // Cascades defaults in dependency order. The modification comes from the unit type
                // and the new device type. Hardware then reads the new modification, and firmware
                // reads both. This needs Unit to be non-null outside loading.
                deviceModification = DeviceModificationProvider.GetDefaultDeviceModification(Unit.UnitType, value);
                hardwareVersion = HardwareVersionProvider.GetDefaultHardwareVersion(value, DeviceModification);
                firmwareVersion = FirmwareVersionProvider.GetDefaultFirmwareVersion(value, DeviceModification, HardwareVersion);
                extBoard = ExtBoardProvider.GetDefaultExtBoard();
                // Fields are written directly, so notifications are raised here by hand, with
                // DeviceType raised last after all its dependents.
                OnChanged("DeviceModification");
                OnChanged("HardwareVersion");
                OnChanged("FirmwareVersion");
                OnChanged("ExtBoard");
                OnChanged("DeviceType");
            }
        }

        [LocalizedDisplayName("Device.DeviceModification")]
        [SortOrder(1)]
        [Editor(typeof(DeviceModificationEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        public DeviceModification DeviceModification
        {
            get
            {
                return deviceModification;
            }
            set
            {
                if (value == deviceModification)
                    return;
                deviceModification = value;
                if (IsLoading)
                    return;
                // Same cascade as DeviceType, one level down: the hardware version, then the
                // firmware version from it, then the extension board are reset to defaults.
                hardwareVersion = HardwareVersionProvider.GetDefaultHardwareVersion(DeviceType, value);
                firmwareVersion = FirmwareVersionProvider.GetDefaultFirmwareVersion(DeviceType, value, HardwareVersion);
                extBoard = ExtBoardProvider.GetDefaultExtBoard();
                OnChanged("HardwareVersion");
                OnChanged("FirmwareVersion");
                OnChanged("ExtBoard");
                OnChanged("DeviceModification");
            }
        }

        [LocalizedDisplayName("Device.HardwareVersion")]
        [SortOrder(2)]
        [Editor(typeof(HardwareVersionEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        public HardwareVersion HardwareVersion
        {
            get
            {
                return hardwareVersion;
            }
            set
            {
                // Unlike DeviceType and DeviceModification, these setters cascade nothing. They
                // rely on SetPropertyValue for change tracking.
                SetPropertyValue("HardwareVersion", ref hardwareVersion, value);
            }
        }

        [LocalizedDisplayName("Device.FirmwareVersion")]
        [SortOrder(3)]
        [Editor(typeof(FirmwareVersionEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        public FirmwareVersion FirmwareVersion
        {
            get
            {
                return firmwareVersion;
            }
            set
            {
                SetPropertyValue("FirmwareVersion", ref firmwareVersion, value);
            }
        }

        [LocalizedDisplayName("Device.ExtBoard")]
        [SortOrder(4)]
        [Editor(typeof(ExtBoardEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        public ExtBoard ExtBoard
        {
            get
            {
                return extBoard;
            }
            set
            {
                SetPropertyValue("ExtBoard", ref extBoard, value);
            }
        }

        [LocalizedDisplayName("Device.MobileNumber")]
        [SortOrder(5)]
        [RefreshProperties(RefreshProperties.All)]
        public string MobileNumber
        {
            get
            {
                return mobileNumber;
            }
            set
            {
                SetPropertyValue("MobileNumber", ref mobileNumber, value);
            }
        }

        [LocalizedDisplayName("Device.Imei")]
        [SortOrder(6)]
        [RefreshProperties(RefreshProperties.All)]
        public string Imei
        {
            get
            {
                return imei;
            }
            set
            {
                SetPropertyValue("Imei", ref imei, value);
            }
        }

        /// <summary>
        /// Not shown in the grid. Whether it is null decides if ModbusNetAddress is visible and if
        /// a blank mobile number is allowed.
        /// </summary>
        [Browsable(false)]
        public IModbusNet ModbusNet { get; set; }

        [LocalizedDisplayName("Device.ModbusNetAddress")]
        [SortOrder(8)]
        [RefreshProperties(RefreshProperties.All)]
        public byte? ModbusNetAddress
        {
            get
            {
                return modbusNetAddress;
            }
            set
            {
                SetPropertyValue("ModbusNetAddress", ref modbusNetAddress, value);
            }
        }

        [LocalizedDisplayName("Device.SmsPassword")]
        [SortOrder(9)]
        [RefreshProperties(RefreshProperties.All)]
        public string SmsPassword
        {
            get
            {
                return smsPassword;
            }
            set
            {
                SetPropertyValue("SmsPassword", ref smsPassword, value);
            }
        }

        [LocalizedDisplayName("Device.CsdProtocol")]
        [SortOrder(10)]
        [RefreshProperties(RefreshProperties.All)]
        public CsdProtocol CsdProtocol
        {
            get
            {
                return csdProtocol;
            }
            set
            {
                SetPropertyValue("CsdProtocol", ref csdProtocol, value);
            }
        }

        #endregion

        #region IDevice Properties

        #region State

        IDeviceState IDevice.State { get; set; }

        #endregion

        #region Unit

        IUnit IDevice.Unit
        {
            get
            {
                return Unit;
            }
            set
            {
                // Casts to the concrete Unit, so assigning another IUnit implementation throws
                // InvalidCastException.
                Unit = (Unit)value;
            }
        }

        #endregion

        #region Inputs

        IInput[] IDevice.Inputs { get; set; }

        [LocalizedDisplayName("Device.Inputs")]
        [SortOrder(11)]
        [TypeConverter(typeof(CollectionConverter))]
        [Editor(typeof(InputsCollectionEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        public IElementList<IInput> EditorInputs
        {
            get
            {
                if (editorInputsWrapper == null)
                {
                    // Shows only inputs numbered up to the feature's InputsCount, sorted by
                    // number. For example, with InputsCount 8, inputs 1–8 of the 16 defaults
                    // appear. The list stays cached until OnChanged resets it.
                    var source = AsIDevice.Inputs.Where(input => input.Number <= AsIDevice.GetFeatures().InputsCount).OrderBy(input => input.Number).Cast<Input>();
                    editorInputsWrapper = new ElementList<Input, IInput>(source, Session);
                }
                return editorInputsWrapper;
            }
        }

        #endregion

        #region Outputs

        IOutput[] IDevice.Outputs { get; set; }

        [LocalizedDisplayName("Device.Outputs")]
        [SortOrder(12)]
        [TypeConverter(typeof(CollectionConverter))]
        [Editor(typeof(OutputsCollectionEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        public IElementList<IOutput> EditorOutputs
        {
            get
            {
                if (editorOutputsWrapper == null)
                {
                    // Every output is shown, sorted by number, with no feature filter.
                    var source = AsIDevice.Outputs.OrderBy(output => output.Number).Cast<Output>();
                    editorOutputsWrapper = new ElementList<Output, IOutput>(source, Session);
                }
                return editorOutputsWrapper;
            }
        }
        #endregion

        #region Partitions

        IPartition[] IDevice.Partitions { get; set; }

        [LocalizedDisplayName("Device.Partitions")]
        [SortOrder(13)]
        [TypeConverter(typeof(CollectionConverter))]
        [Editor(typeof(PartitionsCollectionEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        public IElementList<IPartition> EditorPartitions
        {
            get
            {
                if (editorPartitionsWrapper == null)
                {
                    // With the partitions feature, partitions 1–4 are shown. Without it, the limit
                    // is 0, and since default partitions are numbered from 1, the list is empty.
                    var source = AsIDevice.Partitions.Where(partition => partition.Number <= (IsPartitionsVisisble ? 4 : 0))
                        .OrderBy(partition => partition.Number).Cast<Partition>();
                    editorPartitionsWrapper = new ElementList<Partition, IPartition>(source, Session);
                }
                return editorPartitionsWrapper;
            }
        }
        #endregion

        #region DeviceInfo

        IDeviceInfo IDevice.DeviceInfo { get; set; }

        #endregion

        #region ConfigurationInfo

        IConfigurationInfo IDevice.ConfigurationInfo { get; set; }

        #endregion

        #endregion
    }
}
