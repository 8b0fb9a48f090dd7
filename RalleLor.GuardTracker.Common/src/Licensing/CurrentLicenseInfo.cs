/*
 * Data contract that carries license status flags and an expiration date as serialized values; it
 * computes and checks nothing itself.
 */
using System;
using System.Runtime.Serialization;

namespace RalleLor.GuardTracker.Common.Licensing
{
    [DataContract]
    public class CurrentLicenseInfo
    {
        [DataMember]
        public bool IsDemoModeEnabled { get; set; }

        [DataMember]
        public bool IsLicenseEmpty { get; set; }

        [DataMember]
        public bool IsLicenseExpired { get; set; }

        [DataMember]
        public DateTime ExpirationDate { get; set; }

        [DataMember]
        public bool IsUnitsCountExceeded { get; set; }

        [DataMember]
        public bool IsVehiclesEnabled { get; set; }
    }
}
