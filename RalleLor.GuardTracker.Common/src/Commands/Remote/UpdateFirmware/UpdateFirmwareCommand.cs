/*
 * Describes a remote command that sends a firmware image to a unit. The image bytes are a
 * serialized data member.
 */
using System;
using System.Runtime.Serialization;

using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Commands.Remote.UpdateFirmware
{
    [DataContract]
    public class UpdateFirmwareCommand : RemoteCommand
    {
        public UpdateFirmwareCommand(ObjectId unitId, Transport deliveryTransport, RemoteCommandPriority priority,
            byte[] firmware) : base(unitId, deliveryTransport, priority)
        {
            Firmware = firmware;
        }

        public override RemoteCommandType Type => RemoteCommandType.UpdateFirmware;

        [DataMember]
        public byte[] Firmware { get; set; }

        public override void Visit(IRemoteCommandVisitor visitor)
        {
            visitor.Visit(this);
        }

        /// <summary>
        /// A match needs an object of this class or a derived one whose Firmware bytes pass
        /// AreArraysEquals against this one's.
        /// </summary>
        protected override bool PatternEqualsCore(RemoteCommand command)
        {
            var updateFirmwareCommand = command as UpdateFirmwareCommand;
            return (
                (updateFirmwareCommand != null)
                && (updateFirmwareCommand.Firmware.AreArraysEquals(Firmware))
            );
        }
    }
}
