/*
 * Holds the map control a renderer was built for and exposes it read-only to subclasses.
 */
namespace RalleLor.GuardTracker.Client.Maps.ContentRender
{
	abstract class MapContentRenderBase
	{
		readonly MapControl map;

		public MapContentRenderBase(MapControl map)
		{
			this.map = map;
		}

		protected MapControl Map
		{
			get { return map; }
		}
	}
}
