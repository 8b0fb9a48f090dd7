/*
 * Drains queued events from the device. It sends EventsReq first and then Ok after each events
 * reply, so each Ok both acknowledges the last batch and asks for the next. An empty reply ends
 * the loop with success. A reply that is not an events message, or too many batches, ends it with
 * a failure that asks for disconnect.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Diagnostics;
using NLog;

namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks.Internal
{
	internal class DutyTask : TaskBase
	{
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Limits one run to 15 exchanges. If the device is still returning events on the 15th
		/// reply, the loop exits with MessagesLimitExceeded.
		/// </summary>
		private const int maxMessagesCount = 15;

		public DutyTask(ITaskModbusNet net, ModbusDeviceState state) : base(net, state)
		{
		}

		protected override async Task<TaskResult> DoActionCoreAsync(CancellationToken ct)
		{
			logger.Trace(string.Empty);

			byte[] request = MessageHelper.EventsReq;
			for (int i = 0; i < maxMessagesCount; i++)
			{
				logger.Trace("WriteReadMessage {0}", request == MessageHelper.EventsReq ? nameof(MessageHelper.EventsReq) : nameof(MessageHelper.Ok));

				var wrResult = await WriteReadMessageAsync(request, GetKey(), ct);
				if (wrResult.Item1.RC != WriteReadRC.Ok)
					return TaskResult.GetWriteReadFail(wrResult.Item1.RC, wrResult.Item1.ErrorCode, wrResult.Item1.ErrorText);

				if (MessageHelper.IsEmpty(wrResult.Item2))
					return TaskResult.GetSuccess();

				if (!MessageHelper.IsEvents(wrResult.Item2))
				{
					logger.Warn("Invalid response to EventsReq");
					return TaskResult.GetFailedDisconnect(new ErrorInfo(ErrorReason.InvalidResponse, null, null, null), DisconnectReason.TaskError);
				}

				// Each batch is handed to the device state before it is acknowledged with Ok.
				await DeviceState.OnMessageReceivedAsync(wrResult.Item2, wrResult.Item3.Value, ct);
				request = MessageHelper.Ok;
			}

			return TaskResult.GetFailedDisconnect(new ErrorInfo(ErrorReason.MessagesLimitExceeded, null, null, null), DisconnectReason.TaskError);
		}
	}
}
