/*
 * Disarms the whole unit through the send-and-check exchange inherited from SimpleSendTask. On the
 * relay protocol it sends an arm-mode message built with false and the DialogId, and expects an
 * arm-mode reply. Otherwise it sends the fixed DisarmUnit message and expects a partition-state
 * reply.
 */
using RalleLor.GuardTracker.Common.Commands.Remote.ArmDisarm;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Communications.Tcp;
using RalleLor.GuardTracker.Server.Communications.Tcp.Tasks;
using RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.External;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;
using NLog;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.External
{
  internal class DisarmUnitTask : SimpleSendTask<DisarmUnitCommand>
  {
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public DisarmUnitTask(ITaskRemoteCommandData commandData, ITaskTcpChannel channel)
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
        // The false argument is what sets this apart from ArmUnitTask's relay message.
        if (Channel.ProtoStrategy.IsRelayProto)
          return RelayProtoHelper.GetSetArmModeMessage(false, DialogId);

        return MessageHelper.DisarmUnit;
      }
    }

    protected override bool IsAnswerValid(byte[] data)
    {
      if (Channel.ProtoStrategy.IsRelayProto)
        return RelayProtoHelper.IsArmModeMessage(data);

      return MessageHelper.IsPartitionState(data);
    }
  }
}
