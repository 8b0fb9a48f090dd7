/*
 * Wraps raw pixel bytes in an in-memory BMP file and loads it as an Image. The file holds a
 * 14-byte file header, a 40-byte info header, a palette of four bytes per colour and then the
 * pixels. The first overload picks its palette from the bit depth.
 */
using System.IO;
using System.Drawing;

namespace RalleLor.GuardTracker {
	public static class BitmapHelper {
		public static Image CreateBitmap(MemoryStream stream, int width, int height, int colorPlanesCount, int bitsPerPixel, int bytesInLine) {
			Color[] palette = PaletteHelper.GetPalette(bitsPerPixel);
			return CreateBitmap(stream, width, height, colorPlanesCount, bitsPerPixel, bytesInLine, palette);
		}
		public static Image CreateBitmap(MemoryStream stream, int width, int height, int colorPlanesCount, int bitsPerPixel, int bytesInLine, Color[] palette) {
			MemoryStream resultBitmapFileStream = new MemoryStream();
			BinaryWriter resultBitmapFileWriter = new BinaryWriter(resultBitmapFileStream);
			try {
				const int HeaderFileSize = 14;
				int paletteSize = palette.Length * 4;
				int fileSize = (HeaderFileSize + 40) + paletteSize + (int)stream.Length;
				int dataOffset = (HeaderFileSize + 40) + paletteSize;

				BitmapFileHelper.WriteBITMAPFILEHEADER(resultBitmapFileWriter, fileSize, dataOffset);
				BitmapFileHelper.WriteBITMAPINFOHEADER(resultBitmapFileWriter, width, height, colorPlanesCount, bitsPerPixel, bytesInLine, palette);
				BitmapFileHelper.WritePalette(resultBitmapFileWriter, palette);

				// WriteTo copies the whole source stream regardless of its position, which is the
				// same length that fileSize counts.
				stream.WriteTo(resultBitmapFileStream);
			}
			finally {
				resultBitmapFileWriter.Close();
			}
			byte[] fileImageData = resultBitmapFileStream.GetBuffer();
			return Image.FromStream(new MemoryStream(fileImageData));
		}
	}
}
