/*
 * Holds the state of one track being recorded: the hidden log record id, the limits that end a
 * track, the last accepted point with the local time it was set, and the running point count.
 * GeoPointRegistrator reads and updates it, and the collector itself makes no checks.
 */
using System;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Common.ObjectModel;


namespace RalleLor.GuardTracker.Server.Maps {

	internal class GeoPointCollector {

		public GeoPointCollector() : this(null, null) {
		}

		/// <summary>
		/// A null limit disables that way of ending a track; the parameterless constructor disables
		/// both.
		/// </summary>
		public GeoPointCollector(Int32? pointsCountLimit, TimeSpan? timeoutLimit) {
			this.pointsCountLimit = pointsCountLimit;
			this.timeoutLimit = timeoutLimit;
			RecordId = ObjectId.DontCare;
		}

		public Int32? PointsCountLimit {
			get { return pointsCountLimit; }
		}

		public TimeSpan? TimeoutLimit {
			get { return timeoutLimit; }
		}

		public GeoPoint LastGeoPoint {

			get { return lastGeoPoint; }

			set {
				lastGeoPoint = value;
				// The time set here is what the timeout check measures from.
				this.lastGeoPointTime = ((value != null) ? DateTime.Now : (DateTime?) null);
			}

		}

		public DateTime? LastGeoPointTime {
			get { return lastGeoPointTime; }
		}

		public ObjectId RecordId { get; set; }

		public ObjectId UnitId { get; set; }

		public Transport? Transport { get; set; }

		public Direction? ConnectionDirection { get; set; }

		public Int32 PointsCount { get; set; }

		public Boolean RegistrationStarted { get; set; }


		private readonly Int32? pointsCountLimit;
		private readonly TimeSpan? timeoutLimit;
		private GeoPoint lastGeoPoint;
		private DateTime? lastGeoPointTime;

	}

}
