/*
 * Maps each service command type to the task that carries it out, using the visitor pattern.
 * CreateTask makes a fresh factory, hands it to the command's Visit method, and expects the
 * command to call back the Visit overload matching its own type. That overload stores a new task
 * built from the command in result, which CreateTask then casts to the requested type. Because
 * every call uses its own factory instance, result is never shared between calls.
 */
using RalleLor.GuardTracker.Common.Commands.Service;

namespace RalleLor.GuardTracker.Server.Commands.Service
{
    /// <summary>
    /// Command factory.
    /// </summary>
    internal class ServiceTaskFactory : IServiceCommandVisitor
    {
        /// <summary>
        /// Holds whatever the last Visit overload stored; it stays null if the command never calls
        /// back into this visitor.
        /// </summary>
        private ServiceTask result;

        /// <summary>
        /// Private, so instances exist only inside CreateTask, each used for exactly one command.
        /// </summary>
        private ServiceTaskFactory()
        {
        }

        /// <summary>
        /// The cast throws InvalidCastException when T does not match the created task. For
        /// example, an alarm command asked for as ServiceArmTask throws, while ServiceAlarmTask
        /// succeeds; a null result passes through as null.
        /// </summary>
        public static T CreateTask<T>(ServiceCommand command) where T : ServiceTask
        {
            var resultVisitor = new ServiceTaskFactory();

            command.Visit(resultVisitor);

            return (T)resultVisitor.result;
        }

        #region IServiceCommandVisitor Members

        /// <summary>
        /// Each overload only assigns result, so a second callback on the same instance would
        /// overwrite the first task.
        /// </summary>
        public void Visit(ServiceArmCommand command)
        {
            this.result = new ServiceArmTask(command);
        }

        public void Visit(ServiceAutotrackingCommand command)
        {
            this.result = new ServiceAutotrackingTask(command);
        }

        public void Visit(ServiceRegistratorCommand command)
        {
            this.result = new ServiceRegistratorTask(command);
        }

        public void Visit(ServiceAlarmCommand command)
        {
            this.result = new ServiceAlarmTask(command);
        }

        public void Visit(ServiceGeoReceiverAlarmCommand command)
        {
            this.result = new ServiceGeoReceiverAlarmTask(command);
        }

        public void Visit(ServiceExternalPowerOffAlarmCommand command)
        {
            this.result = new ServiceExternalPowerOffAlarmTask(command);
        }

        public void Visit(ServiceBatteryLowAlarmCommand command)
        {
            this.result = new ServiceBatteryLowAlarmTask(command);
        }

        public void Visit(ServiceTestVoiceCallFailAlarmCommand command)
        {
            this.result = new ServiceCallFailAlarmTask(command);
        }

        public void Visit(ServiceTestVoiceCallOkCommand command)
        {
            this.result = new ServiceCallOkTask(command);
        }

        public void Visit(ServiceInputCommand command)
        {
            this.result = new ServiceInputTask(command);
        }

        public void Visit(ServiceOutputCommand command)
        {
            this.result = new ServiceOutputTask(command);
        }

        public void Visit(ServiceCaseOpenAlarmCommand command)
        {
            this.result = new ServiceCaseOpenAlarmTask(command);
        }

        public void Visit(ServiceInvalidLicenseCommand command)
        {
            this.result = new ServiceInvalidLicenseTask(command);
        }

        #endregion
    }
}
