/*
 * Writes log records for the server and pushes each new record to connected clients. Every add
 * opens its own server session, builds an IRecord from a RecordInfo, commits only when database
 * logging is on, and then sends a DTO built from the record through the client invoker. Hidden
 * records support two-step entries: a placeholder is created and committed first, then later
 * filled in and unhidden, or deleted. With database logging off, creating a hidden record returns
 * ObjectId.DontCare and unhiding falls back to a plain add.
 */
using System;
using System.Linq;
using System.Text;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Connection;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;


namespace RalleLor.GuardTracker.Server.Logging {

	/// <summary>
	/// Groups the services the logger uses, so the constructor takes one argument besides the
	/// logging flag.
	/// </summary>
	internal record ServerLoggerServices(IDataSessionProvider DataSessionProvider, IServerObjectFactory ServerObjectFactory, IClientInvoker ClientInvoker);


	internal class ServerLogger : IServerLogger {

		/// <summary>
		/// When logToDb is false, records are still built and broadcast to clients but never
		/// committed, and the hidden-record operations do nothing or fall back to plain adds.
		/// </summary>
		public ServerLogger(ServerLoggerServices svcs, Boolean logToDb) {
			_svcs = svcs;
			_logToDb = logToDb;
		}


		private void AddRecord(RecordInfo recordInfo) {

			using (IElementSession session = _svcs.DataSessionProvider.CreateServerSession()) {
				IRecord record = CreateRecord(session, recordInfo);
				// Clients are notified even when the commit is skipped, so they still receive the
				// record when nothing reaches the database.
				if (_logToDb)
					session.CommitChanges();
				OnRecordAdded(record);
			}

		}

		private void AddRecords(RecordInfo[] recordInfoItems) {

			using (IElementSession session = _svcs.DataSessionProvider.CreateServerSession()) {
				// All records share one session and one commit, and clients get them in a single
				// OnRecordsAdded call rather than one call per record.
				IRecord[] records = recordInfoItems.Select(recordInfo => CreateRecord(session, recordInfo)).ToArray();
				if (_logToDb)
					session.CommitChanges();
				OnRecordsAdded(records);
			}

		}

		private IRecord CreateRecord(IElementSession session, RecordInfo recordInfo) {
			IRecord record = _svcs.ServerObjectFactory.CreateRecord(session);
			AssignRecordInfo(session, record, recordInfo);
			return record;
		}

		private void AssignRecordInfo(IElementSession session, IRecord record, RecordInfo recordInfo) {

			// Unit and responsible are looked up by id in the same session, so the record
			// references session elements rather than raw ids.
			record.Unit          = session.GetElement<IUnit>(recordInfo.UnitId);
			record.Responsible   = session.GetElement<IResponsible>(recordInfo.ResponsibleId);

			record.ExtUnread     = recordInfo.ExtUnread;
			record.ConnectionDirection = recordInfo.ConnectionDirection;
			record.Transport     = recordInfo.Transport;
			record.Message       = recordInfo.Text;
			record.RecordType    = recordInfo.RecordType;
			record.InputNumber   = recordInfo.InputNumber;
			record.PartitionNumbers = recordInfo.PartitionNumbers;
			record.PartitionNumber = recordInfo.PartitionNumber;
			record.ArmDisarmSource = recordInfo.ArmDisarmSource;
			record.TouchKeyCode    = recordInfo.TouchKeyCode;
			record.TouchKeyName    = recordInfo.TouchKeyName;
			record.Phone           = recordInfo.Phone;
			record.ProfileNumber   = recordInfo.ProfileNumber;
			record.PointsCount     = recordInfo.PointsCount;

			// Raw data is stored as bytes encoded with code page 866. When it is null or empty,
			// RawDataBytes is not assigned, so an unhidden record keeps whatever value it already
			// had.
			if (!String.IsNullOrEmpty(recordInfo.RawData))
				record.RawDataBytes = Encoding.GetEncoding(866).GetBytes(recordInfo.RawData);

		}

		/// <summary>
		/// Called with the record id just before a hidden record is filled in or deleted. It does
		/// nothing here and can be overridden by a subclass.
		/// </summary>
		protected virtual void HiddenRecordHook(ObjectId recordId) {
		}

		private void OnRecordAdded(IRecord record) {
			// Clients receive an object built by DtoTreeCreator, not the session-bound record
			// itself.
			IRecord dtoRecord = DtoTreeCreator<IRecord>.Create(record);
			_svcs.ClientInvoker.InvokeCall(client => client.LogCallback.OnRecordAdded(dtoRecord));
		}

		private void OnRecordsAdded(IRecord[] records) {
			IRecord[] dtoRecords = records.Select(record => DtoTreeCreator<IRecord>.Create(record)).ToArray();
			_svcs.ClientInvoker.InvokeCall(client => client.LogCallback.OnRecordsAdded(dtoRecords));
		}

		void IServerLogger.AddRecord(ObjectId unitId, ObjectId responsibleId, Direction? connectionDirection, Transport? transport, String text, RecordType recordType, String rawData) {
			AddRecord(new RecordInfo(text, recordType, false) {
				UnitId              = unitId,
				ResponsibleId       = responsibleId,
				ConnectionDirection = connectionDirection,
				Transport           = transport,
				RawData             = rawData
			});
		}

		void IServerLogger.AddRecord(String text, RecordType recordType) {
			AddRecord(new RecordInfo(text, recordType, false));
		}

		void IServerLogger.AddRecord(RecordInfo recordInfo) {
			AddRecord(recordInfo);
		}

		void IServerLogger.AddRecords(RecordInfo[] recordInfoItems) {
			AddRecords(recordInfoItems);
		}

		ObjectId IServerLogger.AddHiddenRecord() {

			// Without database logging there is nothing to unhide later, so the caller gets
			// DontCare instead of an id.
			if (!_logToDb)
				return ObjectId.DontCare;

			using (IElementSession session = _svcs.DataSessionProvider.CreateServerSession()) {

				// The placeholder has empty text and the default record type. It is committed
				// immediately so that its id exists before geo points refer to it.
				var recordInfo = new RecordInfo(String.Empty, default(RecordType), false);
				IRecord record = CreateRecord(session, recordInfo);

				// No client callback is made here; clients hear of the record only when
				// UnhideRecord fills it in.
				record.Hidden = true;
				session.CommitChanges();

				return record.Id;

			}

		}

		void IServerLogger.UnhideRecord(ObjectId recordId, RecordInfo recordInfo) {

			if (_logToDb) {

				using (IElementSession session = _svcs.DataSessionProvider.CreateServerSession(false)) {

					IRecord record = session.GetElement<IRecord>(recordId);
					// An unknown id ends the call silently, with no record added and no callback.
					if (record == null)
						return;

					HiddenRecordHook(recordId);

					AssignRecordInfo(session, record, recordInfo);

					record.Hidden = false;
					// The timestamp is reset to the moment of unhiding, so the entry is dated when
					// its content is final rather than when the placeholder was made.
					record.TimeStamp = DateTime.Now;

					session.CommitChanges();

					OnRecordAdded(record);

				}

			} else {
				// With logging off no placeholder exists, so the info is logged as a new record
				// and recordId is ignored.
				AddRecord(recordInfo);
			}

		}

		void IServerLogger.DeleteHiddenRecord(ObjectId recordId) {

			// Nothing was committed for hidden records without database logging, so there is
			// nothing to delete.
			if (!_logToDb)
				return;

			using (IElementSession session = _svcs.DataSessionProvider.CreateServerSession(false)) {

				IRecord record = session.GetElement<IRecord>(recordId);
				if (record == null)
					return;

				HiddenRecordHook(recordId);

				record.Delete();
				session.CommitChanges();

			}

		}


		private readonly ServerLoggerServices _svcs;
		private readonly Boolean _logToDb;

	}

}
