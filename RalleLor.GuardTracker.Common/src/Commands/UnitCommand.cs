/*
 * Base data contract for commands addressed to one unit. It holds the target unit id and a
 * responsible id that starts as ObjectId.DontCare until a subclass or caller sets it.
 */
using System.Runtime.Serialization;
using RalleLor.GuardTracker.Common.Commands.Remote;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.Commands
{
    [DataContract]
    [KnownType(typeof(RemoteCommand))]
    public abstract class UnitCommand
    {
        public UnitCommand(ObjectId unitId)
        {
            UnitId = unitId;
            ResponsibleId = ObjectId.DontCare;
        }

        [DataMember]
        public ObjectId UnitId { get; set; }

        [DataMember]
        public ObjectId ResponsibleId { get; set; }
    }
}
