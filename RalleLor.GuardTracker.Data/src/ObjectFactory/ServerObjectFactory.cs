/*
 * Server-side creation and queries for records, geo points, license and config data, sensors,
 * users and alarms. Each creator casts the session's InnerSession to an XPO Session, builds the
 * matching XP object, sets its fields and returns it through its interface; none of these methods
 * commits the session. Queries either use XPCollection criteria or run SQL text from DBQueryHelper
 * through the session or an ISQLiteConnectionWrapper. Records flagged ExtUnread are read and reset
 * in batches capped at the same limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Data.Filtering;
using DevExpress.Xpo;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.ObjectModel;
using RalleLor.GuardTracker.Data.Utils;

namespace RalleLor.GuardTracker.Data.ObjectFactory
{
    public class ServerObjectFactory : IServerObjectFactory
    {
        /// <summary>
        /// A shared cap for GetSortedExtUnreadRecords and ResetExtUnreadRecords, so one reset never
        /// covers more IDs than one read can return.
        /// </summary>
        private const int extUnreadRecordsLimit = 300;

        #region IServerObjectFactory Members

        IRecord IServerObjectFactory.CreateRecord(IElementSession session)
        {
            XPRecord record = new XPRecord((Session)session.InnerSession);
            // Stamped with local time (DateTime.Now), not UTC.
            record.TimeStamp = DateTime.Now;

            return record;
        }


        IGeoPoint IServerObjectFactory.CreateGeoPoint(IElementSession session, DateTime timeStamp,
            double latitude, double longitude,
            Nullable<double> altitude, Nullable<double> speed, Nullable<double> course)
        {
            XPGeoPoint geoPoint = new XPGeoPoint((Session)session.InnerSession);
            geoPoint.TimeStamp = timeStamp;
            geoPoint.Latitude = latitude;
            geoPoint.Longitude = longitude;
            geoPoint.Altitude = altitude;
            geoPoint.Speed = speed;
            geoPoint.Course = course;

            return geoPoint;
        }


        ILicenseData IServerObjectFactory.CreateLicenseData(IElementSession session, byte[] data)
        {
            XPLicenseData licenseData = new XPLicenseData((Session)session.InnerSession) { Data = data };
            return licenseData;
        }


        IServerConfigData IServerObjectFactory.CreateServerConfigData(IElementSession session, byte[] data)
        {
            XPServerConfigData serverConfigData = new XPServerConfigData((Session)session.InnerSession) { Data = data };
            return serverConfigData;
        }


        ISensor IServerObjectFactory.CreateSensor(IElementSession session, string name, string expression,
            string unitMeasure)
        {
            XPSensor sensor = new XPSensor((Session)session.InnerSession);
            sensor.Name = name;
            sensor.Expression = expression;
            sensor.UnitMeasure = unitMeasure;

            return sensor;
        }


        IUser IServerObjectFactory.CreateUser(IElementSession session, string login, string password, string surname,
            bool adminRights, bool autoLogin)
        {
            XPUser user = new XPUser((Session)session.InnerSession);
            user.Login = login;
            user.Password = password;
            // Relies on XPUser providing a non-null Person after construction; the surname is
            // stored on that object.
            user.Person.Surname = surname;
            user.AdminRights = adminRights;
            user.AutoLogin = autoLogin;

            return user;
        }


        void IServerObjectFactory.PreFetchDevice(IDevice device)
        {
            UnitOfWork unitOfWork = (UnitOfWork)device.Session.InnerSession;
            // Loads the device's three named collections in one batch, so accessing them later
            // does not query each one separately.
            unitOfWork.PreFetch<XPDevice>(new XPDevice[] { (XPDevice)device },
                "InnerInputs", "InnerOutputs", "InnerPartitions");
        }


        IAlarm[] IServerObjectFactory.GetAlarmsSortedAsc(IElementSession session, ObjectId unitId,
            Nullable<DateTime> maxTime, Nullable<AlarmType> alarmType, int limit)
        {
            XPCollection<XPAlarm> collection = new XPCollection<XPAlarm>((Session)session.InnerSession);
            collection.Sorting.Add(new SortProperty("[ReceiveTime]", DevExpress.Xpo.DB.SortingDirection.Ascending));
            // With ascending order, TopReturnedObjects keeps the earliest matches: a limit of 10
            // with 50 matching alarms returns the 10 oldest by ReceiveTime.
            collection.TopReturnedObjects = limit;

            IList<CriteriaOperator> criteriaOpList = new List<CriteriaOperator>();
            // The unit condition is always applied; maxTime (inclusive) and alarmType are added
            // only when they have values.
            criteriaOpList.Add(CriteriaOperator.Parse("[Unit] == ?", (int)unitId));
            if (maxTime.HasValue)
                criteriaOpList.Add(CriteriaOperator.Parse("[ReceiveTime] <= ?", maxTime.Value));
            if (alarmType.HasValue)
                criteriaOpList.Add(CriteriaOperator.Parse("[AlarmType] == ?", (int)alarmType.Value));

            collection.Criteria = new GroupOperator(GroupOperatorType.And, criteriaOpList);
            IAlarm[] alarms = collection.ToArray();

            return alarms;
        }


        IAlarm IServerObjectFactory.CreateAlarm(IElementSession session)
        {
            // Created through the session's generic CreateElement rather than by constructing
            // XPAlarm directly.
            IAlarm alarm = session.CreateElement<IAlarm>();
            alarm.ReceiveTime = DateTime.Now;
            return alarm;
        }


        void IServerObjectFactory.DeleteAlarms(IElementSession session, int[] alarmIds)
        {
            // A null or empty array returns without building or running any statement.
            if (MiscUtils.IsArrayNullOrEmpty(alarmIds)) return;

            string statement = DBQueryHelper.GetDeleteAlarmsStatement(alarmIds);
            session.ExecuteNonQuery(statement);
        }


        long[] IServerObjectFactory.GetUnitIds(ISQLiteConnectionWrapper connWrapper)
        {
            string statement = DBQueryHelper.GetReadUnitIdsStatement();
            // Reads the first column of every row returned by the statement as a long.
            return connWrapper.ReadColumn0<long>(statement);
        }


        bool IServerObjectFactory.AreExtUnreadRecordsExists(ISQLiteConnectionWrapper connWrapper,
            RecordType[] recordTypes)
        {
            string statement = DBQueryHelper.GetExtUnreadRecordsExistsStatement(recordTypes);
            return DBQueryHelper.GetBoolResult(connWrapper, statement);
        }


        int[] IServerObjectFactory.GetExtUnreadUnitNumbers(ISQLiteConnectionWrapper connWrapper,
            RecordType[] recordTypes)
        {
            string statement = DBQueryHelper.GetExtUnreadUnitNumbersStatement(recordTypes);
            return connWrapper.ReadColumn0<int>(statement);
        }


        IRecord[] IServerObjectFactory.GetSortedExtUnreadRecords(IElementSession session, ObjectId unitId,
            RecordType[] recordTypes)
        {
            XPCollection<XPRecord> collection = new XPCollection<XPRecord>((Session)session.InnerSession);
            // Descending order plus the 300 cap selects the newest records. Reverse then hands
            // them back oldest first: 500 matches give the newest 300 in ascending time.
            collection.Sorting.Add(new SortProperty("[TimeStamp]", DevExpress.Xpo.DB.SortingDirection.Descending));
            collection.TopReturnedObjects = extUnreadRecordsLimit;

            IList<CriteriaOperator> criteriaOpList = new List<CriteriaOperator>();
            criteriaOpList.Add(FactoryHelper.CreateVisibleRecordCriteria());
            criteriaOpList.Add(CriteriaOperator.Parse("[ExtUnread] == true"));
            criteriaOpList.Add(CriteriaOperator.Parse("[Unit] == ?", (int)unitId));
            // All four conditions must hold: visible, ExtUnread, this unit, and any one of the
            // given record types.
            criteriaOpList.Add(FactoryHelper.CreateRecordTypeCriteria(recordTypes));

            collection.Criteria = new GroupOperator(GroupOperatorType.And, criteriaOpList);
            IRecord[] records = collection.Reverse().ToArray();

            return records;
        }


        void IServerObjectFactory.ResetExtUnreadRecords(ISQLiteConnectionWrapper connWrapper, int[] recordIds)
        {
            // Only the first 300 IDs are kept: passing 350 resets the first 300 and leaves the
            // other 50 flagged.
            if (recordIds.Length > extUnreadRecordsLimit)
            {
                int[] newArray = new int[extUnreadRecordsLimit];
                Array.Copy(recordIds, newArray, newArray.Length);
                recordIds = newArray;
            }

            string statement = DBQueryHelper.GetResetExtUnreadRecordsStatement(recordIds);
            connWrapper.ExecuteNonQuery(statement);
        }


        IUnit IServerObjectFactory.GetUnitByNumber(IElementSession session, int number)
        {
            XPCollection<XPUnit> collection = new XPCollection<XPUnit>((Session)session.InnerSession);

            IList<CriteriaOperator> criteriaOpList = new List<CriteriaOperator>();
            criteriaOpList.Add(CriteriaOperator.Parse("[Number] == ?", number));

            collection.Criteria = new GroupOperator(GroupOperatorType.And, criteriaOpList);
            // Returns null when no unit has the number; if several match, the first in the
            // unsorted collection is returned.
            return collection.Count == 0 ? null : collection[0];
        }

        #endregion
    }
}
