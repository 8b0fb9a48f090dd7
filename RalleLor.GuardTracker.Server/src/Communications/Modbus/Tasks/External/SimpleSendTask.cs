/*
 * Runs a command as a single write-read exchange: a subclass supplies the outgoing message and a
 * check for the reply, and a reply that passes the check is handed, together with its flag, to the
 * device state before the task reports success.
 */
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Server.Commands.Remote;
using NLog;

namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks.External
{
    internal abstract class SimpleSendTask<T> : ExternalTask<T>
        where T: RemoteCommand
    {
        #region Abstract methods

        /// <summary>
        /// Read once per run, when the exchange starts.
        /// </summary>
        protected abstract byte[] Message { get; }
        protected abstract bool IsAnswerValid(byte[] data);

        #endregion

        #region ctor

        public SimpleSendTask(ITaskRemoteCommandData commandData, ITaskModbusNet net, ModbusDeviceState state)
            : base(commandData, net, state)
        {
        }

        #endregion

        #region Core

        protected override async Task<TaskResult> DoActionCoreAsync(CancellationToken ct)
        {
            logger.Trace(string.Empty);

            var wrResult = await WriteReadMessageAsync(Message, GetKey(), ct);
            if (wrResult.Item1.RC != WriteReadRC.Ok)
                return TaskResult.GetWriteReadFail(wrResult.Item1.RC, wrResult.Item1.ErrorCode, wrResult.Item1.ErrorText);

            // A reply that arrives with a transport-level Ok but has the wrong content is reported
            // as an invalid response, not as a write-read failure.
            if (!IsAnswerValid(wrResult.Item2))
            {
                logger.Warn("IsAnswerValid = false");
                return TaskResult.GetInvalidResponse();
            }

            await DeviceState.OnMessageReceivedAsync(wrResult.Item2, wrResult.Item3.Value, ct);

            return TaskResult.GetSuccess();
        }

        #endregion

        #region Logger

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        #endregion
    }
}
