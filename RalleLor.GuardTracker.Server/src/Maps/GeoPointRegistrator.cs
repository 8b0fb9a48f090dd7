/*
 * Turns validated geo fixes into stored geo points linked to log records and pushes each stored
 * point to clients. A single fix gets its own hidden record, which is then unhidden as a one-point
 * track entry. A track uses a GeoPointCollector. The first valid fix creates a hidden record,
 * later fixes are appended unless they are close to the last accepted one, and the track ends when
 * the point limit is reached, the timeout passes, or the caller ends it. Ending deletes the hidden
 * record when no point was stored and otherwise unhides it with the point count. Every public
 * entry returns at once when the registrator is disabled.
 */
using System;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Connection;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State;


namespace RalleLor.GuardTracker.Server.Maps {

	internal sealed class GeoPointRegistrator : IGeoPointRegistrator {


		public GeoPointRegistrator(GeoPointRegistratorServices svcs, Boolean enabled) {
			_svcs = svcs;
			_enabled = enabled;
		}

		private void EndTrackRegistration(GeoPointCollector collector, Boolean resetLastPoint) {

			// Only an explicit end clears the last point. After a limit or timeout end it stays,
			// so the first fix of the next track is still checked against it.
			if (resetLastPoint)
				collector.LastGeoPoint = null;

			// Repeated ends do nothing, because RegistrationStarted is already false after the
			// first one.
			if (!collector.RegistrationStarted)
				return;

			try {

				// A track whose every fix was discarded as close to the previous track's last
				// point leaves an empty placeholder, which is removed rather than shown.
				if (collector.PointsCount == 0) {
					_svcs.ServerLogger.DeleteHiddenRecord(collector.RecordId); 
					return;
				}

				var recordInfo = new RecordInfo(GTLocalizer.GetString(GTStringId.Log_Track), RecordType.WhiteTrack, false) {
					UnitId              = collector.UnitId,
					ConnectionDirection = collector.ConnectionDirection,
					Transport           = collector.Transport,
					PointsCount         = collector.PointsCount
				};
				_svcs.ServerLogger.UnhideRecord(collector.RecordId, recordInfo);

			} finally {
				// The flag is cleared even if the logger throws, so the next fix starts a new
				// track instead of adding to this record.
				collector.RegistrationStarted = false;
			}

		}

		private void RegisterTrackPoint(ObjectId unitId, GeoPointCollector collector, GeoIncomingInfo geoInfo) {

			// Latitude and Longitude are non-null here because IsGeoInfoValid checked them.
			var geoPoint = new GeoPoint(geoInfo.TimeStamp, geoInfo.Latitude.Value, geoInfo.Longitude.Value, geoInfo.Altitude, geoInfo.Speed, geoInfo.Course);

			// The comparison is against the last accepted point, and a discarded fix does not
			// replace it. With ClosePointsDistance 10 and fixes 6 apart in a line, the second is
			// dropped at 6 and the third is stored at 12 from the first.
			if (collector.LastGeoPoint != null && ArePointsClose(geoPoint, collector.LastGeoPoint))
				return;

			collector.LastGeoPoint = geoPoint;

			using (IElementSession session = _svcs.DataSessionProvider.CreateServerSession()) {

				IGeoPoint dbGeoPoint = _svcs.ServerObjectFactory.CreateGeoPoint(session, geoInfo.TimeStamp, geoInfo.Latitude.Value, geoInfo.Longitude.Value, geoInfo.Altitude, geoInfo.Speed, geoInfo.Course);
				dbGeoPoint.Record = session.GetElement<IRecord>(collector.RecordId);
				dbGeoPoint.Unit   = session.GetElement<IUnit>(unitId);

				collector.PointsCount++;

				session.CommitChanges();

				OnGeoPointAdded(dbGeoPoint);

			}

			// With PointsCountLimit 100, the 100th stored point ends the track and the next valid
			// fix begins a new hidden record. Dropped fixes return earlier and never reach this
			// check.
			if (collector.PointsCountLimit.HasValue && (collector.PointsCount >= collector.PointsCountLimit.Value))
				EndTrackRegistration(collector, false);

		}

		private void BeginTrackRegistration(ObjectId unitId, GeoPointCollector collector, Direction? connectionDirection, Transport transport) { 
			// The placeholder is committed before any point is written, so points can link to it
			// by id.
			var recordId = _svcs.ServerLogger.AddHiddenRecord();
			collector.RecordId            = recordId;
			collector.UnitId              = unitId;
			collector.ConnectionDirection = connectionDirection;
			collector.Transport           = transport;
			collector.PointsCount         = 0;
			collector.RegistrationStarted = true;
		}

		private Boolean ArePointsClose(GeoPoint geoPoint1, GeoPoint geoPoint2) {
			// The config is read on every comparison, so a change to the close-point settings
			// takes effect with the next fix.
			ServerConfig serverConfig = _svcs.ServerConfigProvider.GetServerConfig();
			if (!serverConfig.DiscardClosePoints)
				return false;
			Double? distance = GeoUtils.CalcDistance(geoPoint1.Latitude, geoPoint1.Longitude, geoPoint2.Latitude, geoPoint2.Longitude);
			// A null distance counts as not close, so the fix is kept.
			return (distance != null) && (distance <= serverConfig.ClosePointsDistance);
		}

		private static Boolean IsGeoInfoValid(GeoIncomingInfo geoInfo) {
			// DataStatus must be non-zero, and position, speed and course must be present;
			// altitude may be null.
			return ((geoInfo != null) && (geoInfo.DataStatus != 0) && (geoInfo.Latitude != null) && (geoInfo.Longitude != null) && (geoInfo.Speed != null) && (geoInfo.Course != null));
		}

		private void OnGeoPointAdded(IGeoPoint dbGeoPoint) {
			IGeoPoint dtoGeoPoint = DtoTreeCreator<IGeoPoint>.Create(dbGeoPoint);
			_svcs.ClientInvoker.InvokeCall(client => client.MapCallback.OnGeoPointAdded(dtoGeoPoint));
		}

		void IGeoPointRegistrator.RegisterSinglePoint(ObjectId unitId, Direction? connectionDirection, Transport transport, GeoIncomingInfo geoInfo) {

			if (!_enabled)
				return;

			if (!IsGeoInfoValid(geoInfo))
				return;

			ObjectId recordId = _svcs.ServerLogger.AddHiddenRecord();
			try {

				using (IElementSession session = _svcs.DataSessionProvider.CreateServerSession()) {

					IGeoPoint dbGeoPoint = _svcs.ServerObjectFactory.CreateGeoPoint(session, geoInfo.TimeStamp, geoInfo.Latitude.Value, geoInfo.Longitude.Value, geoInfo.Altitude, geoInfo.Speed, geoInfo.Course);
					dbGeoPoint.Record = session.GetElement<IRecord>(recordId);
					dbGeoPoint.Unit   = session.GetElement<IUnit>(unitId);

					session.CommitChanges();

					OnGeoPointAdded(dbGeoPoint);

				}

			} finally {

				// This runs in finally, so the record is unhidden with PointsCount 1 even if
				// storing the point throws.
				var recordInfo = new RecordInfo(GTLocalizer.GetString(GTStringId.Log_Track), RecordType.WhiteTrack, false) {
					UnitId              = unitId,
					ConnectionDirection = connectionDirection,
					Transport           = transport,
					PointsCount         = 1
				};
				_svcs.ServerLogger.UnhideRecord(recordId, recordInfo);

			}

		}

		void IGeoPointRegistrator.RegisterTrackPoint(ObjectId unitId, GeoPointCollector collector, Direction? connectionDirection, Transport transport, GeoIncomingInfo geoInfo) {

			if (!_enabled)
				return;

			if (!IsGeoInfoValid(geoInfo))
				return;

			// Direction and transport are captured only when a track begins; later values are
			// ignored until the next track.
			if (!collector.RegistrationStarted)
				BeginTrackRegistration(unitId, collector, connectionDirection, transport);

			RegisterTrackPoint(unitId, collector, geoInfo);

		}

		void IGeoPointRegistrator.EndTrackRegistrationByTimeout(GeoPointCollector collector) {
			if (!_enabled)
				return;
			if (!collector.RegistrationStarted)
				return;
			// The timeout is measured from the last accepted fix, so a unit whose fixes are all
			// discarded as close still times out. With a TimeoutLimit of five minutes, a call five
			// or more minutes after that fix ends the track and keeps the fix as the reference
			// point.
			if ((collector.TimeoutLimit != null) && (collector.LastGeoPointTime != null) && ((DateTime.Now - collector.LastGeoPointTime) >= collector.TimeoutLimit))
				EndTrackRegistration(collector, false);
		}

		void IGeoPointRegistrator.EndTrackRegistration(GeoPointCollector collector) {
			if (!_enabled)
				return;
			EndTrackRegistration(collector, true);
		}


		private readonly GeoPointRegistratorServices _svcs;
		private readonly Boolean _enabled;

	}

}
