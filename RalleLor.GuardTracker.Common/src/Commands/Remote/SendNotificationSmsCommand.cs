/*
 * Remote command for a notification SMS whose transport is fixed to SMS. Besides its own Text, it
 * sets the inherited ResponsibleId.
 */
using System;
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Commands.Remote
{
    [DataContract]
    public class SendNotificationSmsCommand: RemoteCommand
    {
        public SendNotificationSmsCommand(ObjectId unitId, RemoteCommandPriority priority,
            ObjectId responsibleId, string text)
            : base(unitId, Transport.SMS, priority)
        {
            // Overwrites the DontCare value set by the UnitCommand constructor.
            ResponsibleId = responsibleId;
            Text = text;
        }

        public override RemoteCommandType Type
        {
            get { return RemoteCommandType.SendNotificationSms; }
        }

        [DataMember]
        public string Text { get; set; }

        public override void Visit(IRemoteCommandVisitor visitor)
        {
            visitor.Visit(this);
        }

        protected override bool PatternEqualsCore(RemoteCommand command)
        {
            var cmd = command as SendNotificationSmsCommand;
            // Unlike the base check, this one also compares ResponsibleId. Text is compared with
            // ordinal string equality, so texts that differ only in case do not match.
            return cmd!=null && cmd.ResponsibleId==ResponsibleId &&
                cmd.Text==Text;
        }
    }
}
