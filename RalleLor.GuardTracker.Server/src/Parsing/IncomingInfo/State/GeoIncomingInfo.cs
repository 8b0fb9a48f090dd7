/*
 * Immutable position fix with receiver and data status, a timestamp and optional coordinates,
 * altitude, speed and course, each null when not supplied. The constructor stores everything as
 * given except the timestamp, which it converts to local time.
 */
using System;
using RalleLor.GuardTracker.Common.Parsing;

namespace RalleLor.GuardTracker.Server.Parsing.IncomingInfo.State
{
    internal class GeoIncomingInfo
    {
        private readonly GeoReceiverStatus receiverStatus;
        private readonly GeoDataStatus dataStatus;
        private readonly DateTime timeStamp;
        private readonly double? latitude;
        private readonly double? longitude;
        private readonly double? altitude;
        private readonly double? speed;
        private readonly double? course;

        public GeoIncomingInfo(GeoReceiverStatus receiverStatus, GeoDataStatus dataStatus, DateTime timeStamp,
            double? latitude, double? longitude, double? altitude, double? speed, double? course)
        {
            this.receiverStatus = receiverStatus;
            this.dataStatus = dataStatus;
            // ToLocalTime treats a Kind of Utc or Unspecified as UTC and shifts it into the
            // server's zone, while a Local value stays unchanged. For example, 12:00 Unspecified
            // on a UTC+3 server becomes 15:00 Local, so callers should pass UTC times.
            this.timeStamp = timeStamp.ToLocalTime();
            this.latitude = latitude;
            this.longitude = longitude;
            this.altitude = altitude;
            this.speed = speed;
            this.course = course;
        }

        public GeoReceiverStatus ReceiverStatus
        {
            get { return receiverStatus; }
        }

        public GeoDataStatus DataStatus
        {
            get { return dataStatus; }
        }

        public DateTime TimeStamp
        {
            get { return timeStamp; }
        }

        public double? Latitude
        {
            get { return latitude; }
        }

        public double? Longitude
        {
            get { return longitude; }
        }

        public double? Altitude
        {
            get { return altitude; }
        }

        public double? Speed
        {
            get { return speed; }
        }

        public double? Course
        {
            get { return course; }
        }
    }
}
