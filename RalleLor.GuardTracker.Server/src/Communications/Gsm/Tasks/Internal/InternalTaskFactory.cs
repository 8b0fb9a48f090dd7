/*
 * Creates the task for a modem-initiated internal job. Only Listen is handled, producing an
 * incoming CSD call task for the given unit, and any other task type throws the default-switch
 * exception.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.Internal
{
    internal class InternalTaskFactory
    {
        public static TaskBase CreateTask(InternalTaskType taskType, ITaskModem taskModem, ObjectId unitId)
        {
            switch (taskType)
            {
                case InternalTaskType.Listen:
                    return new IncomingCsdCallTask(taskModem, unitId);
                default:
                    throw GuardEx.GetDefaultSwitchEnum(taskType);
            }
        }
    }
}
