/*
 * Common base for tasks that run a remote command on a device and report its life cycle to the
 * command data. Initialization marks the command as started. Finalize maps the task's end status
 * to a finish status, with a reason text only on failure. Cancel through IRemoteCommandExecutor
 * sets a flag that makes each later WriteMessageAsync call return a cancelled result instead of
 * sending. All such tasks use DialogId 0 and allow message dispatch.
 */
using RalleLor.GuardTracker.Common.Commands.Remote.State;
using RalleLor.GuardTracker.Common.Diagnostics;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.WorkerServices;
using RalleLor.GuardTracker.Server.Commands.Remote;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server.Communications.Tcp.Tasks.External
{
  internal abstract class ExternalTaskBase : TaskBase, IRemoteCommandExecutor
  {
    private readonly ITaskRemoteCommandData commandData;
    private bool cancelling;
    private readonly object stateLock = new object();

    #region Конструктор

    public ExternalTaskBase(ITaskRemoteCommandData commandData, ITaskTcpChannel channel)
      : base(channel)
    {
      this.commandData = commandData;
    }

    #endregion Конструктор


    public override TcpTaskType TaskType
    {
      get
      {
        return TcpTaskType.External;
      }
    }

    public ITaskRemoteCommandData CommandData
    {
      get { return commandData; }
    }

    protected bool Cancelling
    {
      get
      {
        lock (stateLock)
        {
          return cancelling;
        }
      }
      private set
      {
        lock (stateLock)
        {
          cancelling = value;
        }
      }
    }

    public override byte DialogId
    {
      get { return 0x00; }
    }

    protected override bool CanDispatchMessages
    {
      get { return true; }
    }

    protected override Task<WorkerServiceStopReason> DoInitializationAsync(CancellationToken ct)
    {
      Logger.Trace("");
      commandData.SetCommandStateStart(true);
      return base.DoInitializationAsync(ct);
    }

    protected override void Finalize(TaskResult taskResult)
    {
      Logger.Trace("");
      base.Finalize(taskResult);

      FinishStatus status;
      string descr = null;

      switch (taskResult.EndStatus)
      {
        case TaskEndStatus.Ok:
          status = FinishStatus.Successfully;
          break;
        case TaskEndStatus.Failed:
          status = FinishStatus.Failed;
          descr = TaskTextHelper.GetTaskFailedReasonText(taskResult);
          break;
        case TaskEndStatus.Cancelled:
          status = FinishStatus.Cancelled;
          break;
        default:
          // Any other end status throws instead of leaving status unassigned.
          throw GuardEx.GetDefaultSwitchEnum(taskResult.EndStatus);
      }

      commandData.SetCommandStateFinish(status, descr);
    }

    protected override Task<WriteResult> WriteMessageAsync(
      byte[] data, CancellationToken ct)
    {
      Logger.Trace("");
      // Once cancelling, no data is written. The WriteResult of a cancelled TaskResult is returned
      // in its place.
      if (Cancelling)
        return Task.FromResult(TaskResult.GetCancelled(this).WriteResult);

      return base.WriteMessageAsync(data, ct);
    }

    #region IRemoteCommandExecutor

    void IRemoteCommandExecutor.Cancel()
    {
      Logger.Trace("");
      // Cancel only raises the flag and updates the command state. The task is stopped by its next
      // write, not at once.
      Cancelling = true;
      commandData.SetCommandStateCancelling();
    }

    #endregion IRemoteCommandExecutor
  }
}
