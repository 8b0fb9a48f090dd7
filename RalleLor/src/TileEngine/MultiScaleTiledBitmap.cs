/*
 * Keeps a pyramid of tiled bitmaps ordered from the smallest scale up to scale 1, and draws
 * whichever level the binary search picks for a requested scale. Levels come either from a web
 * service configuration, one per zoom level, or from a single bitmap. A single bitmap becomes the
 * scale-1 entry of six slots, and the smaller levels are built on first use by halving the next
 * larger level. The Changed event of every present level is forwarded as this object's Changed, so
 * subscriptions are dropped and renewed around any change to the level list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;
using RalleLor.GuardTracker.Services;
using System.Drawing.Imaging;

namespace RalleLor.TileEngine {
    public class MultiScaleTiledBitmap : IMapShape, IDisposable {
        /// <summary>
        /// Tile edge in pixels used when cutting a plain bitmap into tiles.
        /// </summary>
        const int defaultTileSize = 256;
        TiledBitmap sourceImage;
        /// <summary>
        /// Levels ordered by ascending scale; the last entry is the full-size source.
        /// </summary>
        List<TiledBitmapInfo> images;

        public MultiScaleTiledBitmap(Bitmap bitmap) {
            sourceImage = CreateSourceImage(bitmap);
            Initialize();
            SubscribeImagesEvents();
        }
        public MultiScaleTiledBitmap(List<TiledBitmapInfo> images) {
            Guard.ArgumentPositive(images.Count, "images.Count");
            InitializeFromImages(images);
        }
        public MultiScaleTiledBitmap(MapServiceConfiguration configuration, IThreadPoolService threadPoolService) {
            double scale = 1;
            List<TiledBitmapInfo> images = new List<TiledBitmapInfo>();
            // Levels are built from the finest zoom down, each inserted at the front with half the
            // previous scale; MaxZoomLevel 2 gives zoom 0 at 0.25, zoom 1 at 0.5 and zoom 2 at 1.
            for (int i = configuration.MaxZoomLevel; i >= 0; i--) {
                MapWebServiceBasedTiledBitmap image = new MapWebServiceBasedTiledBitmap(configuration, i, threadPoolService);
                images.Insert(0, new TiledBitmapInfo(image, scale));
                scale *= 0.5;
            }
            InitializeFromImages(images);
        }

        public virtual Size SourceImageSize { get { return sourceImage.SourceImageSize; } }
        Size IMapShape.GetMapSizeInPixels() {
            return SourceImageSize;
        }

        public event EventHandler Changed;
        void RaiseChanged() {
            Changed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Only explicit disposal releases levels; the finalizer passes false, which does nothing
        /// here.
        /// </summary>
        protected virtual void Dispose(bool disposing) {
            if (disposing) {
                UnsubscribeImagesEvents();
                DeleteImages();
            }
        }
        public void Dispose() {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        ~MultiScaleTiledBitmap() {
            Dispose(false);
        }

        protected internal virtual void InitializeFromImages(List<TiledBitmapInfo> images) {
            // A list with several levels is used as given, with its last level as the source. A
            // single level is instead placed as the scale-1 slot of a fresh six-slot pyramid by
            // Initialize.
            if (images.Count > 1) {
                this.images = images;
                this.sourceImage = images[images.Count - 1].Bitmap;
            }
            else {
                this.sourceImage = images[0].Bitmap;
                Initialize();
            }
            SubscribeImagesEvents();
        }
        protected internal virtual TiledBitmap CreateSourceImage(Bitmap bitmap) {
            // The bits stay locked while tiles are cut, because the factory reads straight from
            // Scan0. Non-indexed images are read as 32-bit ARGB, the format Mono's GDI+ wraps
            // straight (a wrapped 24-bit tile is read misaligned).
            PixelFormat format = (bitmap.PixelFormat & PixelFormat.Indexed) != 0 ? bitmap.PixelFormat : PixelFormat.Format32bppArgb;
            // Unlocked in the finally block even when cutting tiles fails or throws.
            BitmapData bitmapData = bitmap.LockBits(new Rectangle(0, 0, bitmap.Width, bitmap.Height), ImageLockMode.ReadOnly, format);
            try {
                TiledBitmap tiledBitmap = new PackedTiledBitmap(bitmap.Size, defaultTileSize);
                BitmapTileFactory bitmapTileFactory = new PackedBitmapTileFactory(defaultTileSize, bitmapData, bitmap.Palette);
                // Null when the factory could not create the tiles.
                return tiledBitmap.CreateTiles(bitmapTileFactory) ? tiledBitmap : null;
            }
            finally {
                bitmap.UnlockBits(bitmapData);
            }
        }
        /// <summary>
        /// Creates six slots with scales 1/32, 1/16, 1/8, 1/4, 1/2 and 1; only the last holds a
        /// bitmap until smaller levels are requested.
        /// </summary>
        protected internal virtual void Initialize() {
            images = new List<TiledBitmapInfo>();
            const int ImagesCount = 6;
            double scale = 1;
            for (int i = 0; i < ImagesCount; i++) {
                images.Insert(0, new TiledBitmapInfo(null, scale));
                scale *= 0.5;
            }
            images[images.Count - 1].Bitmap = sourceImage;
        }
        protected internal virtual void DeleteImages() {
            int count = images.Count;
            for (int i = 0; i < count; i++) {
                TiledBitmapInfo image = images[i];
                if (image != null && image.Bitmap != null)
                    image.Bitmap.Dispose();
            }
            images.Clear();
        }
        /// <summary>
        /// Null slots are skipped, so levels filled in later must be subscribed by calling this
        /// again.
        /// </summary>
        protected internal virtual void SubscribeImagesEvents() {
            int count = images.Count;
            for (int i = 0; i < count; i++) {
                TiledBitmapInfo image = images[i];
                if (image != null && image.Bitmap != null)
                    image.Bitmap.Changed += OnInnerTiledBitmapChanged;
            }
        }
        protected internal virtual void UnsubscribeImagesEvents() {
            int count = images.Count;
            for (int i = 0; i < count; i++) {
                TiledBitmapInfo image = images[i];
                if (image != null && image.Bitmap != null)
                    image.Bitmap.Changed -= OnInnerTiledBitmapChanged;
            }
        }
        protected internal virtual void OnInnerTiledBitmapChanged(object sender, EventArgs e) {
            RaiseChanged();
        }


        /// <summary>
        /// bounds are in scale-1 pixels. They are scaled to the chosen level and drawn under an
        /// inverse scale transform, so the output lands back on the same area, and the caller's
        /// transform is restored afterwards.
        /// </summary>
        public bool Draw(Graphics gr, Rectangle bounds, double scale) {
            int scaleIndex = CalculateBaseScaleIndex(scale);
            if (scaleIndex < 0)
                return false;
            TiledBitmap image = GetTiledImage(scaleIndex);
            if (image == null)
                return false;

            // Example: at level scale 0.5, bounds (100, 100, 200, 200) become (50, 50, 100, 100),
            // drawn with a 2x transform.
            double n = images[scaleIndex].Scale;
            RectangleF rect = (RectangleF)bounds;
            rect.X = (float)(rect.X * n);
            rect.Y = (float)(rect.Y * n);
            rect.Width = (float)(rect.Width * n);
            rect.Height = (float)(rect.Height * n);
            // A copy of the transform is kept because ResetTransform discards it; it is multiplied
            // back in the finally block and then disposed.
            System.Drawing.Drawing2D.Matrix oldTransform = gr.Transform.Clone();
            try {
                gr.ScaleTransform((float)(1.0 / n), (float)(1.0 / n));
                return image.Draw(gr, Rectangle.Round(rect), Rectangle.Round(rect));
            }
            finally {
                gr.ResetTransform();
                gr.MultiplyTransform(oldTransform);
                oldTransform.Dispose();
            }
        }

        /// <summary>
        /// A negative search result is complemented to its insertion point, and an insertion point
        /// past the end is clamped to the last, full-size level.
        /// </summary>
        protected internal virtual int CalculateBaseScaleIndex(double scale) {
            int result = Algorithms.BinarySearch<TiledBitmapInfo, TiledBitmapInfoAndScaleComparer>(images, new TiledBitmapInfoAndScaleComparer(scale));
            if (result < 0) {
                result = ~result;
                if (result >= images.Count)
                    result = images.Count - 1;
            }
            return result;
        }
        /// <summary>
        /// Missing levels are filled from the largest downwards, each as a reduced copy of the next
        /// larger one. For example, asking for slot 2 with only slot 5 present builds 4, then 3,
        /// then 2. If a copy fails, null is returned and the slots built so far are kept.
        /// </summary>
        protected internal virtual TiledBitmap GetTiledImage(int scaleIndex) {
            if (images[scaleIndex].Bitmap != null)
                return images[scaleIndex].Bitmap;

            // Subscriptions are removed first, so resubscribing in the finally block adds the new
            // levels without doubling the handlers on existing ones.
            UnsubscribeImagesEvents();
            try {
                int count = images.Count;
                for (int i = count - 2; i >= scaleIndex; i--) {
                    if (images[i].Bitmap == null) {
                        TiledBitmap image = images[i + 1].Bitmap.CreateReducedCopy();
                        if (image == null)
                            return null;
                        images[i].Bitmap = image;
                    }
                }
                return images[scaleIndex].Bitmap;
            }
            finally {
                SubscribeImagesEvents();
            }
        }
    }
}
