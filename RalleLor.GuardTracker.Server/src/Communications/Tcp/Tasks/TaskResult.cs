/*
 * Immutable record of how a task ended: its status, an optional failure reason and detail text,
 * whether to disconnect, and an optional device error code. Instances come only from the static
 * factories, and each one wraps itself in a finished WriteResult and ReadResult. A failure found
 * inside a read or write helper can therefore be returned through either type and unwrapped again
 * with .TaskResult.
 */
namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks
{
    /// <summary>
    /// Internal class, contains information about how and why TaskBase has been finished
    /// </summary>
    internal class TaskResult
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        private readonly TaskBase task;
        private readonly TaskEndStatus endStatus;
        /// <summary>
        /// Null for Ok and Cancelled results; set for every failure.
        /// </summary>
        private readonly TaskFailedReason? failedReason;
        /// <summary>
        /// Empty string unless one of the detail overloads supplied text.
        /// </summary>
        private readonly string failedDetail;
        private readonly bool disconnect;
        private readonly int? deviceErrorCode;
        private readonly WriteResult writeResult;
        private readonly ReadResult readResult;

        /// <summary>
        /// GetOk, GetCancelled and the first two GetFailed overloads keep the connection open. Only
        /// GetOkDisconnect, both GetFailedDisconnect overloads, and a true flag on the
        /// four-argument GetFailed ask for a disconnect.
        /// </summary>
        public static TaskResult GetOk(TaskBase task)
        {
            return new TaskResult(task, TaskEndStatus.Ok, null, string.Empty, false, null);
        }

        public static TaskResult GetOkDisconnect(TaskBase task)
        {
            return new TaskResult(task, TaskEndStatus.Ok, null, string.Empty, true, null);
        }

        public static TaskResult GetCancelled(TaskBase task)
        {
            return new TaskResult(task, TaskEndStatus.Cancelled, null, string.Empty, false, null);
        }

        public static TaskResult GetFailed(TaskBase task, TaskFailedReason failedReason)
        {
            return new TaskResult(task, TaskEndStatus.Failed, failedReason, string.Empty, false, null);
        }

        public static TaskResult GetFailed(TaskBase task, TaskFailedReason failedReason, string failedDetail)
        {
            return new TaskResult(task, TaskEndStatus.Failed, failedReason, failedDetail, false, null);
        }

        /// <summary>
        /// Used for device errors: the caller chooses the disconnect flag and passes an error code,
        /// which may be null.
        /// </summary>
        public static TaskResult GetFailed(TaskBase task, TaskFailedReason failedReason, bool disconnect, int? deviceErrorCode)
        {
            return new TaskResult(task, TaskEndStatus.Failed, failedReason, string.Empty, disconnect, deviceErrorCode);
        }

        public static TaskResult GetFailedDisconnect(TaskBase task, TaskFailedReason failedReason)
        {
            return new TaskResult(task, TaskEndStatus.Failed, failedReason, string.Empty, true, null);
        }

        public static TaskResult GetFailedDisconnect(TaskBase task, TaskFailedReason failedReason, string failedDetail)
        {
            return new TaskResult(task, TaskEndStatus.Failed, failedReason, failedDetail, true, null);
        }

        private TaskResult(TaskBase task, TaskEndStatus endStatus, TaskFailedReason? failedReason, string failedDetail, bool disconnect, int? deviceErrorCode)
        {
            // Every result is traced when it is created, Ok results included.
            logger.Trace("endStatus = {0}, failedReason = {1}, failedDetail = {2}, disconnect = {3}, deviceErrorCode = {4}", endStatus, failedReason, failedDetail, disconnect, deviceErrorCode);

            this.task = task;
            this.endStatus = endStatus;
            this.failedReason = failedReason;
            this.failedDetail = failedDetail;
            this.disconnect = disconnect;
            this.deviceErrorCode = deviceErrorCode;
            // Both wrappers hold this object, so writeResult.TaskResult and readResult.TaskResult
            // return this same instance, and WriteResult.IsFinished is true for it.
            writeResult = WriteResult.GetFinished(this);
            readResult = ReadResult.GetFinished(this);
        }

        public TaskBase Task
        {
            get { return task; }
        }

        public TaskEndStatus EndStatus
        {
            get { return endStatus; }
        }

        public TaskFailedReason? FailedReason
        {
            get { return failedReason; }
        }

        public string FailedDetail
        {
            get { return failedDetail; }
        }

        public bool Disconnect
        {
            get { return disconnect; }
        }

        public int? DeviceErrorCode
        {
            get { return deviceErrorCode; }
        }

        public WriteResult WriteResult
        {
            get { return writeResult; }
        }

        public ReadResult ReadResult
        {
            get { return readResult; }
        }

    }   // class TaskResult

}   // namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks
