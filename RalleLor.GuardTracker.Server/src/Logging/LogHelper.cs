/*
 * Stores log records in the database and pushes them to connected clients. The public AddRecord
 * overloads either open their own server session and resolve unit and responsible from ids, or
 * work in the caller's session with entities already loaded. Either way they end in AddRecordCore:
 * CreateRecordCore builds the record, the session is committed, and then the clients of the
 * record's unit are notified. CreateRecord and AddRecords split these steps so that a caller can
 * build several records in one session, commit once and broadcast them together. Records are
 * turned into DTOs by DtoTreeCreator before the callbacks run through the GuardTrackerServer
 * singleton.
 */
using System;
using System.Linq;
using System.Text;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Data.ObjectFactory;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.Events;

namespace RalleLor.GuardTracker.Server.Logging
{
    internal static class LogHelper
    {
        #region Public methods
        /// <summary>
        /// Opens its own session; ids that resolve to nothing leave unit or responsible null on the
        /// record.
        /// </summary>
        public static void AddRecord(ObjectId unitId, ObjectId responsibleId, Direction? connectionDirection,
            Transport? transport, string text, RecordType recordType)
        {
            // The commit and the client notification both happen inside AddRecordCore before this
            // session is disposed. GuardTrackerServer.Instance must already be set up.
            using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
            {
                var unit = session.GetElement<IUnit>(unitId);
                var responsible = session.GetElement<IResponsible>(responsibleId);
                // The text is wrapped in a new RecordInfo, and no raw data is passed, so
                // RawDataBytes stays unset.
                AddRecordCore(session, unit, responsible, connectionDirection, transport, null, new RecordInfo(text, recordType, false));
            }
        }

        public static void AddRecord(ObjectId unitId, ObjectId responsibleId, Direction? connectionDirection, 
            Transport? transport, RecordInfo recordInfo)
        {
            using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
            {
                var unit = session.GetElement<IUnit>(unitId);
                var responsible = session.GetElement<IResponsible>(responsibleId);
                // Unlike the text-only overload, this one keeps every field of recordInfo, such as
                // partition, key, phone and profile number.
                AddRecordCore(session, unit, responsible, connectionDirection, transport, null, recordInfo);
            }
        }

        public static void AddRecord(string text, RecordType recordType)
        {
            // Delegates to the id-based overload with ObjectId.DontCare for both ids and no
            // direction or transport, so this call opens its own session.
            AddRecord(ObjectId.DontCare, ObjectId.DontCare, null, null, text, recordType);
        }

        public static void AddRecord(IElementSession session, IUnit unit, IResponsible responsible,
            Direction? connectionDirection, Transport? transport, string text, RecordType recordType)
        {
            AddRecordCore(session, unit, responsible, connectionDirection, transport, null, new RecordInfo(text, recordType, false));
        }

        public static IRecord CreateRecord(IElementSession session, IUnit unit,
            IResponsible responsible, Direction? connectionDirection, Transport? transport, string text, RecordType recordType)
        {
            // Nothing is committed or sent here. The caller must commit and notify afterwards, for
            // example through AddRecords.
            return CreateRecordCore(session, unit, responsible, connectionDirection, transport, null, new RecordInfo(text, recordType, false));
        }

        public static void AddRecord(IElementSession session, IUnit unit,
            IResponsible responsible, Direction? connectionDirection, Transport? transport, 
            string text, RecordType recordType, string rawData)
        {
            // This is the only public overload that passes rawData on, so it is the only way to
            // store raw bytes with a record.
            AddRecordCore(session, unit, responsible, connectionDirection, transport, rawData, new RecordInfo(text, recordType, false));
        }

        public static void AddRecord(IElementSession session, IUnit unit,
            IResponsible responsible, Direction? connectionDirection, Transport? transport,
            RecordInfo recordInfo)
        {
            AddRecordCore(session, unit, responsible, connectionDirection, transport, null, recordInfo);
        }

        public static void AddRecord(IElementSession session, string text, RecordType recordType)
        {
            // Saves a record with no unit, responsible, direction or transport in the caller's
            // session.
            AddRecordCore(session, null, null, null, null, null, new RecordInfo(text, recordType, false));
        }

        /// <summary>
        /// Notifies clients only; the record must already be committed by the caller.
        /// </summary>
        public static void AddRecord(IRecord record)
        {
            OnRecordAdded(record);
        }

        /// <summary>
        /// Commits the caller's session first, then sends all records to every client in one
        /// callback, not filtered by unit.
        /// </summary>
        public static void AddRecords(IElementSession session, IRecord[] records)
        {
            // The commit comes before the broadcast. If CommitChanges throws, the exception leaves
            // the method before any client is told.
            session.CommitChanges();
            OnRecordsAdded(records);
        }
        #endregion

        #region Private methods
        /// <summary>
        /// Create, commit, then notify: clients must only learn of records that were saved.
        /// </summary>
        private static void AddRecordCore(IElementSession session, IUnit unit, IResponsible responsible, 
            Direction? connectionDirection, Transport? transport, string rawData, RecordInfo recordInfo)
        {
            var record = CreateRecordCore(session, unit, responsible, connectionDirection, transport, rawData, recordInfo);
            session.CommitChanges();
            // This goes through the public AddRecord(IRecord), which only forwards to
            // OnRecordAdded.
            AddRecord(record);
        }

        /// <summary>
        /// Builds the record without committing, so callers can batch several in one session.
        /// </summary>
        private static IRecord CreateRecordCore(IElementSession session, IUnit unit,
            IResponsible responsible, Direction? connectionDirection, Transport? transport, string rawData, RecordInfo recordInfo)
        {
            // The factory takes direction, transport, text and type. Every other RecordInfo field
            // is copied onto the record below.
            var record = ServerObjectFactory.CreateRecord(session, connectionDirection, transport, recordInfo.Text, recordInfo.RecordType);
            record.Unit = unit;
            record.Responsible = responsible;
            record.ExtUnread = recordInfo.ExtUnread;
            record.InputNumber = recordInfo.InputNumber;
            record.PartitionNumbers = recordInfo.PartitionNumbers;
            record.PartitionNumber = recordInfo.PartitionNumber;
            record.ArmDisarmSource = recordInfo.ArmDisarmSource;
            record.Key = recordInfo.Key;
            record.KeyName = recordInfo.KeyName;
            record.Phone = recordInfo.Phone;
            record.ProfileNumber = recordInfo.ProfileNumber;
            // Null or empty raw data leaves RawDataBytes untouched. Otherwise each character
            // becomes one byte in code page 866, so "AB" becomes 0x41 0x42.
            if (!String.IsNullOrEmpty(rawData))
                record.RawDataBytes = Encoding.GetEncoding(866).GetBytes(rawData);
            return record;
        }

        private static void OnRecordAdded(IRecord record)
        {
            // The DTO is built once, and the same instance is handed to every matching client
            // callback.
            var dtoRecord = DtoTreeCreator<IRecord>.Create(record);
            // Only clients subscribed to this record's unit are called, unlike OnRecordsAdded.
            GuardTrackerServer.Instance.InvokeClientCallbackUnit(record.UnitId, client => client.OnRecordAdded(dtoRecord));
        }

        private static void OnRecordsAdded(IRecord[] records)
        {
            // ToArray builds the DTOs once before the callback. Select alone is lazy, so each
            // client enumerating it would rebuild them.
            var dtoRecords = records.Select(record => DtoTreeCreator<IRecord>.Create(record)).ToArray();
            GuardTrackerServer.Instance.InvokeClientCallback(client => client.OnRecordsAdded(dtoRecords));
        }
        #endregion
    }
}
