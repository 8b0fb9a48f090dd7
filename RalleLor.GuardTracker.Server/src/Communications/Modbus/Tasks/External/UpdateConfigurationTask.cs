/*
 * Writes a configuration block to a device over Modbus and confirms it by reading it back. A run
 * resets its counters and then, in order, requests device info and checks it against the
 * configuration parsed from the command, checks the password, writes the data in blocks of up to
 * 225 bytes, reads the configuration back, compares it with what was sent and finally restarts the
 * device. Each step returns null to go on, or a result that ends the run. Progress counts written
 * and read-back bytes against twice the configured block length.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Commands.Remote.DownloadConfiguartion.Parsing;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateConfiguration;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Parsing;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using NLog;

namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks.External
{
    internal class UpdateConfigurationTask : ExternalTask<UpdateConfigurationCommand>
    {
        /// <summary>
        /// Largest chunk size for both writes and read-back requests.
        /// </summary>
        private const int blockSize = 225;

        /// <summary>
        /// Parsed from the command once at construction and used only for the device compatibility
        /// check.
        /// </summary>
        private readonly ConfigurationDataInfo dataInfo;
        /// <summary>
        /// Doubled because both the write and the read-back add to byteCounter; for a 1000-byte
        /// block that holds 1000 data bytes, a finished write reports 0.5 and a finished read-back
        /// 1.0.
        /// </summary>
        private readonly int totalBytes;
        private int byteCounter;

        /// <summary>
        /// Position in Command.Data of the next block to write; the read-back uses the accumulator
        /// count instead.
        /// </summary>
        private int offset;
        private List<byte> accumulator;
        
        public UpdateConfigurationTask(ITaskRemoteCommandData commandData, ITaskModbusNet net, ModbusDeviceState state)
            : base(commandData, net, state)
        {
            dataInfo = ConfigurationDataParser.TryParse(Command.Data, Command.ConfigurationBlockLength);
            totalBytes = Command.ConfigurationBlockLength * 2;
        }

        #region Core

        protected override async Task<TaskResult> DoActionCoreAsync(CancellationToken ct)
        {
            logger.Trace(string.Empty);

            // All progress state is reset so that a repeated run starts the write and the
            // read-back from zero.
            byteCounter = 0;
            offset = 0;
            accumulator = new List<byte>();
            UpdateProgress();

            // Compatibility is checked before the password, so an incompatible device fails
            // without any password exchange.
            TaskResult result = await RequestDeviceInfoAsync(ct);
            if (result != null) return result;

            result = await CheckPasswordAsync(ct);
            if (result != null) return result;

            result = await WriteConfigurationAsync(ct);
            if (result != null) return result;

            result = await ReadConfigurationAsync(ct);
            if (result != null) return result;

            return await RestartDeviceAsync(ct);
        }

        private async Task<TaskResult> RequestDeviceInfoAsync(CancellationToken ct)
        {
            logger.Trace(string.Empty);

            var wrResult = await WriteReadMessageAsync(MessageHelper.DeviceInfoReq, GetKey(), ct);
            if (wrResult.Item1.RC != WriteReadRC.Ok)
                return TaskResult.GetWriteReadFail(wrResult.Item1.RC, wrResult.Item1.ErrorCode, wrResult.Item1.ErrorText);

            if (!MessageHelper.IsDeviceInfo(wrResult.Item2))
            {
                logger.Warn("IsDeviceInfo = false");
                return TaskResult.GetInvalidResponse();
            }

            // Item3 must have a value here, or Value throws.
            var parseResult = ParseHelper.ParseModbus(wrResult.Item2, wrResult.Item3.Value);
            if (!(parseResult is ModbusIncomingInfo incomingInfo) || incomingInfo.DeviceInfo == null)
            {
                logger.Warn("Parse DeviceInfo error");
                return TaskResult.GetFailed(new ErrorInfo(ErrorReason.ParseMessageError));
            }

            // The configuration parsed at construction is compared against the device info just
            // received; a mismatch reason is logged and carried in the failure.
            var comparer = new ConfigurationComparer(dataInfo, incomingInfo.DeviceInfo);
            if (!comparer.Compare(out var reason))
            {
                logger.Warn("ConfigurationComparer error: {0}", reason);
                return TaskResult.GetFailed(new ErrorInfo(ErrorReason.IncompatibleDevice, null, null, reason));
            }
            
            return null;
        }

        private async Task<TaskResult> CheckPasswordAsync(CancellationToken ct)
        {
            logger.Trace(string.Empty);
            var message = MessageHelper.GetCheckPasswordCmd(Command.Password);

            var wrResult = await WriteReadMessageAsync(message, GetKey(), ct);
            if (wrResult.Item1.RC != WriteReadRC.Ok)
                return TaskResult.GetWriteReadFail(wrResult.Item1.RC, wrResult.Item1.ErrorCode, wrResult.Item1.ErrorText);

            if (!MessageHelper.IsReturnCodeOk(wrResult.Item2))
            {
                logger.Warn("IsReturnCodeOk = false");
                return TaskResult.GetInvalidResponse();
            }

            return null;
        }

        private async Task<TaskResult> WriteConfigurationAsync(CancellationToken ct)
        {
            logger.Trace(string.Empty);

            // With empty data the loop writes nothing, and the run goes straight on to the
            // read-back.
            while (offset < Command.Data.Length)
            {
                bool last;
                byte[] data = GetNextBlock(out last);

                // The command is built with the offset before it is advanced; for 500 bytes the
                // blocks are 225 at 0, 225 at 225 and 50 at 450, with the last one flagged.
                var message = MessageHelper.GetCfgWrCmd((uint)offset, data, last);
                // Both counters advance before the reply arrives, so after a failed exchange they
                // already include the failed block.
                offset += data.Length;
                byteCounter += data.Length;

                var wrResult = await WriteReadMessageAsync(message, GetKey(), ct);
                if (wrResult.Item1.RC != WriteReadRC.Ok)
                    return TaskResult.GetWriteReadFail(wrResult.Item1.RC, wrResult.Item1.ErrorCode, wrResult.Item1.ErrorText);

                if (!MessageHelper.IsReturnCodeOk(wrResult.Item2))
                {
                    logger.Warn("IsReturnCodeOk = false");
                    return TaskResult.GetInvalidResponse();
                }

                UpdateProgress();
            }

            return null;
        }

        private async Task<TaskResult> ReadConfigurationAsync(CancellationToken ct)
        {
            logger.Trace(string.Empty);

            Tuple<WriteReadResult, byte[], bool?> wrResult = null;

            bool last = false;
            while (!last)
            {
                // Reads continue from the number of bytes already read back and stop only when a
                // reply marks its data as last.
                var message = MessageHelper.GetCfgRdCmd((uint)accumulator.Count, blockSize);
                wrResult = await WriteReadMessageAsync(message, GetKey(), ct);
                if (wrResult.Item1.RC != WriteReadRC.Ok)
                    return TaskResult.GetWriteReadFail(wrResult.Item1.RC, wrResult.Item1.ErrorCode, wrResult.Item1.ErrorText);

                if (!MessageHelper.IsCfgPack(wrResult.Item2))
                {
                    logger.Warn("IsCfgPack = false");
                    return TaskResult.GetInvalidResponse();
                }

                var data = MessageHelper.GetCfgPackData(wrResult.Item2, out last);
                accumulator.AddRange(data);
                byteCounter += data.Length;
                UpdateProgress();
            }

            var dataToParse = accumulator.ToArray();
            var newDataInfo = ConfigurationDataParser.TryParse(dataToParse, Command.ConfigurationBlockLength);
            if (newDataInfo == null)
            {
                logger.Warn(ByteArrayFormatter.Instance, "configuration data parse error, data = {0}", dataToParse);
                return TaskResult.GetFailed(new ErrorInfo(ErrorReason.ParseMessageError));
            }

            // The read-back bytes reach the device state before the comparison below, so they are
            // recorded even when verification then fails.
            await DeviceState.OnConfigurationReceivedAsync(dataToParse, wrResult.Item3.Value, ct);

            // The run reaches the restart only when MiscUtils.AreArraysEquals reports the sent and
            // read-back bytes as equal.
            if (!MiscUtils.AreArraysEquals(Command.Data, dataToParse))
            {
                logger.Warn("data verification failed");
                return TaskResult.GetFailed(new ErrorInfo(ErrorReason.DataVerificationFailed));
            }

            return null;
        }

        #endregion

        #region Helpers

        private byte[] GetNextBlock(out bool last)
        {
            // Bytes left to send; a remainder of exactly 225 is sent as a full block that is
            // already marked last.
            int delta = Command.Data.Length - offset;
            last = delta <= blockSize;
            byte[] result = new byte[last ? delta : blockSize];
            Array.Copy(Command.Data, offset, result, 0, result.Length);
            logger.Trace("length = {0}, last = {1}", result.Length, last);
            return result;
        }

        private void UpdateProgress()
        {
            CommandData.SetCommandStateProgress((double)byteCounter / totalBytes);
        }

        private async Task<TaskResult> RestartDeviceAsync(CancellationToken ct)
        {
            // Only the transport result is checked; the reply's content is not examined before
            // success is returned.
            var wrResult = await WriteReadMessageAsync(MessageHelper.DevRestartCmd, GetKey(), ct);
            if (wrResult.Item1.RC != WriteReadRC.Ok)
                return TaskResult.GetWriteReadFail(wrResult.Item1.RC, wrResult.Item1.ErrorCode, wrResult.Item1.ErrorText);

            return TaskResult.GetSuccess();
        }

        #endregion

        #region Logger

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        #endregion
    }
}
