/*
 * Links a Modbus task to the state of the remote command it runs: starting the task marks the
 * command as started, finalizing maps the task's end status onto a finish status, and cancelling
 * sets the task's cancel flag before reporting the command as cancelling.
 */
using RalleLor.GuardTracker.Common.Commands.Remote.State;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Commands.Remote;

namespace RalleLor.GuardTracker.Server.Communications.Modbus.Tasks.External
{
    internal abstract class ExternalTaskBase : TaskBase, IRemoteCommandExecutor
    {
        /// <summary>
        /// Supplied at construction; every state update of the command goes through it.
        /// </summary>
        private readonly ITaskRemoteCommandData commandData;

        public ExternalTaskBase(ITaskRemoteCommandData commandData, ITaskModbusNet net, ModbusDeviceState state)
            : base(net, state)
        {
            this.commandData = commandData;
        }

        #region properties
        
        public ITaskRemoteCommandData CommandData
        {
            get { return commandData; }
        }

        #endregion

        protected override void Begin()
        {
            base.Begin();
            CommandData.SetCommandStateStart(true);
        }

        #region IRemoteCommandExecutor Members

        public void Finalize(TaskResult result)
        {
            FinishStatus status;
            string finishInfo = null;
            // Only a failed result carries a description, and its ErrorInfo must then have a value
            // or Value throws; an unknown status throws before any finish state is set.
            switch (result.EndStatus)
            {
                case TaskEndStatus.Ok:
                    status = FinishStatus.Ok;
                    break;
                case TaskEndStatus.Failed:
                    status = FinishStatus.Error;
                    finishInfo = ErrorInfo.GetDescription(result.ErrorInfo.Value);
                    break;
                case TaskEndStatus.Cancelled:
                    status = FinishStatus.Cancel;
                    break;
                default:
                    throw GuardEx.GetDefaultSwitchEnum(result.EndStatus);
            }

            CommandData.SetCommandStateFinish(status, finishInfo);
        }

        public void Cancel()
        {
            Cancelling = true;
            CommandData.SetCommandStateCancelling();
        }

        #endregion
    }
}
