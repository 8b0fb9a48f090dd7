/*
 * Base for loaders that turn a file name into an ImageBasedMap.
 */
using RalleLor.TileEngine;

namespace RalleLor.GuardTracker.MapControls.ImageBased {
	public abstract class MapLoader {
		public abstract ImageBasedMap LoadMap(string fileName);
	}
}
