/*
 * Brings an existing database up to version 2 and adds missing defaults. CorrectData first reads
 * the stored version. Below version 2, it purges deleted rows over a raw SQLite connection and
 * folds input-alarm records into alarms, each step in its own session. It then opens one server
 * session that adds the missing default sensors and the admin account and, for version 0 only,
 * relinks configuration info to devices. That session is committed before version 2 is written.
 */
using System.Collections.Generic;
using System.Linq;
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.ObjectFactory;
using RalleLor.GuardTracker.Data.ObjectModel;
using RalleLor.GuardTracker.Data.Utils;

namespace RalleLor.GuardTracker.Data.DatabaseService;

internal static class DataCorrector
{
    /// <summary>
    /// One factory instance, shared by the sensor and user creation below.
    /// </summary>
    private static readonly IServerObjectFactory serverObjectFactory = new ServerObjectFactory();

    /// <summary>
    /// These names double as the existence check: a default sensor is created only when no sensor
    /// has exactly this name.
    /// </summary>
    private const string rtd02Name = "RTD-02";
    private const string rtd03Name = "RTD-03";
    private const string rtd04Name = "RTD-04";
    private const string rtd05Name = "RTD-05";

    public static void CorrectData(string databaseName)
    {
        using (var dataSessionProvider = DataSessionProvider.Create(databaseName, false))
        {
            var dbVersion = DatabaseFlagHelper.GetDbVersion(dataSessionProvider);
            // These steps open their own sessions and connections, so they finish before the main
            // session below loads any objects.
            if (dbVersion < 2)
            {
                PurgeDeletedObjects(dataSessionProvider);
                MergeXPAlarms(dataSessionProvider);
            }

            using (var session = dataSessionProvider.CreateServerSession())
            {
                CreateDefaultSensors(session);
                CreateDefaultAdminAccount(session);
                RecoverConfigurationInfoRelations(session, dbVersion);

                // One commit covers all three seeding steps.
                session.CommitChanges();
            }

            // The version is written only after the commit succeeds. If anything above throws, the
            // version stays unchanged and the next run repeats every step, and the existence
            // checks keep that from creating duplicates.
            DatabaseFlagHelper.SetDbVersion(dataSessionProvider, 2);
        }
    }

    private static void CreateDefaultAdminAccount(IElementSession session)
    {
        var users = session.GetElements<IUser>();

        // Matching goes through AreLoginsEquals rather than ==, so the comparison rule lives in
        // that extension.
        var userAdmin = users.FirstOrDefault(item => item.AreLoginsEquals("admin"));
        if (userAdmin == null)
        {
            serverObjectFactory.CreateUser(
                                session,
                                "admin",
                                CryptoUtils.EncryptPassword("admin"),
                                "admin",
                                true,
                                false);
        }
        else
        {
            // An existing admin login keeps its password; only its AdminRights flag is forced on.
            userAdmin.AdminRights = true;
        }
    }

    private static void CreateDefaultSensors(IElementSession session)
    {
        var sensors = session.GetElements<ISensor>();

        if (sensors.FirstOrDefault(sensor => sensor.Name == rtd02Name) is null)
            serverObjectFactory.CreateSensor(session, rtd02Name, "(U / 3 - 0.5) / 0.01", "°C");

        if (sensors.FirstOrDefault(sensor => sensor.Name == rtd03Name) is null)
            serverObjectFactory.CreateSensor(session, rtd03Name, "(U / 5 - 0.5) / 0.01", "°C");

        if (sensors.FirstOrDefault(sensor => sensor.Name == rtd04Name) is null)
            serverObjectFactory.CreateSensor(session, rtd04Name, "-3.03641 * U^3 + 25.5916 * U^2 - 87.9556 * U + 120.641", "°C");

        // The expression picks one of three cubics in U by comparing U with two thresholds,
        // highest threshold first.
        if (sensors.FirstOrDefault(sensor => sensor.Name == rtd05Name) is null)
            serverObjectFactory.CreateSensor(session, rtd05Name, "if (U > 4.271062, 757.353 - 558.995 * U + 140.572 * U^2 - 12.3108 * U^3, if (U > 1.08913, 97.2263 - 55.8571 * U + 12.912 * U^2 - 1.52993 * U^3, 149.788 - 211.939 * U + 174.653 * U^2 - 59.13 * U^3))", "°C");
    }

    private static void RecoverConfigurationInfoRelations(IElementSession session, int dbVersion)
    {
        // Only a version 0 database gets the back-reference from ConfigurationInfo to its Device
        // restored. The dbVersion passed in is the value read before SetDbVersion runs.
        if (dbVersion > 0)
        {
            return;
        }

        var devices = session.GetElements<IDevice>();
        foreach (var device in devices)
        {
            if (device.ConfigurationInfo != null)
                device.ConfigurationInfo.Device = device;
        }
    }

    private static void PurgeDeletedObjects(DataSessionProvider dataSessionProvider)
    {
        var classInfos = dataSessionProvider.Dictionary.CollectClassInfos(false, dataSessionProvider.Assembly);

        using (var server = dataSessionProvider.GetServerSQLiteConnectionWrapper())
        {
            foreach (var classInfo in classInfos)
            {
                // Tables lacking the GCRecord column, which XPO uses for deferred deletion, are
                // skipped.
                if (!DBQueryHelper.IsColumnExists(server, classInfo.TableName, "GCRecord"))
                {
                    continue;
                }

                var deleteDeletedStatement = DBQueryHelper.GetPurgeDeletedOjectsStatement(classInfo.TableName);
                server.ExecuteNonQuery(deleteDeletedStatement);
            }
        }
    }

    private static void MergeXPAlarms(DataSessionProvider dataSessionProvider)
    {
        int selectCount;

        do
        {
            using (var session = dataSessionProvider.CreateServerSession())
            {
                var coreSession = (UnitOfWork)session.InnerSession;
                // Strong mapping keeps every object loaded in this batch referenced by the session
                // until the commit.
                coreSession.IdentityMapBehavior = IdentityMapBehavior.Strong;

                var xpInputAlarms = new XPCollection<XPInputAlarm>(coreSession);
                xpInputAlarms.Sorting.Add(new SortProperty("[Oid]", DevExpress.Xpo.DB.SortingDirection.Ascending));
                // The batch size of 100 must match the loop condition at the end.
                xpInputAlarms.TopReturnedObjects = 100;

                // Count is taken before deletions start, since it may shrink as items are deleted.
                selectCount = xpInputAlarms.Count;

                // Walking from the last index down keeps the indices of unvisited items valid if
                // Delete removes items from the collection.
                for (int i = xpInputAlarms.Count - 1; i >= 0; i--)
                {
                    var xpInputAlarm = xpInputAlarms[i];
                    // Alarm and input-alarm rows share Oid keys; an input alarm with no matching
                    // alarm is simply deleted.
                    var xpAlarm = coreSession.GetObjectByKey<XPAlarm>(xpInputAlarm.Oid);

                    if (xpAlarm != null)
                    {
                        xpAlarm.InputNumber = xpInputAlarm.InputNumber;
                        xpAlarm.PartitionNumbers = xpInputAlarm.PartitionNumbers;
                    }

                    xpInputAlarm.Delete();
                }

                coreSession.CommitChanges();
            }
        }
        while (selectCount >= 100);
    }
}
