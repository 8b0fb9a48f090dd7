/*
 * Builds a map whose tiles come from a map service described by a configuration file, with the
 * converter, location search, caption and minimum zoom all taken from that configuration.
 */
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.GuardTracker.Services;
using RalleLor.Gis;
using RalleLor.TileEngine;
using System.Text;
using System.IO;

namespace RalleLor.GuardTracker.MapControls.ImageBased {
	public class WebServiceMapLoader : MapLoader {
		readonly IThreadPoolService threadPoolService;

		public WebServiceMapLoader(IThreadPoolService threadPoolService) {
			this.threadPoolService = threadPoolService;
		}
		public override ImageBasedMap LoadMap(string fileName) {
			try {
				using (StreamReader reader = new StreamReader(fileName, Encoding.Default)) {
					return LoadMapCore(reader, Path.GetDirectoryName(fileName));
				}
			}
			catch {
				return null;
			}
		}
		protected internal virtual ImageBasedMap LoadMapCore(StreamReader reader, string rootPath) {
			MapServiceConfiguration configuration = new MapServiceConfiguration();
			if (!configuration.Load(reader))
				return null;

			MultiScaleTiledBitmap image = new MultiScaleTiledBitmap(configuration, threadPoolService);
			// No stream is passed, so the map's Close has nothing to release; a configuration that
			// fails to load has already returned null before any image is built.
			ImageBasedMap result = new ImageBasedMap(image, null, configuration.Caption, configuration.CreateConverter(), configuration.CreateGeoDecoder(), configuration.CalculateMinZoomFactor());
			return result;
		}
	}
}
