using System;
using System.Linq;
using RalleLor.GuardTracker.Common.Connection;
using RalleLor.GuardTracker.Common.Licensing;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;

namespace RalleLor.GuardTracker.Server.Licensing
{
    /// <summary>
    /// Holds the licence in force and answers the licence questions of the server and the
    /// clients. No licence format or key is known, so no licence data is ever accepted: the
    /// licence in force is always the empty one and the server runs in demo mode.
    /// </summary>
    internal class LicenseManager : ILicenseService
    {
        private readonly IDataSessionProvider dataSessionProvider;
        private readonly IClientInvoker clientInvoker;

        private ILicense license = EmptyLicense.Instance;
        private bool unitsCountExceeded;

        public LicenseManager(IDataSessionProvider dataSessionProvider, IClientInvoker clientInvoker)
        {
            this.dataSessionProvider = dataSessionProvider;
            this.clientInvoker = clientInvoker;
        }

        public ILicense License
        {
            get { return license; }
        }

        /// <summary>
        /// Checks the licence in force against the units in the database; called at start and
        /// after the data model changed.
        /// </summary>
        public void UpdateLicense()
        {
            int vehiclesCount, buildingsCount;
            using (IElementSession session = dataSessionProvider.CreateServerSession())
            {
                IUnit[] units = session.GetElements<IUnit>();
                vehiclesCount = units.Count(u => u.UnitType == UnitType.Vehicle);
                buildingsCount = units.Length - vehiclesCount;
            }

            ILicense current = license;
            unitsCountExceeded = current.IsVehiclesCountExceeded(vehiclesCount, buildingsCount) ||
                current.IsBuildingsCountExceeded(vehiclesCount, buildingsCount);
        }

        /// <summary>
        /// Licence data of an unknown format is no licence: every input gives the empty licence.
        /// </summary>
        private static ILicense ReadLicense(byte[] data)
        {
            return EmptyLicense.Instance;
        }

        #region ILicenseService Members

        public bool IsLicenseEmpty()
        {
            return license.IsEmpty;
        }

        public string GetLicenseDescription()
        {
            return license.Description;
        }

        public DateTime GetLicenseExpirationDate()
        {
            return license.ExpirationDate;
        }

        public bool IsLicenseExpired()
        {
            return license.IsLicenseExpired;
        }

        public bool IsVehiclesEnabled()
        {
            return license.IsVehiclesEnabled;
        }

        public bool IsUnitsCountExceeded()
        {
            return unitsCountExceeded;
        }

        public bool IsDemoModeEnabled()
        {
            ILicense current = license;
            return current.IsEmpty || current.IsLicenseExpired || unitsCountExceeded;
        }

        /// <summary>
        /// Puts the licence read from the data in force (null resets to no licence) and tells the
        /// clients.
        /// </summary>
        public void SetLicense(byte[] data)
        {
            license = ReadLicense(data);
            UpdateLicense();
            clientInvoker.InvokeCall(client => client.LicenseCallback.OnLicenseChanged());
        }

        public LicenseInfo GetLicenseInfo(byte[] data)
        {
            ILicense read = ReadLicense(data);
            return new LicenseInfo
            {
                IsEmpty = read.IsEmpty,
                HasLicenseExpired = read.IsLicenseExpired,
                Description = read.Description
            };
        }

        public CurrentLicenseInfo GetCurrentLicenseInfo()
        {
            ILicense current = license;
            return new CurrentLicenseInfo
            {
                IsDemoModeEnabled = IsDemoModeEnabled(),
                IsLicenseEmpty = current.IsEmpty,
                IsLicenseExpired = current.IsLicenseExpired,
                ExpirationDate = current.ExpirationDate,
                IsUnitsCountExceeded = unitsCountExceeded,
                IsVehiclesEnabled = current.IsVehiclesEnabled
            };
        }

        #endregion
    }
}
