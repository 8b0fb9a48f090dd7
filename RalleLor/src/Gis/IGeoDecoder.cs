/*
 * Declares the contract that turns a free-text location search into a GeoPoint.
 */
using RalleLor.GuardTracker.Common.Maps;

namespace RalleLor.Gis
{
   public interface IGeoDecoder
   {
      GeoPoint FindLocation(string locationSearchString);
   }
}
