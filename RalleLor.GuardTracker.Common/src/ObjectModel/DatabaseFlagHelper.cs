/*
 * Reads and writes database-wide values, an integer schema version and a server state byte blob,
 * stored as flag elements keyed by DatabaseFlagId. Each public method opens its own server session
 * and gets the flag through GetFlag. Only the setters call CommitChanges, so a flag that a getter
 * creates is never committed by this class.
 */
using System.Linq;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel
{
    public static class DatabaseFlagHelper
    {
        /// <summary>
        /// Returns the first flag whose FlagId matches. If there is none, it creates a new flag in
        /// the session and sets its id, so callers never get null.
        /// </summary>
        private static IDatabaseFlag GetFlag(IElementSession session, DatabaseFlagId flagId)
        {
            var dbFlag = session.GetElements<IDatabaseFlag>().FirstOrDefault(item => item.FlagId == flagId);
            if (dbFlag == null)
            {
                dbFlag = session.CreateElement<IDatabaseFlag>();
                dbFlag.FlagId = flagId;
            }
            return dbFlag;
        }

        public static int GetDbVersion(IDataSessionProvider dataSessionProvider)
        {
            using (var session = dataSessionProvider.CreateServerSession())
            {
                var dbFlag = GetFlag(session, DatabaseFlagId.DbVersion);
                // A new flag or a null IntValue reads as 0, so a database with no version flag
                // reports version 0.
                return dbFlag.IntValue == null ? 0 : dbFlag.IntValue.Value;
            }
        }

        public static void SetDbVersion(IDataSessionProvider dataSessionProvider, int version)
        {
            using (var session = dataSessionProvider.CreateServerSession())
            {
                var dbFlag = GetFlag(session, DatabaseFlagId.DbVersion);
                dbFlag.IntValue = version;
                session.CommitChanges();
            }
        }

        public static byte[] GetServerStateData(IDataSessionProvider dataSessionProvider)
        {
            using (var session = dataSessionProvider.CreateServerSession())
            {
                var dbFlag = GetFlag(session, DatabaseFlagId.ServerStateData);
                // Returns Data exactly as stored; a flag that GetFlag has just created gets no
                // value set here.
                return dbFlag.Data;
            }
        }

        public static void SetServerStateData(IDataSessionProvider dataSessionProvider, byte[] data)
        {
            using (var session = dataSessionProvider.CreateServerSession())
            {
                var dbFlag = GetFlag(session, DatabaseFlagId.ServerStateData);
                dbFlag.Data = data;
                session.CommitChanges();
            }
        }
    }
}
