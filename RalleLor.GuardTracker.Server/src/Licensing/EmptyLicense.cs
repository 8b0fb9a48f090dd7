using System;
using RalleLor.GuardTracker.Common.Localization;

namespace RalleLor.GuardTracker.Server.Licensing
{
    /// <summary>
    /// The licence in force when none is installed: no device keys, no vehicles, no integration,
    /// no limits to exceed. It does not expire; the server runs in demo mode with it.
    /// </summary>
    internal class EmptyLicense : ILicense
    {
        public static readonly EmptyLicense Instance = new EmptyLicense();

        private EmptyLicense()
        {
        }

        public byte[] this[string imei]
        {
            get { return null; }
        }

        public DateTime IssueDate
        {
            get { return DateTime.MinValue; }
        }

        public DateTime ExpirationDate
        {
            get { return DateTime.MaxValue; }
        }

        public bool IsLicenseExpired
        {
            get { return false; }
        }

        public bool IsVehiclesEnabled
        {
            get { return false; }
        }

        public bool IsVehiclesCountExceeded(int vehiclesCount, int buildingsCount)
        {
            return false;
        }

        public bool IsBuildingsCountExceeded(int vehiclesCount, int buildingsCount)
        {
            return false;
        }

        public bool IsEmpty
        {
            get { return true; }
        }

        public string Description
        {
            get { return GTLocalizer.GetString(GTStringId.Caption_LicenseDescriptionEmpty); }
        }

        public bool IsIntegrationEnabled
        {
            get { return false; }
        }
    }
}
