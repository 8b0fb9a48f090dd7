/*
 * Builds the text that explains why a task failed. The failure reason is converted to a string and
 * paired, through LogTextHelper, with a detail. For a device-returned error that detail is a
 * localized name for the device's error code; otherwise it is the task's own detail text.
 */
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Server.Extensions;
using RalleLor.GuardTracker.Server.Utils;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks
{
	internal static class TaskTextHelper
	{
		public static string GetTaskFailedReasonText(TaskResult taskResult)
		{
			// FailedReason.Value, and DeviceErrorCode.Value for device errors, throw when unset,
			// so callers must pass a failed result with these values filled in.
			string failedReason = taskResult.FailedReason.Value.ConvertToString();

			string failedDetail = taskResult.FailedReason == TaskFailedReason.DeviceReturnError
				? GetDeviceErrorCodeText(taskResult.DeviceErrorCode.Value)
				: taskResult.FailedDetail;

			return LogTextHelper.GetMsgReasonDetail(failedReason, failedDetail);
		}

		private static string GetDeviceErrorCodeText(int errorCode)
		{
			string errorName = GetDeviceErrorCodeName(errorCode);

			if (!string.IsNullOrEmpty(errorName))
				return errorName;

			return $"{GTLocalizer.GetString(GTStringId.MsgTasks_ReturnError)} {errorCode}";
		}

		private static string GetDeviceErrorCodeName(int errorCode)
		{
			if (errorCode == (int) GuardTrackerPackError.InvalidPassword)
				return GTLocalizer.GetString(GTStringId.MsgTasks_ReturnError_InvalidPassword);

			return string.Empty;
		}
	}
}
