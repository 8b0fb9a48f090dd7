/*
 * Carries why a TCP channel ended and, when a task asked for it, that task's result; instances are
 * made only through the two GetResult factories.
 */
using RalleLor.GuardTracker.Server.Communications.Tcp.Tasks;

namespace RalleLor.GuardTracker.Server.Communications.Tcp;

internal class TcpChannelResult
{
    public static TcpChannelResult GetResult(DisconnectReason disconnectReason)
    {
        return new TcpChannelResult(disconnectReason, null);
    }

    /// <summary>
    /// A task result always implies the TaskDemand reason, while the other factory leaves
    /// TaskResult null.
    /// </summary>
    public static TcpChannelResult GetResult(TaskResult taskResult)
    {
        return new TcpChannelResult(DisconnectReason.TaskDemand, taskResult);
    }

    private TcpChannelResult(DisconnectReason disconnectReason, TaskResult taskResult)
    {
        this.disconnectReason = disconnectReason;
        this.taskResult = taskResult;
    }

    private readonly DisconnectReason disconnectReason;
    private readonly TaskResult taskResult;

    public DisconnectReason DisconnectReason
    {
        get { return disconnectReason; }
    }

    public TaskResult TaskResult
    {
        get { return taskResult; }
    }
}
