/*
 * Disarm command task. SimpleSendTask sends the fixed MessageHelper.DisarmUnit message, and the
 * task accepts the reply only when MessageHelper.IsPartitionState recognises it as a partition
 * state.
 */
using RalleLor.GuardTracker.Common.Commands.Remote.ArmDisarm;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks.External
{
	internal class DisarmUnitTask : SimpleSendTask<DisarmUnitCommand>
	{
		public DisarmUnitTask(ITaskRemoteCommandData commandData, ITaskModbusNet net, ModbusDeviceState state) : base(commandData, net, state)
		{
		}

		protected override byte[] Message => MessageHelper.DisarmUnit;

		protected override bool IsAnswerValid(byte[] data) => MessageHelper.IsPartitionState(data);
	}
}
