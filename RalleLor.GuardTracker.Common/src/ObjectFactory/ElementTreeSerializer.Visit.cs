/*
 * Copies a tree of elements into new instances that an IElementFactory supplies. Create gets an
 * empty T from the factory, gives it the id the factory assigns, then passes the serializer to
 * src.Visit; whichever Visit overload runs fills the private result from the source. Each nested
 * element (address, device, states, inputs, outputs, partitions, person) is copied by a recursive
 * Create on a serializer for the child type, with its own result. The factory is the only state
 * those serializers share. Links to elements outside the tree, such as units, devices and sensors,
 * become ids and are not copied. Several element kinds throw NotSupportedException.
 */
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using System;
using System.Linq;

namespace RalleLor.GuardTracker.Common.ObjectFactory {
    /// <summary>
    /// Implements IElementVisitor so the source element's runtime type picks the overload that
    /// copies it. T is the static type of the element being built and also the type the factory is
    /// asked to create.
    /// </summary>
    public class ElementTreeSerializer<T> : IElementVisitor where T : IElement {
        /// <summary>
        /// Supplies new destination objects, their ids and unit numbers. The same instance is
        /// handed to every nested Create, so a whole tree is built from one factory.
        /// </summary>
        private readonly IElementFactory dstSource;
        /// <summary>
        /// Target of the current copy, set by Create before Visit runs. Each Visit overload casts
        /// it to its own interface, so GetElement&lt;T&gt; must return an object that implements
        /// the visited interface, or the cast throws InvalidCastException.
        /// </summary>
        private T result;

        /// <summary>
        /// The order matters: result has to exist and carry its id before src.Visit, because the
        /// Visit overloads cast and fill result in place. The id comes from dstSource.GetId(src)
        /// rather than from the source, so the factory controls how ids map between the two models.
        /// </summary>
        public static T Create(T src, IElementFactory dstSource) {
            var treeBuilder = new ElementTreeSerializer<T>(dstSource);
            treeBuilder.result = dstSource.GetElement<T>();
            treeBuilder.result.Id = dstSource.GetId<T>(src);
            src.Visit(treeBuilder);
            return treeBuilder.result;
        }

        /// <summary>
        /// Runs the single-element Create once per entry and keeps the order, so an empty array
        /// gives an empty array. A null array makes Select throw ArgumentNullException.
        /// </summary>
        public static T[] Create(T[] srcArray, IElementFactory dstSource) {
            return srcArray.Select(src => Create(src, dstSource)).ToArray();
        }

        /// <summary>
        /// Private, so only Create builds a serializer, and result is always set before any Visit
        /// can run.
        /// </summary>
        private ElementTreeSerializer(IElementFactory dstSource) {
            this.dstSource = dstSource;
        }

        /// <summary>
        /// The address is built as its own element with its own factory id. The fields a building
        /// shares with a vehicle are copied by AssignUnit.
        /// </summary>
        void IElementVisitor.Visit(IBuilding src) {
            var dst = (IBuilding)result;
            dst.Address = ElementTreeSerializer<IAddress>.Create(src.Address, dstSource);
            AssignUnit(src, dst);
        }

        void IElementVisitor.Visit(IVehicle src) {
            var dst = (IVehicle)result;
            dst.Model = src.Model;
            dst.LicensePlate = src.LicensePlate;
            dst.VIN = src.VIN;
            dst.BodyType = src.BodyType;
            dst.Color = src.Color;
            AssignUnit(src, dst);
        }

        /// <summary>
        /// Holds the unit fields common to buildings and vehicles. Number is taken from
        /// dstSource.GetUnitNumber and not from the source, so the factory decides numbering. The
        /// device subtree is copied recursively.
        /// </summary>
        private void AssignUnit(IUnit src, IUnit dst) {
            dst.Number = dstSource.GetUnitNumber(src);
            dst.Name = src.Name;
            dst.Comments = src.Comments;
            dst.UnitType = src.UnitType;
            dst.Blocked = src.Blocked;
            dst.Device = ElementTreeSerializer<IDevice>.Create(src.Device, dstSource);
        }

        /// <summary>
        /// Scalar fields are copied first. The state, device info and configuration info each go
        /// through one nested Create. Inputs, outputs and partitions go through the array overload,
        /// so every entry gets its own factory id and is copied in the source's order.
        /// </summary>
        void IElementVisitor.Visit(IDevice src) {
            var dst = (IDevice)result;
            dst.MobileNumber = src.MobileNumber;
            dst.Imei = src.Imei;
            dst.ModbusNetAddress = src.ModbusNetAddress;
            dst.SmsPassword = src.SmsPassword;
            dst.CsdProtocol = src.CsdProtocol;
            dst.DeviceType = src.DeviceType;
            dst.DeviceModification = src.DeviceModification;
            dst.FirmwareVersion = src.FirmwareVersion;
            dst.HardwareVersion = src.HardwareVersion;
            dst.ExtBoard = src.ExtBoard;
            dst.State = ElementTreeSerializer<IDeviceState>.Create(src.State, dstSource);
            dst.DeviceInfo = ElementTreeSerializer<IDeviceInfo>.Create(src.DeviceInfo, dstSource);
            dst.ConfigurationInfo = ElementTreeSerializer<IConfigurationInfo>.Create(src.ConfigurationInfo, dstSource);
            dst.Inputs = ElementTreeSerializer<IInput>.Create(src.Inputs, dstSource);
            dst.Outputs = ElementTreeSerializer<IOutput>.Create(src.Outputs, dstSource);
            dst.Partitions = ElementTreeSerializer<IPartition>.Create(src.Partitions, dstSource);
        }

        void IElementVisitor.Visit(IDeviceState src) {
            var dst = (IDeviceState)result;
            dst.Arm = src.Arm;
            dst.BalanceState = src.BalanceState;
            dst.Balance = src.Balance;
            dst.RegistratorEnabled = src.RegistratorEnabled;
            dst.RegistratorPeriod = src.RegistratorPeriod;
            dst.RegistratorTimeUnits = src.RegistratorTimeUnits;
            dst.AutotrackingEnabled = src.AutotrackingEnabled;
            dst.AutotrackingPeriod = src.AutotrackingPeriod;
            dst.AutotrackingTimeUnits = src.AutotrackingTimeUnits;
            dst.AutotrackingTransport = src.AutotrackingTransport;
            dst.AutopollEnabled = src.AutopollEnabled;
            dst.AutopollTime = src.AutopollTime;
            dst.InvalidLicense = src.InvalidLicense;
            dst.InvalidLicenseImei = src.InvalidLicenseImei;
            dst.CaseState = src.CaseState;
            dst.TemperatureState = src.TemperatureState;
            dst.Temperature = src.Temperature;
            dst.PowerState = src.PowerState;
            dst.Power = src.Power;
            dst.BatteryState = src.BatteryState;
            dst.BatteryCharge = src.BatteryCharge;
        }

        void IElementVisitor.Visit(IDeviceInfo src) {
            var dst = (IDeviceInfo)result;
            dst.DeviceType = src.DeviceType;
            dst.DeviceModification = src.DeviceModification;
            dst.HardwareVersion = src.HardwareVersion;
            dst.FirmwareVersion = src.FirmwareVersion;
            dst.BootLoaderVersion = src.BootLoaderVersion;
            dst.FirmwareBuildDate = src.FirmwareBuildDate;
            dst.CountryCode = src.CountryCode;
            dst.SerialNumber = src.SerialNumber;
            dst.Imei = src.Imei;
            dst.ReceiveTime = src.ReceiveTime;
        }

        void IElementVisitor.Visit(IConfigurationInfo src) {
            var dst = (IConfigurationInfo)result;
            dst.ReceiveTime = src.ReceiveTime;
            dst.Data = src.Data;
        }

        void IElementVisitor.Visit(IInput src) {
            var dst = (IInput)result;
            dst.Number = src.Number;
            dst.Analog = src.Analog;
            dst.Name = src.Name;
            dst.ActiveStateDescription = src.ActiveStateDescription;
            dst.PassiveStateDescription = src.PassiveStateDescription;
            dst.SmsIdentifier = src.SmsIdentifier;
            dst.ActiveStateSmsIdentifier = src.ActiveStateSmsIdentifier;
            dst.PassiveStateSmsIdentifier = src.PassiveStateSmsIdentifier;
            dst.Factor = src.Factor;
            dst.EventMode = src.EventMode;
            dst.ActiveStateEventSound = src.ActiveStateEventSound;
            dst.PassiveStateEventSound = src.PassiveStateEventSound;
            // The sensor is referenced by id only and is never copied. ObjectId.DontCare marks an
            // input that has no sensor.
            dst.SensorId = (src.Sensor != null) ? src.Sensor.Id : ObjectId.DontCare;
            // The input's state is a separate element with its own id, built after the input's
            // fields are set.
            dst.State = ElementTreeSerializer<IInputState>.Create(src.State, dstSource);
        }

        void IElementVisitor.Visit(IInputState src) {
            var dst = (IInputState)result;
            dst.Active = src.Active;
            dst.Voltage = src.Voltage;
            // The input number comes from the state's back-reference to its input, so src.Input
            // must be set on every input state being copied.
            dst.InputNumber = src.Input.Number;
        }

        void IElementVisitor.Visit(ISensor src) {
            var dst = (ISensor)result;
            dst.Name = src.Name;
            dst.Expression = src.Expression;
            dst.UnitMeasure = src.UnitMeasure;
        }

        void IElementVisitor.Visit(IOutput src) {
            var dst = (IOutput)result;
            dst.Number = src.Number;
            dst.Relay = src.Relay;
            dst.Name = src.Name;
            dst.ActionOnDescription = src.ActionOnDescription;
            dst.ActionOffDescription = src.ActionOffDescription;
            dst.ActiveStateDescription = src.ActiveStateDescription;
            dst.PassiveStateDescription = src.PassiveStateDescription;
            dst.SmsIdentifier = src.SmsIdentifier;
            dst.State = ElementTreeSerializer<IOutputState>.Create(src.State, dstSource);
        }

        void IElementVisitor.Visit(IOutputState src) {
            var dst = (IOutputState)result;
            dst.Active = src.Active;
            // As with input states, the number comes from the back-reference, which must be set.
            dst.OutputNumber = src.Output.Number;
        }

        void IElementVisitor.Visit(IPartition src) {
            var dst = (IPartition)result;
            dst.Number = src.Number;
            dst.Name = src.Name;
            dst.SmsIdentifier = src.SmsIdentifier;
            dst.State = ElementTreeSerializer<IPartitionState>.Create(src.State, dstSource);
        }

        void IElementVisitor.Visit(IPartitionState src) {
            var dst = (IPartitionState)result;
            dst.Arm = src.Arm;
            // The partition number comes from src.Partition, the partition that owns this state.
            dst.PartitionNumber = src.Partition.Number;
        }

        void IElementVisitor.Visit(IModem src) {
            var dst = (IModem)result;
            dst.Name = src.Name;
            dst.PortName = src.PortName;
            dst.VoiceMode = src.VoiceMode;
            dst.IncomingCsdCallsEnabled = src.IncomingCsdCallsEnabled;
            dst.OutgoingCsdCallsEnabled = src.OutgoingCsdCallsEnabled;
            dst.OutgoingSmsEnabled = src.OutgoingSmsEnabled;
            dst.UnitBindingsEnabled = src.UnitBindingsEnabled;
            // The bound units are reduced to an array of their ids, in the order src.Units
            // enumerates them. No unit objects are copied.
            dst.UnitIds = src.Units.Select(unit => unit.Id).ToArray();
        }

        void IElementVisitor.Visit(IGroup src) {
            var dst = (IGroup)result;
            dst.Name = src.Name;
            dst.Comments = src.Comments;
            // Group membership is kept as unit ids only, in the same way as modem bindings.
            dst.UnitIds = src.Units.Select(unit => unit.Id).ToArray();
        }

        void IElementVisitor.Visit(ISquad src) {
            // Squads can't be copied. The exception leaves Create, and a squad inside an array
            // aborts the whole array copy.
            throw new NotSupportedException();
        }

        void IElementVisitor.Visit(IResponsible src) {
            var dst = (IResponsible)result;
            // The person is built as a nested element, and its address is copied in turn inside
            // the person's Visit.
            dst.Person = ElementTreeSerializer<IPerson>.Create(src.Person, dstSource);
            dst.TouchKeyCode = src.TouchKeyCode;
            dst.TouchKeyName = src.TouchKeyName;
            dst.Comments = src.Comments;
            // Units are referenced by id, so the responsible's bindings don't pull in copies of
            // the units.
            dst.UnitIds = src.Units.Select(unit => unit.Id).ToArray();
        }

        void IElementVisitor.Visit(INotification src) {
            // Notifications aren't copied either. The exception reaches whoever called Create.
            throw new NotSupportedException();
        }

        void IElementVisitor.Visit(IUser src) {
            var dst = (IUser)result;
            dst.Login = src.Login;
            dst.Password = src.Password;
            dst.AdminRights = src.AdminRights;
            dst.AutoLogin = src.AutoLogin;
            // The person is copied as a fresh nested element, just as for a responsible.
            dst.Person = ElementTreeSerializer<IPerson>.Create(src.Person, dstSource);
            dst.Comments = src.Comments;
        }

        void IElementVisitor.Visit(IRecord src) {
            var dst = (IRecord)result;
            dst.ConnectionDirection = src.ConnectionDirection;
            dst.Hidden = src.Hidden;
            dst.Message = src.Message;
            dst.PointsCount = src.PointsCount;
            dst.RecordType = src.RecordType;
            dst.TimeStamp = src.TimeStamp;
            dst.Transport = src.Transport;
            // A record already holds its responsible and unit as ids, so these are copied as they
            // are, without any factory lookup.
            dst.ResponsibleId = src.ResponsibleId;
            dst.UnitId = src.UnitId;
            dst.RawDataBytes = src.RawDataBytes;
        }

        void IElementVisitor.Visit(IPerson src) {
            var dst = (IPerson)result;
            dst.Surname = src.Surname;
            dst.FirstName = src.FirstName;
            dst.MiddleName = src.MiddleName;
            dst.Mobile = src.Mobile;
            dst.Phone = src.Phone;
            // The address gets its own factory id even when it sits under a person rather than a
            // building.
            dst.Address = ElementTreeSerializer<IAddress>.Create(src.Address, dstSource);
        }

        void IElementVisitor.Visit(IAddress src) {
            var dst = (IAddress)result;
            dst.Country = src.Country;
            dst.City = src.City;
            dst.Street = src.Street;
            dst.BuildingNo = src.BuildingNo;
            dst.FlatNo = src.FlatNo;
            dst.Latitude = src.Latitude;
            dst.Longitude = src.Longitude;
        }

        void IElementVisitor.Visit(IGeoPoint src) {
            var dst = (IGeoPoint)result;
            dst.TimeStamp = src.TimeStamp;
            dst.Latitude = src.Latitude;
            dst.Longitude = src.Longitude;
            dst.Altitude = src.Altitude;
            dst.Speed = src.Speed;
            dst.Course = src.Course;
            // The owning unit and record are already ids on the source and are copied unchanged.
            dst.UnitId = src.UnitId;
            dst.RecordId = src.RecordId;
        }

        void IElementVisitor.Visit(IAlarm src) {
            var dst = (IAlarm)result;
            dst.ReceiveTime = src.ReceiveTime;
            dst.Message = src.Message;
            dst.AlarmType = src.AlarmType;
            dst.InputNumber = src.InputNumber;
            dst.PartitionNumbers = src.PartitionNumbers;
            // Like the other id fields here, the unit id is copied as stored and is not remapped
            // through the factory.
            dst.UnitId = src.UnitId;
        }

        void IElementVisitor.Visit(ILicenseData src) {
            // License data has no copy path, and neither do server configuration or database
            // flags.
            throw new NotSupportedException();
        }

        void IElementVisitor.Visit(IServerConfigData src) {
            throw new NotSupportedException();
        }

        void IElementVisitor.Visit(IModbusNet src) {
            var dst = (IModbusNet)result;
            dst.Name = src.Name;
            dst.PortName = src.PortName;
            // The net's devices are stored as device ids only, in the source's enumeration order,
            // and no device objects are built.
            dst.DeviceIds = src.Devices.Select(device => device.Id).ToArray();
        }

        void IElementVisitor.Visit(IDatabaseFlag src) {
            throw new NotSupportedException();
        }
    }
}
