using RalleLor.GuardTracker.Common.UI.Maps.Import;
using RalleLor.TileEngine;

namespace RalleLor.GuardTracker {
	/// <summary>
	/// The image importers a calibrated map's picture is read with.
	/// </summary>
	public interface IMultiScaleTiledBitmapLoaderService : IImportManagerService<MultiScaleBitmapFormat, MultiScaleTiledBitmap> {
	}
}
