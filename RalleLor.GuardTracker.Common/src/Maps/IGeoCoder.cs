/*
 * Turns a free-text location search string into a GeoPoint.
 */
namespace RalleLor.GuardTracker.Common.Maps
{
    public interface IGeoCoder
    {
        GeoPoint FindLocation(string locationSearchString);
    }
}
