using System.Linq;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.ObjectFactory;

namespace RalleLor.GuardTracker.Server.ObjectModel
{
    public static class DataCorrector
    {
        #region Constants
        /// <summary>
        /// These names are the lookup keys; a sensor renamed away from one of them is created again
        /// on the next run.
        /// </summary>
        private const string rtd02Name = "RTD-02";
        private const string rtd03Name = "RTD-03";
        private const string rtd04Name = "RTD-04";
        private const string rtd05Name = "RTD-05";
        #endregion

        #region Public methods
        /// <summary>
        /// Brings a database up to version 2. It reads the stored version, runs one-time cleanups
        /// on older databases, ensures the default sensors and admin account exist, and repairs
        /// configuration relations. Sensors and the admin account are looked up by name or login
        /// first, so repeated runs do not create duplicates.
        /// </summary>
        public static void CorrectData(string databaseName)
        {
            using (DataSessionProvider dataSessionProvider = DataSessionProvider.CreateInstance(databaseName))
            {
                var dbVersion = DatabaseFlagHelper.GetDbVersion(dataSessionProvider);
                // Versions 0 and 1 get the purge and the alarm merge. Both run through the
                // provider before the main session opens.
                if (dbVersion < 2)
                {
                    DataCorrectorUtils.PurgeDeletedObjects(dataSessionProvider);
                    DataCorrectorUtils.MergeXPAlarms(dataSessionProvider);
                }
                // Sensors, the admin account and the relation repair are committed in one session.
                using (var session = dataSessionProvider.CreateServerSession())
                {
                    CreateDefaultSensors(session);
                    CreateDefaultAdminAccount(session);
                    RecoverConfigurationInfoRelations(session, dbVersion);
                    session.CommitChanges();
                }
                // Written last and in its own session. If an earlier step throws, the old version
                // stays stored and the cleanups run again next time.
                DatabaseFlagHelper.SetDbVersion(dataSessionProvider, 2);
            }
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Looks up the login "admin" with AreLoginsEquals. An existing account gets admin rights
        /// again; otherwise an account is created with that login and the password "admin" passed
        /// through CryptoUtils.EncryptPassword.
        /// </summary>
        private static void CreateDefaultAdminAccount(IElementSession session)
        {
            var elements = session.GetElements<IUser>();
            var admin = elements.FirstOrDefault(item => item.AreLoginsEquals("admin"));
            if (admin == null)
                ServerObjectFactory.CreateUser(session, "admin", CryptoUtils.EncryptPassword("admin"), "admin", true, false);
            else
                admin.AdminRights = true;
        }

        private static void CreateDefaultSensors(IElementSession session)
        {
            var sensors = session.GetElements<ISensor>();
            // Each sensor is created only if no sensor has exactly that name. The formulas are
            // written in terms of U; for example, in this first one U = 2.4 gives (0.8 − 0.5) /
            // 0.01 = 30 °C.
            if (sensors.FirstOrDefault(sensor => sensor.Name == rtd02Name) == null)
                ServerObjectFactory.CreateSensor(session, rtd02Name, "(U / 3 - 0.5) / 0.01", "°C");
            if (sensors.FirstOrDefault(sensor => sensor.Name == rtd03Name) == null)
                ServerObjectFactory.CreateSensor(session, rtd03Name, "(U / 5 - 0.5) / 0.01", "°C");
            if (sensors.FirstOrDefault(sensor => sensor.Name == rtd04Name) == null)
                ServerObjectFactory.CreateSensor(session, rtd04Name, "-3.03641 * U^3 + 25.5916 * U^2 - 87.9556 * U + 120.641", "°C");
            // This formula is piecewise: U above 4.271062 uses the first cubic, U above 1.08913
            // uses the second, and any lower U uses the third.
            if (sensors.FirstOrDefault(sensor => sensor.Name == rtd05Name) == null)
                ServerObjectFactory.CreateSensor(session, rtd05Name,
                    "if (U > 4.271062, 757.353 - 558.995 * U + 140.572 * U^2 - 12.3108 * U^3, if (U > 1.08913, 97.2263 - 55.8571 * U + 12.912 * U^2 - 1.52993 * U^3, 149.788 - 211.939 * U + 174.653 * U^2 - 59.13 * U^3))",
                    "°C");
        }

        /// <summary>
        /// Runs only for version 0. It sets the back-reference from each device's ConfigurationInfo
        /// to the device, and skips devices without one.
        /// </summary>
        private static void RecoverConfigurationInfoRelations(IElementSession session, int dbVersion)
        {
            if (dbVersion > 0)
                return;

            var devices = session.GetElements<IDevice>();
            foreach (var device in devices)
            {
                if (device.ConfigurationInfo != null)
                    device.ConfigurationInfo.Device = device;
            }
        }
        #endregion
    }
}
