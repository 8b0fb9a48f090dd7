/*
 * Top-level data contract that nests the other info types. Every member is omitted from output
 * when null, so a reply carries only the sections that were filled in.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Server.Communications.Http.Json.Info
{
    //------------------------------------------------------------------------------
    [DataContract]
    internal class RootInfo
    {
        [DataMember( EmitDefaultValue = false )]
        public InputInfo[] Inputs;

        /// <summary>
        /// Only a null array is left out. A written array can still hold individual null entries.
        /// </summary>
        [DataMember( EmitDefaultValue = false )]
        public int?[] Outputs;

        [DataMember( EmitDefaultValue = false )]
        public string[] Partitions;

        [DataMember( EmitDefaultValue = false )]
        public int? Case;

        /// <summary>
        /// Power, Temp and Balance are typed object, so the shape written for them depends on the
        /// runtime value assigned.
        /// </summary>
        [DataMember( EmitDefaultValue = false )]
        public object Power;

        [DataMember( EmitDefaultValue = false )]
        public BatteryInfo Battery;

        [DataMember( EmitDefaultValue = false )]
        public object Temp;

        [DataMember( EmitDefaultValue = false )]
        public object Balance;

        [DataMember( EmitDefaultValue = false )]
        public EventInfo[] Events;

        [DataMember( EmitDefaultValue = false )]
        public StatusInfo Status;

        [DataMember( EmitDefaultValue = false )]
        public int[] Numbers;
    }
}
