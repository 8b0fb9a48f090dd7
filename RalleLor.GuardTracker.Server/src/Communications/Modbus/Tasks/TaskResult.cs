/*
 * Immutable outcome of a task run. It holds an end status, optional error details and an optional
 * disconnect reason, and it can be built only through its static factories.
 */
namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks
{
	internal class TaskResult
	{
		public TaskEndStatus EndStatus { get; private set; }
		public ErrorInfo? ErrorInfo { get; private set; }
		public DisconnectReason? DisconnectReason { get; private set; }

		private TaskResult(TaskEndStatus endStatus, ErrorInfo? errorInfo, DisconnectReason? disconnectReason)
		{
			EndStatus = endStatus;
			ErrorInfo = errorInfo;
			DisconnectReason = disconnectReason;
		}

		public static TaskResult GetWriteReadFail(WriteReadRC rc, int? errorCode, string errorText)
		{
			// A cancelled exchange becomes Cancelled with no error. Every other write-read failure
			// becomes Failed with TaskError, so transport faults always ask for disconnect.
			return rc == WriteReadRC.Cancelled ? 
				GetCancelled() : 
				new TaskResult(TaskEndStatus.Failed, Tasks.ErrorInfo.GetWriteReadFail(rc, errorCode, errorText), Modbus.DisconnectReason.TaskError);
		}

		public static TaskResult GetFailedDisconnect(ErrorInfo errorInfo, DisconnectReason disconnectReason)
		{
			return new TaskResult(TaskEndStatus.Failed, errorInfo, disconnectReason);
		}

		public static TaskResult GetFailed(ErrorInfo errorInfo)
		{
			return new TaskResult(TaskEndStatus.Failed, errorInfo, null);
		}

		public static TaskResult GetInvalidResponse()
		{
			// Unlike GetFailedDisconnect, this carries no disconnect reason. ControlOutputsTask
			// uses it, while DutyTask and SyncTask build a disconnecting result with the same
			// ErrorReason.
			return new TaskResult(TaskEndStatus.Failed, new ErrorInfo(Tasks.ErrorReason.InvalidResponse, null, null, null), null);
		}

		public static TaskResult GetSuccess()
		{
			return new TaskResult(TaskEndStatus.Ok, null, null);
		}

		public static TaskResult GetSuccessDisconnect()
		{
			// The only success result that carries a disconnect reason, TaskDemand.
			return new TaskResult(TaskEndStatus.Ok, null, Modbus.DisconnectReason.TaskDemand);
		}

		public static TaskResult GetCancelled()
		{
			return new TaskResult(TaskEndStatus.Cancelled, null, null);
		}
	}
}
