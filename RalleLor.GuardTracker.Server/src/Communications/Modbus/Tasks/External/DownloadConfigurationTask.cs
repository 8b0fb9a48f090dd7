/*
 * Reads a device's configuration block over Modbus: after a password check succeeds, it requests
 * the block in reads of up to 225 bytes until the device marks a piece as last, then checks the
 * collected bytes with the configuration parser. Bytes collect in a list that is recreated at the
 * start of each run, and its count serves both as the next read offset and as the progress
 * numerator. A transport error, an unexpected reply or a parse failure ends the run with a failed
 * result.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Commands.Remote.DownloadConfiguartion;
using RalleLor.GuardTracker.Common.Commands.Remote.DownloadConfiguartion.Parsing;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Server.Commands.Remote;
using NLog;

namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks.External
{
    internal class DownloadConfigurationTask : ExternalTask<DownloadConfigurationCommand>
    {
        /// <summary>
        /// Number of bytes asked for in each read request.
        /// </summary>
        private const int blockSize = 225;

        /// <summary>
        /// Progress denominator, read from the command once at construction; for a 1000-byte block,
        /// 450 received bytes report 0.45.
        /// </summary>
        private readonly int totalBytes;
        private List<byte> accumulator;

        public DownloadConfigurationTask(ITaskRemoteCommandData commandData, ITaskModbusNet net, ModbusDeviceState state)
            : base(commandData, net, state)
        {
            totalBytes = Command.ConfigurationBlockLength;
        }

        #region Core

        protected override async Task<TaskResult> DoActionCoreAsync(CancellationToken ct)
        {
            logger.Trace(string.Empty);

            // Recreated on each run so that the read offset and the progress start again from
            // zero.
            accumulator = new List<byte>();
            UpdateProgress();

            TaskResult result = await CheckPasswordAsync(ct);
            // A non-null result from a step is the final outcome of the run; null means go on to
            // the next step.
            if (result != null) return result;

            return await ReadConfigurationAsync(ct);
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

        private async Task<TaskResult> ReadConfigurationAsync(CancellationToken ct)
        {
            logger.Trace(string.Empty);

            Tuple<WriteReadResult, byte[], bool?> wrResult = null;

            bool last = false;
            while (!last)
            {
                // The offset is the count of bytes already received, so with full replies the
                // requests ask for offsets 0, 225, 450 and so on; the loop stops only when a reply
                // marks its data as last.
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
                UpdateProgress();
            }

            var dataToParse = accumulator.ToArray();
            // The parsed result is only checked for null; the raw bytes, not the parsed info, are
            // what go to the device state.
            var dataInfo = ConfigurationDataParser.TryParse(dataToParse, Command.ConfigurationBlockLength);
            if (dataInfo == null)
            {
                logger.Warn(ByteArrayFormatter.Instance, "configuration data parse error, data = {0}", dataToParse);
                return TaskResult.GetFailed(new ErrorInfo(ErrorReason.ParseMessageError));
            }

            // The loop always runs at least once, so wrResult holds the final reply here; its flag
            // must have a value or Value throws.
            await DeviceState.OnConfigurationReceivedAsync(dataToParse, wrResult.Item3.Value, ct);
            
            return TaskResult.GetSuccess();
        }

        #endregion

        private void UpdateProgress()
        {
            CommandData.SetCommandStateProgress((double)accumulator.Count / totalBytes);
        }

        #region logger

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        #endregion
    }
}
