/*
 * Typed base for external TCP tasks: it passes command data and channel to ExternalTaskBase and
 * exposes the stored command cast to T.
 */
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.External
{
    internal abstract class ExternalTask<T> : ExternalTaskBase
        where T : RemoteCommand
    {
        public ExternalTask(ITaskRemoteCommandData commandData, ITaskTcpChannel channel) : base(commandData, channel)
        {
        }

        public T Command => (T)CommandData.Command;
    }
}
