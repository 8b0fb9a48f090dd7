/*
 * Battery data contract. State is always written, and the nullable Charge is omitted when it has
 * no value.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Server.Communications.Http.Json.Info
{
    //------------------------------------------------------------------------------
    [DataContract]
    internal class BatteryInfo
    {
        [DataMember]
        public string State;

        [DataMember( EmitDefaultValue = false )]
        public int? Charge;
    }
}
