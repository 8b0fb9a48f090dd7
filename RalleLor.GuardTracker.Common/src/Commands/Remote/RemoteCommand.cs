/*
 * Abstract base for commands sent to a unit; it adds an id, a delivery transport, a priority and a
 * Fast flag to UnitCommand. The KnownType list lets the data contract serializer handle every
 * listed subclass when it works through the RemoteCommand type, and Clone depends on that.
 * Subclasses supply Type, visitor dispatch and the type-specific part of pattern comparison.
 */
using System;
using System.Runtime.Serialization;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.Commands.Remote.ArmDisarm;
using RalleLor.GuardTracker.Common.Commands.Remote.RadioSilence;
using RalleLor.GuardTracker.Common.Commands.Remote.Autotracking;
using RalleLor.GuardTracker.Common.Commands.Remote.Registrator;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateFirmware;
using RalleLor.GuardTracker.Common.Commands.Remote.DownloadConfiguartion;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateConfiguration;

namespace RalleLor.GuardTracker.Common.Commands.Remote
{
    /// <summary>
    /// A new subclass must be listed here; otherwise serializing it through a RemoteCommand-typed
    /// contract, as Clone does, fails with a serialization error.
    /// </summary>
    [DataContract]
    [KnownType(typeof(ArmUnitCommand))]
    [KnownType(typeof(DisarmUnitCommand))]
    [KnownType(typeof(ArmDisarmPartitionsCommand))]
    [KnownType(typeof(RequestStateCommand))]
    [KnownType(typeof(RequestLocationCommand))]
    [KnownType(typeof(RequestTrackCommand))]
    [KnownType(typeof(ControlOutputsCommand))]
    [KnownType(typeof(RadioSilenceCommand))]
    [KnownType(typeof(TestVoiceCallCommand))]
    [KnownType(typeof(EnableAutotrackingCommand))]
    [KnownType(typeof(DisableAutotrackingCommand))]
    [KnownType(typeof(SetAutotrackingPeriodCommand))]
    [KnownType(typeof(SetRegistratorPeriodCommand))]
    [KnownType(typeof(DisableRegistratorCommand))]
    [KnownType(typeof(SyncTimeCommand))]
    [KnownType(typeof(UpdateFirmwareCommand))]
    [KnownType(typeof(DownloadConfigurationCommand))]
    [KnownType(typeof(UpdateConfigurationCommand))]
    [KnownType(typeof(LockInputsCommand))]
    [KnownType(typeof(SendNotificationSmsCommand))]
    [KnownType(typeof(RequestInputsStateCommand))]
    [KnownType(typeof(RequestConfiguratorAccessCommand))]
    public abstract class RemoteCommand: UnitCommand
    {
        [DataMember]
        public CommandId Id { get; set; }

        public abstract RemoteCommandType Type { get; }
        
        [DataMember]
        public Transport DeliveryTransport { get; set; }
        
        [DataMember]
        public RemoteCommandPriority Priority { get; set; }

        [DataMember]
        public bool Fast { get; set; }

        public abstract void Visit(IRemoteCommandVisitor visitor);
        protected abstract bool PatternEqualsCore(RemoteCommand command);

        /// <summary>
        /// Id is not set here, so it stays at default(CommandId), which equals DontCare, until
        /// assigned. Fast starts false.
        /// </summary>
        public RemoteCommand(ObjectId unitId, Transport deliveryTransport, RemoteCommandPriority priority)
            :base(unitId)
        {
            DeliveryTransport = deliveryTransport;
            Priority = priority;
        }

        /// <summary>
        /// Deep-copies the command by a data contract round trip, so only DataMember properties
        /// survive. The copy's Id is then reset to DontCare, so it never carries the source's id.
        /// </summary>
        public RemoteCommand Clone()
        {
            var bytes = DataContractSerializeHelper<RemoteCommand>.SerializeToArray(this);
            var cloned = DataContractSerializeHelper<RemoteCommand>.DeserializeFromArray(bytes);
            cloned.Id = CommandId.DontCare;
            return cloned;
        }

        /// <summary>
        /// Compares everything except Id, UnitId and ResponsibleId. Type, transport, priority and
        /// Fast are checked here, and subclass fields are checked through PatternEqualsCore, which
        /// runs only after the types are found equal.
        /// </summary>
        public bool PatternEquals(RemoteCommand command)
        {
            return command != null && command.Type == Type && command.DeliveryTransport == DeliveryTransport &&
                command.Priority == Priority && command.Fast == Fast && PatternEqualsCore(command);
        }
    }
}
