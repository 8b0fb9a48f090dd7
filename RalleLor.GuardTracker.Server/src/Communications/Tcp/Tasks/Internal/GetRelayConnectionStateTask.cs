/*
 * Asks the device for its relay connection state and finishes Ok only when the reply passes the
 * answer check. Both the request bytes and that check depend on
 * Channel.ProtoStrategy.IsRelayProto, so one task serves both the relay protocol and the older
 * binary protocol.
 */
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.Internal
{
    internal class GetRelayConnectionStateTask : SimpleSendTask
    {
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        public GetRelayConnectionStateTask(ITaskTcpChannel channel) : base(channel)
        { }

        public override TcpTaskType TaskType
        {
            get { return TcpTaskType.GetRelayConnectionState; }
        }

        protected override NLog.Logger Logger
        {
            get { return _logger; }
        }

        protected override byte[] Message
        {
            get
            {
                // The relay request carries the task's DialogId, which is 0 as set by
                // SimpleSendTask; the non-relay request is a fixed byte array.
                if (Channel.ProtoStrategy.IsRelayProto)
                    return RelayProtoHelper.GetGetRelayConnectionStateMessage(DialogId);
                else
                    return MessageHelper.GetRelayConnectionState;
            }
        }

        protected override bool IsAnswerValid(byte[] data)
        {
            if (Channel.ProtoStrategy.IsRelayProto)
                return RelayProtoHelper.IsUserAuthMessage(data);
            else
                return MessageHelper.IsRelayConnectionState(data);
        }

    }   // class GetRelayConnectionStateTask

}   // namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.Internal
