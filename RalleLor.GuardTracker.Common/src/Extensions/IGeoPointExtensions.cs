/*
 * Copies timestamp, latitude, longitude, altitude, speed and course from an IGeoPoint into a new
 * GeoPoint. Later changes to the source are therefore not seen through the result.
 */
namespace RalleLor.GuardTracker.Common.Extensions {
  using RalleLor.GuardTracker.Common.Maps;
  using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;

  public static class IGeoPointExtensions {
    #region Variables
    #endregion

    #region Constructors
    #endregion

    #region Properties
    #endregion

    #region Methods
    public static GeoPoint CreatePoint(this IGeoPoint geoPoint) {
      return new GeoPoint(
        timeStamp: geoPoint.TimeStamp,
        latitude: geoPoint.Latitude,
        longitude: geoPoint.Longitude,
        altitude: geoPoint.Altitude,
        speed: geoPoint.Speed,
        course: geoPoint.Course);
    }
    #endregion
  }
}
