/*
 * Imports a GPS track into the database and serves stored geo points for a record or a unit.
 * LoadTrackAsync opens one server session and optionally resolves the unit. It then creates a
 * hidden log record, writes one geo point per input point linked to that unit and record, and
 * commits. It unhides the record with a summary message afterwards. The two query methods hand the
 * point loading to the big-data loader. Each returns a result that either carries the points or
 * has its OutOfMemory flag set.
 */
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Config;
using RalleLor.GuardTracker.Common.Localization;
using RalleLor.GuardTracker.Common.Logging;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.ObjectFactory;
using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
using RalleLor.GuardTracker.Common.ServiceModel;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.GuardTracker.Server.Units;
using NLog;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace RalleLor.GuardTracker.Server.Maps
{
	internal class MapService : IMapService
	{
		#region fields...

		private readonly IDataSessionProvider dataSessionProvider;
		private readonly IServerObjectFactory serverObjectFactory;
		private readonly IClientObjectFactory clientObjectFactory;
		private readonly IBigDataLoader bigDataLoader;
		private readonly UnitManager unitManager;
		private readonly IServerLogger serverLogger;

		#endregion

		public MapService(
			IDataSessionProvider dataSessionProvider,
			IServerObjectFactory serverObjectFactory,
			IClientObjectFactory clientObjectFactory,
			IBigDataLoader bigDataLoader,
			UnitManager unitManager,
			IServerLogger serverLogger)
		{
			this.dataSessionProvider = dataSessionProvider;
			this.serverObjectFactory = serverObjectFactory;
			this.clientObjectFactory = clientObjectFactory;
			this.bigDataLoader = bigDataLoader;
			this.unitManager = unitManager;
			this.serverLogger = serverLogger;
		}

		/// <summary>
		/// Returns false without writing anything when the file name or point array is empty, or
		/// when a given unit cannot be loaded. It returns true only after the commit. If creating
		/// or committing points throws, the finally block still runs and the exception propagates.
		/// </summary>
		async Task<bool> IMapService.LoadTrackAsync(ObjectId unitId, string fileName, GeoPoint[] geoPoints, CancellationToken ct)
		{
			if (string.IsNullOrEmpty(fileName))
				return false;

			if (geoPoints.IsArrayNullOrEmpty())
				return false;

			using var session = dataSessionProvider.CreateServerSession();

			IUnit dbUnit = null;
			// ObjectId.DontCare means the track is not tied to a unit: dbUnit stays null and every
			// point is saved with a null Unit.
			if (unitId != ObjectId.DontCare)
			{
				dbUnit = await unitManager.LoadUnitAsync(session, unitId, ct);
				if (dbUnit == null)
					return false;
			}

			// The record must exist before the loop because each point references it. It stays
			// hidden while the points are written.
			var hiddenRecordId = serverLogger.AddHiddenRecord();
			try
			{
				var dbRecord = session.GetElement<IRecord>(hiddenRecordId);
				foreach (var geoPoint in geoPoints)
				{
					var dbGeoPoint = serverObjectFactory.CreateGeoPoint(session, geoPoint.TimeStamp, geoPoint.Latitude, geoPoint.Longitude, geoPoint.Altitude, geoPoint.Speed, geoPoint.Course);
					dbGeoPoint.Unit = dbUnit;
					dbGeoPoint.Record = dbRecord;
				}
				session.CommitChanges();
			}
			finally
			{
				// The localized template receives the file name as its only argument.
				var recordMessage = string.Format(GTLocalizer.GetString(GTStringId.GpsTrackLoadedFromFile), fileName);

				var recordInfo = new RecordInfo(recordMessage, RecordType.Gps, false)
				{
					UnitId = dbUnit?.Id ?? ObjectId.DontCare,
					PointsCount = geoPoints.Length
				};

				serverLogger.UnhideRecord(hiddenRecordId, recordInfo);
			}
			return true;
		}

		/// <summary>
		/// LoadData gets three delegates: the loader, an out-of-memory handler that sets the flag,
		/// and a success handler that stores the points. It differs from GetUnitGeoPoints only in
		/// passing a record id and true as the last argument.
		/// </summary>
		GeoPointsResult IMapService.GetRecordGeoPoints(ObjectId recordId, FilterConfigInfo filterInfo)
		{
			var result = new GeoPointsResult();
			bigDataLoader.LoadData(() => clientObjectFactory.GetDtoGeoPoints(dataSessionProvider, filterInfo, recordId, true),
				() => { result.OutOfMemory = true; },
				(dtoPoints) => { result.GeoPoints = dtoPoints; });
			return result;
		}

		/// <summary>
		/// Same flow as GetRecordGeoPoints, but with a unit id and false as the last argument.
		/// </summary>
		GeoPointsResult IMapService.GetUnitGeoPoints(ObjectId unitId, FilterConfigInfo filterInfo)
		{
			var result = new GeoPointsResult();
			bigDataLoader.LoadData(() => clientObjectFactory.GetDtoGeoPoints(dataSessionProvider, filterInfo, unitId, false),
				() => { result.OutOfMemory = true; },
				(dtoPoints) => { result.GeoPoints = dtoPoints; });
			return result;
		}
	}
}
