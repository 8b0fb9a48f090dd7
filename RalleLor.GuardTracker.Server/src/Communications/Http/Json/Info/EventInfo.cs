/*
 * Data contract for one event. ID, Type and Time are always written, so ID appears even as 0.
 * Number, Partitions, Partition and the nested ArmSourceInfo Source are left out when null.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Server.Communications.Http.Json.Info
{
    //------------------------------------------------------------------------------
    [DataContract]
    internal class EventInfo
    {
        [DataMember]
        public int ID;

        [DataMember]
        public string Type;

        [DataMember]
        public string Time;

        [DataMember( EmitDefaultValue = false )]
        public int? Number;

        [DataMember( EmitDefaultValue = false )]
        public int[] Partitions;

        [DataMember( EmitDefaultValue = false )]
        public int? Partition;

        [DataMember( EmitDefaultValue = false )]
        public ArmSourceInfo Source;
    }
}
