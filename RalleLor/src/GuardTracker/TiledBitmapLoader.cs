using System.IO;
using RalleLor.TileEngine;

namespace RalleLor.GuardTracker {
	/// <summary>
	/// Reads one resolution level of a tiled image file.
	/// </summary>
	public abstract class TiledBitmapLoader<T> where T : BinaryReader {
		public abstract TiledBitmap LoadTiledBitmap(T reader, ScaleDirectoryEntry entry);
	}
}
