/*
 * Builds display text and coordinates from an IAddress. The caption puts a localized prefix before
 * the city and the street, joins building and flat with " - ", then joins country, city, street
 * and building with ", " through StringUtils.ConcatStrings.
 */
namespace RalleLor.GuardTracker.Common.Extensions {
  using RalleLor.GuardTracker.Common.Localization;
  using RalleLor.GuardTracker.Common.Maps;
  using RalleLor.GuardTracker.Common.ObjectModel.Interfaces;
  using RalleLor.GuardTracker.Common.Utils;

  public static class IAddressExtensions {
    #region Variables
    #endregion

    #region Constructors
    #endregion

    #region Properties
    #endregion

    #region Methods
    public static string GetCaption(this IAddress address) {
      string cityName = string.IsNullOrEmpty(address.City) ?
        string.Empty : GTLocalizer.GetString(GTStringId.Caption_AddressCityPrefix) + " " + address.City;

      string streetName = string.IsNullOrEmpty(address.Street) ?
        string.Empty : GTLocalizer.GetString(GTStringId.Caption_AddressStreetPrefix) + " " + address.Street;

      var buildingNo = StringUtils.ConcatStrings(" - ", address.BuildingNo, address.FlatNo);

      return StringUtils.ConcatStrings(", ", address.Country, cityName, streetName, buildingNo);
    }

    /// <summary>
    /// Coordinates count as valid only when both latitude and longitude are set. Either one missing
    /// makes the pair unusable.
    /// </summary>
    public static bool IsCoordinatesValid(this IAddress address) {
      return address.Latitude != null && address.Longitude != null;
    }

    /// <summary>
    /// Returns null when coordinates are incomplete, so callers must check for null before using
    /// the point.
    /// </summary>
    public static GeoPoint GetCoordinates(this IAddress address) {
      return IsCoordinatesValid(address) ?
        new GeoPoint(latitude: address.Latitude.Value, longitude: address.Longitude.Value) :
        null;
    }
    #endregion
  }
}
