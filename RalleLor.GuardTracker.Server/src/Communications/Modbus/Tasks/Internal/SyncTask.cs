/*
 * Brings up a session with a device in three steps that run in order. First comes a raw SYN packet
 * exchange. Next is a DeviceInfo request whose reply DeviceState.AuthorizeAsync checks against the
 * license. Last is a DeviceInfoAck sent with the session key. Each step returns null to let the
 * next one run, or a TaskResult that stops the sequence. DeviceState.SetConnected is called only
 * after all three steps succeed, and RawPacket1 updates the shared DeviceState.SessionState by
 * reference along the way.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;
using NLog;

namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks.Internal
{
	//Синхронизация и авторизация
	internal class SyncTask : TaskBase
	{
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();

		public SyncTask(ITaskModbusNet net, ModbusDeviceState state) : base(net, state)
		{
		}

		protected override async Task<TaskResult> DoActionCoreAsync(CancellationToken ct)
		{
			logger.Trace(string.Empty);

			//Синхронизация
			TaskResult result = await SyncAsync(ct);
			if (result != null)
				return result;

			//Авторизация
			result = await AuthorizationAsync(ct);
			if (result != null)
				return result;

			//Подтверждение авторизации
			result = await AcknowledgeAuthorizationAsync(ct);
			if (result != null)
				return result;

			//Успех
			DeviceState.SetConnected();
			return TaskResult.GetSuccess();
		}

		private async Task<TaskResult> SyncAsync(CancellationToken ct)
		{
			logger.Trace(string.Empty);

			//Сформировать SYN
			int length = RawPacket1.CreateSyn(ref DeviceState.SessionState, out byte[] packet);
			// A negative length means the SYN could not be built, and that throws
			// InternalException instead of returning a device error.
			if (length < 0)
				throw new InternalException();

			//Выполнить обмен сетевыми данными
			var wrResult = await WriteReadPacketAsync(packet, ct);
			if (wrResult.Item1.RC != WriteReadRC.Ok)
				return TaskResult.GetWriteReadFail(wrResult.Item1.RC, wrResult.Item1.ErrorCode, wrResult.Item1.ErrorText);

			//Проверить ответ
			int flagsResult = RawPacket1.CheckFlags(wrResult.Item2, ref DeviceState.SessionState);
			// Only -9 from CheckFlags is accepted. Any other value, zero included, is logged and
			// stored in ErrorInfo as the error code.
			if (flagsResult != -9)
			{
				logger.Warn("Invalid response to SYN, error {0}", flagsResult);
				return TaskResult.GetFailedDisconnect(new ErrorInfo(ErrorReason.InvalidResponse, null, flagsResult, null), DisconnectReason.TaskError);
			}

			return null;
		}

		private async Task<TaskResult> AuthorizationAsync(CancellationToken ct)
		{
			logger.Trace(string.Empty);
			logger.Trace("WriteReadMessage {0}", nameof(MessageHelper.DeviceInfoReq));

			// Passes a null key, whereas the acknowledgement step after authorization uses
			// GetKey().
			var wrResult = await WriteReadMessageAsync(MessageHelper.DeviceInfoReq, null, ct);
			if (wrResult.Item1.RC != WriteReadRC.Ok)
				return TaskResult.GetWriteReadFail(wrResult.Item1.RC, wrResult.Item1.ErrorCode, wrResult.Item1.ErrorText);

			if (!MessageHelper.IsDeviceInfo(wrResult.Item2))
			{
				logger.Warn("Invalid response to {0}", nameof(MessageHelper.DeviceInfoReq));
				return TaskResult.GetFailedDisconnect(new ErrorInfo(ErrorReason.InvalidResponse, null, null, null), DisconnectReason.TaskError);
			}

			// Item3.Value can be read because WriteReadMessageAsync sets the encryption flag on
			// every Ok result.
			if (!await DeviceState.AuthorizeAsync(wrResult.Item2, wrResult.Item3.Value, ModbusNet.LicenseManager.License, ct))
			{
				logger.Warn("Authorization failed");
				return TaskResult.GetFailedDisconnect(new ErrorInfo(ErrorReason.AuthorizationError, null, null, null), DisconnectReason.TaskError);
			}

			return null;
		}

		private async Task<TaskResult> AcknowledgeAuthorizationAsync(CancellationToken ct)
		{
			logger.Trace(string.Empty);
			logger.Trace("WriteReadMessage {0}", nameof(MessageHelper.DeviceInfoAck));

			var wrResult = await WriteReadMessageAsync(MessageHelper.DeviceInfoAck, GetKey(), ct);
			if (wrResult.Item1.RC != WriteReadRC.Ok)
				return TaskResult.GetWriteReadFail(wrResult.Item1.RC, wrResult.Item1.ErrorCode, wrResult.Item1.ErrorText);

			// The acknowledgement counts only when MessageHelper.IsReturnCodeOk accepts the reply.
			// Otherwise the reply bytes are logged.
			if (!MessageHelper.IsReturnCodeOk(wrResult.Item2))
			{
				logger.Warn(ByteArrayFormatter.Instance, $"Invalid response to {nameof(MessageHelper.DeviceInfoAck)}, value = {{0}}", wrResult.Item2);
				return TaskResult.GetFailedDisconnect(new ErrorInfo(ErrorReason.InvalidResponse, null, null, null), DisconnectReason.TaskError);
			}
			return null;
		}
	}
}
