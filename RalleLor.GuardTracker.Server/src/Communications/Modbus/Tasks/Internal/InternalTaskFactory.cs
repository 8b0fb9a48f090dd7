/*
 * Maps an InternalTaskType to its task: SyncTask for Sync and DutyTask for Duty, both sharing the
 * given net and device state. Any other value throws from the default branch.
 */
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks.Internal
{
	internal class InternalTaskFactory
	{
		public static TaskBase CreateTask(InternalTaskType taskType, ITaskModbusNet modbusNet, ModbusDeviceState deviceState)
		{
			switch (taskType)
			{
				case InternalTaskType.Sync:
					return new SyncTask(modbusNet, deviceState);
				case InternalTaskType.Duty:
					return new DutyTask(modbusNet, deviceState);
				default:
					throw GuardEx.GetDefaultSwitchEnum(taskType);
			}
		}

	}
}
