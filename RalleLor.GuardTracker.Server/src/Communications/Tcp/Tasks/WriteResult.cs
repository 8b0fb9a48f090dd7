/*
 * Outcome of a single write: either success with no TaskResult attached, or a finished result
 * wrapping the TaskResult that ends the task.
 */
namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks
{
    /// <summary>
    /// Internal class, contains information about result send method
    /// </summary>
    internal class WriteResult
    {
        private readonly bool success;
        private readonly TaskResult taskResult;

        public static WriteResult GetSuccess()
        {
            return new WriteResult();
        }

        public static WriteResult GetFinished(TaskResult taskResult)
        {
            return new WriteResult(taskResult);
        }

        private WriteResult()
        {
            // Only this constructor sets success, so a finished result has Success false.
            success = true;
        }

        private WriteResult(TaskResult taskResult)
        {
            this.taskResult = taskResult;
        }

        public bool Success
        {
            get { return success; }
        }

        public TaskResult TaskResult
        {
            get { return taskResult; }
        }

        public bool IsFinished
        {
            // Finished means a TaskResult is attached; callers return it to end the task, as
            // happens after a faulted write.
            get { return taskResult != null; }
        }

    }   // class WriteResult

}   // namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks
