/*
 * Converts geographic coordinates in degrees to transverse Mercator easting and northing, and
 * back, on the given ellipsoid. The constructor precomputes the central meridian in radians, the
 * second eccentricity squared, the meridian-arc coefficients and the arc at the latitude of
 * origin. FromGeoPoint and ToGeoPoint only read these fields, so an instance keeps no changing
 * state. The inverse first solves the meridian arc for a footpoint latitude by iteration, then
 * applies its series.
 */
namespace RalleLor.Gis {
	using System;
	using RalleLor.GuardTracker.Common.Maps;
	using RalleLor.MathLib;

	//***************************************************************
	// TransverseMercatorProjection
	//***************************************************************
	public class TransverseMercatorProjection {
		private const double defaultScaleFactor = 0.9996;
		private readonly GeoEllipsoid ellipsoid;
		private readonly double scaleFactor;
		private readonly double centralMeridian;
		private readonly double falseEasting;
		private readonly double falseNorthing;
		/// <summary>
		/// Second eccentricity squared, e²/(1−e²), used by both the forward and the inverse series.
		/// </summary>
		private readonly double esp;
		/// <summary>
		/// Meridian arc from the equator to the latitude of origin, in the ellipsoid's radius
		/// units. Northings are measured from it, so the origin latitude on the central meridian
		/// maps exactly to the false northing.
		/// </summary>
		private readonly double ml0;
		/// <summary>
		/// e0 to e3 are the coefficients of the arc series in mlfn and depend only on e². With e² =
		/// 0 they are 1, 0, 0 and 0, and the arc is just the latitude in radians.
		/// </summary>
		private readonly double e0;
		private readonly double e1;
		private readonly double e2;
		private readonly double e3;
		private const double EPSLN = 1e-10;

		/// <summary>
		/// Uses CalculateDefaultScaleFactor at the latitude of origin as the scale factor; an
		/// origin on the equator gives 1.0.
		/// </summary>
		public TransverseMercatorProjection(GeoEllipsoid ellipsoid, double centralMeridian, double latitudeOfOrigin,
			double falseEasting, double falseNorthing)
			: this(CalculateDefaultScaleFactor(ellipsoid, latitudeOfOrigin), ellipsoid, centralMeridian, latitudeOfOrigin, falseEasting, falseNorthing) {
		}

		public TransverseMercatorProjection(double scaleFactor, GeoEllipsoid ellipsoid, double centralMeridian, double latitudeOfOrigin,
			double falseEasting, double falseNorthing) {
			// This is completely bogus that we have to do this.  However, 
			// the original projection code expects you to set things up 
			// in degrees, so we're having to convert back and forth since
			// we're using radians.
			this.ellipsoid = ellipsoid;
			this.scaleFactor = scaleFactor;
			this.centralMeridian = Units.DegreesToRadians(centralMeridian);
			this.falseEasting = falseEasting;
			this.falseNorthing = falseNorthing;

			esp = Ellipsoid.EccentricitySquared / (1.0 - Ellipsoid.EccentricitySquared);
			e0 = e0fn(Ellipsoid.EccentricitySquared);
			e1 = e1fn(Ellipsoid.EccentricitySquared);
			e2 = e2fn(Ellipsoid.EccentricitySquared);
			e3 = e3fn(Ellipsoid.EccentricitySquared);
			ml0 = Ellipsoid.EquatorialRadius * mlfn(e0, e1, e2, e3, Units.DegreesToRadians(latitudeOfOrigin));
		}

		public GeoEllipsoid Ellipsoid { get { return ellipsoid; } }
		public double ScaleFactor { get { return scaleFactor; } }

		/// <summary>
		/// Returns cos φ / √(1 − e² sin² φ) for an origin latitude φ given in degrees; on a sphere
		/// at 60° this is 0.5.
		/// </summary>
		static double CalculateDefaultScaleFactor(GeoEllipsoid ellipsoid, double latitudeOfOrigin) {
			double ptDbl = Units.DegreesToRadians(latitudeOfOrigin);
			return Math.Cos(ptDbl) / Math.Sqrt(1.0 - ellipsoid.EccentricitySquared * Math.Sin(ptDbl) * Math.Sin(ptDbl));
		}


		/// <summary>
		/// t is the longitude offset scaled by cos φ, n is the prime-vertical radius of curvature
		/// and ml is the meridian arc to the point. x and y are truncated series in t², multiplied
		/// by the scale factor. A point on the central meridian gets exactly the false easting.
		/// </summary>
		public TransverseMercatorPoint FromGeoPoint(GeoPoint point) {
			double longitude = Units.DegreesToRadians(point.Longitude);
			double latitude = Units.DegreesToRadians(point.Latitude);
			
			// Wraps the offset into [−π, π], so a point across the antimeridian from the central
			// meridian is measured the short way round.
			double dl = adjust_lon(longitude - centralMeridian);
			double sinphi = Math.Sin(latitude);
			double cosphi = Math.Cos(latitude);
			double t = cosphi * dl;
			double con = t * t;
			double c = esp * cosphi * cosphi;
			double at = Math.Tan(latitude);
			double aat = at * at;
			double d = 1.0 - Ellipsoid.EccentricitySquared * sinphi * sinphi;
			double n = Ellipsoid.EquatorialRadius / Math.Sqrt(d);
			double ml = Ellipsoid.EquatorialRadius * mlfn(e0, e1, e2, e3, latitude);
			double x = scaleFactor * n * t * (1.0 + con / 6.0 * (1.0 - aat + c + con / 20.0 * (5.0 - 18.0 * aat + aat * aat + 72.0 * c - 58.0 * esp)));
			double y = scaleFactor * (ml - ml0 + n * at * (con * (0.5 + con / 24.0 * (5.0 - aat + 9.0 * c + 4.0 * c * c + con / 30.0 * (61.0 - 58.0 * aat + aat * aat + 600.0 * c - 330.0 * esp)))));
			return new TransverseMercatorPoint(x + falseEasting, y + falseNorthing);
		}

		public GeoPoint ToGeoPoint(TransverseMercatorPoint point) {
			double x = point.X - falseEasting;
			double y = point.Y - falseNorthing;
			// The footpoint meridian arc in radius units, which also serves as the first latitude
			// guess.
			double con = (ml0 + y / scaleFactor) / Ellipsoid.EquatorialRadius;
			double phi = con;
			int i = 0;
			// Iterates φ = (con + e1 sin 2φ − e2 sin 4φ + e3 sin 6φ) / e0, the inverse of mlfn. It
			// stops once a step is at most 1e-10 and throws ApplicationException if the seventh
			// step is still larger.
			while (true) {
				double delta = (con + e1 * Math.Sin(2.0 * phi) - e2 * Math.Sin(4.0 * phi) + e3 * Math.Sin(6.0 * phi)
					) / e0 - phi;
				phi += delta;
				if (Math.Abs(delta) <= EPSLN)
					break;
				if (i >= 6)
					throw new System.ApplicationException("Latitude failed to converge");
				i++;
			}
			// At ±π/2 or beyond, tan φ and 1/cos φ are unbounded, so the series is skipped.
			if (Math.Abs(phi) < HALF_PI) {
				double sinphi = Math.Sin(phi);
				double cosphi = Math.Cos(phi);
				double tanphi = Math.Tan(phi);
				double c = esp * cosphi * cosphi;
				double cs = c * c;
				double ts = tanphi * tanphi;
				double tss = ts * ts;
				con = 1.0 - Ellipsoid.EccentricitySquared * sinphi * sinphi;
				double n = Ellipsoid.EquatorialRadius / Math.Sqrt(con);
				double r = n * (1.0 - Ellipsoid.EccentricitySquared) / con;
				double d = x / (n * scaleFactor);
				double ds = d * d;

				double lat = phi - (n * tanphi * ds / r) * (0.5 - ds / 24.0 * (5.0 + 3.0 * ts + 10.0 * c - 4.0 * cs - 9.0 * esp - ds / 30.0 * (61.0 + 90.0 * ts + 298.0 * c + 45.0 * tss - 252.0 * esp - 3.0 * cs)));
				double lon = adjust_lon(centralMeridian + (d * (1.0 - ds / 6.0 * (1.0 + 2.0 * ts + c - ds / 20.0 * (5.0 - 2.0 * c + 28.0 * ts - 3.0 * cs + 8.0 * esp + 24.0 * tss)))) / cosphi);
				return new GeoPoint(Units.RadiansToDegrees(lat), Units.RadiansToDegrees(lon));
			} else
				return new GeoPoint(Units.RadiansToDegrees(centralMeridian), Units.RadiansToDegrees(HALF_PI * Math.Sign(y)));
		}

		/// <summary>
		/// Wraps radians into [−π, π] by taking off whole multiples of 2π, truncated through long
		/// at growing block sizes. For x = 4, 4/π ≈ 1.27 &lt; 2, so 2π is taken off once, giving ≈
		/// −2.28. For x = 20, 20/2π ≈ 3.18 truncates to 3, giving ≈ 1.15. The loop stops after five
		/// adjustments even if the result is still out of range.
		/// </summary>
		protected static double adjust_lon(double x) {
			long count = 0;
			while (true) {
				if (Math.Abs(x) <= Math.PI)
					break;
				if ((long)Math.Abs(x / Math.PI) < 2)
					x = x - (Math.Sign(x) * TWO_PI);
				else if (((long)Math.Abs(x / TWO_PI)) < prjMAXLONG)
					x = x - (((long)(x / TWO_PI)) * TWO_PI);
				else if ((long)Math.Abs(x / (prjMAXLONG * TWO_PI)) < prjMAXLONG)
					x = x - (((long)(x / (prjMAXLONG * TWO_PI))) * (TWO_PI * prjMAXLONG));
				else if ((long)Math.Abs(x / (DBLLONG * TWO_PI)) < prjMAXLONG)
					x = x - (((long)(x / (DBLLONG * TWO_PI))) * (TWO_PI * DBLLONG));
				else
					x = x - (Math.Sign(x) * TWO_PI);
				count++;
				if (count > MAX_VAL)
					break;
			}
			return x;
		}

		protected static double e0fn(double x) {
			return (1.0 - 0.25 * x * (1.0 + x / 16.0 * (3.0 + 1.25 * x)));
		}

		protected static double e1fn(double x) {
			return (0.375 * x * (1.0 + 0.25 * x * (1.0 + 0.46875 * x)));
		}

		protected static double e2fn(double x) {
			return (0.05859375 * x * x * (1.0 + 0.75 * x));
		}

		protected static double e3fn(double x) {
			return (x * x * x * (35.0 / 3072.0));
		}

		protected static double e4fn(double x) {
			double c = 1.0 + x;
			double d = 1.0 - x;
			return (Math.Sqrt(Math.Pow(c, c) * Math.Pow(d, d)));
		}

		/// <summary>
		/// Meridian arc from the equator to phi, divided by the equatorial radius; callers multiply
		/// by the radius to get a length.
		/// </summary>
		protected static double mlfn(double e0, double e1, double e2, double e3, double phi) {
			return (e0 * phi - e1 * Math.Sin(2.0 * phi) + e2 * Math.Sin(4.0 * phi) - e3 * Math.Sin(6.0 * phi));
		}

		static readonly double TWO_PI = 2 * Math.PI;
		static readonly double HALF_PI = 0.5 * Math.PI;
		static readonly double prjMAXLONG = 2147483647;
		static readonly double DBLLONG = 4.61168601e+18;
		static readonly double MAX_VAL = 4.0;
	}
}
