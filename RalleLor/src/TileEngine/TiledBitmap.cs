/*
 * Splits an image of a given size into square tiles and draws any pixel region by compositing just
 * the tiles it covers. CreateTiles builds the tile list through a factory in row-major order, so a
 * tile's list position equals row * ColumnTileCount + column. A draw maps the pixel rectangle to a
 * range of tile indices, unloads every tile outside that range, loads the ones inside, and paints
 * them into one temporary bitmap. Subclasses can change how tiles are loaded and unloaded and how
 * a reduced copy is made.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using DevExpress.Utils;
using RalleLor.GuardTracker.Common.Utils;
using RalleLor.MathLib;

namespace RalleLor.TileEngine {
	public abstract class TiledBitmap : IDisposable {
		public abstract TiledBitmap CreateReducedCopy();
		protected TiledBitmap(Size sourceImageSize, int tileSize) {
			Guard.ArgumentPositive(tileSize, "tileSize");
			SourceImageSize = sourceImageSize;
			TileSize = tileSize;
			Tiles = new List<BitmapTile>();
		}
		public Size SourceImageSize { get; private set; }
		public int TileSize { get; private set; }
		public List<BitmapTile> Tiles { get; private set; }
		public int RowTileCount { get; set; }
		public int ColumnTileCount { get; set; }
		#region Events
		public event EventHandler Changed;
		protected void RaiseChanged() {
			if (Changed != null)
				Changed(this, EventArgs.Empty);
		}
		#endregion
		/// <summary>
		/// Returns false when any tile in range fails to load or compositing fails. Otherwise the
		/// composite is drawn at the first tile's pixel position and then disposed.
		/// </summary>
		public bool Draw(Graphics gr, Rectangle srcRect, Rectangle dstRect) {
			Rectangle tileIndexRect = CreateTileIndexRect(srcRect);
			BitmapTile[] tilesToDraw = LoadTiles(tileIndexRect);
			if(MiscUtils.IsArrayNullOrEmpty(tilesToDraw))
				return false;
			Bitmap result = DrawToBitmapCore(tilesToDraw);
			if(result == null)
				return false;
			try {
				PointF location = tilesToDraw[0].Bounds.Location;
				gr.DrawImage(result, location);
			}finally {
				result.Dispose();
			}
			return true;
		}
		internal Bitmap DrawToBitmap(Rectangle srcRect) {
			Rectangle tileIndexRect = CreateTileIndexRect(srcRect);
			BitmapTile[] tilesToDraw = LoadTiles(tileIndexRect);
			if(tilesToDraw == null)
				return null;
			int length = tilesToDraw.Length;
			if(length <= 0)
				return null;
			return DrawToBitmapCore(tilesToDraw);
		}
		/// <summary>
		/// The tiles arrive in row-major order, so the first is the top-left and the last the
		/// bottom-right of the range, and their corners give the composite's size. The translation
		/// moves the first tile's corner to the origin so each tile can be drawn at its own bounds.
		/// Any exception, such as one from a tile's Bitmap getter, yields null.
		/// </summary>
		private Bitmap DrawToBitmapCore(BitmapTile[] tilesToDraw) {
			int count = tilesToDraw.Length;
			if(count <= 0)
				return null;
			BitmapTile firstTile = tilesToDraw[0];
			BitmapTile lastTile = tilesToDraw[count - 1];
			PointF location = tilesToDraw[0].Bounds.Location;
			try {
				Bitmap result = new Bitmap(lastTile.Bounds.Right - firstTile.Bounds.Left,
					lastTile.Bounds.Bottom - firstTile.Bounds.Top);
				using(Graphics gr = Graphics.FromImage(result)) {
					gr.TranslateTransform(-location.X, -location.Y);
					for(int i = 0; i < count; ++i) {
						BitmapTile tile = tilesToDraw[i];
						gr.DrawImage(tile.Bitmap, tile.Bounds);
					}
				}
				return result;
			} catch {
				return null;
			}
		}
		/// <summary>
		/// Counts round up so that a partial row or column still gets a tile. Example: 250 by 130
		/// pixels with TileSize 100 gives 3 columns and 2 rows. That means two 100 by 100 tiles and
		/// a 50 by 100 tile, then two 100 by 30 tiles, then a 50 by 30 corner, six in all.
		/// </summary>
		internal bool CreateTiles(BitmapTileFactory tileCreator) {
			ColumnTileCount = SourceImageSize.Width / TileSize;
			if(SourceImageSize.Width % TileSize != 0)
				++ColumnTileCount;
			RowTileCount = SourceImageSize.Height / TileSize;
			if(SourceImageSize.Height % TileSize != 0)
				++RowTileCount;
			// The order of these three steps is what keeps Tiles row-major: each full row ends
			// with its right tile, and the bottom row ends with the corner.
			if(!CreateFullAndRightTiles(tileCreator))
				return false;
			if(!CreateBottomTiles(tileCreator))
				return false;
			return CreateCornerTile(tileCreator);
		}
		/// <summary>
		/// Returns null when the factory does. Bounds are set from the grid position, so a partial
		/// tile starts at the same origin a full-sized cell would have.
		/// </summary>
		internal BitmapTile CreateTile(BitmapTileFactory tileCreator, int hTileIndex, int vTileIndex, int tileWidth, int tileHeight) {
			BitmapTile result = tileCreator.CreateTile(hTileIndex, vTileIndex, tileWidth, tileHeight);
			if(result == null)
				return null;
			result.Bounds = new Rectangle(hTileIndex * TileSize, vTileIndex * TileSize,
				tileWidth, tileHeight);
			return result;
		}
		bool CreateFullAndRightTiles(BitmapTileFactory tileCreator) {
			int rightTilesWidth = (SourceImageSize.Width % TileSize);
			int hFullTilesCount = SourceImageSize.Width / TileSize;
			int vFullTilesCount = SourceImageSize.Height / TileSize;
			for(int i = 0; i < vFullTilesCount; ++i) {
				for(int j = 0; j < hFullTilesCount; ++j) {
					BitmapTile tile = CreateTile(tileCreator, j, i, TileSize, TileSize);
					if(tile == null)
						return false;
					Tiles.Add(tile);
				}
				if(rightTilesWidth > 0) {
					BitmapTile tile = CreateTile(tileCreator, hFullTilesCount, i, rightTilesWidth, TileSize);
					if(tile == null)
						return false;
					Tiles.Add(tile);
				}
			}
			return true;
		}
		bool CreateBottomTiles(BitmapTileFactory tileCreator) {
			int bottomTilesHeight = (SourceImageSize.Height % TileSize);
			if(bottomTilesHeight <= 0)
				return true;
			int hFullTilesCount = SourceImageSize.Width / TileSize;
			int vFullTilesCount = SourceImageSize.Height / TileSize;
			for(int i = 0; i < hFullTilesCount; ++i) {
				BitmapTile tile = CreateTile(tileCreator, i, vFullTilesCount, TileSize, bottomTilesHeight);
				if(tile == null)
					return false;
				Tiles.Add(tile);
			}
			return true;
		}
		bool CreateCornerTile(BitmapTileFactory tileCreator) {
			int rightTilesWidth = (SourceImageSize.Width % TileSize);
			if(rightTilesWidth <= 0)
				return true;
			int bottomTilesHeight = (SourceImageSize.Height % TileSize);
			if(bottomTilesHeight <= 0)
				return true;
			int hFullTilesCount = SourceImageSize.Width / TileSize;
			int vFullTilesCount = SourceImageSize.Height / TileSize;
			BitmapTile tile = CreateTile(tileCreator, hFullTilesCount, vFullTilesCount, rightTilesWidth, bottomTilesHeight);
			if(tile == null)
				return false;
			Tiles.Add(tile);
			return true;
		}
		BitmapTile[] LoadTiles(Rectangle tileIndexRect) {
			long[] tileIndices = CalculateTileIndices(tileIndexRect);
			UnloadNonUsedTiles(tileIndices);
			return LoadTiles(tileIndices);
		}
		int FloorToTileSize(int value) {
			return value - (value % TileSize);
		}
		int CeilingToTileSize(int value) {
			int remainder = (value % TileSize);
			if(remainder == 0)
				return value;
			return value + TileSize - remainder;
		}
		/// <summary>
		/// Maps pixel coordinates to an inclusive range of tile indices clamped to the grid; Right
		/// and Bottom are exclusive, hence the minus one. Example with TileSize 100: X 150 with
		/// width 100 gives columns 1 to 2. The resulting rectangle's Width and Height are therefore
		/// one less than the tile counts.
		/// </summary>
		Rectangle CreateTileIndexRect(Rectangle rect) {
			int leftIndex = Math.Max(0, Math.Min(ColumnTileCount - 1, FloorToTileSize(rect.Left) / TileSize));
			int rightIndex = Math.Max(0, Math.Min(ColumnTileCount - 1, FloorToTileSize(rect.Right - 1) / TileSize));
			int topIndex = Math.Max(0, Math.Min(RowTileCount - 1, FloorToTileSize(rect.Top) / TileSize));
			int bottomIndex = Math.Max(0, Math.Min(RowTileCount - 1, FloorToTileSize(rect.Bottom - 1) / TileSize));
			return Rectangle.FromLTRB(leftIndex, topIndex, rightIndex, bottomIndex);
		}
		long[] CalculateTileIndices(Rectangle tileIndexRect) {
			// Sized with plus one on each side because the index rectangle's edges are inclusive.
			// Indices come out in ascending order, which the binary search in UnloadNonUsedTiles
			// relies on.
			long[] rv = new long[(tileIndexRect.Height + 1) * (tileIndexRect.Width + 1)];
			int offset = 0;
			for(int i = tileIndexRect.Top; i <= tileIndexRect.Bottom; ++i) {
				for(int j = tileIndexRect.Left; j <= tileIndexRect.Right; ++j, offset++)
					rv[offset] = CalculateTileIndex(i, j);
			}
			return rv;
		}
		/// <summary>
		/// A tile that is missing or fails to load makes the whole result null.
		/// </summary>
		BitmapTile[] LoadTiles(long[] indices) {
			int length = indices.Length;
			BitmapTile[] rv = new BitmapTile[length];
			for(int i = length - 1; i >= 0; i--) {
				BitmapTile tile = LoadTile(indices[i]);
				if(tile == null || !tile.Load())
					return null;
				rv[i] = tile;
			}
			return rv;
		}
		/// <summary>
		/// Looks the tile up by its list position, which matches the index because of the creation
		/// order.
		/// </summary>
		protected virtual BitmapTile LoadTile(long tileIndex) {
			BitmapTile tile = Tiles[(int)tileIndex];
			if(!tile.Load())
				return null;
			return tile;
		}
		/// <summary>
		/// Unloads every tile whose position is not in the sorted index list, leaving loaded only
		/// the tiles of the current range.
		/// </summary>
		protected virtual void UnloadNonUsedTiles(long[] indices) {
			for(int i = 0; i < Tiles.Count; i++)
				if(Array.BinarySearch<long>(indices, i) < 0)
					Tiles[i].Unload();
		}
		/// <summary>
		/// Multiplies as long so that large grids do not overflow int.
		/// </summary>
		protected long CalculateTileIndex(int vTileIndex, int hTileIndex) {
			return vTileIndex * ((long)ColumnTileCount) + hTileIndex;
		}
		/// <summary>
		/// Disposes every tile, then empties the list.
		/// </summary>
		protected virtual void DeleteTiles() {
			for(int i = Tiles.Count, j = 0; j < i; j++)
				Tiles[j].Dispose();
			Tiles.Clear();
		}
		#region IDisposable implementation
		protected virtual void Dispose(bool disposing) {
			if(disposing) {
				DeleteTiles();
			}
		}
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		~TiledBitmap() {
			Dispose(false);
		}
		#endregion
	}
}
