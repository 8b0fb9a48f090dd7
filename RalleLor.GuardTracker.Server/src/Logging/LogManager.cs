/*
 * Implements ILogService on the server side. LoadTrack saves an uploaded GPS track as one
 * TrackSaved record with a geo point element for each point. GetRecordGeoPoints and GetRecords run
 * their queries through BigDataLoader. BigDataLoader reports an out-of-memory condition through a
 * callback, and these methods store that condition in the result as a flag instead of throwing.
 */
using System;
using System.Data;
using System.ServiceModel;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Config.ConfigInfo;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Update;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Common.Resources;
using RalleLor.GuardTracker.Data.ObjectFactory;

namespace RalleLor.GuardTracker.Server.Logging
{
    internal class LogManager : ILogService
    {
        #region Public methods
        /// <summary>
        /// Returns false without writing anything if fileName is empty, the points array is null or
        /// empty, or a unit id is given but no unit has that id. ObjectId.DontCare leaves the
        /// record and its points without a unit.
        /// </summary>
        public bool LoadTrack(ObjectId unitId, string fileName, GeoPoint[] geoPoints)
        {
            if (String.IsNullOrEmpty(fileName))
                return false;
            if (geoPoints.IsArrayNullOrEmpty())
                return false;

            using (var session = GuardTrackerServer.Instance.DataSessionProvider.CreateServerSession())
            {
                IUnit unit = null;
                if (unitId != ObjectId.DontCare)
                {
                    unit = session.GetElement<IUnit>(unitId);
                    if (unit == null)
                        return false;
                }

                // The localized template receives the file name as its first format argument.
                var recordText = String.Format(GTLocalizer.GetString(GTStringId.RecordTrackSavedTemplate), fileName);
                var record = ServerObjectFactory.CreateRecord(session, null, null, recordText, RecordType.TrackSaved);
                record.Unit = unit;
                // PointsCount is the length of the incoming array, so a 250-point upload stores
                // 250.
                record.PointsCount = geoPoints.Length;

                // Each point becomes its own element linked to both the record and the unit, which
                // may be null.
                foreach (var geoPoint in geoPoints)
                {
                    var geoPointEl = ServerObjectFactory.CreateGeoPoint(session, geoPoint.TimeStamp, 
                        geoPoint.Latitude, geoPoint.Longitude, geoPoint.Altitude, geoPoint.Speed, geoPoint.Course);
                    geoPointEl.Unit = unit;
                    geoPointEl.Record = record;
                }
                // The record and all points are committed together. LogHelper.AddRecord runs only
                // after the commit, while the session is still open.
                session.CommitChanges();

                LogHelper.AddRecord(record);
            }
            return true;
        }

        public GeoPointsResult GetRecordGeoPoints(ObjectId recordId, FilterConfigInfo filterInfo)
        {
            var result = new GeoPointsResult();
            // LoadData takes three delegates: a query, an out-of-memory callback that sets
            // OutOfMemory, and a success callback that stores the points. The record id narrows
            // the query to one record's points.
            BigDataLoader.LoadData(
                () => ClientObjectFactory.GetDtoGeoPoints(GuardTrackerServer.Instance.DataSessionProvider, filterInfo, recordId, true),
                () => { result.OutOfMemory = true; },
                (points) => { result.GeoPoints = points; }
            );
            return result;
        }

        public RecordsResult GetRecords(FilterConfigInfo filterInfo, ObjectId[] unitIds, ObjectId[] responsibleIds, RecordType[] recordTypes, bool ascending)
        {
            var result = new RecordsResult();
            // Uses the same three-delegate pattern for records. The unit, responsible and type
            // filters and the sort direction pass straight through to the query.
            BigDataLoader.LoadData(
                () => ClientObjectFactory.GetDtoRecords(GuardTrackerServer.Instance.DataSessionProvider, filterInfo, unitIds, responsibleIds, recordTypes, ascending),
                () => { result.OutOfMemory = true; },
                (records) => { result.Records = records;}
            );
            return result;
        } 
        #endregion
    }
}
