/*
 * Holds the latest geo point for one record, with the local time it was set, and optional
 * point-count and timeout limits that are fixed at construction. RecordId starts as
 * ObjectId.DontCare and can be reassigned later.
 */
using System;
using RalleLor.GuardTracker.Common;
using RalleLor.GuardTracker.Common.Maps;

namespace RalleLor.GuardTracker.Server.Bll
{
    internal class GeoPointCollector
    {
        private readonly int? pointsCountLimit;
        private readonly TimeSpan? timeoutLimit;

        private GeoPoint lastPoint;
        private DateTime? lastPointTime; 

        public GeoPointCollector()
            : this(null, null)
        {
        }

        public GeoPointCollector(int? pointsCountLimit, TimeSpan? timeoutLimit)
        {
            this.pointsCountLimit = pointsCountLimit;
            this.timeoutLimit     = timeoutLimit;

            RecordId = ObjectId.DontCare;
        }

        public ObjectId RecordId { get; set; }

        public GeoPoint LastPoint
        {
            get { return lastPoint; }
            set
            {
                lastPoint = value;
                // Every assignment, including null, refreshes the time; LastPointTime stays null
                // until the first assignment.
                lastPointTime = DateTime.Now;
            }
        }

        public DateTime? LastPointTime
        {
            get { return lastPointTime; }
        }

        public int? PointsCountLimit
        {
            get { return pointsCountLimit; }
        }

        public TimeSpan? TimeoutLimit
        {
            get { return timeoutLimit; }
        }
    }
}
