/*
 * Models the service-level commands tied to a unit as small serializable classes derived from
 * ServiceCommand, each tagged with a ServiceCommandType value. Every class passes the unit
 * identifier through the base constructor and adds only the fields its message needs, marked for
 * DataContract serialization. Consumers either switch on the Type property or pass an
 * IServiceCommandVisitor to Visit, which reaches the overload for the concrete class without
 * casts. Fields that a constructor does not take keep their default values until a caller assigns
 * them.
 */
using System;
using System.Collections.Generic;
using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Commands.Service
{
    /// <summary>
    /// Discriminator returned by each command's Type. The values are implicit, so they are numbered
    /// from zero in declaration order. Inserting or reordering members changes the numbers seen by
    /// anything that stores or compares them as integers.
    /// </summary>
    public enum ServiceCommandType
    {
        Arm,
        Autotracking,
        Registrator,
        Alarm,
        GeoReceiverAlarm,
        ExternalPowerOffAlarm,
        BatteryLowAlarm,
        TestVoiceCallFailAlarm,
        TestVoiceCallOk,
        Input,
        Output,
        ArmPartition,
        CaseOpenAlarm,
        InvalidLicense
    }

    /// <summary>
    /// KnownType lets DataContractSerializer recognise the listed subclasses when a value is
    /// declared as ServiceCommand. The order of the attributes has no effect.
    /// </summary>
    [System.Runtime.Serialization.KnownType(typeof (ServiceCaseOpenAlarmCommand))]
    [System.Runtime.Serialization.KnownType(typeof (ServiceTestVoiceCallOkCommand))]
    [System.Runtime.Serialization.KnownType(typeof (ServiceInputCommand))]
    [System.Runtime.Serialization.KnownType(typeof (ServiceOutputCommand))]
    [System.Runtime.Serialization.KnownType(typeof (ServiceArmCommand))]
    [System.Runtime.Serialization.KnownType(typeof (ServiceBatteryLowAlarmCommand))]
    [System.Runtime.Serialization.DataContract()]
    [System.Runtime.Serialization.KnownType(typeof (ServiceTestVoiceCallFailAlarmCommand))]
    [System.Runtime.Serialization.KnownType(typeof (ServiceAutotrackingCommand))]
    [System.Runtime.Serialization.KnownType(typeof (ServiceRegistratorCommand))]
    [System.Runtime.Serialization.KnownType(typeof (ServiceAlarmCommand))]
    [System.Runtime.Serialization.KnownType(typeof (ServiceGeoReceiverAlarmCommand))]
    [System.Runtime.Serialization.KnownType(typeof (ServiceExternalPowerOffAlarmCommand))]
    public abstract class ServiceCommand : UnitCommand
    {
        /// <summary>
        /// Each subclass fixes this value, so callers can branch on it without type tests. It is
        /// not a data member, so it is not stored in serialized form; after deserialization it
        /// comes from the concrete class.
        /// </summary>
        public abstract ServiceCommandType Type { get; }

        /// <summary>
        /// Entry point for double dispatch: each subclass overrides this with visitor.Visit(this),
        /// and the static type of this selects the matching interface overload at compile time.
        /// </summary>
        public abstract void Visit(IServiceCommandVisitor visitor);

        /// <summary>
        /// This is the only constructor, so every subclass must supply a unit identifier, which is
        /// handed on to UnitCommand.
        /// </summary>
        public ServiceCommand(ObjectId unitId)
            : base(unitId)
        {
        }
    }

    /// <summary>
    /// Adds no data members beyond what UnitCommand carries, so the message is described by its
    /// type and the base fields alone.
    /// </summary>
    [System.Runtime.Serialization.DataContract()]
    public class ServiceExternalPowerOffAlarmCommand : ServiceCommand
    {
        public ServiceExternalPowerOffAlarmCommand(ObjectId unitId)
            : base(unitId)
        {
        }

        public override ServiceCommandType Type
        {
            get { return ServiceCommandType.ExternalPowerOffAlarm; }
        }

        public override void Visit(IServiceCommandVisitor visitor)
        {
            // Here this is typed as ServiceExternalPowerOffAlarmCommand, so the call binds to that
            // overload. The same body placed in the base class would not compile, because the
            // interface has no overload taking ServiceCommand.
            visitor.Visit(this);
        }
    }

    [System.Runtime.Serialization.DataContract()]
    public class ServiceInputCommand : ServiceCommand
    {
        /// <summary>
        /// Active and Voltage are nullable, so either can be left null independently of the other.
        /// Number is stored without a range check.
        /// </summary>
        public ServiceInputCommand(ObjectId unitId, int number, bool? active, double? voltage)
            : base(unitId)
        {
            Number = number;
            Active = active;
            Voltage = voltage;
        }

        public override ServiceCommandType Type
        {
            get { return ServiceCommandType.Input; }
        }

        [System.Runtime.Serialization.DataMember()]
        public int Number { get; set; }

        [System.Runtime.Serialization.DataMember()]
        public bool? Active { get; set; }

        [System.Runtime.Serialization.DataMember()]
        public double? Voltage { get; set; }

        public override void Visit(IServiceCommandVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    [System.Runtime.Serialization.DataContract()]
    public class ServiceRegistratorCommand : ServiceCommand
    {
        /// <summary>
        /// Enable, TimeUnits and Period are stored as given. A Period of zero or below is not
        /// rejected here.
        /// </summary>
        public ServiceRegistratorCommand(ObjectId unitId, bool enable, TimeUnits timeUnits, int period)
            : base(unitId)
        {
            Enable = enable;
            TimeUnits = timeUnits;
            Period = period;
        }

        public override ServiceCommandType Type
        {
            get { return ServiceCommandType.Registrator; }
        }

        [System.Runtime.Serialization.DataMember()]
        public bool Enable { get; set; }

        [System.Runtime.Serialization.DataMember()]
        public TimeUnits TimeUnits { get; set; }

        [System.Runtime.Serialization.DataMember()]
        public int Period { get; set; }

        public override void Visit(IServiceCommandVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    [System.Runtime.Serialization.DataContract()]
    public class ServiceAutotrackingCommand : ServiceCommand
    {
        /// <summary>
        /// Takes the same fields as the registrator command plus a Transport. Period is likewise
        /// stored without validation, so a value of zero or a negative number passes through
        /// unchanged.
        /// </summary>
        public ServiceAutotrackingCommand(ObjectId unitId, bool enable, Transport transport, TimeUnits timeUnits, int period)
            : base(unitId)
        {
            Enable = enable;
            Transport = transport;
            TimeUnits = timeUnits;
            Period = period;
        }

        public override ServiceCommandType Type
        {
            get { return ServiceCommandType.Autotracking; }
        }

        [System.Runtime.Serialization.DataMember()]
        public bool Enable { get; set; }

        [System.Runtime.Serialization.DataMember()]
        public Transport Transport { get; set; }

        [System.Runtime.Serialization.DataMember()]
        public TimeUnits TimeUnits { get; set; }

        [System.Runtime.Serialization.DataMember()]
        public int Period { get; set; }

        public override void Visit(IServiceCommandVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    [System.Runtime.Serialization.DataContract()]
    public class ServiceArmCommand : ServiceCommand
    {
        /// <summary>
        /// Only the unit identifier is set. Arm and Disarm start false and PartitionInfoArray
        /// starts null, so readers have to handle null until a caller assigns the array.
        /// </summary>
        public ServiceArmCommand(ObjectId unitId)
            : base(unitId)
        {
        }

        public override ServiceCommandType Type
        {
            get { return ServiceCommandType.Arm; }
        }

        /// <summary>
        /// Arm and Disarm are independent flags; nothing in this class stops both from being true
        /// or both false.
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public bool Arm { get; set; }

        [System.Runtime.Serialization.DataMember()]
        public bool Disarm { get; set; }

        /// <summary>
        /// Each element pairs an int with a bool. A null array and an empty array remain distinct
        /// values through serialization.
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public KeyValuePair<int, bool>[] PartitionInfoArray { get; set; }

        public override void Visit(IServiceCommandVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    [System.Runtime.Serialization.DataContract()]
    public class ServiceGeoReceiverAlarmCommand : ServiceCommand
    {
        /// <summary>
        /// Both statuses are stored exactly as passed; the constructor does not compare or check
        /// them.
        /// </summary>
        public ServiceGeoReceiverAlarmCommand(ObjectId unitId, GeoReceiverStatus receiverStatus,
            GeoDataStatus dataStatus)
            : base(unitId)
        {
            ReceiverStatus = receiverStatus;
            DataStatus = dataStatus;
        }

        public override ServiceCommandType Type
        {
            get { return ServiceCommandType.GeoReceiverAlarm; }
        }

        [System.Runtime.Serialization.DataMember()]
        public GeoReceiverStatus ReceiverStatus { get; set; }

        [System.Runtime.Serialization.DataMember()]
        public GeoDataStatus DataStatus { get; set; }

        public override void Visit(IServiceCommandVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    [System.Runtime.Serialization.DataContract()]
    public class ServiceTestVoiceCallFailAlarmCommand : ServiceCommand
    {
        /// <summary>
        /// Carries no payload of its own, like the other alarm classes without data members; the
        /// Type value alone identifies the event.
        /// </summary>
        public ServiceTestVoiceCallFailAlarmCommand(ObjectId unitId)
            : base(unitId)
        {
        }

        public override ServiceCommandType Type
        {
            get { return ServiceCommandType.TestVoiceCallFailAlarm; }
        }

        public override void Visit(IServiceCommandVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    [System.Runtime.Serialization.DataContract()]
    public class ServiceCaseOpenAlarmCommand : ServiceCommand
    {
        public ServiceCaseOpenAlarmCommand(ObjectId unitId)
            : base(unitId)
        {
        }

        public override ServiceCommandType Type
        {
            get { return ServiceCommandType.CaseOpenAlarm; }
        }

        public override void Visit(IServiceCommandVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    [System.Runtime.Serialization.DataContract()]
    public class ServiceAlarmCommand : ServiceCommand
    {
        public ServiceAlarmCommand(ObjectId unitId)
            : base(unitId)
        {
        }

        public override ServiceCommandType Type
        {
            get { return ServiceCommandType.Alarm; }
        }

        /// <summary>
        /// Each element pairs an int with an int array. The constructor sets neither the outer
        /// array nor the inner arrays, so a reader should expect null at both levels.
        /// </summary>
        [System.Runtime.Serialization.DataMember()]
        public KeyValuePair<int, int[]>[] InputInfoList { get; set; }

        public override void Visit(IServiceCommandVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    [System.Runtime.Serialization.DataContract()]
    public class ServiceTestVoiceCallOkCommand : ServiceCommand
    {
        public ServiceTestVoiceCallOkCommand(ObjectId unitId)
            : base(unitId)
        {
        }

        public override ServiceCommandType Type
        {
            get { return ServiceCommandType.TestVoiceCallOk; }
        }

        public override void Visit(IServiceCommandVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    [System.Runtime.Serialization.DataContract()]
    public class ServiceBatteryLowAlarmCommand : ServiceCommand
    {
        /// <summary>
        /// Level is stored as given, with no range check, so zero or negative values are kept
        /// unchanged.
        /// </summary>
        public ServiceBatteryLowAlarmCommand(ObjectId unitId, int level)
            : base(unitId)
        {
            Level = level;
        }

        public override ServiceCommandType Type
        {
            get { return ServiceCommandType.BatteryLowAlarm; }
        }

        [System.Runtime.Serialization.DataMember()]
        public int Level { get; set; }

        public override void Visit(IServiceCommandVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    [System.Runtime.Serialization.DataContract()]
    public class ServiceInvalidLicenseCommand : ServiceCommand
    {
        /// <summary>
        /// Only the unit identifier is set. Transport keeps its enum default and Imei stays null
        /// until a caller assigns them after construction.
        /// </summary>
        public ServiceInvalidLicenseCommand(ObjectId unitId)
            : base(unitId)
        {
        }

        public override ServiceCommandType Type
        {
            get { return ServiceCommandType.InvalidLicense; }
        }

        /// <summary>
        /// [DataMember] without parentheses is the same attribute used with empty parentheses
        /// elsewhere in this file.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        public Transport Transport { get; set; }

        [System.Runtime.Serialization.DataMember]
        public string Imei { get; set; }


        public override void Visit(IServiceCommandVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    [System.Runtime.Serialization.DataContract()]
    public class ServiceOutputCommand : ServiceCommand
    {
        /// <summary>
        /// Active is nullable, so null lets the command carry an output number without any active
        /// state.
        /// </summary>
        public ServiceOutputCommand(ObjectId unitId, int number, bool? active)
            : base(unitId)
        {
            Number = number;
            Active = active;
        }

        public override ServiceCommandType Type
        {
            get { return ServiceCommandType.Output; }
        }

        [System.Runtime.Serialization.DataMember()]
        public int Number { get; set; }

        [System.Runtime.Serialization.DataMember()]
        public bool? Active { get; set; }

        public override void Visit(IServiceCommandVisitor visitor)
        {
            visitor.Visit(this);
        }
    }

    /// <summary>
    /// Holds one overload per concrete command class. Adding a command class means adding an
    /// overload here, and every implementation must then handle it before it compiles.
    /// </summary>
    public interface IServiceCommandVisitor
    {
        void Visit(ServiceArmCommand command);
        void Visit(ServiceAutotrackingCommand command);
        void Visit(ServiceRegistratorCommand command);
        void Visit(ServiceAlarmCommand command);
        void Visit(ServiceGeoReceiverAlarmCommand command);
        void Visit(ServiceExternalPowerOffAlarmCommand command);
        void Visit(ServiceBatteryLowAlarmCommand command);
        void Visit(ServiceTestVoiceCallFailAlarmCommand command);
        void Visit(ServiceTestVoiceCallOkCommand command);
        void Visit(ServiceInputCommand command);
        void Visit(ServiceOutputCommand command);
        void Visit(ServiceCaseOpenAlarmCommand command);
        void Visit(ServiceInvalidLicenseCommand command);
    }
}
