/*
 * One position fix: required latitude and longitude, nullable speed, course and altitude, and
 * links to its unit and, through Record and RecordId, to a record.
 */
using System;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker.Common.ObjectModel.Interfaces
{
    public interface IGeoPoint : IElement, ICopyable
    {
        DateTime TimeStamp { get; set; }

        double Latitude { get; set; }
        double Longitude { get; set; }
        Double? Speed { get; set; }
        Double? Course { get; set; }
        Double? Altitude { get; set; }

        IUnit Unit { get; set; }
        ObjectId UnitId { get; set; }

        IRecord Record { get; set; }
        ObjectId RecordId { get; set; }
    }
}
