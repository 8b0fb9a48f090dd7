/*
 * Imports image files as MultiScaleTiledBitmap objects. Import opens the file and passes the
 * stream to a loader created by the importer. The plain loader decodes the stream with
 * System.Drawing and returns null for anything it cannot read. The abstract binary loader is a
 * template for tiled formats: subclasses supply the reader, header and directory parsing, and the
 * per-scale tile loader. The base class then gathers the scales and sets each one's relative size.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.IO;
using RalleLor.GuardTracker.Common.UI.Maps;
using RalleLor.GuardTracker.Common.UI.Maps.Import;
using RalleLor.TileEngine;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.GuardTracker {
	#region MultiScaleBitmapFormat
	/// <summary>
	/// Wraps an int so formats compare by value: equal numbers are equal and hash alike, and
	/// Generic is 0.
	/// </summary>
	[Serializable, StructLayout(LayoutKind.Sequential), ComVisible(false)]
	public struct MultiScaleBitmapFormat : IConvertToInt<MultiScaleBitmapFormat> {
		public static readonly MultiScaleBitmapFormat Generic = new MultiScaleBitmapFormat(0);

		int m_value;

		public MultiScaleBitmapFormat(int value) {
			m_value = value;
		}
		public override bool Equals(object obj) {
			return (obj is MultiScaleBitmapFormat) && (m_value == ((MultiScaleBitmapFormat)obj).m_value);
		}
		public override int GetHashCode() {
			return m_value.GetHashCode();
		}
		public override string ToString() {
			return m_value.ToString();
		}
		public static bool operator ==(MultiScaleBitmapFormat id1, MultiScaleBitmapFormat id2) {
			return (id1.m_value == id2.m_value);
		}
		public static bool operator !=(MultiScaleBitmapFormat id1, MultiScaleBitmapFormat id2) {
			return (id1.m_value != id2.m_value);
		}
		int IConvertToInt<MultiScaleBitmapFormat>.ToInt() { return m_value; }
		MultiScaleBitmapFormat IConvertToInt<MultiScaleBitmapFormat>.FromInt(int value) {
			return new MultiScaleBitmapFormat(value);
		}
	}
	#endregion
	class MultiScaleTiledBitmapLoaderService : ImportManagerService<MultiScaleBitmapFormat, MultiScaleTiledBitmap>, IMultiScaleTiledBitmapLoaderService {
		public MultiScaleTiledBitmapLoaderService(){
		}
		protected override void RegisterNativeFormats() {
			RegisterImporter(new GenericMultiScaleTiledBitmapImporter());
			// the OZF2, OZFX3 and OGF2 importers are left out: their tile decoders are not in the tree
		}
	}

	abstract class MultiScaleTiledBitmapImporterBase : IImporter<MultiScaleBitmapFormat, MultiScaleTiledBitmap> {
		#region IImporter Members
		public abstract FileDialogFilter Filter { get; } 
		public abstract MultiScaleBitmapFormat Format { get; }

		protected internal abstract MultiScaleTiledBitmapLoader CreateLoader();
		public virtual IImporterOptions SetupLoading() {
			return new MultiScaleTiledBitmapImporterOptions();
		}
		/// <summary>
		/// options must be the MultiScaleTiledBitmapImporterOptions type returned by SetupLoading;
		/// any other type throws InvalidCastException. The file opens read-only while others may
		/// still write to it. The stream stays on the options object and is not closed here.
		/// </summary>
		public MultiScaleTiledBitmap Import(string fileName, IImporterOptions options) {
			MultiScaleTiledBitmapImporterOptions bitmapOptions = (MultiScaleTiledBitmapImporterOptions)options;
			bitmapOptions.Stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite);
			MultiScaleTiledBitmapLoader loader = CreateLoader();
			return loader.LoadImage(bitmapOptions.Stream);
		}
		#endregion
	}

	class MultiScaleTiledBitmapImporterOptions : IImporterOptions {
		Stream stream;
		protected internal Stream Stream {
			get { return stream; }
			set { stream = value; }
		}
	}

	class GenericMultiScaleTiledBitmapImporter : MultiScaleTiledBitmapImporterBase {
		internal static readonly FileDialogFilter filter = new FileDialogFilter("Image Files", new string[] { "bmp", "png", "jpg", "jpeg", "tif", "tiff", "gif" });
		public override FileDialogFilter Filter { get { return filter; } }
		public override MultiScaleBitmapFormat Format { get { return MultiScaleBitmapFormat.Generic; } }

		protected internal override MultiScaleTiledBitmapLoader CreateLoader() {
			return new MultiScaleTiledBitmapLoader();
		}
	}

	public class MultiScaleTiledBitmapLoader {
		public virtual MultiScaleTiledBitmap LoadImage(Stream stream) {
			// The decoded bitmap is disposed when this method returns, so the
			// MultiScaleTiledBitmap must not rely on it afterwards.
			using (System.Drawing.Bitmap bitmap = LoadBitmapCore(stream)) {
				if (bitmap == null)
					return null;
				return new MultiScaleTiledBitmap(bitmap);
			}
		}
		System.Drawing.Bitmap LoadBitmapCore(Stream stream) {
			try {
				// The cast fails for images that do not load as a Bitmap, such as metafiles, and
				// that failure is caught like any decoding error.
				return (System.Drawing.Bitmap)System.Drawing.Bitmap.FromStream(stream);
			} catch {
				return null; //NOTE: file not supported by native loading interface
			}
		}
	}
	public abstract class MultiScaleTiledBitmapBinaryLoader<T> : MultiScaleTiledBitmapLoader where T : BinaryReader {
		protected internal abstract T CreateBinaryReader(Stream stream);

		protected internal abstract bool ReadHeader(T reader);
		protected internal abstract ScaleDirectoryEntry[] ReadScaleDirectory(T reader);
		protected internal abstract TiledBitmapLoader<T> CreateTiledBitmapLoader();

		public override MultiScaleTiledBitmap LoadImage(Stream stream) {
			using (T reader = CreateBinaryReader(stream)) {
				return LoadImageCore(reader);
			}
		}
		/// <summary>
		/// Returns null once the header check fails or no scale directory is read. Otherwise it
		/// loads one tiled bitmap per entry, in directory order, from the same reader.
		/// </summary>
		protected internal virtual MultiScaleTiledBitmap LoadImageCore(T reader) {
			bool result = ReadHeader(reader);
			if (!result)
				return null;

			ScaleDirectoryEntry[] scaleDirectory = ReadScaleDirectory(reader);
			if (scaleDirectory == null)
				return null;

			TiledBitmapLoader<T> tiledImageLoader = CreateTiledBitmapLoader();
			List<TiledBitmapInfo> tiledBitmaps = new List<TiledBitmapInfo>();
			int count = scaleDirectory.Length;
			for (int i = 0; i < count; i++) {
				TiledBitmap tiledBitmap = tiledImageLoader.LoadTiledBitmap(reader, scaleDirectory[i]);
				// Inserting at the front reverses the directory order. The 1.0 scale is a
				// placeholder that CalculateScales replaces before sorting.
				tiledBitmaps.Insert(0, new TiledBitmapInfo(tiledBitmap, 1.0));
			}
			CalculateScales(tiledBitmaps);
			tiledBitmaps.Sort(new TiledBitmapInfoScaleComparer());
			return new MultiScaleTiledBitmap(tiledBitmaps);
		}
		/// <summary>
		/// Each scale becomes its width divided by the widest width, so the widest is 1.0; widths
		/// 4000, 2000 and 1000 give 1.0, 0.5 and 0.25. The double divisor keeps these from
		/// truncating to zero as integer division would.
		/// </summary>
		protected internal virtual void CalculateScales(List<TiledBitmapInfo> images) {
			double maxImageWidth = CalculateMaxImageWidth(images);

			int count = images.Count;
			for (int i = count - 1; i >= 0; i--)
				images[i].Scale = images[i].Bitmap.SourceImageSize.Width / maxImageWidth;
		}
		/// <summary>
		/// An empty list yields int.MinValue, but CalculateScales then divides nothing because its
		/// loop is empty too.
		/// </summary>
		protected internal virtual int CalculateMaxImageWidth(List<TiledBitmapInfo> images) {
			int result = int.MinValue;
			int count = images.Count;
			for (int i = 0; i < count; i++)
				result = System.Math.Max(result, images[i].Bitmap.SourceImageSize.Width);
			return result;
		}
	}

	#region ScaleDirectoryEntry
	/// <summary>
	/// Layout of one scale: a HorzTileCount by VertTileCount grid of square tiles, each TileSize
	/// pixels wide, with per-tile data offsets and sizes.
	/// </summary>
	public class ScaleDirectoryEntry {
		int tileDataOffset;
		public int TileDataOffset { get { return tileDataOffset; } set { tileDataOffset = value; } }

		int scaleHeaderOffset;
		public int ScaleHeaderOffset { get { return scaleHeaderOffset; } set { scaleHeaderOffset = value; } }

		int eachTileHeaderSize;
		public int EachTileHeaderSize { get { return eachTileHeaderSize; } set { eachTileHeaderSize = value; } }

		int horzTileCount;
		public int HorzTileCount { get { return horzTileCount; } set { horzTileCount = value; } }

		int vertTileCount;
		public int VertTileCount { get { return vertTileCount; } set { vertTileCount = value; } }

		public int TileCount { get { return HorzTileCount * VertTileCount; } }
		int tileSize;
		public int TileSize { get { return tileSize; } set { tileSize = value; } }

		int totalWidth;
		public int TotalWidth { get { return totalWidth; } set { totalWidth = value; } }

		int totalHeight;
		public int TotalHeight { get { return totalHeight; } set { totalHeight = value; } }

		int bitPerPixel;
		public int BitPerPixel { get { return bitPerPixel; } set { bitPerPixel = value; } }

		System.Drawing.Color[] palette;
		public System.Drawing.Color[] Palette { get { return palette; } set { palette = value; } }

		/// <summary>
		/// Uncompressed bytes of one tile, using integer division. A 64-pixel tile is 4096 bytes at
		/// 8 bits per pixel and 2048 at 4.
		/// </summary>
		public int TileSizeInBytes { get { return TileSize * TileSize * BitPerPixel / 8; } }

		int[] tileOffsets;
		public int[] TileDataOffsets { get { return tileOffsets; } set { tileOffsets = value; } }

		int[] tileSizes;
		public int[] TileDataSizes { get { return tileSizes; } set { tileSizes = value; } }
	}
	#endregion
}
