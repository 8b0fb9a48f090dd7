/*
 * Requests the device's system information in one round trip and accepts only a reply that the
 * message helper recognises as system info, which the base class then passes on to the device
 * state.
 */
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks.External
{
    internal class RequestStateTask : SimpleSendTask<RequestStateCommand>
    {
        #region ctor

        public RequestStateTask(ITaskRemoteCommandData commandData, ITaskModbusNet net, ModbusDeviceState state)
            : base(commandData, net, state)
        {
        }

        #endregion

        #region override

        protected override byte[] Message
        {
            get { return MessageHelper.SysInfoReq; }
        }

        protected override bool IsAnswerValid(byte[] data)
        {
            return MessageHelper.IsSysInfo(data);
        }

        #endregion
    }
}
