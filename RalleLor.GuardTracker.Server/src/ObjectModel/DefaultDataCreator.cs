/*
 * Seeds and repairs base records in one server session, which is committed once after every step
 * has run. It adds three named temperature sensors and an admin user if they are missing, relinks
 * device configuration records, and marks the database with a Version flag. The steps share that
 * flag: relinking runs only while the flag is absent, and the final step creates it.
 */
namespace RalleLor.GuardTracker.Server.ObjectModel
{
    using System;
    using System.Linq;

    using RalleLor.GuardTracker.Common.Extensions;
    using RalleLor.GuardTracker.Common.ObjectModel;
    using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
    using RalleLor.GuardTracker.Data.ObjectFactory;

    public static class DefaultDataCreator
    {
        #region Private Constants

        private const string rtd02Name = "RTD-02";

        private const string rtd03Name = "RTD-03";

        private const string rtd04Name = "RTD-04";

        #endregion

        #region Public Methods and Operators

        public static void CreateDefaultData()
        {
            using (var session = DataSessionHelper.CreateServerSession())
            {
                CreateDefaultSensors(session);
                CreateDefaultAdminAccount(session);
                // Must run before UpdateDatabaseVersionFlag; if swapped, the flag would already
                // exist and the relinking would always be skipped.
                RecoveryConfigurationInfoRelations(session);
                UpdateDatabaseVersionFlag(session);
                session.CommitChanges();
            }
        }

        #endregion

        #region Methods

        private static void CreateDefaultAdminAccount(IElementSession session)
        {
            // If an admin user exists, only its admin rights are restored and its password is left
            // unchanged.
            var adminAccount = session.GetElements<IUser>().FirstOrDefault(item => item.AreLoginsEquals("admin"));
            if (adminAccount == null)
            {
                ServerObjectFactory.CreateUser(session, "admin", Common.Utils.CryptoUtils.EncryptPassword("admin"), "admin", true);
            }
            else
            {
                adminAccount.AdminRights = true;
            }
        }

        private static void CreateDefaultSensors(IElementSession session)
        {
            // Each sensor is created only if no sensor has exactly that name (case-sensitive).
            // Each formula is in terms of U; for RTD-02 with U = 3.75 it gives (1.25 - 0.5) / 0.01
            // = 75.
            var sensors = session.GetElements<ISensor>();

            var rtd02 = sensors.FirstOrDefault(sensor => sensor.Name == rtd02Name);

            if (rtd02 == null)
            {
                ServerObjectFactory.CreateSensor(session, rtd02Name, "(U / 3 - 0.5) / 0.01", "°C");
            }

            var rtd03 = sensors.FirstOrDefault(sensor => sensor.Name == rtd03Name);

            if (rtd03 == null)
            {
                ServerObjectFactory.CreateSensor(session, rtd03Name, "(U / 5 - 0.5) / 0.01", "°C");
            }

            var rtd04 = sensors.FirstOrDefault(sensor => sensor.Name == rtd04Name);

            if (rtd04 == null)
            {
                ServerObjectFactory.CreateSensor(session, rtd04Name, "-3.03641 * U^3 + 25.5916 * U^2 - 87.9556 * U + 120.641", "°C");
            }
        }

        private static void RecoveryConfigurationInfoRelations(IElementSession session)
        {
            // Once the Version flag exists, this pass is skipped on later runs.
            var flag = GetFlag(session, DatabaseFlagId.Version);

            if (flag != null)
            {
                return;
            }

            var devices = session.GetElements<IDevice>();

            foreach (var device in devices)
            {
                if (device.ConfigurationInfo != null)
                {
                    // Sets the back-reference from each configuration record to the device that
                    // holds it.
                    device.ConfigurationInfo.Device = device;
                }
            }
        }

        private static IDatabaseFlag GetFlag(IElementSession session, DatabaseFlagId flagId)
        {
            var flags = session.GetElements<IDatabaseFlag>().Where(flag => flag.FlagId == flagId).ToArray();

            // Returns the first matching flag, ignores any duplicates, and returns null when none
            // match.
            return flags.Length == 0 ? null : flags[0];
        }

        private static void UpdateDatabaseVersionFlag(IElementSession session)
        {
            var dbVersionFlag = GetFlag(session, DatabaseFlagId.Version);

            if (dbVersionFlag == null)
            {
                dbVersionFlag = session.CreateElement<IDatabaseFlag>();
                dbVersionFlag.FlagId = DatabaseFlagId.Version;
            }

            // Set to 1 on every run, whether the flag was just created or already existed.
            dbVersionFlag.IntValue = 1;
        }

        #endregion
    }
}
