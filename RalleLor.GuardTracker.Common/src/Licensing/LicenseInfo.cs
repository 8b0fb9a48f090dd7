/*
 * Serializable license summary holding expiry and empty flags plus a description text, with no
 * logic of its own.
 */
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Licensing
{
    [DataContract]
    public class LicenseInfo
    {
        [DataMember]
        public bool HasLicenseExpired { get; set; }

        [DataMember]
        public bool IsEmpty { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
