// Stand-in for DevExpress.Utils.ImageCollection: a component holding a list of images that bars, grids and
// combo boxes pick from by index.
using System;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    // Designer resources may carry one; the stand-in has no image data of its own in it.
    [Serializable]
    public class ImageCollectionStreamer
    {
    }

    public class ImageCollectionImages : DxCollection<Image>
    {
        public new int Add(Image image)
        {
            base.Add(image);
            return Count - 1;
        }
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection() { }
        public ImageCollection(IContainer container) { container?.Add(this); }

        public Size ImageSize { get; set; } = new Size(16, 16);
        public Color TransparentColor { get; set; } = Color.Transparent;
        public ImageCollectionImages Images { get; } = new ImageCollectionImages();

        // A streamer from the designer carries no images here; a null one leaves the list empty.
        public ImageCollectionStreamer ImageStream { get; set; }

        public void BeginInit() { }
        public void EndInit() { }

        // Image at index, or null for an index outside the list (also for a missing collection).
        internal static Image GetImage(object images, int index)
        {
            if (index < 0)
                return null;
            if (images is ImageCollection c)
                return index < c.Images.Count ? c.Images[index] : null;
            if (images is System.Windows.Forms.ImageList l)
                return index < l.Images.Count ? l.Images[index] : null;
            return null;
        }
    }
}
