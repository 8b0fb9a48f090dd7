/*
 * Runs a single request/reply exchange. The subclass supplies Message and IsAnswerValid;
 * DoActionAsync sends the message, waits for the reply and passes a valid reply to the channel.
 */
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Diagnostics;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.Internal
{
    /// <summary>
    /// Base class for simple send tasks. Checks fixed response and returns Ok on valid response.
    /// </summary>
    internal abstract class SimpleSendTask : TaskBase
    {
        #region Ctors

        public SimpleSendTask(ITaskTcpChannel channel) : base(channel)
        { }

        #endregion

        #region Properties & Indexers

        protected override bool CanDispatchMessages
        {
            get { return true; }
        }

        /// <summary>
        /// Requests started by the server use DialogIdOut (0), which keeps them apart from duty
        /// tasks using 128.
        /// </summary>
        public override byte DialogId
        {
            get { return DialogIdOut; }
        }

        protected abstract byte[] Message { get; }

        /// <summary>
        /// Passed into TcpMessage.GetFromReadResult; GetStateNoLogTask sets it to false.
        /// </summary>
        protected virtual bool ShouldLog { get { return true; } }

        #endregion

        #region Protected Methods

        protected override async Task<TaskResult> DoActionAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            // Waits DefaultWaitTimeout (40 s) with stopOnNoData true, so a missing reply fails the
            // task and disconnects.
            ReadResult readResult = await SendMessageAsync(Message, ct);
            if (readResult.IsFinished)
                return readResult.TaskResult;

            // A reply that fails the check is not passed to the channel; the task fails with
            // UnexpectedMessage and disconnects.
            if (IsAnswerValid(readResult.Data))
            {
                await Channel.OnMessageReceivedAsync(TcpMessage.GetFromReadResult(readResult, Channel.ProtoStrategy.IsRelayProto, ShouldLog), null, ct);
                return TaskResult.GetOk(this);
            }
            else
                return TaskResult.GetFailedDisconnect(this, TaskFailedReason.UnexpectedMessage);
        }


        protected abstract bool IsAnswerValid(byte[] data);

        #endregion
    }   // class SimpleSendTask

}   // namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.Internal
