/*
 * Writes a configuration image to a device over TCP and verifies it by reading it back.
 * DoActionAsync resets the counters and starts a fixed chain. It requests device info and checks
 * it against the image parsed in the constructor, checks the password, writes the image in blocks
 * of up to blockSize bytes, then reads it back block by block into accumulator. The read-back is
 * parsed, handed to the channel and compared byte for byte with Command.Data. Progress counts
 * written plus read bytes against totalBytes.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using RalleLor.GuardTracker.Common.Commands.Remote.DownloadConfiguartion.Parsing;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateConfiguration;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Parsing;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.External
{
    internal class UpdateConfigurationTask : ExternalTask<Common.Commands.Remote.UpdateConfiguration.UpdateConfigurationCommand>
    {
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// 1536 bytes: the largest size of each write block and of each read request.
        /// </summary>
        private const int blockSize = 1024 + 512;
        private readonly ConfigurationDataInfo dataInfo;
        private readonly int totalBytes;

        private int byteCounter;
        private int offset;
        private List<byte> accumulator;

        public UpdateConfigurationTask(ITaskRemoteCommandData commandData, ITaskTcpChannel channel) : base(commandData, channel)
        {
            dataInfo = ConfigurationDataParser.TryParse(Command.Data, Command.ConfigurationBlockLength);
            // Doubled because byteCounter grows once per byte written and once per byte read back.
            // For example, a block length of 3000 gives 6000, so after one written block of 1536
            // bytes progress is 0.256.
            totalBytes = Command.ConfigurationBlockLength * 2;
        }

        protected override NLog.Logger Logger => _logger;

        protected override Task<TaskResult> DoActionAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            // Reset here so progress starts at 0 and the read-back offset, accumulator.Count,
            // starts at the beginning of the image.
            byteCounter = 0;
            offset = 0;
            accumulator = new List<byte>();
            UpdateProgress();

            return SendDeviceInfoReqAsync(ct);
        }

        private async Task<TaskResult> SendDeviceInfoReqAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            ReadResult readResult = await SendMessageAsync(MessageHelper.DeviceInfoReq, ct);
            if (readResult.IsFinished) return readResult.TaskResult;
            if (!MessageHelper.IsDeviceInfo(readResult.Data))
                return TaskResult.GetFailed(this, TaskFailedReason.UnexpectedMessage);
            var incomingInfo = ParseHelper.ParseTcp(readResult.Data, readResult.Encrypted, Channel.ProtoStrategy.IsRelayProto) as
                Parsing.IncomingInfo.TcpIncomingInfo;
            if (incomingInfo == null || incomingInfo.DeviceInfo == null)
            {
                Logger.Warn("Parse DeviceInfo error");
                return TaskResult.GetFailed(this, TaskFailedReason.ParseMessageError);
            }

            // A device whose info does not match the image fails as IncompatibleDevice with the
            // comparer's reason, before any password or data is sent.
            var comparer = new ConfigurationComparer(dataInfo, incomingInfo.DeviceInfo);
            string reason;
            if (!comparer.Compare(out reason))
            {
                Logger.Warn("ConfigurationComparer error: {0}", reason);
                return TaskResult.GetFailed(this, TaskFailedReason.IncompatibleDevice, failedDetail: reason);
            }
            return await SendCheckPasswordCmdAsync(ct);
        }

        private async Task<TaskResult> SendCheckPasswordCmdAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            byte[] message = MessageHelper.GetCheckPasswordCmd(Command.Password);
            ReadResult readResult = await SendMessageAsync(message, ct);
            if (readResult.IsFinished) return readResult.TaskResult;
            if (MessageHelper.IsReturnCodeOk(readResult.Data)) return await SendCfgWrCmdAsync(ct);
            return TaskResult.GetFailed(this, TaskFailedReason.UnexpectedMessage);
        }

        private async Task<TaskResult> SendCfgWrCmdAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            bool last;
            byte[] data = GetNextBlock(out last);
            // The message uses the offset from before this block; offset and byteCounter advance
            // before the reply is read.
            byte[] message = MessageHelper.GetCfgWrCmd((uint)offset, data, last);
            offset += data.Length;
            byteCounter += data.Length;

            Logger.Trace("Send CfgWrCmd");
            ReadResult readResult = await SendMessageAsync(message, ct);
            if (readResult.IsFinished) return readResult.TaskResult;
            if (!MessageHelper.IsReturnCodeOk(readResult.Data))
                return TaskResult.GetFailed(this, TaskFailedReason.UnexpectedMessage);
            UpdateProgress();

            // For example, 4000 bytes of data go out as 1536 bytes at offset 0, 1536 at 1536, then
            // 928 at 3072 flagged last. Offset then reaches 4000 and reading starts.
            if (offset < Command.Data.Length) return await SendCfgWrCmdAsync(ct);
            return await SendCfgRdCmdAsync(ct);
        }

        private byte[] GetNextBlock(out bool last)
        {
            var length = Command.Data.Length - offset;
            // A remaining length at or under blockSize makes this the last block; empty data
            // yields one empty block marked last.
            last = length <= blockSize;
            var result = new byte[last ? length : blockSize];
            System.Array.Copy(Command.Data, offset, result, 0, result.Length);

            Logger.Trace("length = {0}, last = {1}", result.Length, last);
            return result;
        }

        private async Task<TaskResult> SendCfgRdCmdAsync(CancellationToken ct)
        {
            Logger.Trace(string.Empty);

            // The read offset is the number of bytes already accumulated, so each reply continues
            // where the previous one ended. The device's last flag, not a length, ends the read.
            byte[] message = MessageHelper.GetCfgRdCmd((uint)accumulator.Count, blockSize);
            ReadResult readResult = await SendMessageAsync(message, ct);
            if (readResult.IsFinished) return readResult.TaskResult;
            if (!MessageHelper.IsCfgPack(readResult.Data))
                return TaskResult.GetFailed(this, TaskFailedReason.UnexpectedMessage);
            bool last;
            var data = MessageHelper.GetCfgPackData(readResult.Data, out last);
            accumulator.AddRange(data);
            byteCounter += data.Length;
            if (last)
            {
                var dataToParse = accumulator.ToArray();
                var configurationDataInfo = ConfigurationDataParser.TryParse(dataToParse, Command.ConfigurationBlockLength);
                // A read-back that cannot be parsed fails as ParseDataError and is logged with its
                // bytes; the channel is not told.
                if (configurationDataInfo == null)
                {
                    Logger.Warn(ByteArrayFormatter.Instance, "configuration data parse error, data = {0}", dataToParse);
                    return TaskResult.GetFailed(this, TaskFailedReason.ParseDataError);
                }
                // The channel receives the read-back before the comparison, so it gets it even
                // when verification then fails with DataVerificationFailed.
                await Channel.OnConfigurationReceivedAsync(new TcpMessage(dataToParse, readResult.Encrypted, Channel.ProtoStrategy.IsRelayProto), ct);
                if (!MiscUtils.AreArraysEquals(Command.Data, dataToParse)) return TaskResult.GetFailed(this, TaskFailedReason.DataVerificationFailed);
                UpdateProgress();
                return TaskResult.GetOk(this);
            }
            UpdateProgress();
            return await SendCfgRdCmdAsync(ct);
        }

        private void UpdateProgress()
        {
            CommandData.SetCommandStateProgress((double)byteCounter / totalBytes);
        }
    }
}
