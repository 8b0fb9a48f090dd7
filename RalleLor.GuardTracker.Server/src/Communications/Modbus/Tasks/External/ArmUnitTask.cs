/*
 * Arm command task. SimpleSendTask sends the fixed MessageHelper.ArmUnit message, and the task
 * accepts the reply only when MessageHelper.IsPartitionState recognises it as a partition state.
 */
using RalleLor.GuardTracker.Common.Commands.Remote.ArmDisarm;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks.External
{
	internal class ArmUnitTask : SimpleSendTask<ArmUnitCommand>
	{
		public ArmUnitTask(ITaskRemoteCommandData commandData, ITaskModbusNet net, ModbusDeviceState state) : base(commandData, net, state)
		{
		}

		protected override byte[] Message => MessageHelper.ArmUnit;

		protected override bool IsAnswerValid(byte[] data) => MessageHelper.IsPartitionState(data);
	}
}
