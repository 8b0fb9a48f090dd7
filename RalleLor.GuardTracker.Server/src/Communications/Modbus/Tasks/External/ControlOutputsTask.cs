/*
 * Switches the device's outputs on and off as the command lists them, then may refresh the
 * device's system info. Both exchanges go through WriteReadMessageAsync with the session key. A
 * transport failure becomes a write-read failure result, and an unrecognised reply becomes an
 * invalid-response failure that carries no disconnect reason. The last reply that is accepted goes
 * to DeviceState.OnMessageReceivedAsync, so the stored device state follows it.
 */
using System.Threading;
using System.Threading.Tasks;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Server.Commands.Remote;
using NLog;

namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks.External
{
	internal class ControlOutputsTask : ExternalTask<ControlOutputsCommand>
	{
		private static readonly Logger logger = LogManager.GetCurrentClassLogger();

		public ControlOutputsTask(ITaskRemoteCommandData commandData, ITaskModbusNet net, ModbusDeviceState state) : base(commandData, net, state)
		{
		}

		protected override async Task<TaskResult> DoActionCoreAsync(CancellationToken ct)
		{
			logger.Trace(string.Empty);

			var outsStateCmd = MessageHelper.GetOutsStateCmd(Command.OutputNumbersOn, Command.OutputNumbersOff);
			var wrResult = await WriteReadMessageAsync(outsStateCmd, GetKey(), ct);
			if (wrResult.Item1.RC != WriteReadRC.Ok)
				return TaskResult.GetWriteReadFail(wrResult.Item1.RC, wrResult.Item1.ErrorCode, wrResult.Item1.ErrorText);

			if (!MessageHelper.IsOutsState(wrResult.Item2))
			{
				logger.Warn("IsOutsState = false");
				return TaskResult.GetInvalidResponse();
			}

			// no need for SysInfo
			if (!Command.RequestState)
			{
				// Without a state request, the outputs-state reply is what updates the device
				// state. Item3.Value can be read because WriteReadMessageAsync sets the encryption
				// flag on every Ok result.
				await DeviceState.OnMessageReceivedAsync(wrResult.Item2, wrResult.Item3.Value, ct);
				return TaskResult.GetSuccess();
			}

			// Waits two seconds before asking for SysInfo. If ct is cancelled, the wait ends with
			// an exception instead of a TaskResult.
			await Task.Delay(2000, ct);
			wrResult = await WriteReadMessageAsync(MessageHelper.SysInfoReq, GetKey(), ct);
			if (wrResult.Item1.RC != WriteReadRC.Ok)
				return TaskResult.GetWriteReadFail(wrResult.Item1.RC, wrResult.Item1.ErrorCode, wrResult.Item1.ErrorText);

			if (!MessageHelper.IsSysInfo(wrResult.Item2))
			{
				logger.Warn("IsSysInfo = false");
				return TaskResult.GetInvalidResponse();
			}
			await DeviceState.OnMessageReceivedAsync(wrResult.Item2, wrResult.Item3.Value, ct);

			return TaskResult.GetSuccess();
		}
	}
}
