/*
 * Input data contract. Active is always written, even as 0, while Voltage is omitted when it has
 * no value.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Server.Communications.Http.Json.Info
{
    //------------------------------------------------------------------------------
    [DataContract]
    internal class InputInfo
    {
        [DataMember]
        public int Active;

        [DataMember( EmitDefaultValue = false )]
        public double? Voltage;
    }
}
