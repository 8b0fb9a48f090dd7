/*
 * Uploads a firmware image to a device over Modbus. The image is parsed once at construction; a
 * run then fails early if parsing failed, checks the device info against the image's check data,
 * and writes the image in blocks of up to 225 bytes, updating progress after each acknowledged
 * block. A completed write returns a success result that also asks for a disconnect.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateFirmware;
using RalleLor.GuardTracker.Common.Commands.Remote.UpdateFirmware.Parsing;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Parsing;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo;
using NLog;

namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks.External
{
    internal class UpdateFirmwareTask : ExternalTask<UpdateFirmwareCommand>
    {
        private const int blockSize = 225;

        /// <summary>
        /// Parsed once in the constructor; when it is null the run fails before the comparison and
        /// the write loop.
        /// </summary>
        private readonly ParsedFirmwareFileInfo fileInfo;
        /// <summary>
        /// Next write position in the image; it is not reset in DoActionCoreAsync, so it starts at
        /// zero only for a new instance.
        /// </summary>
        private int offset;

        public UpdateFirmwareTask(ITaskRemoteCommandData commandData, ITaskModbusNet net, ModbusDeviceState state)
            :base(commandData, net, state)
        {
            fileInfo = FirmwareInfoParser.TryParse(Command.Firmware);
        }

        #region Core

        protected override async Task<TaskResult> DoActionCoreAsync(CancellationToken ct)
        {
            logger.Trace(string.Empty);

            if (fileInfo == null)
            {
                logger.Warn("Parse firmware file error");
                return TaskResult.GetFailed(new ErrorInfo(ErrorReason.ParseMessageError));
            }

            // Progress is set to zero only after the parse check, so a failed parse leaves the
            // progress unchanged.
            CommandData.SetCommandStateProgress(0.0);

            TaskResult result = await RequestDeviceInfoAsync(ct);
            if (result != null) return result;

            return await WriteFirmwareAsync(ct);
        }

        private async Task<TaskResult> RequestDeviceInfoAsync(CancellationToken ct)
        {
            logger.Trace(string.Empty);

            var wrResult = await WriteReadMessageAsync(MessageHelper.DeviceInfoReq, GetKey(), ct);
            if (wrResult.Item1.RC != WriteReadRC.Ok)
                return TaskResult.GetWriteReadFail(wrResult.Item1.RC, wrResult.Item1.ErrorCode, wrResult.Item1.ErrorText);

            // A wrong reply type returns here without a log entry, unlike the parse and comparison
            // failures below.
            if (!MessageHelper.IsDeviceInfo(wrResult.Item2))
                return TaskResult.GetInvalidResponse();

            var parseResult = ParseHelper.ParseModbus(wrResult.Item2, wrResult.Item3.Value);
            if (!(parseResult is ModbusIncomingInfo incomingInfo) || incomingInfo.DeviceInfo == null)
            {
                logger.Warn("Parse DeviceInfo error");
                return TaskResult.GetFailed(new ErrorInfo(ErrorReason.ParseMessageError));
            }

            // The device is compared with the check data from the parsed file; the mismatch reason
            // becomes part of the incompatible-device failure.
            var comparer = new FirmwareComparer(fileInfo.CheckInfo, incomingInfo.DeviceInfo);
            if (!comparer.Compare(out var reason))
            {
                logger.Warn("FirmwareComparer error: {0}", reason);
                return TaskResult.GetFailed(new ErrorInfo(ErrorReason.IncompatibleDevice, null, null, reason));
            }

            return null;
        }

        private async Task<TaskResult> WriteFirmwareAsync(CancellationToken ct)
        {
            logger.Trace(string.Empty);

            while (offset < fileInfo.Data.Length)
            {
                bool last;
                byte[] data = GetNextBlock(out last);
                // The command carries the offset before it is advanced, so each block is written
                // at its own position in the image.
                var message = MessageHelper.GetFwWrCmd((uint)offset, data, last);
                offset += data.Length;

                var result = await WriteFwWrCmdAsync(message, ct);
                if (result != null) return result;
            }

            // Success with disconnect is returned only after every block has been acknowledged.
            return TaskResult.GetSuccessDisconnect();
        }

        private async Task<TaskResult> WriteFwWrCmdAsync(byte[] message, CancellationToken ct)
        {
            logger.Trace(string.Empty);
            var wrResult = await WriteReadMessageAsync(message, GetKey(), ct);
            if (wrResult.Item1.RC != WriteReadRC.Ok)
                return TaskResult.GetWriteReadFail(wrResult.Item1.RC, wrResult.Item1.ErrorCode, wrResult.Item1.ErrorText);
            if (!MessageHelper.IsReturnCodeOk(wrResult.Item2)) 
                return TaskResult.GetInvalidResponse();

            // Offset has already moved past this block, so progress counts it as done; for a
            // 1000-byte image the reports are 0.225, 0.45, 0.675, 0.9 and 1.0.
            CommandData.SetCommandStateProgress((double) offset/fileInfo.Data.Length);

            return null;
        }

        #endregion

        #region Helpers

        private byte[] GetNextBlock(out bool last)
        {
            int delta = fileInfo.Data.Length - offset;
            // A remainder of 225 bytes or fewer is sent whole and flagged as last.
            last = delta <= blockSize;
            byte[] result = new byte[last ? delta : blockSize];
            Array.Copy(fileInfo.Data, offset, result, 0, result.Length);
            logger.Trace("length = {0}, last = {1}", result.Length, last);
            return result;
        }

        #endregion

        #region Logger

        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        #endregion
    }
}
