/*
 * Sends one command that arms some partitions and disarms others, then checks the device's reply
 * with IsAnswerValid inside the send-and-check flow inherited from SimpleSendTask. Both the
 * outgoing message and the reply it accepts depend on whether the channel speaks the relay
 * protocol. In the relay case the message also carries the task's DialogId.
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
  internal class ArmDisarmPartitionsTask : SimpleSendTask<ArmDisarmPartitionsCommand>
  {
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public ArmDisarmPartitionsTask(ITaskRemoteCommandData commandData, ITaskTcpChannel channel)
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
          return RelayProtoHelper.GetSetArmModeMessage(
            Command.ArmPartitionNumbers, Command.DisarmPartitionNumbers,
            DialogId);

        return MessageHelper.GetArmDisarmPartitions(Command.ArmPartitionNumbers,
          Command.DisarmPartitionNumbers);
      }
    }

    /// <summary>
    /// On the plain protocol the device answers with a partition-state message, so any other kind
    /// of reply returns false here.
    /// </summary>
    protected override bool IsAnswerValid(byte[] data)
    {
      if (Channel.ProtoStrategy.IsRelayProto)
        return RelayProtoHelper.IsArmModeMessage(data);

      return MessageHelper.IsPartitionState(data);
    }
  }
}
