/*
 * A serializable data contract that holds a username and a password as plain string members. Both
 * stay null until they are set after default construction.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Authentication
{
    [DataContract]
    public class UserCredentials
    {
        public UserCredentials()
        {
        }

        [DataMember]
        public string Username { get; set; }

        [DataMember]
        public string Password { get; set; }
    }
}
