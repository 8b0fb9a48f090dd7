/*
 * An immutable pairing of an InternalTaskType with the ObjectId of the unit it applies to; the
 * constructor fixes both values, and they are only read afterwards.
 */
namespace RalleLor.GuardTracker.Server.Communications.Gsm;

using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Server.Communications.Gsm.Tasks.Internal;

class InternalTaskInfo
{
    private readonly InternalTaskType taskType;
    private readonly ObjectId unitId;

    public InternalTaskInfo(InternalTaskType taskType, ObjectId unitId)
    {
        this.taskType = taskType;
        this.unitId = unitId;
    }

    public InternalTaskType TaskType
    {
        get { return taskType; }
    }

    public ObjectId UnitId
    {
        get { return unitId; }
    }
}
