/*
 * Status data contract. Code and Description are always written, while Exception is omitted when
 * null, so replies without an error carry no such field.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Server.Communications.Http.Json.Info
{
    //------------------------------------------------------------------------------
    [DataContract]
    internal class StatusInfo
    {
        [DataMember]
        public int Code;

        [DataMember]
        public string Description;

        [DataMember( EmitDefaultValue = false )]
        public string Exception;
    }
}
