/*
 * Holds the outcome of a task, which is ok, failed with a reason, or cancelled, and cannot be
 * changed once created. Instances come only from the three factory methods. Ok and cancelled carry
 * an empty reason rather than null, while a failure keeps the caller's text as given.
 */
using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks
{
    internal class TaskResult
    {
        public TaskEndStatus EndStatus { get; private set; }

        public string FailedReason { get; private set; }

        private TaskResult(TaskEndStatus endStatus, string failedReason)
        {
            this.EndStatus = endStatus;
            this.FailedReason = failedReason;
        }

        public static TaskResult GetSuccess()
        {
            var result = new TaskResult(TaskEndStatus.Ok, string.Empty);
            return result;
        }

        public static TaskResult GetFailed(string failedReason)
        {
            var result = new TaskResult(TaskEndStatus.Failed, failedReason);
            return result;
        }

        public static TaskResult GetCancelled()
        {
            var result = new TaskResult(TaskEndStatus.Cancelled, string.Empty);
            return result;
        }
    }
}
