/*
 * Stores GPS fixes reported by a unit's device, either as a standalone single-point record or as
 * points gathered into one track record. A GeoPointCollector holds the state shared between calls:
 * the id of the open record (ObjectId.DontCare when none is open), the last accepted point, and
 * optional timeout and point-count limits. RegisterTrackPoint opens a hidden record on the first
 * valid fix, appends points to it and closes it once the count limit is reached; otherwise
 * EndTrackRegistrationByTimeout or EndTrackRegistration closes it. Each stored point is committed
 * and then sent through a client callback keyed by its unit id.
 */
using System;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Extensions;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.Parsing;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Data.ObjectFactory;
using RalleLor.GuardTracker.Server.Logging;
using RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State;

namespace RalleLor.GuardTracker.Server.Bll
{
    internal static class GeoPointRegistrator
    {
        public static void RegisterTrackPoint(
            IElementSession session,
            IUnit unit,
            GeoPointCollector collector,
            Direction? connectionDirection,
            Transport transport,
            GeoIncomingInfo geoInfo)
        {
            IDevice device = unit.Device;
            // Fixes from devices without a geo receiver, and fixes missing position, speed or
            // course, are dropped before any record is created.
            if (!device.GetFeatures().GeoReceiver) return;
            if (!IsGeoInfoValid(geoInfo)) return;
            // The first valid fix of a track creates the record, and that same fix is then stored
            // as its first point.
            if (!IsTrackRegistrationStarted(collector))
                BeginTrackRegistration(session, unit, collector, connectionDirection, transport, geoInfo);
            RegisterTrackPoint(session, unit, collector, geoInfo);
        }

        public static void EndTrackRegistrationByTimeout(GeoPointCollector collector)
        {
            if (!IsTrackRegistrationStarted(collector)) return;
            // Both the limit and the last point time must be set; with a 5-minute limit and a last
            // point at 12:00, a call at 12:05 or later closes the track.
            if (collector.TimeoutLimit != null && collector.LastPointTime != null &&
                DateTime.Now - collector.LastPointTime >= collector.TimeoutLimit)
                EndTrackRegistration(collector);
        }

        public static void EndTrackRegistration(GeoPointCollector collector)
        {
            // LastPoint is cleared before the started check, so after this call the next fix is
            // not compared against a point from the closed track.
            collector.LastPoint = null;
            if (!IsTrackRegistrationStarted(collector)) return;
            // Opens and disposes its own server session for callers that have none.
            using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
                EndTrackRegistration(session, collector);
        }

        private static void EndTrackRegistration(IElementSession session, GeoPointCollector collector)
        {
            if (!IsTrackRegistrationStarted(collector)) return;
            try
            {
                var record = session.GetElement<IRecord>(collector.RecordId);
                int pointsCount = record.PointsCount;
                // A record with no stored points is deleted rather than left hidden; otherwise it
                // is stamped with the closing time and made visible.
                if (pointsCount == 0)
                    record.Delete();
                else
                {
                    record.TimeStamp = DateTime.Now;
                    record.Hidden = false;
                }
                session.CommitChanges();

                // pointsCount was read before a possible Delete, and logging happens only after
                // the commit returns.
                if (pointsCount > 0) LogHelper.AddRecord(record);
            }
            finally
            {
                // The finally resets the id even if loading or committing throws, so the next fix
                // begins a new record instead of reusing the old one.
                collector.RecordId = ObjectId.DontCare;
            }
        }

        public static void RegisterSinglePoint(
            IElementSession session,
            IUnit unit,
            Direction? connectionDirection,
            Transport transport,
            GeoIncomingInfo geoInfo)
        {
            IDevice device = unit.Device;
            if (!device.GetFeatures().GeoReceiver) return;
            if (!IsGeoInfoValid(geoInfo)) return;

            // Single points are not tied to any collector; their record is logged right after the
            // commit, unlike track records, which are logged only when closed.
            var record = ServerObjectFactory.CreateRecord(
                session,
                connectionDirection,
                transport,
                GTLocalizer.GetString(GTStringId.JPanelRecordDetails_PointType),
                RecordType.SinglePointReceived);
            record.Unit = unit;
            record.PointsCount = 1;
            var geoPoint = ServerObjectFactory.CreateGeoPoint(
                session,
                geoInfo.TimeStamp,
                geoInfo.Latitude.Value,
                geoInfo.Longitude.Value,
                geoInfo.Altitude,
                geoInfo.Speed,
                geoInfo.Course);
            geoPoint.Record = record;
            geoPoint.Unit = unit;
            session.CommitChanges();

            LogHelper.AddRecord(record);
            OnGeoPointAdded(geoPoint);
        }

        private static void RegisterTrackPoint(
            IElementSession session,
            IUnit unit,
            GeoPointCollector collector,
            GeoIncomingInfo geoInfo)
        {
            var record = session.GetElement<IRecord>(collector.RecordId);

            var point = new GeoPoint(
                geoInfo.TimeStamp,
                geoInfo.Latitude.Value,
                geoInfo.Longitude.Value,
                geoInfo.Altitude,
                geoInfo.Speed,
                geoInfo.Course);

            // A fix within the configured distance of the last accepted one is skipped entirely:
            // nothing is stored, PointsCount is unchanged and LastPoint keeps the earlier point,
            // so slow drift is measured from the last stored position.
            if (collector.LastPoint != null && ArePointsClose(point, collector.LastPoint))
                return;

            collector.LastPoint = point;

            var geoPoint = ServerObjectFactory.CreateGeoPoint(
                session,
                geoInfo.TimeStamp,
                geoInfo.Latitude.Value,
                geoInfo.Longitude.Value,
                geoInfo.Altitude,
                geoInfo.Speed,
                geoInfo.Course);
            geoPoint.Record = record;
            geoPoint.Unit = unit;
            record.PointsCount++;
            session.CommitChanges();

            OnGeoPointAdded(geoPoint);

            // Reaching the limit closes the track in the same session; with a limit of 100, the
            // 100th stored point closes it and the next fix starts a new record. LastPoint is not
            // cleared on this path.
            if (collector.PointsCountLimit != null && record.PointsCount >= collector.PointsCountLimit.Value)
                EndTrackRegistration(session, collector);
        }

        private static void BeginTrackRegistration(
            IElementSession session,
            IUnit unit,
            GeoPointCollector collector,
            Direction? connectionDirection,
            Transport transport,
            GeoIncomingInfo geoInfo)
        {
            var record = ServerObjectFactory.CreateRecord(
                session,
                connectionDirection,
                transport,
                GTLocalizer.GetString(GTStringId.JPanelRecordDetails_PointType),
                RecordType.SinglePointReceived);
            record.Unit = unit;
            // The record stays hidden while points are gathered; closing either unhides it or
            // deletes it if it is empty.
            record.Hidden = true;
            session.CommitChanges();

            // The commit comes before reading Id, and storing the id is what marks the track as
            // started.
            collector.RecordId = record.Id;
        }

        private static bool ArePointsClose(GeoPoint point1, GeoPoint point2)
        {
            ServerConfig config = GuardTrackerServer.Instance.ConfigManager.GetServerConfig();
            // With DiscardClosePoints off, every point counts as distinct; a distance that cannot
            // be computed (null) also counts as not close.
            if (!config.DiscardClosePoints) return false;
            double? distance = GeoUtils.CalcDistance(point1.Latitude, point1.Longitude, point2.Latitude, point2.Longitude);
            return distance != null && distance <= config.ClosePointsDistance;
        }

        private static bool IsGeoInfoValid(GeoIncomingInfo geoInfo)
        {
            return geoInfo != null
                   && geoInfo.DataStatus != GeoDataStatus.None
                   && geoInfo.Latitude != null
                   && geoInfo.Longitude != null
                   && geoInfo.Speed != null
                   && geoInfo.Course != null;
        }

        private static bool IsTrackRegistrationStarted(GeoPointCollector collector)
        {
            return collector.RecordId != ObjectId.DontCare;
        }

        private static void OnGeoPointAdded(IGeoPoint geoPoint)
        {
            // The DTO copy is built once, outside the lambda, and every client callback receives
            // the same instance.
            IGeoPoint dtoGeoPoint = DtoTreeCreator<IGeoPoint>.Create(geoPoint);
            GuardTrackerServer.Instance.InvokeClientCallbackUnit(geoPoint.UnitId,
                client => ((IUnitCallback)client).OnGeoPointAdded(dtoGeoPoint));
        }
    }
}
