/*
 * Creates elements inside a caller-supplied session, fetches and deletes alarms, and handles
 * records flagged as externally unread. In the external-unread group, methods that deal only in
 * ids, numbers or flags take an ISQLiteConnectionWrapper. Methods that return elements take an
 * IElementSession.
 */
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using System;

namespace RalleLor.GuardTracker.Common.ObjectFactory
{
	public interface IServerObjectFactory
	{
		#region Element Creation
        IRecord CreateRecord(IElementSession session);
        /// <summary>
        /// The nullable arguments come in the order altitude, speed, course. IGeoPoint lists them
        /// as Speed, Course, Altitude, so positional calls need care.
        /// </summary>
        IGeoPoint CreateGeoPoint(IElementSession session, DateTime timeStamp, double latitude, double longitude, Double?  altitude, Double? speed, Double? course);
		ILicenseData CreateLicenseData(IElementSession session, byte[] data);
        IServerConfigData CreateServerConfigData(IElementSession session, byte[] data);
		ISensor CreateSensor(IElementSession session, string name, string expression, string unitMeasure);
        IUser CreateUser(IElementSession session, string login, string password, string surname, bool adminRights, bool autoLogin);
		#endregion

		void PreFetchDevice(IDevice device);

		#region Alarms
        /// <summary>
        /// maxTime and alarmType are nullable filters; results come sorted ascending and bounded by
        /// limit. DeleteAlarms, by contrast, takes plain int ids.
        /// </summary>
        IAlarm[] GetAlarmsSortedAsc(IElementSession session, ObjectId unitId, DateTime? maxTime, AlarmType? alarmType, int limit);
        
        IAlarm CreateAlarm(IElementSession session);
        void DeleteAlarms(IElementSession session, int[] alarmIds);
		#endregion

        #region ExternalUnread
	    long[] GetUnitIds(ISQLiteConnectionWrapper connWrapper);

        bool AreExtUnreadRecordsExists(ISQLiteConnectionWrapper connWrapper, RecordType[] recordTypes);
        /// <summary>
        /// The unit numbers returned here can be mapped back to units through GetUnitByNumber, and
        /// a unit's Id feeds GetSortedExtUnreadRecords. ResetExtUnreadRecords then takes int record
        /// ids.
        /// </summary>
        int[] GetExtUnreadUnitNumbers(ISQLiteConnectionWrapper connWrapper, RecordType[] recordTypes);
        IRecord[] GetSortedExtUnreadRecords(IElementSession session, ObjectId unitId, RecordType[] recordTypes);
	    void ResetExtUnreadRecords(ISQLiteConnectionWrapper connWrapper, int[] recordIds);
	    #endregion

	    IUnit GetUnitByNumber(IElementSession session, int number);
	}
}
