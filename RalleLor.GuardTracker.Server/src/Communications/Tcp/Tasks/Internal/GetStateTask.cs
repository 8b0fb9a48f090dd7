/*
 * Requests the device's full system info and ends Ok once a full-sysinfo reply arrives;
 * SimpleSendTask then passes that reply to the channel.
 */
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.Internal
{
    internal class GetStateTask : SimpleSendTask
    {
        #region Static Fields

        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        #endregion

        #region Ctors
                
        public GetStateTask(ITaskTcpChannel channel) : base(channel)
        {
        }

        #endregion

        #region Properties & Indexers

        public override TcpTaskType TaskType
        {
            get { return TcpTaskType.GetState; }
        }

        protected override NLog.Logger Logger
        {
            get { return _logger; }
        }

        protected override byte[] Message
        {
            get
            {
                // There is no protocol switch here, unlike GetRelayConnectionStateTask: the relay
                // message is sent whatever ProtoStrategy is active, tagged with DialogIdOut.
                return RelayProtoHelper.GetGetFullSysInfoMessage(DialogId);
            }
        }

        protected override bool IsAnswerValid(byte[] data)
        {
            // Any other reply makes SimpleSendTask fail the task with UnexpectedMessage and a
            // disconnect.
            return RelayProtoHelper.IsFullSysInfoMessage(data);
        }

        #endregion
    }   // class GetStateTask
}
