/*
 * Base for one image tile with pixel bounds. Load runs the subclass's LoadCore and reports any
 * exception as false, and Unload releases what loading produced. Disposing calls Unload, except
 * from the finalizer, where managed objects are left alone.
 */
using System;
using System.Drawing;
using DevExpress.Utils;

namespace RalleLor.TileEngine {
	public abstract class BitmapTile : IDisposable {
		Rectangle bounds;
		public abstract Bitmap Bitmap { get; }
		public Rectangle Bounds {
			get { return bounds; }
			set {
				Guard.ArgumentNonNegative(bounds.X, "Bounds.X");
				Guard.ArgumentNonNegative(bounds.Y, "Bounds.Y");
				this.bounds = value;
			}
		}
		public bool Load() {
			try {
				LoadCore();
				return true;
			}catch {
				return false;
			}
		}
		public abstract void Unload();
		protected abstract void LoadCore();
		#region IDisposable implementation
		protected virtual void Dispose(bool disposing) {
			if(disposing) {
				this.Unload();
			}
		}
		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}
		~BitmapTile() {
			Dispose(false);
		}
		#endregion
	}
}
