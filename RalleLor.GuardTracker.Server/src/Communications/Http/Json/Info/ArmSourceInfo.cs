/*
 * Data contract for the source of an arm event. Type is always written, while Key, KeyName and
 * Phone are left out of the output when null.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Server.Communications.Http.Json.Info
{
    //------------------------------------------------------------------------------
    [DataContract]
    internal class ArmSourceInfo
    {
        [DataMember]
        public string Type;

        [DataMember( EmitDefaultValue = false )]
        public string Key;

        [DataMember( EmitDefaultValue = false )]
        public string KeyName;

        [DataMember( EmitDefaultValue = false )]
        public string Phone;
    }
}
