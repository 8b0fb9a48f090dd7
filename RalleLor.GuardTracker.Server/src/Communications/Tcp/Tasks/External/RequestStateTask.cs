/*
 * Requests the device's system state through the send-and-check exchange of SimpleSendTask. The
 * relay protocol asks for full system info with the DialogId and accepts a full-sysinfo reply. The
 * plain protocol sends SysInfoReq, the same request ControlOutputsTask sends after switching
 * outputs, and accepts a sysinfo reply.
 */
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Communications.Tcp;
using RalleLor.GuardTracker.Server.Communications.Tcp.Tasks;
using RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.External;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;
using NLog;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.External
{
  internal class RequestStateTask : SimpleSendTask<RequestStateCommand>
  {
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public RequestStateTask(ITaskRemoteCommandData commandData, ITaskTcpChannel channel)
      : base(commandData, channel)
    {
    }

    protected override Logger Logger
    {
      get { return _logger; }
    }

    protected override byte[] Message
    {
      get
      {
        if (Channel.ProtoStrategy.IsRelayProto)
          return RelayProtoHelper.GetGetFullSysInfoMessage(DialogId);

        return MessageHelper.SysInfoReq;
      }
    }

    /// <summary>
    /// A sysinfo reply on a relay channel, or the reverse, returns false.
    /// </summary>
    protected override bool IsAnswerValid(byte[] data)
    {
      if (Channel.ProtoStrategy.IsRelayProto)
        return RelayProtoHelper.IsFullSysInfoMessage(data);

      return MessageHelper.IsSysInfo(data);
    }
  }
}
