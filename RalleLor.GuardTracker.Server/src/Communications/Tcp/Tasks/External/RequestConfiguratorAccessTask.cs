/*
 * Asks the device for configurator access with one send-and-check exchange from SimpleSendTask.
 * The relay protocol sends an access request tagged with DialogId and accepts a user-auth reply.
 * The plain protocol sends the fixed GetRelayAuthentication message and accepts a
 * relay-authentication reply.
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
  internal class RequestConfiguratorAccessTask : SimpleSendTask<RequestConfiguratorAccessCommand>
  {
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public RequestConfiguratorAccessTask(ITaskRemoteCommandData commandData, ITaskTcpChannel channel)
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
          return RelayProtoHelper.GetRequestConfiguratorAccessMessage(DialogId);

        return MessageHelper.GetRelayAuthentication;
      }
    }

    /// <summary>
    /// The reply kinds differ per protocol, so a relay-authentication reply on a relay channel
    /// returns false.
    /// </summary>
    protected override bool IsAnswerValid(byte[] data)
    {
      if (Channel.ProtoStrategy.IsRelayProto)
        return RelayProtoHelper.IsUserAuthMessage(data);

      return MessageHelper.IsRelayAuthentication(data);
    }
  }
}
