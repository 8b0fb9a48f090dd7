/*
 * A serializable data contract that pairs a LoginResult value with a user ObjectId. The public
 * parameterless constructor lets serializers create it before they set both members.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Authentication
{
    [DataContract]
    public class LoginInfo
    {
        public LoginInfo()
        {
        }

        [DataMember]
        public LoginResult Result { get; set; }

        [DataMember]
        public ObjectId UserId { get; set; }
    }
}
