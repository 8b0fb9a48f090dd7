/*
 * Data contract for a command. Reading fails if Command is missing, while Number and IDs are
 * optional and omitted from output when null.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Server.Communications.Http.Json.Info
{
    //------------------------------------------------------------------------------
    [DataContract]
    internal class CommandInfo
    {
        [DataMember( IsRequired = true )]
        public string Command;

        [DataMember( EmitDefaultValue = false )]
        public int? Number;

        [DataMember( EmitDefaultValue = false )]
        public int[] IDs;
    }
}
