/*
 * Contract that builds a tile's URL from its column, row, zoom level and service configuration.
 */
namespace RalleLor.TileEngine
{
   public interface ITileUrlGenerator
   {
      string GetTileUrl(int tileX, int tileY, int zoomLevel, MapServiceConfiguration configuration);
   }
}
