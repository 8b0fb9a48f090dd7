/*
 * Adds a typed view of the remote command to the external task base, so each concrete task reads
 * its own command's fields without casting.
 */
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks.External
{
    internal abstract class ExternalTask<T> : ExternalTaskBase
        where T:RemoteCommand
    {
        public ExternalTask(ITaskRemoteCommandData commandData, ITaskModbusNet net, ModbusDeviceState state)
            : base(commandData, net, state)
        {
        }

        public T Command
        {
            get { return (T) CommandData.Command; }
        }
    }
}
