/*
 * Switches device outputs on and off. DoActionAsync picks one of two chains by protocol. The relay
 * chain sends one set-outputs message. The plain chain sends an outputs-state command and, when
 * the command asks for state, waits two seconds and then requests system info. Each step stops
 * early when the read result is finished, and passes an accepted reply to the channel as a
 * TcpMessage before reporting success.
 */
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Server.Commands.Remote;
using RalleLor.GuardTracker.Server.Communications.Tcp;
using RalleLor.GuardTracker.Server.Communications.Tcp.Tasks;
using RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.External;
using RalleLor.GuardTracker.Server.Parsing.FamilyBinary;
using NLog;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.External
{
  internal class ControlOutputsTask : ExternalTask<ControlOutputsCommand>
  {
    private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

    public ControlOutputsTask(ITaskRemoteCommandData commandData, ITaskTcpChannel channel)
      : base(commandData, channel)
    {
    }

    protected override Logger Logger
    {
      get { return _logger; }
    }

    protected override Task<TaskResult> DoActionAsync(CancellationToken ct)
    {
      Logger.Trace("");
      if (Channel.ProtoStrategy.IsRelayProto)
        return SendSetOutputsAsync(ct);

      return SendOutsStateCmdAsync(ct);
    }

    private async Task<TaskResult> SendOutsStateCmdAsync(CancellationToken ct)
    {
      Logger.Trace("");
      byte[] outsStateCmd = MessageHelper.GetOutsStateCmd(
        Command.OutputNumbersOn, Command.OutputNumbersOff);
      ReadResult readResult = await SendMessageAsync(outsStateCmd, ct);
      // A finished read already carries the task's outcome, which is passed up unchanged.
      if (readResult.IsFinished)
        return readResult.TaskResult;

      if (MessageHelper.IsOutsState(readResult.Data))
      {
        // Without RequestState, the outputs-state reply itself is forwarded to the channel and the
        // task ends.
        if (!Command.RequestState)
        {
          await Channel.OnMessageReceivedAsync(TcpMessage.GetFromReadResult(readResult,
            Channel.ProtoStrategy.IsRelayProto), null, ct);
          return TaskResult.GetOk(this);
        }

        // After the two-second pause, the system-info reply is forwarded instead of the
        // outputs-state reply. A cancelled token ends the delay with an exception.
        await Task.Delay(2000, ct);
        return await SendSysInfoReqAsync(ct);
      }

      return TaskResult.GetFailed(this, TaskFailedReason.UnexpectedMessage);
    }

    private async Task<TaskResult> SendSysInfoReqAsync(CancellationToken ct)
    {
      Logger.Trace("");
      ReadResult readResult = await SendMessageAsync(MessageHelper.SysInfoReq, ct);
      if (readResult.IsFinished)
        return readResult.TaskResult;

      if (MessageHelper.IsSysInfo(readResult.Data))
      {
        await Channel.OnMessageReceivedAsync(TcpMessage.GetFromReadResult(readResult,
          Channel.ProtoStrategy.IsRelayProto), null, ct);
        return TaskResult.GetOk(this);
      }

      return TaskResult.GetFailed(this, TaskFailedReason.UnexpectedMessage);
    }

    private async Task<TaskResult> SendSetOutputsAsync(CancellationToken ct)
    {
      Logger.Trace("");
      byte[] setOutputs = RelayProtoHelper.GetSetOutputsMessage(
        Command.OutputNumbersOn, Command.OutputNumbersOff, DialogId);
      ReadResult readResult = await SendMessageAsync(setOutputs, ct);
      if (readResult.IsFinished)
        return readResult.TaskResult;

      // Any reply other than an outputs message fails the task with UnexpectedMessage.
      if (RelayProtoHelper.IsOutputsMessage(readResult.Data))
      {
        await Channel.OnMessageReceivedAsync(TcpMessage.GetFromReadResult(readResult,
          Channel.ProtoStrategy.IsRelayProto), null, ct);
        return TaskResult.GetOk(this);
      }

      return TaskResult.GetFailed(this, TaskFailedReason.UnexpectedMessage);
    }
  }
}
