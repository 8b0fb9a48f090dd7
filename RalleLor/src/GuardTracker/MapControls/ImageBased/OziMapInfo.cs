/*
 * Reads a text calibration file into a title, an image path and pixel-to-geographic control
 * points. LoadCore reads header lines in fixed order, then 30 calibration lines, each parsed into
 * pixel, latitude/longitude and grid values. ApplyProjection then fills missing geographic values
 * from grid values, and only after that ApplyOziControlPoints keeps points having both pixel and
 * geographic values. Parse failures are absorbed at each stage, so a damaged line or file yields
 * fewer points rather than an exception.
 */
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.Gis;
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace RalleLor.GuardTracker.MapControls.ImageBased {
	/// <summary>
	/// Values from one calibration line; any of the three is null when its fields did not parse.
	/// </summary>
	public class OziControlPoint {
		PointD pixelPoint;
		GeoPoint geoPoint;
		PointD gridPoint;

		public PointD PixelPoint { get { return pixelPoint; } set { pixelPoint = value; } }
		public GeoPoint GeoPoint { get { return geoPoint; } set { geoPoint = value; } }
		public PointD GridPoint { get { return gridPoint; } set { gridPoint = value; } }
	}

	public class OziControlPointCollection : List<OziControlPoint> { }

	public class OziMapProjectionSettings {
		double latitudeOfOrigin;
		double longitudeOfOrigin;
		double scaleFactor;
		double falseEasting;
		double falseNorthing;

		public double LatitudeOfOrigin { get { return latitudeOfOrigin; } set { latitudeOfOrigin = value; } }
		public double LongitudeOfOrigin { get { return longitudeOfOrigin; } set { longitudeOfOrigin = value; } }
		public double ScaleFactor { get { return scaleFactor; } set { scaleFactor = value; } }
		public double FalseEasting { get { return falseEasting; } set { falseEasting = value; } }
		public double FalseNorthing { get { return falseNorthing; } set { falseNorthing = value; } }

		/// <summary>
		/// Reads comma fields 1 to 5 in invariant culture, ignoring field 0; returns null if any is
		/// not a number and throws if there are fewer than six fields.
		/// </summary>
		public static OziMapProjectionSettings Parse(string value) {
			string[] items = value.Split(',');
			OziMapProjectionSettings result = new OziMapProjectionSettings();
			if (!Double.TryParse(items[1], NumberStyles.Float, CultureInfo.InvariantCulture, out result.latitudeOfOrigin)) return null;
			if (!Double.TryParse(items[2], NumberStyles.Float, CultureInfo.InvariantCulture, out result.longitudeOfOrigin)) return null;
			if (!Double.TryParse(items[3], NumberStyles.Float, CultureInfo.InvariantCulture, out result.scaleFactor)) return null;
			if (!Double.TryParse(items[4], NumberStyles.Float, CultureInfo.InvariantCulture, out result.falseEasting)) return null;
			if (!Double.TryParse(items[5], NumberStyles.Float, CultureInfo.InvariantCulture, out result.falseNorthing)) return null;
			return result;
		}
	}

	public class OziMapInfo {
		string title;
		string imagePath;
		ControlGeoPointCollection controlPoints;

		public OziMapInfo() {
			this.controlPoints = new ControlGeoPointCollection();
		}

		public string Title { get { return title; } }
		public string ImagePath { get { return imagePath; } }
		public ControlGeoPointCollection ControlPoints { get { return controlPoints; } }

		/// <summary>
		/// Swallows every exception from LoadCore, so values read before a failure stay set and
		/// later ones keep their defaults.
		/// </summary>
		public void Load(StreamReader reader) {
			try {
				LoadCore(reader);
			}
			catch {
			}
		}
		/// <summary>
		/// The title is the second line, the image path the third and the projection the ninth,
		/// followed by 30 calibration lines and then the projection setup line.
		/// </summary>
		protected internal virtual void LoadCore(StreamReader reader) {
			string templateString = reader.ReadLine();
			this.title = reader.ReadLine();
			this.imagePath = reader.ReadLine();
			string imageSize = reader.ReadLine();
			string mapDatum = reader.ReadLine();
			string spareString = reader.ReadLine();
			string empty1 = reader.ReadLine();
			string empty2 = reader.ReadLine();
			string mapProjection = reader.ReadLine();

			OziControlPointCollection oziControlPoints = new OziControlPointCollection();
			// At end of file ReadLine returns null, the split in ParseCalibrationPointCore throws
			// and the point is dropped, so files with fewer calibration lines still load.
			for (int i = 0; i < 30; i++) {
				string line = reader.ReadLine();
				OziControlPoint oziControlPoint = ParseCalibrationPoint(line);
				if (oziControlPoint != null)
					oziControlPoints.Add(oziControlPoint);
			}
			string projectionSetup = reader.ReadLine();
			string firstGradKartograPoint = reader.ReadLine();
			// Projection runs first so points given only as grid coordinates gain geographic
			// values before ApplyOziControlPoints filters them.
			ApplyProjection(oziControlPoints, mapProjection, projectionSetup);
			ApplyOziControlPoints(oziControlPoints);
		}
		protected internal void ApplyProjection(OziControlPointCollection oziControlPoints, string mapProjection, string projectionSetup) {
			try {
				ApplyProjectionCore(oziControlPoints, mapProjection, projectionSetup);
			}
			catch {
			}
		}
		/// <summary>
		/// The projection name is the second comma field of the projection line. Only Transverse
		/// Mercator with parsed settings is applied, on the Krassovsky ellipsoid; any other name
		/// leaves points unchanged.
		/// </summary>
		protected internal void ApplyProjectionCore(OziControlPointCollection oziControlPoints, string mapProjection, string projectionSetup) {
			string[] items = mapProjection.Split(',');
			string name = items[1];
			OziMapProjectionSettings settings = OziMapProjectionSettings.Parse(projectionSetup);
			if (String.Compare(name, "Transverse Mercator", true) == 0 && settings != null) {
				TransverseMercatorProjection projection = new TransverseMercatorProjection(settings.ScaleFactor, GeoEllipsoid.Krassovsky, 
					settings.LongitudeOfOrigin, settings.LatitudeOfOrigin,
					settings.FalseEasting, settings.FalseNorthing);
				int count = oziControlPoints.Count;
				for (int i = 0; i < count; i++) {
					OziControlPoint oziControlPoint = oziControlPoints[i];
					// Only points with a pixel position and a grid position but no parsed
					// latitude/longitude are converted, so explicit geographic values take
					// precedence.
					if(oziControlPoint.PixelPoint != null)
						if (oziControlPoint.GeoPoint == null && oziControlPoint.GridPoint != null) {
							TransverseMercatorPoint tmPoint = new TransverseMercatorPoint(oziControlPoint.GridPoint.X, oziControlPoint.GridPoint.Y);
							oziControlPoint.GeoPoint = projection.ToGeoPoint(tmPoint);
						}
				}
			}
		}
		/// <summary>
		/// Appends to the existing list, so loading twice into one instance keeps the earlier
		/// points too.
		/// </summary>
		protected internal virtual void ApplyOziControlPoints(OziControlPointCollection oziControlPoints) {
			int count = oziControlPoints.Count;
			for (int i = 0; i < count; i++) {
				OziControlPoint oziControlPoint = oziControlPoints[i];
				if (oziControlPoint.PixelPoint != null && oziControlPoint.GeoPoint != null) {
					controlPoints.Add(new ControlGeoPoint(oziControlPoint.PixelPoint, oziControlPoint.GeoPoint));
				}
			}
		}
		/// <summary>
		/// Any exception, such as a line with too few fields, drops the whole line instead of
		/// returning a partly filled point.
		/// </summary>
		protected internal virtual OziControlPoint ParseCalibrationPoint(string line) {
			try {
				return ParseCalibrationPointCore(line);
			}
			catch {
				return null;
			}
		}
		protected internal virtual OziControlPoint ParseCalibrationPointCore(string line) {
			string[] parts = line.Split(',');
			OziControlPoint point = new OziControlPoint();
			point.PixelPoint = ParsePixelPoint(parts);
			point.GeoPoint = ParseGeoPoint(parts);
			point.GridPoint = ParseGridPoint(parts);
			return point;
		}
		/// <summary>
		/// Fields 2 and 3 are parsed as integers with the current culture; a non-integer in either
		/// gives a null pixel point.
		/// </summary>
		protected internal virtual PointD ParsePixelPoint(string[] parts) {
			int x;
			if (!Int32.TryParse(parts[2], out x))
				return null;
			int y;
			if (!Int32.TryParse(parts[3], out y))
				return null;
			return new PointD(x, y); 
		}
		/// <summary>
		/// Fields 6 to 11 are latitude degrees, minutes and hemisphere, then the same for
		/// longitude. Any hemisphere other than N or E, ignoring case, is negative: 59, 30, S gives
		/// -59.5.
		/// </summary>
		protected internal virtual GeoPoint ParseGeoPoint(string[] parts) {
			double latDegrees;
			if (!Double.TryParse(parts[6], NumberStyles.Float, CultureInfo.InvariantCulture, out latDegrees))
				return null;
			double latMinutes;
			if (!Double.TryParse(parts[7], NumberStyles.Float, CultureInfo.InvariantCulture, out latMinutes))
				return null;
			string latSign = parts[8].Trim();
			double lonDegrees;
			if (!Double.TryParse(parts[9], NumberStyles.Float, CultureInfo.InvariantCulture, out lonDegrees))
				return null;
			double lonMinutes;
			if (!Double.TryParse(parts[10], NumberStyles.Float, CultureInfo.InvariantCulture, out lonMinutes))
				return null;
			string lonSign = parts[11].Trim();
			double latitude = CalculateCoordinate(latDegrees, latMinutes, String.Compare(latSign, "N", true) != 0);
			double longtitude = CalculateCoordinate(lonDegrees, lonMinutes, String.Compare(lonSign, "E", true) != 0);
			return new GeoPoint(latitude, longtitude);
		}
		/// <summary>
		/// Fields 14 and 15 become the grid point's X and Y, which ApplyProjectionCore passes in
		/// that order to TransverseMercatorPoint.
		/// </summary>
		protected internal virtual PointD ParseGridPoint(string[] parts) {
			double lat;
			if (!Double.TryParse(parts[14], NumberStyles.Float, CultureInfo.InvariantCulture, out lat))
				return null;
			double lon;
			if (!Double.TryParse(parts[15], NumberStyles.Float, CultureInfo.InvariantCulture, out lon))
				return null;
			return new PointD(lat, lon);
		}
		/// <summary>
		/// Minutes add as sixtieths before the sign is applied: 10 degrees 45 minutes inverted
		/// gives -10.75.
		/// </summary>
		protected internal virtual double CalculateCoordinate(double degrees, double minutes, bool invertSign) {
			double result = degrees + minutes / 60.0;
			if (invertSign)
				return -result;
			return result;
		}
	}
}
