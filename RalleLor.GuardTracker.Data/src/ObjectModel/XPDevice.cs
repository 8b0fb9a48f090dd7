/*
 * Persists a tracked device through XPO and owns its inputs, outputs, partitions, state, unit link
 * and info records, exposing them both through the IDevice interface and to a property-grid
 * editor. A new device gets default settings and 7 outputs, 16 inputs and 4 partitions. Which
 * properties and children are shown depends on the feature set that GetFeatures derives from the
 * device's type, modification, versions and board. Changing those properties resets dependent
 * settings and the cached filtered child lists. Validation runs as a fixed chain that stops at the
 * first failure; mobile number and IMEI uniqueness use lookup dictionaries shared by all devices
 * of one session and cleared whenever a relevant value changes, or a device loads or is deleted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using DevExpress.Xpo;
using DevExpress.Xpo.DB;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Communications.Gsm;
using RalleLor.GuardTracker.Common.DataEditor.Attributes;
using RalleLor.GuardTracker.Common.DataEditor.TypeConverters;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.UI.DataEditor.CollectionEditor;
using RalleLor.GuardTracker.Common.UI.DataEditor.ComboEditor;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.Extensions;

using DevExpress.Data.Filtering;
using DevExpress.XtraEditors.DXErrorProvider;

namespace RalleLor.GuardTracker.Data.ObjectModel {
    internal class XPDevice : XPValidatedElement, IDevice {
        private string smsPassword;
        private string mobileNumber;
        private CsdProtocol csdProtocol;

        /// <summary>
        /// Two-way link: the State setter also sets the state's Device back-reference.
        /// </summary>
        private XPDeviceState state;
        private XPUnit unit;

        private DeviceType deviceType;
        private DeviceModification deviceModification;
        private HardwareVersion hardwareVersion;
        private FirmwareVersion firmwareVersion;
        private ExtBoard extBoard;

        /// <summary>
        /// Lazily built filtered views over the inner collections. The plain wrappers back the
        /// IDevice arrays; the editor wrappers back the property grid. The input and partition
        /// wrappers are reset in OnChanged when a feature-defining property changes, because their
        /// filters read the feature set.
        /// </summary>
        private XPElementList<XPInput, IInput> inputsWrapper;
        private XPElementList<XPInput, IInput> editorInputsWrapper;
        private XPElementList<XPOutput, IOutput> outputsWrapper;
        private XPElementList<XPOutput, IOutput> editorOutputsWrapper;
        private XPElementList<XPPartition, IPartition> partitionsWrapper;
        private XPElementList<XPPartition, IPartition> editorPartitionsWrapper;
        private string imei;

        /// <summary>
        /// Null means no address is set; ValidateModbusNetAddress treats null as an error only
        /// while the device sits on a Modbus net and the feature is supported.
        /// </summary>
        private byte? modbusNetAddress;
        private XPModbusNet modbusNet;

        private XPDeviceInfo deviceInfo;
        private XPConfigurationInfo configurationInfo;

        public XPDevice(Session session) : base(session) {
        }

        [Browsable(false)]
        [Aggregated]
        public XPDeviceState State {
            get { return state; }
            // The previous state loses its back-reference only if it still points at this device,
            // so a link another device has since taken is left alone. While loading, only the
            // field is stored: no back-reference is set and no change is raised.
            set {
                if (value == state) {
                    return;
                }
                XPDeviceState prevState = state;
                state = value;
                if(IsLoading) {
                    return;
                }
                if(prevState != null && prevState.Device == this) {
                    prevState.Device = null;
                }
                if(state != null) {
                    state.Device = this;
                }
                OnChanged(nameof(State));
            }
        }

        [LocalizedDisplayName("Device.ModbusNet")]
        [Editor(typeof(LookUpEditor<IModbusNet>), typeof(UITypeEditor))]
        [TypeConverter(typeof(NonExpandableTypeConverter))]
        [RefreshProperties(RefreshProperties.All)]
        [Association]
        [SortOrder(7)]
        public XPModbusNet ModbusNet {
            get { return modbusNet; }
            set {
                // SetPropertyValue raises the change that the RefreshProperties attribute turns
                // into a full grid refresh, so ModbusNetAddress appears or disappears with this
                // value.
                SetPropertyValue(nameof(ModbusNet), ref modbusNet, value);
            }
        }

        [Association]
        [Aggregated]
        [Browsable(false)]
        public XPCollection<XPInput> InnerInputs { get { return GetCollection<XPInput>(nameof(InnerInputs)); } }

        [Association]
        [Aggregated]
        [Browsable(false)]
        public XPCollection<XPOutput> InnerOutputs { get { return GetCollection<XPOutput>(nameof(InnerOutputs)); } }

        [Association]
        [Aggregated]
        [Browsable(false)]
        public XPCollection<XPPartition> InnerPartitions { get { return GetCollection<XPPartition>(nameof(InnerPartitions)); } }

        [Browsable(false)]
        public XPUnit Unit {
            get { return unit; }
            // Same two-way linking as State: clear the old unit's back-reference if it still names
            // this device, point the new unit at this device, and skip both steps during loading.
            set {
                if (value == unit) {
                    return;
                }
                XPUnit prevUnit = unit;
                unit = value;
                if(IsLoading) {
                    return;
                }
                if(prevUnit != null && prevUnit.Device == this) {
                    prevUnit.Device = null;
                }
                if(unit != null) {
                    unit.Device = this;
                }
                OnChanged(nameof(Unit));
            }
        }

        [Browsable(false)]
        [Aggregated]
        public XPDeviceInfo DeviceInfo {
            get { return deviceInfo; }
            set {
                SetPropertyValue(nameof(DeviceInfo), ref deviceInfo, value);
            }
        }

        [Browsable(false)]
        [Aggregated]
        public XPConfigurationInfo ConfigurationInfo {
            get { return configurationInfo; }
            set {
                // Same two-way linking as State, applied to the configuration record.
                if(value == configurationInfo) {
                    return;
                }
                XPConfigurationInfo prevConfig = configurationInfo;
                configurationInfo = value;
                if(IsLoading) {
                    return;
                }
                if(prevConfig != null && prevConfig.Device == this) {
                    prevConfig.Device = null;
                }
                if(configurationInfo != null) {
                    configurationInfo.Device = this;
                }
                OnChanged(nameof(ConfigurationInfo));
            }
        }

        /// <summary>
        /// Each flag asks the current feature set, so the answer changes with DeviceType,
        /// DeviceModification, HardwareVersion, FirmwareVersion or ExtBoard.
        /// </summary>
        private bool IsSmsPasswordVisible { get { return this.GetFeatures().IsProtocolSupported(ProtocolFamily.Sms); } }
        private bool IsImeiVisisble { get { return this.GetFeatures().IMEI; } }
        private bool IsCsdProtocolVisisble { get { return this.GetFeatures().CSD; } }
        private bool IsPartitionsVisisble { get { return this.GetFeatures().Partitions; } }

        [Browsable(false)]
        public bool IsModbusNetSupported { get { return this.GetFeatures().Modbus; } }

        /// <summary>
        /// The address matters only when the feature is supported and a net is actually chosen;
        /// with no net, ValidateMobileNumber also loses its empty-number exemption.
        /// </summary>
        private bool IsModbusNetAddressVisible { get { return IsModbusNetSupported && ModbusNet != null; } }

        /// <summary>
        /// Static caches keyed by the session's hash code, so every device in one session shares
        /// one dictionary. Each entry holds a weak reference; the dictionary stays alive only while
        /// some device keeps it in its instance field.
        /// </summary>
        private static Dictionary<int, WeakReference> mobileNumberCache = new Dictionary<Int32, WeakReference>();
        private static Dictionary<int, WeakReference> imeiCache = new Dictionary<Int32, WeakReference>();

        private Dictionary<string, HashSet<XPDevice>> MobileNumberDictionary {
            get {
                Dictionary<string, HashSet<XPDevice>> dictionary = null;
                // Lookup and creation run under a lock on the static cache. When the weak target
                // is gone, dead entries for other sessions are pruned before a fresh empty
                // dictionary is registered for this session.
                lock (mobileNumberCache) {
                    if (mobileNumberCache.TryGetValue(Session.GetHashCode(), out WeakReference node)) {
                        dictionary = node.Target as Dictionary<string, HashSet<XPDevice>>;
                    }
                    if (dictionary == null) {
                        var toRemove = mobileNumberCache.Where((keyValuePair) => !keyValuePair.Value.IsAlive).Select((keyValuePair) => keyValuePair.Key).ToArray();
                        foreach (var key in toRemove) {
                            mobileNumberCache.Remove(key);
                        }
                        dictionary = new Dictionary<string, HashSet<XPDevice>>();
                        mobileNumberCache.Add(Session.GetHashCode(), new WeakReference(dictionary));
                    }
                }

                // Storing the dictionary in an instance field keeps a strong reference, so it is
                // not collected while this device is reachable.
                mobileNumberDictionary = dictionary;
                return dictionary;
            }
        }

        /// <summary>
        /// Same scheme as MobileNumberDictionary, applied to IMEIs and the imeiCache.
        /// </summary>
        Dictionary<string, HashSet<XPDevice>> ImeiDictionary {
            get {
                Dictionary<string, HashSet<XPDevice>> dictionary = null;
                lock (imeiCache) {
                    if (imeiCache.TryGetValue(Session.GetHashCode(), out WeakReference node)) {
                        dictionary = node.Target as Dictionary<string, HashSet<XPDevice>>;
                    }
                    if (dictionary == null) {
                        var toRemove = imeiCache.Where((keyValuePair) => !keyValuePair.Value.IsAlive).Select((keyValuePair) => keyValuePair.Key).ToArray();
                        foreach (var key in toRemove) {
                            imeiCache.Remove(key);
                        }
                        dictionary = new Dictionary<string, HashSet<XPDevice>>();
                        imeiCache.Add(Session.GetHashCode(), new WeakReference(dictionary));
                    }
                }
                imeiDictionary = dictionary;
                return dictionary;
            }
        }

        private Dictionary<string, HashSet<XPDevice>> mobileNumberDictionary;
        private Dictionary<string, HashSet<XPDevice>> imeiDictionary;

        /// <summary>
        /// Numbers 1 and 2 become relays named by their own number; higher numbers become outputs
        /// numbered from 1 again. For example, number 5 gives a non-relay named with the output
        /// caption and 3.
        /// </summary>
        private XPOutput CreateDefaultOutput(int number) {
            XPOutput output = new XPOutput(Session);
            output.Number = number;
            output.Hidden = false;
            output.Device = this;
            if (number <= 2) {
                output.Relay = true;
                output.Name = string.Format("{0} {1}", GTLocalizer.GetString(GTStringId.Caption_Relay), number);
                output.ActionOnDescription = GTLocalizer.GetString(GTStringId.Caption_RelayActionOn);
                output.ActiveStateDescription = GTLocalizer.GetString(GTStringId.Caption_RelayActiveStateDescription);
                output.ActionOffDescription = GTLocalizer.GetString(GTStringId.Caption_RelayActionOff);
                output.PassiveStateDescription = GTLocalizer.GetString(GTStringId.Caption_RelayPassiveStateDescription);
            } else {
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
        /// Inputs start digital and visible, with ON and OFF as their active and passive SMS
        /// identifiers and an SMS identifier derived from the number.
        /// </summary>
        private XPInput CreateDefaultInput(int number) {
            XPInput input = new XPInput(Session);
            input.Number = number;
            input.Analog = false;
            input.Name = string.Format("{0} {1}", GTLocalizer.GetString(GTStringId.Caption_Input), number);
            input.ActiveStateSmsIdentifier = "ON";
            input.ActiveStateDescription = GTLocalizer.GetString(GTStringId.Caption_InputActiveStateDescription);
            input.PassiveStateSmsIdentifier = "OFF";
            input.PassiveStateDescription = GTLocalizer.GetString(GTStringId.Caption_InputPassiveStateDescription);
            input.SmsIdentifier = DefaultData.GetInputSmsIdentifier(number);
            input.Hidden = false;
            input.Device = this;
            return input;
        }
        private XPPartition CreateDefaultPartition(int number) {
            XPPartition partition = new XPPartition(Session);
            partition.Number = number;
            partition.SmsIdentifier = DefaultData.GetPartitionSmsIdentifier(number);
            // The localized caption is used as a format string with the partition number as its
            // single argument.
            partition.Name = string.Format(GTLocalizer.GetString(GTStringId.CaptionFormat_DefaultPartitionName), number);
            partition.Hidden = false;
            partition.Device = this;
            return partition;
        }
        /// <summary>
        /// Adds the names of properties the current feature set does not support, so they are
        /// filtered out. ModbusNetAddress is filtered whenever no net is chosen, even on
        /// Modbus-capable devices.
        /// </summary>
        protected override void FillFilteredProperties(List<string> list) {
            base.FillFilteredProperties(list);
            if(!IsSmsPasswordVisible) {
                list.Add(nameof(SmsPassword));
            }
            if(!IsPartitionsVisisble) {
                list.Add(nameof(EditorPartitions));
            }
            if(!IsImeiVisisble) {
                list.Add(nameof(Imei));
            }
            if(!IsCsdProtocolVisisble) {
                list.Add(nameof(CsdProtocol));
            }
            if(!IsModbusNetSupported) {
                list.Add(nameof(ModbusNet));
            }
            if(!IsModbusNetAddressVisible) {
                list.Add(nameof(ModbusNetAddress));
            }
        }
        protected override void OnChanged(string propertyName, object oldValue, object newValue) {
            // These five properties define the feature set, which sets the input count and whether
            // partitions exist. Dropping the cached input and partition wrappers makes the next
            // read rebuild them with the new filters.
            if(propertyName == nameof(DeviceType) ||
               propertyName == nameof(DeviceModification) ||
               propertyName == nameof(FirmwareVersion) ||
               propertyName == nameof(HardwareVersion) ||
               propertyName == nameof(ExtBoard)) {
                inputsWrapper = null;
                editorInputsWrapper = null;
                partitionsWrapper = null;
                editorPartitionsWrapper = null;
            }
            // Any number change makes the session-wide mobile lookup stale. Clearing it makes the
            // next uniqueness check rebuild it from all devices in the session.
            if(propertyName == nameof(MobileNumber)) {
                ClearMobileNumberDictionary();
            }
            // IMEI visibility depends on the feature set, so type changes also affect which
            // devices the IMEI lookup should hold.
            if(propertyName == nameof(Imei) ||
               propertyName == nameof(DeviceType) ||
               propertyName == nameof(DeviceModification) ||
               propertyName == nameof(FirmwareVersion) ||
               propertyName == nameof(HardwareVersion) ||
               propertyName == nameof(ExtBoard)) {
                ClearImeiDictionary();
            }
            base.OnChanged(propertyName, oldValue, newValue);
        }
        /// <summary>
        /// A deleted or freshly loaded device changes the set of devices the shared lookups
        /// describe, so both are emptied and rebuilt on the next check.
        /// </summary>
        protected override void OnDeleted() {
            ClearMobileNumberDictionary();
            ClearImeiDictionary();
            base.OnDeleted();
        }
        protected override void OnLoaded() {
            ClearMobileNumberDictionary();
            ClearImeiDictionary();
            base.OnLoaded();
        }
        /// <summary>
        /// Linear scan by Number; returns the first match, or null when no child has that number.
        /// Assign uses these to pair children between two devices.
        /// </summary>
        public XPInput GetInputByNumber(int number) {
            foreach (XPInput xpInput in InnerInputs) {
                if (xpInput.Number == number) {
                    return xpInput;
                }
            }

            return null;
        }
        public XPOutput GetOutputByNumber(int number) {
            foreach (XPOutput xpOutput in InnerOutputs) {
                if (xpOutput.Number == number) {
                    return xpOutput;
                }
            }
            return null;
        }
        public XPPartition GetPartitionByNumber(int number) {
            foreach (XPPartition xpPartition in InnerPartitions) {
                if (xpPartition.Number == number) {
                    return xpPartition;
                }
            }
            return null;
        }
        public override void AfterConstruction() {
            base.AfterConstruction();

            // Default owned records are created in the same session; the State and
            // ConfigurationInfo setters also set their Device back-references.
            State = new XPDeviceState(Session);
            SmsPassword = "PASSWORD";
            CsdProtocol = CsdProtocol.Default;
            DeviceInfo = new XPDeviceInfo(Session);
            ConfigurationInfo = new XPConfigurationInfo(Session);

            // Default child counts are fixed here: 7 outputs (relays 1–2, outputs 3–7), 16 inputs
            // and 4 partitions. The feature set later decides how many inputs and partitions are
            // exposed.
            for (int i = 1; i <= 7; i++) {
                InnerOutputs.Add(CreateDefaultOutput(i));
            }
            for (int i = 1; i <= 16; i++) {
                InnerInputs.Add(CreateDefaultInput(i));
            }
            for (int i = 1; i <= 4; i++) {
                InnerPartitions.Add(CreateDefaultPartition(i));
            }
        }
        public override void Assign(XPElement obj) {
            XPDevice copyable = obj as XPDevice;
            if(copyable == null) {
                return;
            }
            // DeviceType comes first because its setter, and then DeviceModification's, reset
            // modification, versions and board to defaults; the explicit assignments after it then
            // override those defaults. The DeviceType setter reads Unit.UnitType, so this device
            // needs a Unit.
            DeviceType = copyable.DeviceType;
            DeviceModification = copyable.DeviceModification;
            HardwareVersion = copyable.HardwareVersion;
            FirmwareVersion = copyable.FirmwareVersion;
            ExtBoard = copyable.ExtBoard;
            SmsPassword = copyable.SmsPassword;
            CsdProtocol = copyable.CsdProtocol;
            MobileNumber = copyable.MobileNumber;
            Imei = copyable.Imei;
            ModbusNetAddress = copyable.ModbusNetAddress;
            ModbusNet = copyable.ModbusNet;
            // Children are paired by Number, not by position. A child with no source of the same
            // number keeps its values, and source children with no match here are ignored.
            foreach (XPInput input in InnerInputs) {
                XPInput sourceInput = copyable.GetInputByNumber(input.Number);
                if(sourceInput == null) {
                    continue;
                }
                input.Assign(sourceInput);
            }
            foreach (XPOutput output in InnerOutputs) {
                XPOutput sourceOutput = copyable.GetOutputByNumber(output.Number);
                if(sourceOutput == null) {
                    continue;
                }
                output.Assign(sourceOutput);
            }
            foreach (XPPartition partition in InnerPartitions) {
                XPPartition sourcePartition = copyable.GetPartitionByNumber(partition.Number);
                if(sourcePartition == null) {
                    continue;
                }
                partition.Assign(sourcePartition);
            }
        }
        /// <summary>
        /// Double dispatch: each overload picks the visitor method for this device's type, through
        /// the interface or the persistent class.
        /// </summary>
        public override void Visit(IElementVisitor visitor) {
            visitor.Visit((IDevice)this);
        }
        public override void Visit(IXPElementVisitor visitor) {
            visitor.Visit(this);
        }
        public override String ToString() {
            return this.GetCaption();
        }
        /// <summary>
        /// A device on a Modbus net that supports the feature may have no mobile number; otherwise
        /// the number must be valid and unique. The duplicate message lists the other devices' unit
        /// captions, sorted by unit number, each on its own line.
        /// </summary>
        private bool ValidateMobileNumber(ErrorInfo info) {
            if (IsModbusNetAddressVisible && string.IsNullOrEmpty(MobileNumber)) {
                return true;
            } else if (!DataValidator.IsMobileValid(MobileNumber)) {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_InvalidMobile);
                info.ErrorType = ErrorType.Critical;
                return false;
            } else if (!IsMobileNumberUnique(out HashSet<XPDevice> deviceSet)) {
                // Sorting reads device.Unit.Number, so each device sharing the number needs a
                // Unit.
                string[] caption = deviceSet.Where((device) => device != this).OrderBy((device) => device.Unit.Number).Select((device) => device.Unit.GetCaption()).ToArray();
                info.ErrorText = String.Format(GTLocalizer.GetString(GTStringId.MsgFmt_DuplicateMobile), "\r\n" + StringUtils.ConcatStrings("\r\n", caption));
                info.ErrorType = ErrorType.Critical;
                return false;
            } else {
                return true;
            }
        }
        /// <summary>
        /// A non-empty dictionary counts as built. The query uses InTransaction evaluation, so
        /// uncommitted changes in this session are included. Devices with invalid numbers are left
        /// out, and devices are grouped by the key GetMobileNumberKey derives. If no device has a
        /// valid number, the dictionary stays empty and is queried again on the next call.
        /// </summary>
        private void BuildMobileNumberDictionary() {
            if (MobileNumberDictionary.Count > 0) {
                return;
            }
            XPCollection<XPDevice> collection = new XPCollection<XPDevice>(PersistentCriteriaEvaluationBehavior.InTransaction, Session, null);
            foreach (XPDevice source in collection) {
                if (!DataValidator.IsMobileValid(source.MobileNumber)) {
                    continue;
                }
                HashSet<XPDevice> destination;
                string key = CompareUtils.GetMobileNumberKey(source.MobileNumber);
                if (!MobileNumberDictionary.TryGetValue(key, out destination)) {
                    destination = new HashSet<XPDevice>();
                    MobileNumberDictionary.Add(key, destination);
                }
                destination.Add(source);
            }
        }
        private void ClearMobileNumberDictionary() {
            MobileNumberDictionary.Clear();
        }
        /// <summary>
        /// Runs only after ValidateMobileNumber has confirmed the number is valid, so this device's
        /// own key is in the dictionary. A count of 1 means this device alone; 2 or more means a
        /// duplicate, and deviceSet lets the caller name the others.
        /// </summary>
        private bool IsMobileNumberUnique(out HashSet<XPDevice> deviceSet) {
            BuildMobileNumberDictionary();
            string mobileNumberKey = CompareUtils.GetMobileNumberKey(MobileNumber);
            deviceSet = MobileNumberDictionary[mobileNumberKey];
            return deviceSet.Count == 1;
        }
        
        /// <summary>
        /// Empty IMEIs are allowed, and so is any value when the feature set has no IMEI. Otherwise
        /// the format is checked first and uniqueness second.
        /// </summary>
        private bool ValidateImei(ErrorInfo info) {
            if (!IsImeiVisisble) {
                return true;
            }
            if(string.IsNullOrEmpty(Imei)) {
                return true;
            }
            if(!DataValidator.IsImeiValid(Imei)) {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Sentence_InvalidImei);
                info.ErrorType = ErrorType.Critical;
                return false;
            }
            if(!IsImeiUnique()) {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Sentence_DuplicateImei);
                info.ErrorType = ErrorType.Critical;
                return false;
            }
            return true;
        }
        private bool IsImeiUnique() {
            BuildImeiDictionary();
            // Keys are the raw IMEI strings with no normalization, so the lookup uses Imei exactly
            // as stored; the format check in ValidateImei runs first, so this device's entry is
            // present.
            return ImeiDictionary[Imei].Count == 1;
        }
        /// <summary>
        /// Only devices whose own feature set shows an IMEI and whose value is valid are indexed,
        /// so hidden or malformed IMEIs never count as duplicates. As with the mobile lookup, an
        /// empty result is rebuilt on the next call.
        /// </summary>
        private void BuildImeiDictionary() {
            if(ImeiDictionary.Count > 0) {
                return;
            }
            XPCollection<XPDevice> collection = new XPCollection<XPDevice>(PersistentCriteriaEvaluationBehavior.InTransaction, Session, null);
            foreach(XPDevice source in collection) {
                if(!source.IsImeiVisisble) {
                    continue;
                }
                if(!DataValidator.IsImeiValid(source.Imei)) {
                    continue;
                }
                HashSet<XPDevice> destination;
                if(!ImeiDictionary.TryGetValue(source.Imei, out destination)) {
                    destination = new HashSet<XPDevice>();
                    ImeiDictionary.Add(source.Imei, destination);
                }
                destination.Add(source);
            }
        }
        private void ClearImeiDictionary() {
            ImeiDictionary.Clear();
        }
        
        /// <summary>
        /// Checks run in order: no check when the address is not shown, then presence, then range
        /// (the message is formatted with 1 and 247 as bounds), then uniqueness within the same
        /// net.
        /// </summary>
        private bool ValidateModbusNetAddress(ErrorInfo info) {
            if (!IsModbusNetAddressVisible) {
                return true;
            } else if (!ModbusNetAddress.HasValue) {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_ModbusNetAddressEmpty);
                info.ErrorType = ErrorType.Critical;
                return false;
            } else if (!DataValidator.IsModbusNetAddressValid(ModbusNetAddress.Value)) {
                info.ErrorText = String.Format(GTLocalizer.GetString(GTStringId.MsgFmt_ModbusNetAddressInvalid), (byte)1, (byte)247);
                info.ErrorType = ErrorType.Critical;
                return false;
            } else if (!IsModbusNetAddressUnique()) {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Msg_DuplicateModbusNetAddress);
                info.ErrorType = ErrorType.Critical;
                return false;
            } else {
                return true;
            }
        }

        /// <summary>
        /// Unlike the mobile and IMEI checks, this scans the net's devices each time and uses no
        /// cache. ModbusNet is non-null here because the caller has already checked
        /// IsModbusNetAddressVisible. Other devices count only if their address is shown and valid.
        /// </summary>
        private bool IsModbusNetAddressUnique() {
            XPDevice wrongItem = ModbusNet.InnerDevices.FirstOrDefault((device) =>
                device.IsModbusNetAddressVisible &&
                device != this &&
                DataValidator.IsModbusNetAddressValid(device.ModbusNetAddress) &&
                device.ModbusNetAddress.Value == ModbusNetAddress.Value);

            return wrongItem == null;
        }

        private bool ValidateSmsPassword(ErrorInfo info) {
            if (!IsSmsPasswordVisible) {
                return true;
            } else if (!DataValidator.IsSmsPasswordValid(SmsPassword)) {
                info.ErrorText = GTLocalizer.GetString(GTStringId.Sentence_InvalidSmsPassword);
                info.ErrorType = ErrorType.Critical;
                return false;
            } else {
                return true;
            }
        }
        /// <summary>
        /// Every child writes into the same ErrorInfo, and FirstOrDefault stops at the first child
        /// that leaves a critical error, so info keeps that child's message.
        /// </summary>
        private bool ValidateInputs(ErrorInfo info) {
            IInput wrongInput = InnerInputs.FirstOrDefault((input) => {
                input.GetError(info);
                return info.ErrorType == ErrorType.Critical;
            });
            return wrongInput == null;
        }
        private bool ValidateOutputs(ErrorInfo info) {
            IOutput wrongOutput = InnerOutputs.FirstOrDefault((output) => {
                output.GetError(info);
                return info.ErrorType == ErrorType.Critical;
            });
            return wrongOutput == null;
        }
        private bool ValidatePartitions(ErrorInfo info) {
            IPartition wrongPartition = InnerPartitions.FirstOrDefault((partition) => {
                partition.GetError(info);
                return info.ErrorType == ErrorType.Critical;
            });
            return wrongPartition == null;
        }
        /// <summary>
        /// Order matters: the first failing check decides the reported error, and later checks do
        /// not run. For example, an invalid mobile number hides a duplicate IMEI until the number
        /// is fixed.
        /// </summary>
        protected override void GetErrorCore(ErrorInfo info) {
            if(!ValidateMobileNumber(info)) {
                return;
            }
            if(!ValidateSmsPassword(info)) {
                return;
            }
            if(!ValidateImei(info)) {
                return;
            }
            if (!ValidateModbusNetAddress(info)) {
                return;
            }
            if(!ValidateInputs(info)) {
                return;
            }
            if(!ValidateOutputs(info)) {
                return;
            }
            if(!ValidatePartitions(info)) {
                return;
            }
        }
        /// <summary>
        /// Per-property validation for the editor; the collection cases use the names Inputs,
        /// Outputs and Partitions as strings, not the editor property names. Unknown names leave
        /// info untouched.
        /// </summary>
        protected override void GetPropertyErrorCore(string propertyName, ErrorInfo info) {
            switch (propertyName) {
                case nameof(MobileNumber):
                ValidateMobileNumber(info);
                break;
                case nameof(SmsPassword):
                ValidateSmsPassword(info);
                break;
                case nameof(Imei):
                ValidateImei(info);
                break;
                case nameof(ModbusNetAddress):
                ValidateModbusNetAddress(info);
                break;
                case "Inputs":
                ValidateInputs(info);
                break;
                case "Outputs":
                ValidateOutputs(info);
                break;
                case "Partitions":
                ValidatePartitions(info);
                break;
            }
        }

        [LocalizedDisplayName("Device.DeviceType")]
        [Editor(typeof(DeviceTypeEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [SortOrder(0)]
        public DeviceType DeviceType {
            get { return deviceType; }
            // Changing the type cascades defaults: modification from the unit type and new type,
            // then hardware version, firmware version and board, each derived from the values
            // before it. The fields are set directly and the change notifications follow together,
            // with DeviceType last. This path reads Unit.UnitType, so a Unit is needed.
            set {
                if(value == deviceType) {
                    return;
                }
                deviceType = value;
                if(IsLoading) {
                    return;
                }
                deviceModification = DeviceModificationProvider.GetDefaultDeviceModification(Unit.UnitType, value);
                hardwareVersion = HardwareVersionProvider.GetDefaultHardwareVersion(value, DeviceModification);
                firmwareVersion = FirmwareVersionProvider.GetDefaultFirmwareVersion(value, DeviceModification, HardwareVersion);
                extBoard = ExtBoardProvider.GetDefaultExtBoard();
                OnChanged(nameof(DeviceModification));
                OnChanged(nameof(HardwareVersion));
                OnChanged(nameof(FirmwareVersion));
                OnChanged(nameof(ExtBoard));
                OnChanged(nameof(DeviceType));
            }
        }

        [LocalizedDisplayName("Device.DeviceModification")]
        [Editor(typeof(DeviceModificationEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [SortOrder(1)]
        public DeviceModification DeviceModification {
            get { return deviceModification; }
            // Same cascade as DeviceType, one level down: hardware version, firmware version and
            // board are reset to defaults for the new modification before the notifications are
            // raised.
            set {
                if(value == deviceModification) {
                    return;
                }
                deviceModification = value;
                if(IsLoading) {
                    return;
                }
                hardwareVersion = HardwareVersionProvider.GetDefaultHardwareVersion(DeviceType, value);
                firmwareVersion = FirmwareVersionProvider.GetDefaultFirmwareVersion(DeviceType, value, HardwareVersion);
                extBoard = ExtBoardProvider.GetDefaultExtBoard();
                OnChanged(nameof(HardwareVersion));
                OnChanged(nameof(FirmwareVersion));
                OnChanged(nameof(ExtBoard));
                OnChanged(nameof(DeviceModification));
            }
        }

        [LocalizedDisplayName("Device.HardwareVersion")]
        [Editor(typeof(HardwareVersionEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [SortOrder(2)]
        public HardwareVersion HardwareVersion {
            get { return hardwareVersion; }
            set {
                // Set through SetPropertyValue, so the OnChanged override drops the input and
                // partition wrappers and the IMEI lookup, but unlike DeviceType no other property
                // is reset.
                SetPropertyValue(nameof(HardwareVersion), ref hardwareVersion, value);
            }
        }

        [LocalizedDisplayName("Device.FirmwareVersion")]
        [Editor(typeof(FirmwareVersionEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [SortOrder(3)]
        public FirmwareVersion FirmwareVersion {
            get { return firmwareVersion; }
            set {
                SetPropertyValue(nameof(FirmwareVersion), ref firmwareVersion, value);
            }
        }

        [LocalizedDisplayName("Device.ExtBoard")]
        [Editor(typeof(ExtBoardEditor), typeof(UITypeEditor))]
        [RefreshProperties(RefreshProperties.All)]
        [SortOrder(4)]
        public ExtBoard ExtBoard {
            get { return extBoard; }
            set {
                SetPropertyValue(nameof(ExtBoard), ref extBoard, value);
            }
        }

        [LocalizedDisplayName("Device.MobileNumber")]
        [Size(255)]
        [RefreshProperties(RefreshProperties.All)]
        [SortOrder(5)]
        public string MobileNumber {
            get { return mobileNumber; }
            set {
                // The change notification reaches the OnChanged override, which clears the shared
                // mobile lookup for the session.
                SetPropertyValue(nameof(MobileNumber), ref mobileNumber, value);
            }
        }

        [LocalizedDisplayName("Device.Imei")]
        [Size(15)]
        [RefreshProperties(RefreshProperties.All)]
        [SortOrder(6)]
        public string Imei {
            get { return imei; }
            set {
                // Size(15) limits the stored column to 15 characters; the change also clears the
                // shared IMEI lookup.
                SetPropertyValue(nameof(Imei), ref imei, value);
            }
        }

        IModbusNet IDevice.ModbusNet {
            get {
                return ModbusNet;
            }
            set {
                // The interface accepts any IModbusNet, but the cast requires an XPModbusNet; null
                // passes through and removes the device from its net.
                ModbusNet = (XPModbusNet)value;
            }
        }

        [LocalizedDisplayName("Device.ModbusNetAddress")]
        [RefreshProperties(RefreshProperties.All)]
        [SortOrder(8)]
        public Byte? ModbusNetAddress {
            get { return modbusNetAddress; }
            set {
                SetPropertyValue(nameof(ModbusNetAddress), ref modbusNetAddress, value);
            }
        }

        [LocalizedDisplayName("Device.SmsPassword")]
        [Size(255)]
        [RefreshProperties(RefreshProperties.All)]
        [SortOrder(9)]
        public string SmsPassword {
            get { return smsPassword; }
            set {
                SetPropertyValue(nameof(SmsPassword), ref smsPassword, value);
            }
        }

        [LocalizedDisplayName("Device.CsdProtocol")]
        [RefreshProperties(RefreshProperties.All)]
        [SortOrder(10)]
        public CsdProtocol CsdProtocol {
            get { return csdProtocol; }
            set {
                SetPropertyValue(nameof(CsdProtocol), ref csdProtocol, value);
            }
        }

        IDeviceState IDevice.State {
            get { return State; }
            set {
                State = (XPDeviceState)value;
            }
        }
        IUnit IDevice.Unit {
            get { return Unit; }
            set {
                Unit = (XPUnit)value;
            }
        }
        /// <summary>
        /// Returns a new array snapshot on each read, built from a cached view of visible inputs
        /// numbered up to the feature set's input count. For example, a count of 8 exposes inputs
        /// 1–8 of the 16 created by default. The setter is not supported.
        /// </summary>
        IInput[] IDevice.Inputs {
            get {
                if (inputsWrapper == null) {
                    List<CriteriaOperator> filter = new List<CriteriaOperator>();
                    filter.Add(CriteriaOperator.Parse("[Hidden] == false"));
                    filter.Add(CriteriaOperator.Parse("[Number] <= ?", this.GetFeatures().InputsCount));
                    CriteriaOperator filterOp = new GroupOperator(GroupOperatorType.And, filter);
                    XPCollection<XPInput> collection = new XPCollection<XPInput>(InnerInputs, filterOp);

                    collection.Sorting.Add(new SortProperty("[Number]", SortingDirection.Ascending));
                    inputsWrapper = new XPElementList<XPInput, IInput>(collection);

                }
                return inputsWrapper.ToArray();
            }
            set {
                throw new NotSupportedException();
            }
        }

        [TypeConverter(typeof(System.ComponentModel.CollectionConverter))]
        [LocalizedDisplayName("Device.Inputs")]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(InputsCollectionEditor), typeof(UITypeEditor))]
        [SortOrder(11)]
        public IElementList<IInput> EditorInputs {
            // Same count filter as IDevice.Inputs but hidden inputs are kept, so the editor can
            // show and unhide them. The live list is returned, not a copy.
            get {
                if (editorInputsWrapper == null) {
                    List<CriteriaOperator> filter = new List<CriteriaOperator>();
                    filter.Add(CriteriaOperator.Parse("[Number] <= ?", this.GetFeatures().InputsCount));
                    CriteriaOperator filterOp = new GroupOperator(GroupOperatorType.And, filter);
                    XPCollection<XPInput> collection = new XPCollection<XPInput>(InnerInputs, filterOp);
                    collection.Sorting.Add(new SortProperty("[Number]", SortingDirection.Ascending));
                    editorInputsWrapper = new XPElementList<XPInput, IInput>(collection);
                }
                return editorInputsWrapper;
            }
        }
        /// <summary>
        /// Outputs are filtered only by Hidden; no feature count limits them, and this wrapper is
        /// not reset when the type changes.
        /// </summary>
        IOutput[] IDevice.Outputs {
            get {
                if (outputsWrapper == null) {
                    List<CriteriaOperator> filter = new List<CriteriaOperator>();
                    filter.Add(CriteriaOperator.Parse("[Hidden] == false"));
                    CriteriaOperator filterOp = new GroupOperator(GroupOperatorType.And, filter);
                    XPCollection<XPOutput> collection = new XPCollection<XPOutput>(InnerOutputs, filterOp);

                    collection.Sorting.Add(new SortProperty("[Number]", SortingDirection.Ascending));
                    outputsWrapper = new XPElementList<XPOutput, IOutput>(collection);
                }
                return outputsWrapper.ToArray();
            }
            set {
                throw new NotSupportedException();
            }
        }

        [TypeConverter(typeof(System.ComponentModel.CollectionConverter))]
        [LocalizedDisplayName("Device.Outputs")]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(OutputsCollectionEditor), typeof(UITypeEditor))]
        [SortOrder(12)]
        public IElementList<IOutput> EditorOutputs {
            get {
                if (editorOutputsWrapper == null) {
                    // The editor view of outputs has no filter at all, only sorting by Number.
                    XPCollection<XPOutput> collection = new XPCollection<XPOutput>(InnerOutputs);
                    collection.Sorting.Add(new SortProperty("[Number]", SortingDirection.Ascending));
                    editorOutputsWrapper = new XPElementList<XPOutput, IOutput>(collection);
                }
                return editorOutputsWrapper;
            }
        }
        IPartition[] IDevice.Partitions {
            get {
                if (partitionsWrapper == null) {
                    List<CriteriaOperator> filter = new List<CriteriaOperator>();
                    filter.Add(CriteriaOperator.Parse("[Hidden] == false"));
                    // With partitions unsupported the bound is 0, and since partitions are
                    // numbered from 1 none pass; otherwise partitions 1–4 pass.
                    filter.Add(CriteriaOperator.Parse("[Number] <= ?", IsPartitionsVisisble ? 4 : 0));
                    CriteriaOperator filterOp = new GroupOperator(GroupOperatorType.And, filter);
                    XPCollection<XPPartition> collection = new XPCollection<XPPartition>(InnerPartitions, filterOp);
                    collection.Sorting.Add(new SortProperty("[Number]", SortingDirection.Ascending));
                    partitionsWrapper = new XPElementList<XPPartition, IPartition>(collection);
                }
                return partitionsWrapper.ToArray();
            }
            set {
                throw new NotSupportedException();
            }
        }

        [TypeConverter(typeof(System.ComponentModel.CollectionConverter))]
        [LocalizedDisplayName("Device.Partitions")]
        [RefreshProperties(RefreshProperties.All)]
        [Editor(typeof(PartitionsCollectionEditor), typeof(UITypeEditor))]
        [SortOrder(13)]
        public IElementList<IPartition> EditorPartitions {
            get {
                if (editorPartitionsWrapper == null) {
                    List<CriteriaOperator> filter = new List<CriteriaOperator>();
                    // Same 4-or-0 bound as IDevice.Partitions without the Hidden filter; the
                    // property is also filtered out of the editor through FillFilteredProperties
                    // when partitions are unsupported.
                    filter.Add(CriteriaOperator.Parse("[Number] <= ?", IsPartitionsVisisble ? 4 : 0));
                    CriteriaOperator filterOp = new GroupOperator(GroupOperatorType.And, filter);
                    XPCollection<XPPartition> collection = new XPCollection<XPPartition>(InnerPartitions, filterOp);
                    collection.Sorting.Add(new SortProperty("[Number]", SortingDirection.Ascending));
                    editorPartitionsWrapper = new XPElementList<XPPartition, IPartition>(collection);
                }
                return editorPartitionsWrapper;
            }
        }

        /// <summary>
        /// The info and configuration records are owned by the device and created in
        /// AfterConstruction, so the interface allows reading but not replacing them.
        /// </summary>
        IDeviceInfo IDevice.DeviceInfo {
            get { return DeviceInfo; }
            set {
                throw new NotSupportedException();
            }
        }

        IConfigurationInfo IDevice.ConfigurationInfo {
            get { return ConfigurationInfo; }
            set {
                throw new NotSupportedException();
            }
        }
        /// <summary>
        /// Explicit IElement members forward to the XPO base implementations.
        /// </summary>
        void IElement.Reload() { base.Reload(); }
        void IElement.Delete() { base.Delete(); }
    }
}
