/*
 * Parses the firmware file once, when the task is built, then runs as a chain of steps. It checks
 * the parse, asks the device for its info and compares that info with the file, then sends write
 * commands one block at a time. The offset field is the only state passed between steps, and
 * GetNextBlock and SendFwWrCmdAsync share it. Any read result that is already finished, whether a
 * timeout, a disconnect or a device error, ends the chain at once and is returned unchanged.
 */
using System.Threading;
using System.Threading.Tasks;

using RalleLor.GuardTracker.Common.Commands.Remote.UpdateFirmware;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateFirmware.Parsing;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Parsing;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.External
{
    /// <summary>
    /// Checks that the firmware suits the device, then writes it in blocks; the device is
    /// disconnected on success.
    /// </summary>
    internal class UpdateFirmwareTask : ExternalTask<Common.Commands.Remote.UpdateFirmware.UpdateFirmwareCommand>
    {
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 1536 bytes per write command; only the final block can be shorter.
        /// </summary>
        private const int blockSize = 1024 + 512;

        private readonly ParsedFirmwareFileInfo fileInfo;
        /// <summary>
        /// Byte position in fileInfo.Data of the next block to send; it is also sent as the block's
        /// address. It starts at 0 and only SendFwWrCmdAsync moves it.
        /// </summary>
        private int offset;

        public UpdateFirmwareTask(ITaskRemoteCommandData commandData, ITaskTcpChannel channel) : base(commandData, channel)
        {
            // TryParse gives null for a file it can't parse. Construction still succeeds, and
            // DoActionAsync reports ParseMessageError when the task runs.
            fileInfo = FirmwareInfoParser.TryParse(Command.Firmware);
        }

        protected override NLog.Logger Logger => _logger;

        protected override Task<TaskResult> DoActionAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            if (fileInfo == null)
            {
                Logger.Trace("Parse firmware file error");
                return Task.FromResult(TaskResult.GetFailed(this, TaskFailedReason.ParseMessageError));
            }

            // Progress starts at 0 before any message goes out.
            CommandData.SetCommandStateProgress(0);

            return SendDeviceInfoReqAsync(ct);
        }

        private async Task<TaskResult> SendDeviceInfoReqAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            ReadResult readResult = await SendMessageAsync(MessageHelper.DeviceInfoReq, ct);
            if (readResult.IsFinished) return readResult.TaskResult;
            if (!MessageHelper.IsDeviceInfo(readResult.Data))
                return TaskResult.GetFailed(this, TaskFailedReason.UnexpectedMessage);
            // The as-cast yields null for any other parse result, and that is handled the same way
            // as a missing DeviceInfo.
            var incomingInfo = ParseHelper.ParseTcp(readResult.Data, readResult.Encrypted, Channel.ProtoStrategy.IsRelayProto) as
                Parsing.IncomingInfo.TcpIncomingInfo;
            if (incomingInfo == null || incomingInfo.DeviceInfo == null)
            {
                Logger.Trace("Parse DeviceInfo error");
                return TaskResult.GetFailed(this, TaskFailedReason.ParseMessageError);
            }

            // The parsed firmware check info is compared with the device's reported info before
            // any block is written.
            var comparer = new FirmwareComparer(fileInfo.CheckInfo, incomingInfo.DeviceInfo);
            string reason;
            if (!comparer.Compare(out reason))
            {
                Logger.Trace("FirmwareComparer error: {0}", reason);
                return TaskResult.GetFailed(this, TaskFailedReason.IncompatibleDevice, failedDetail: reason);
            }

            return await SendFwWrCmdAsync(ct);
        }

        private async Task<TaskResult> SendFwWrCmdAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            bool last;
            byte[] data = GetNextBlock(out last);
            // The last flag marks the final block for the device.
            byte[] message = MessageHelper.GetFwWrCmd((uint)offset, data, last);
            // Offset advances before the reply is checked; a failed reply ends the task with no
            // retry.
            offset += data.Length;

            Logger.Trace("Send FwWrCmd");
            ReadResult readResult = await SendMessageAsync(message, ct);
            if (readResult.IsFinished) return readResult.TaskResult;
            if (!MessageHelper.IsReturnCodeOk(readResult.Data))
                return TaskResult.GetFailed(this, TaskFailedReason.UnexpectedMessage);

            // Progress here counts only written bytes, since firmware is not read back.
            CommandData.SetCommandStateProgress((double)offset / fileInfo.Data.Length);

            // Each block awaits the call for the next one, so the chain is as deep as the block
            // count, which is three for 3100 bytes. Once offset reaches the file length the task
            // ends with a disconnect.
            return offset < fileInfo.Data.Length
                ? await SendFwWrCmdAsync(ct)
                : TaskResult.GetOkDisconnect(this);
        }

        private byte[] GetNextBlock(out bool last)
        {
            var length = fileInfo.Data.Length - offset;
            // The final block carries the remainder; e.g. 3100 bytes go as 1536, 1536 and 28.
            last = length <= blockSize;
            var result = new byte[last ? length : blockSize];
            System.Array.Copy(fileInfo.Data, offset, result, 0, result.Length);

            Logger.Trace("length = {0}, last = {1}", result.Length, last);
            return result;
        }
    }
}
