/*
 * Wraps a tiled image with a pixel-to-geographic converter, a location search and a minimum zoom,
 * and owns the stream the image was read from. Conversions and searches go to the converter and
 * decoder given at construction, and Close releases the stream.
 */
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.Gis;
using RalleLor.TileEngine;
using System.IO;
using System.Drawing;
using System;

namespace RalleLor.GuardTracker.MapControls.ImageBased {
	public class ImageBasedMap {
		readonly string title;
		readonly MultiScaleTiledBitmap image;
		readonly Stream imageStream;

		readonly PixelToGeoPointConverter converter;
		readonly IGeoDecoder geoDecoder;
		readonly double minZoomFactor;

		/// <summary>
		/// Builds the converter from the control points through CreateConverter, so a point set the
		/// polynomial converter rejects still yields a map.
		/// </summary>
		public ImageBasedMap(MultiScaleTiledBitmap image, Stream imageStream, string title, ControlGeoPointCollection controlPoints, IGeoDecoder geoDecoder, double minZoomFactor)
			: this(image, imageStream, title, CreateConverter(controlPoints), geoDecoder, minZoomFactor) {
		}
		public ImageBasedMap(MultiScaleTiledBitmap image, Stream imageStream, string title, PixelToGeoPointConverter converter, IGeoDecoder geoDecoder, double minZoomFactor) {
			this.image = image;
			this.imageStream = imageStream;
			this.title = title;
			this.converter = converter;
			this.geoDecoder = geoDecoder;
			this.minZoomFactor = minZoomFactor;
		}

		public MultiScaleTiledBitmap Image { get { return image; } }
		public IMapShape Shape { get { return image; } }
		public double MinZoomFactor { get { return minZoomFactor; } }
		public string Title { get { return title; } }

		/// <summary>
		/// Any exception from the polynomial converter's constructor falls back to an empty
		/// converter instead of failing the whole map.
		/// </summary>
		static PixelToGeoPointConverter CreateConverter(ControlGeoPointCollection controlPoints) {
			try {
				return new Polynominal2PixelToGeoPointConverter(controlPoints);
			}
			catch {
				return new EmptyPixelToGeoPointConverter();
			}
		}

		public virtual void Close() {
			if (imageStream != null)
				imageStream.Close();
		}
		public virtual GeoPoint GeoPointFromPoint(Point point) {
			PointD pixelPoint = new PointD(point.X, point.Y);
			return converter.ToGeoPoint(pixelPoint);
		}
		/// <summary>
		/// Rounds to the nearest pixel with Math.Round's default, which sends halves to even: 2.5
		/// becomes 2 and 3.5 becomes 4.
		/// </summary>
		public virtual Point PointFromGeoPoint(GeoPoint point) {
			PointD p = converter.ToPixelPoint(point);
			return new Point((int)Math.Round(p.X), (int)Math.Round(p.Y));
		}
		public virtual GeoPoint FindLocation(string locationSearchString) {
			return geoDecoder.FindLocation(locationSearchString);
		}
	}
}
