/*
 * Adds each image to a DevExpress ImageCollection once and returns its index. Smaller images are
 * padded to the collection's cell size so they sit centered.
 */
using DevExpress.Utils;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;

namespace RalleLor.GuardTracker.Client.Utils
{
	public class ImageRepository
	{
		private readonly ImageCollection collection;
		/// <summary>
		/// Keyed by the Image instance, so the same object always maps to the index it got first.
		/// </summary>
		private readonly Dictionary<Image, int> imageToIndex = new Dictionary<Image, int>();

		public ImageRepository(ImageCollection collection)
		{
			this.collection = collection;
		}

		public int GetImageIndex(Image image)
		{
			if (image == null)
				return -1;
			int index;
			if (!imageToIndex.TryGetValue(image, out index))
			{
				var centeredImage = CenterImage(image);
				index = collection.Images.Add(centeredImage);
				imageToIndex.Add(image, index);
			}
			return index;
		}

		private Image CenterImage(Image image)
		{
			// Images larger in either dimension, or already the cell size, are added unchanged.
			// Smaller ones are centered, e.g. a 10x12 image in a 16x16 cell lands at (3,2).
			if (image.Size.Width > collection.ImageSize.Width || image.Size.Height > collection.ImageSize.Height)
				return image;
			if (image.Size == collection.ImageSize)
				return image;
			var result = new Bitmap(collection.ImageSize.Width, collection.ImageSize.Height, PixelFormat.Format32bppArgb);
			result.SetResolution(image.HorizontalResolution, image.VerticalResolution);

			using (var graphics = Graphics.FromImage(result))
			{
				graphics.FillRectangle(new SolidBrush(collection.TransparentColor), 0, 0, result.Width, result.Height);
				var point = new Point((result.Width - image.Width)/2, (result.Height - image.Height)/2);
				graphics.DrawImageUnscaled(image, point);
			}
			return result;
		}
	}
}
