/*
 * An immutable pair of a unit's ObjectId and a Direction, set once by the constructor and exposed
 * only through read-only properties.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.ObjectModel;

namespace RalleLor.GuardTracker.Server.Communications.Gsm;

public class CsdConnectionInfo
{
    private readonly ObjectId unitId;
    private readonly Direction direction;

    public CsdConnectionInfo(ObjectId unitId, Direction direction)
    {
        this.unitId = unitId;
        this.direction = direction;
    }

    public ObjectId UnitId
    {
        get { return unitId; }
    }

    public Direction Direction
    {
        get { return direction; }
    }
}
