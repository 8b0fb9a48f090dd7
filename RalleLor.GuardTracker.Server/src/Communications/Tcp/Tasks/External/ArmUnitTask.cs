/*
 * Arms the whole unit with the single send-and-check exchange inherited from SimpleSendTask. On
 * the relay protocol it builds an arm-mode message with true and the DialogId and expects an
 * arm-mode reply. Otherwise it sends the fixed ArmUnit message and expects a partition-state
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
  internal class ArmUnitTask : SimpleSendTask<ArmUnitCommand>
  {
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public ArmUnitTask(ITaskRemoteCommandData commandData, ITaskTcpChannel channel)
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
          return RelayProtoHelper.GetSetArmModeMessage(true, DialogId);

        return MessageHelper.ArmUnit;
      }
    }

    /// <summary>
    /// These are the same reply checks as in the disarm and per-partition tasks: an arm-mode reply
    /// on relay, partition state otherwise.
    /// </summary>
    protected override bool IsAnswerValid(byte[] data)
    {
      if (Channel.ProtoStrategy.IsRelayProto)
        return RelayProtoHelper.IsArmModeMessage(data);

      return MessageHelper.IsPartitionState(data);
    }
  }
}
