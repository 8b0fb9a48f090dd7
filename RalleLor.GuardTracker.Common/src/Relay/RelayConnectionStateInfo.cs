/*
 * A data contract that serializes a relay connection flag together with a username and password.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Relay
{
    [DataContract]
    public class RelayConnectionStateInfo
    {
        public RelayConnectionStateInfo()
        {
        }

        [DataMember]
        public bool Connected { get; set; }

        [DataMember]
        public string Username { get; set; }

        [DataMember]
        public string Password { get; set; }
    }
}
