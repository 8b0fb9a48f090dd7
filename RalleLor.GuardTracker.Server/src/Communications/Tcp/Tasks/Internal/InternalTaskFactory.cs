/*
 * Turns a TcpTaskType into a new task object bound to the given channel.
 */
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.Internal
{
    /// <summary>
    /// Internal task factory, can create task instance by the TcpTaskType
    /// </summary>
    internal class InternalTaskFactory
    {
        public InternalTaskFactory()
        { }

        /// <summary>
        /// Only the duty tasks receive startTcpMessage, a packet read before the task was created;
        /// the send tasks are built from the channel alone. Any value without a case, such as a
        /// newly added enum member, ends in the exception returned by GuardEx.GetDefaultSwitchEnum,
        /// so a new task type needs a case here. The method is virtual, so a subclass can add or
        /// replace mappings.
        /// </summary>
        public virtual TaskBase CreateTask(TcpTaskType taskType, ITaskTcpChannel channel, TcpMessage startTcpMessage)
        {
            switch (taskType)
            {
                case TcpTaskType.Authenticating:
                    return new AuthenticatingTask(channel);
                case TcpTaskType.LongDuty:
                    return new LongDutyTask(channel, startTcpMessage);
                case TcpTaskType.ShortDuty:
                    return new ShortDutyTask(channel, startTcpMessage);                
                case TcpTaskType.GetRelayConnectionState:
                    return new GetRelayConnectionStateTask(channel);
                case TcpTaskType.GetState:
                    return new GetStateTask(channel);
                case TcpTaskType.GetStateNoLog:
                    return new GetStateNoLogTask(channel);
                default:
                    throw GuardEx.GetDefaultSwitchEnum(taskType);
            }
        }

    }   // class InternalTaskFactory

}   // namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.Internal
