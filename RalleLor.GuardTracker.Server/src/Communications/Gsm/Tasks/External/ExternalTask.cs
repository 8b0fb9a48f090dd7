/*
 * Gives each external task a typed view of its remote command by casting CommandData.Command to T
 * on every access. If T does not match the actual command type, the cast throws at that point.
 */
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.External
{
    internal abstract class ExternalTask<T> : ExternalTaskBase where T : RemoteCommand
    {
        protected ExternalTask(ITaskRemoteCommandData commandData, ITaskModem modem)
            : base(commandData, modem)
        {
        }

        public T Command
        {
            get { return (T)CommandData.Command; }
        }
    }
}
