/*
 * Base for tasks that send one fixed message and accept one reply. A reply that the subclass's
 * IsAnswerValid accepts is forwarded to the channel and ends the task Ok; any other reply fails as
 * UnexpectedMessage.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.External
{
    internal abstract class SimpleSendTask<T> : ExternalTask<T> where T : RemoteCommand
    {
        /// <summary>
        /// Supplied by each subclass and read once per DoActionAsync.
        /// </summary>
        protected abstract byte[] Message { get; }

        public SimpleSendTask(ITaskRemoteCommandData commandData, ITaskTcpChannel channel) : base(commandData, channel)
        {
        }

        protected virtual TimeSpan EndDelay => TimeSpan.Zero;

        protected override async Task<TaskResult> DoActionAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            ReadResult readResult = await SendMessageAsync(Message, ct);
            if (readResult.IsFinished) return readResult.TaskResult;

            if (IsAnswerValid(readResult.Data))
            {
                // The relay flag follows the channel's protocol, unlike the fixed per-flow values
                // used in RequestTrackTask.
                await Channel.OnMessageReceivedAsync(TcpMessage.GetFromReadResult(readResult, Channel.ProtoStrategy.IsRelayProto), GeoPointCollector, ct);

                return TaskResult.GetOk(this);
            }

            return TaskResult.GetFailed(this, TaskFailedReason.UnexpectedMessage);
        }

        protected abstract bool IsAnswerValid(byte[] data);
    }
}
