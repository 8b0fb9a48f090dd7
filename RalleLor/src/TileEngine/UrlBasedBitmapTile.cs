/*
 * A tile that shows a shared "Loading..." placeholder until a thread pool job downloads its image
 * from a URL. When the job gets no stream or cannot decode it, a shared no-tile placeholder is
 * shown instead. When decoding works and a path is set, the raw bytes are also written to that
 * file if it does not yet exist. Placeholders are cached per size in static dictionaries and
 * shared between tiles, so a tile never disposes them. Unload dequeues the job and releases the
 * image, and a job finishing after an Unload releases its result too.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;
using System.Threading;
using System.IO;
using RalleLor.GuardTracker.Services;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Reflection;
using RalleLor.GuardTracker.Common.Utils;

namespace RalleLor.TileEngine {
	public class UrlBasedBitmapTile : BitmapTile {
		static readonly Dictionary<Size, Bitmap> loadingPlaceholders = new Dictionary<Size, Bitmap>();
		static readonly Dictionary<Size, Bitmap> noTilePlaceHolders = new Dictionary<Size, Bitmap>();
		readonly string url;
		readonly string path;
		readonly IThreadPoolService threadPoolService;
		readonly string userAgent;
		Bitmap bitmap;
		bool unloaded;
		bool loadInitiated;
		Size size;
		static readonly object lockFileWrite = new object();
		public UrlBasedBitmapTile(string url, Size size, string path, IThreadPoolService threadPoolService, string userAgent) {
			this.url = url;
			this.path = path;
			this.size = size;
			this.threadPoolService = threadPoolService;
			this.userAgent = userAgent;
			bitmap = GetLoadingPlaceholder(size);
		}
		public override Bitmap Bitmap { get { return bitmap; } }
		#region Events
		public event EventHandler Loaded;
		void RaiseLoaded() {
			if(Loaded != null)
				Loaded(this, EventArgs.Empty);
		}
		#endregion
		Bitmap GetLoadingPlaceholder(Size size) {
			Bitmap bmp;
			lock(loadingPlaceholders) {
				if(!loadingPlaceholders.TryGetValue(size, out bmp)) {
					bmp = CreateLoadingPlaceholder(size);
					loadingPlaceholders.Add(size, bmp);
				}
			}
			return bmp;
		}
		Bitmap GetNoTilePlaceholder(Size size) {
			Bitmap bmp;
			// Both placeholder caches are guarded by the same lock on loadingPlaceholders.
			lock(loadingPlaceholders) {
				if(!noTilePlaceHolders.TryGetValue(size, out bmp)) {
					bmp = CreateNoTilePlaceholder(size);
					noTilePlaceHolders.Add(size, bmp);
				}
			}
			return bmp;
		}
		Bitmap CreateLoadingPlaceholder(Size size) {
			Bitmap bmp = new Bitmap(size.Width, size.Height);
			using(Graphics gr = Graphics.FromImage(bmp)) {
				DrawLoadingPlaceholder(gr);
			}
			return bmp;
		}
		Bitmap CreateNoTilePlaceholder(Size size) {
			Bitmap bmp = new Bitmap(size.Width, size.Height);
			Image img = ResourceImageHelperCore.CreateBitmapFromResources("GuardTracker.MapControls.Image.notile.png", Assembly.GetExecutingAssembly());
			using(Graphics gr = Graphics.FromImage(bmp)) {
				gr.DrawImage(img, new Rectangle(0, 0, size.Width, size.Height));
			}
			return bmp;
		}
		/// <summary>
		/// Draws with the tile's own size field, which matches the bitmap because placeholders are
		/// requested with that size. A pen width of zero draws one-pixel-wide lines.
		/// </summary>
		void DrawLoadingPlaceholder(Graphics gr) {
			gr.Clear(SystemColors.Control);
			string message = "Loading...";
			SizeF textSize = gr.MeasureString(message, Control.DefaultFont, size.Width, StringFormat.GenericTypographic);
			RectangleF textRect = new RectangleF(PointF.Empty, textSize);
			textRect.X += (size.Width - textSize.Width) / 2;
			textRect.Y += (size.Height - textSize.Height) / 2;
			using(Brush br = new SolidBrush(SystemColors.ControlDark)) {
				gr.DrawString(message, Control.DefaultFont, br, textRect.Location, StringFormat.GenericTypographic);
			}
			using(Pen pen = new Pen(SystemColors.ControlDark, 0f)) {
				pen.DashStyle = DashStyle.Dash;
				Rectangle rect = new Rectangle(Point.Empty, size);
				rect.Inflate(-5, -5);
				gr.DrawRectangle(pen, rect);
			}
		}
		/// <summary>
		/// Placeholder bitmaps are only dropped, never disposed, because other tiles may still show
		/// them.
		/// </summary>
		void DisposeBitmap() {
			if(bitmap != null) {
				Bitmap placeholder;
				lock(loadingPlaceholders) {
					if(loadingPlaceholders.TryGetValue(size, out placeholder)) {
						if(object.ReferenceEquals(placeholder, bitmap)) {
							this.bitmap = null;
							return;
						}
					}
					if(noTilePlaceHolders.TryGetValue(size, out placeholder)) {
						if(object.ReferenceEquals(placeholder, bitmap)) {
							this.bitmap = null;
							return;
						}
					}
				}
				bitmap.Dispose();
				bitmap = null;
			}
		}
		public override void Unload() {
			lock(this) {
				threadPoolService.DequeueJob(new WaitCallback(LoadActualImage));
				DisposeBitmap();
				unloaded = true;
			}
		}
		/// <summary>
		/// loadInitiated keeps repeated Load calls from queuing further jobs.
		/// </summary>
		protected override void LoadCore() {
			if(loadInitiated)
				return;
			threadPoolService.QueueJob(new WaitCallback(LoadActualImage), true);
			loadInitiated = true;
		}
		/// <summary>
		/// Queued by LoadCore as the background job for this tile.
		/// </summary>
		void LoadActualImage(object state) {
			WebUriStreamCreator creator = new WebUriStreamCreator(url, userAgent);
			var stream = (MemoryStream)creator.CreateStream();
			if(stream == null) {
				ReplaceImage(GetNoTilePlaceholder(size));
				AfterImageLoaded(true);
			} else {
				Bitmap decoded;
				try {
					// Copying into a new Bitmap detaches the pixels from the stream, so the stream
					// can be disposed below. Invalid image data surfaces as ArgumentException and
					// falls back to the no-tile placeholder.
					using(Image img = Image.FromStream(stream))
						decoded = new Bitmap(img);
				} catch(ArgumentException) {
					decoded = null;
				}
				bool imageLoaded = ReplaceImage(decoded ?? GetNoTilePlaceholder(size));
				// Only a successfully decoded download is cached, never a placeholder.
				if(imageLoaded && decoded != null && !String.IsNullOrEmpty(path))
					CacheStream(stream);
				stream.Dispose();
				AfterImageLoaded(imageLoaded);
			}
		}
		/// <summary>
		/// If Unload ran while the job was working, the image just set is released again. Loaded is
		/// raised only for an image that was set and not unloaded.
		/// </summary>
		void AfterImageLoaded(bool loaded) {
			lock(this) {
				if(unloaded)
					Unload();
			}
			lock(this) {
				if(loaded && !unloaded)
					RaiseLoaded();
			}
		}
		bool ReplaceImage(Bitmap bmp) {
			if(bmp != null) {
				DisposeBitmap();
				bitmap = bmp;
				return true;
			}
			return false;
		}
		/// <summary>
		/// The static lock serializes writes across all tiles, and an existing file is left as it
		/// is. GetBuffer can return more bytes than the data holds, so only Length bytes are
		/// written.
		/// </summary>
		void CacheStream(MemoryStream stream) {
			lock(lockFileWrite) {
				if(!File.Exists(path)) {
					string directoryName = Path.GetDirectoryName(path);
					if(!Directory.Exists(directoryName))
						Directory.CreateDirectory(directoryName);
					using(FileStream fileStream = new FileStream(path, FileMode.Create, FileAccess.Write)) {
						byte[] buf = stream.GetBuffer();
						fileStream.Write(buf, 0, (int)stream.Length);
					}
				}
			}
		}
	}
}
