/*
 * Cuts tiles out of a locked bitmap's memory. Each call wraps the region starting at the tile's
 * corner in a Bitmap that shares the source stride, applies the palette for indexed formats, and
 * hands the result to a PackedBitmapTile. The BitmapData must stay locked for as long as tiles are
 * being created.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace RalleLor.TileEngine {
    public class PackedBitmapTileFactory : BitmapTileFactory {
        public PackedBitmapTileFactory(int tileSize, BitmapData bitmapData, ColorPalette palette)
            : base(tileSize) {
            this.bitmapData = bitmapData;
            this.palette = palette;
        }

        readonly BitmapData bitmapData;
        readonly ColorPalette palette;

        public BitmapData BitmapData { get { return bitmapData; } }

        public override BitmapTile CreateTile(int hTileIndex, int vTileIndex, int tileWidth, int tileHeight) {
            // Whole bytes per pixel from the format's bit size, e.g. 4 for 32-bit ARGB.
            int bytesPerPixel = Image.GetPixelFormatSize(bitmapData.PixelFormat) / 8;
            // The full image stride is kept so rows step through the source. Example at 32 bpp
            // with stride 4096: tile (2, 1) of 256 starts at 1048576 + 2048 = 1050624.
            long dataOffset = vTileIndex * TileSize * bitmapData.Stride + hTileIndex * TileSize * bytesPerPixel;
            IntPtr tileStartPtr = new IntPtr(bitmapData.Scan0.ToInt64() + dataOffset);
            // The wrapper covers tileWidth by tileHeight pixels of the source memory and is
            // disposed when this method returns.
            using (Bitmap bitmap = new Bitmap(tileWidth, tileHeight, bitmapData.Stride, bitmapData.PixelFormat, tileStartPtr)) {
                if (IsIndexed(bitmapData.PixelFormat))
                    bitmap.Palette = palette;
                return new PackedBitmapTile(bitmap);
            }
        }

        /// <summary>
        /// Only these four format values count as indexed here.
        /// </summary>
        bool IsIndexed(PixelFormat format) {
            return format == PixelFormat.Format8bppIndexed ||
                format == PixelFormat.Format4bppIndexed ||
                format == PixelFormat.Format1bppIndexed ||
                format == PixelFormat.Indexed;
        }
    }
}
