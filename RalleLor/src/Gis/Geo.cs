/*
 * Converts between geographic coordinates and planar or pixel coordinates. GeoEllipsoid supplies
 * the radius and eccentricity with which MercatorProjection projects latitude and longitude to
 * easting and northing and back. The PixelToGeoPointConverter subclasses either pass values
 * through, map a square Mercator pixel grid, or apply bivariate polynomials. Those polynomials are
 * fitted by least squares to ControlGeoPoint pairs once, in the constructor.
 */
using System;
using System.Collections.Generic;
using RalleLor.GuardTracker.Common.Maps;
using RalleLor.MathLib;

namespace RalleLor.Gis
{
    /// <summary>
    /// Immutable reference ellipsoid given by its equatorial radius and eccentricity squared. The
    /// eccentricity is derived once with a square root, so a negative squared value yields NaN,
    /// which then spreads through every projection that uses it.
    /// </summary>
    public class GeoEllipsoid
    {
        #region Static
        public static readonly GeoEllipsoid Airy = new GeoEllipsoid("Airy", 6377563, 0.00667054);
        public static readonly GeoEllipsoid AustralianNational = new GeoEllipsoid("Australian National", 6378160, 0.006694542);
        public static readonly GeoEllipsoid Bessel1841 = new GeoEllipsoid("Bessel 1841", 6377397, 0.006674372);
        public static readonly GeoEllipsoid Bessel1841Nambia = new GeoEllipsoid("Bessel 1841 (Nambia) ", 6377484, 0.006674372);
        public static readonly GeoEllipsoid Clarke1866 = new GeoEllipsoid("Clarke 1866", 6378206, 0.006768658);
        public static readonly GeoEllipsoid Clarke1880 = new GeoEllipsoid("Clarke 1880", 6378249, 0.006803511);
        public static readonly GeoEllipsoid Everest = new GeoEllipsoid("Everest", 6377276, 0.006637847);
        public static readonly GeoEllipsoid Fischer1960Mercury = new GeoEllipsoid("Fischer 1960 (Mercury) ", 6378166, 0.006693422);
        public static readonly GeoEllipsoid Fischer1968 = new GeoEllipsoid("Fischer 1968", 6378150, 0.006693422);
        public static readonly GeoEllipsoid GRS1967 = new GeoEllipsoid("GRS 1967", 6378160, 0.006694605);
        public static readonly GeoEllipsoid GRS1980 = new GeoEllipsoid("GRS 1980", 6378137, 0.00669438);
        public static readonly GeoEllipsoid Helmert1906 = new GeoEllipsoid("Helmert 1906", 6378200, 0.006693422);
        public static readonly GeoEllipsoid Hough = new GeoEllipsoid("Hough", 6378270, 0.00672267);
        public static readonly GeoEllipsoid International = new GeoEllipsoid("International", 6378388, 0.00672267);
        public static readonly GeoEllipsoid Krassovsky = new GeoEllipsoid("Krassovsky", 6378245, 0.006693422);
        public static readonly GeoEllipsoid ModifiedAiry = new GeoEllipsoid("Modified Airy", 6377340, 0.00667054);
        public static readonly GeoEllipsoid ModifiedEverest = new GeoEllipsoid("Modified Everest", 6377304, 0.006637847);
        public static readonly GeoEllipsoid ModifiedFischer1960 = new GeoEllipsoid("Modified Fischer 1960", 6378155, 0.006693422);
        public static readonly GeoEllipsoid SouthAmerican1969 = new GeoEllipsoid("South American 1969", 6378160, 0.006694542);
        public static readonly GeoEllipsoid WGS60 = new GeoEllipsoid("WGS 60", 6378165, 0.006693422);
        public static readonly GeoEllipsoid WGS66 = new GeoEllipsoid("WGS 66", 6378145, 0.006694542);
        public static readonly GeoEllipsoid WGS72 = new GeoEllipsoid("WGS-72", 6378135, 0.006694318);
        public static readonly GeoEllipsoid WGS84 = new GeoEllipsoid("WGS-84", 6378137, 0.00669438);
        #endregion
        
        readonly string name;
        readonly double equatorialRadius;
        readonly double eccentricitySquared;
        readonly double eccentricity;

        public GeoEllipsoid(string name, double equatorialRadius, double eccentricitySquared)
        {
            this.name = name;
            this.equatorialRadius = equatorialRadius;
            this.eccentricitySquared = eccentricitySquared;
            this.eccentricity = Math.Sqrt(eccentricitySquared);
        }

        public string Name { get { return name; } }
        public double EquatorialRadius { get { return equatorialRadius; } }
        public double EccentricitySquared { get { return eccentricitySquared; } }
        public double Eccentricity { get { return eccentricity; } }
    }

    /// <summary>
    /// Mercator projection on an ellipsoid. Angles come in as degrees and the central meridian is
    /// kept in radians. Results are in the units of the radius, shifted by the false easting and
    /// northing.
    /// </summary>
    public class MercatorProjection
    {
        readonly GeoEllipsoid ellipsoid;
        readonly double scaleFactor;
        readonly double centralMeridian;
        readonly double falseEasting;
        readonly double falseNorthing;

        /// <summary>
        /// The latitude of origin only sets the scale factor and is not stored; latitude 0 gives a
        /// factor of exactly 1.
        /// </summary>
        public MercatorProjection(GeoEllipsoid ellipsoid, double centralMeridian, double latitudeOfOrigin, double falseEasting, double falseNorthing) :
            this(CalculateDefaultScaleFactor(ellipsoid, latitudeOfOrigin), ellipsoid, centralMeridian, falseEasting, falseNorthing)
        {
        }

        public MercatorProjection(double scaleFactor, GeoEllipsoid ellipsoid, double centralMeridian, double falseEasting, double falseNorthing)
        {
            this.ellipsoid = ellipsoid;
            this.scaleFactor = scaleFactor;
            this.centralMeridian = Units.DegreesToRadians(centralMeridian);
            this.falseEasting = falseEasting;
            this.falseNorthing = falseNorthing;
        }

        public GeoEllipsoid Ellipsoid { get { return ellipsoid; } }
        public double ScaleFactor { get { return scaleFactor; } }

        /// <summary>
        /// Computes k0 = cos φ0 / sqrt(1 − e² sin² φ0), which makes the projection true to scale
        /// along latitude φ0. Example: φ0 = 0 gives cos 0 / sqrt(1 − 0) = 1.
        /// </summary>
        static double CalculateDefaultScaleFactor(GeoEllipsoid ellipsoid, double latitudeOfOrigin)
        {
            double radLatOfOrigin = Units.DegreesToRadians(latitudeOfOrigin);
            return Math.Cos(radLatOfOrigin) / Math.Sqrt(1.0 - ellipsoid.EccentricitySquared * Math.Sin(radLatOfOrigin) * Math.Sin(radLatOfOrigin));
        }

        /// <summary>
        /// x grows linearly with longitude east of the central meridian. y is k0·a times ln(tan(π/4
        /// + φ/2)·((1 − e sin φ)/(1 + e sin φ))^(e/2)). Example: on the equator tan(π/4) = 1 and e
        /// sin φ = 0, so y equals falseNorthing. At ±90° the tangent has no finite value.
        /// </summary>
        public PointD FromGeoPoint(GeoPoint point)
        {
            double longitude = Units.DegreesToRadians(point.Longitude);
            double latitude = Units.DegreesToRadians(point.Latitude);
            double k0A = Ellipsoid.EquatorialRadius * ScaleFactor;
            double x = falseEasting + k0A * (longitude - centralMeridian);
            double eSinLat = Ellipsoid.Eccentricity * Math.Sin(latitude);
            double y = falseNorthing + k0A * Math.Log(Math.Tan(Math.PI / 4 + latitude / 2) * Math.Pow((1 - eSinLat) / (1 + eSinLat), Ellipsoid.Eccentricity / 2));
            return new PointD(x, y);
        }

        /// <summary>
        /// t undoes the logarithm of FromGeoPoint, and x = π/2 − 2·atan(t) is the conformal
        /// latitude. The series then adds eccentricity corrections in sin 2x, 4x and 8x to
        /// approximate the latitude, while longitude inverts the linear formula. Example: Y =
        /// falseNorthing gives t = 1, atan 1 = π/4 and x = 0, so every sine is 0 and the latitude
        /// is 0.
        /// </summary>
        public GeoPoint ToGeoPoint(PointD point)
        {
            double t = Math.Exp((falseNorthing - point.Y) / (Ellipsoid.EquatorialRadius * ScaleFactor));
            double x = Math.PI / 2 - 2 * Math.Atan(t);
            // e2, e3 and e4 hold e⁴, e⁶ and e⁸, because they are products of EccentricitySquared,
            // which is already e².
            double e2 = Ellipsoid.EccentricitySquared * Ellipsoid.EccentricitySquared;
            double e3 = e2 * Ellipsoid.EccentricitySquared;
            double e4 = e2 * e2;
            double lat = x +
                (Ellipsoid.EccentricitySquared / 2 + 5 * e2 / 24 + e3 / 12 * e4 / 360) * Math.Sin(2 * x) +
                ( 7 * e2 / 48 + 29 * e3 / 240 + 811 * e4 / 11520) * Math.Sin(4 * x) +
                ( 4279 * e4/161280) * Math.Sin(8 * x);
            double lon = centralMeridian + (point.X - falseEasting) / (Ellipsoid.EquatorialRadius * ScaleFactor);
            return new GeoPoint(Units.RadiansToDegrees(lat), Units.RadiansToDegrees(lon));
        }
    }

    public class ControlGeoPoint
    {
        readonly PointD pixelPoint;
        readonly GeoPoint geoPoint;

        public ControlGeoPoint(PointD pixelPoint, GeoPoint geoPoint)
        {
            this.pixelPoint = pixelPoint;
            this.geoPoint = geoPoint;
        }

        public PointD PixelPoint { get { return pixelPoint; } }
        public GeoPoint GeoPoint { get { return geoPoint; } }
    }

    public class ControlGeoPointCollection : List<ControlGeoPoint>
    {
        public ControlGeoPointCollection()
        {
        }

    }

    public class PointD
    {
        readonly double x;
        readonly double y;

        public PointD(double x, double y)
        {
            this.x = x;
            this.y = y;
        }

        public double X { get { return x; } }
        public double Y { get { return y; } }

        public override string ToString()
        {
            return String.Format("{0},{1}",x,y);
        }
    }

    public abstract class PixelToGeoPointConverter
    {
        protected PixelToGeoPointConverter()
        {
        }

        public abstract GeoPoint ToGeoPoint(PointD pixelPoint);
        public abstract PointD ToPixelPoint(GeoPoint geoPoint);
    }

    /// <summary>
    /// X goes into the first GeoPoint constructor argument, the slot other code here fills with
    /// latitude. ToPixelPoint puts Latitude back into X and Longitude into Y, so a round trip
    /// returns the same numbers.
    /// </summary>
    public class EmptyPixelToGeoPointConverter : PixelToGeoPointConverter
    {
        public override GeoPoint ToGeoPoint(PointD pixelPoint)
        {
            return new GeoPoint(pixelPoint.X, pixelPoint.Y);
        }

        public override PointD ToPixelPoint(GeoPoint geoPoint)
        {
            return new PointD(geoPoint.Latitude, geoPoint.Longitude);
        }
    }

    public class Coordinate2DPolynominalTransform
    {
        readonly PolynominalD2 xTransform;
        readonly PolynominalD2 yTransform;

        public Coordinate2DPolynominalTransform(PolynominalD2 xTransform, PolynominalD2 yTransform)
        {
            this.xTransform = xTransform;
            this.yTransform = yTransform;
        }

        public PointD Transform(PointD pt)
        {
            return new PointD(xTransform.Calculate(pt.X, pt.Y), yTransform.Calculate(pt.X, pt.Y));
        }
    }

    /// <summary>
    /// Least-squares system for one fit. CalculateTransform indexes Matrix as [control point,
    /// coefficient], and X and Y hold one fitted value per control point.
    /// </summary>
    public class Transformation2DDefinition
    {
        readonly MatrixD matrix;
        readonly VectorD x;
        readonly VectorD y;

        public Transformation2DDefinition(int width, int height)
        {
            this.matrix = new MatrixD(width, height);
            this.x = new VectorD(height);
            this.y = new VectorD(height);
        }

        public MatrixD Matrix { get { return matrix; } }

        public VectorD X { get { return x; } }

        public VectorD Y { get { return y; } }
    }

    /// <summary>
    /// Geographic points travel as PointD with X = latitude and Y = longitude, both during fitting
    /// and in ToGeoPoint and ToPixelPoint.
    /// </summary>
    public class Polynominal2PixelToGeoPointConverter : PixelToGeoPointConverter
    {
        delegate PointD PointAccessorDelegate(ControlGeoPoint point);

        readonly Coordinate2DPolynominalTransform pixelToGeo;
        readonly Coordinate2DPolynominalTransform geoToPixel;

        /// <summary>
        /// Both fits run here, so too few points or a singular system throw
        /// InvalidOperationException from the constructor rather than from later conversions.
        /// </summary>
        public Polynominal2PixelToGeoPointConverter(ControlGeoPointCollection controlPoints)
        {
            this.pixelToGeo = CalculateTransform(controlPoints, GeoPointAccessor, PixelPointAccessor);
            this.geoToPixel = CalculateTransform(controlPoints, PixelPointAccessor, GeoPointAccessor);
        }

        PointD PixelPointAccessor(ControlGeoPoint point)
        {
            return point.PixelPoint;
        }

        PointD GeoPointAccessor(ControlGeoPoint point)
        {
            return new PointD(point.GeoPoint.Latitude, point.GeoPoint.Longitude);
        }

        /// <summary>
        /// Row i of the matrix holds each basis term x^a·y^b of the point from targetPointAccessor,
        /// and X and Y receive the point from sourcePointAccessor. The fitted polynomial therefore
        /// takes target coordinates in and gives source coordinates out. Example: 3 to 5 points
        /// allow order 1 with 3 coefficients, and 6 to 9 points allow order 2 with 6.
        /// </summary>
        Coordinate2DPolynominalTransform CalculateTransform(ControlGeoPointCollection controlPoints, 
            PointAccessorDelegate sourcePointAccessor, PointAccessorDelegate targetPointAccessor)
        {
            int cp = controlPoints.Count;
            int order = PolynominalD2.CalculateMaxOrder(cp);
            // Fewer than three points, an empty collection included, give order 0 or below.
            if (order < 1) throw new InvalidOperationException();
            int coeffCount = PolynominalD2.CalculateCoeffCount(order);

            Transformation2DDefinition definition = new Transformation2DDefinition(coeffCount, cp);

            for (int i = 0; i < cp; i++)
            {
                ControlGeoPoint controlPoint = controlPoints[i];
                PointD sourcePoint = sourcePointAccessor(controlPoint);
                definition.X[i] = sourcePoint.X;
                definition.Y[i] = sourcePoint.Y;

                PointD targetPoint = targetPointAccessor(controlPoint);
                PolynominalD2CalculatorBooster booster = PolynominalD2.GetCalculatorBooster(order);

                VectorD pX = booster.CalculateXValues(targetPoint.X);
                VectorD pY = booster.CalculateYValues(targetPoint.Y);

                MatrixD matrix = definition.Matrix;
                for (int j = 0; j < coeffCount; j++)
                    matrix[i, j] = pX[j] * pY[j];
            }
            return CreateTransform(definition);
        }

        /// <summary>
        /// Solves the normal equations: (AᵀA)⁻¹Aᵀ applied to the X and Y value vectors gives the
        /// coefficients that minimise the squared error over all control points.
        /// </summary>
        Coordinate2DPolynominalTransform CreateTransform(Transformation2DDefinition definition)
        {
            MatrixD transp = definition.Matrix.Transpose();
            MatrixD mul = transp * definition.Matrix;
            MatrixD inv = mul.Invert();
            // A null from Invert rejects the fit. AᵀA is singular, for example, when every control
            // point lies on one line in an order 1 fit.
            if (inv == null) 
                throw new InvalidOperationException();
            MatrixD result = inv * transp;
            // The one-argument constructor recovers the order from the coefficient count, which is
            // triangular here, so it equals the fitted order.
            return new Coordinate2DPolynominalTransform(
                new PolynominalD2(result * definition.X), 
                new PolynominalD2(result * definition.Y));
        }

        public override GeoPoint ToGeoPoint(PointD pixelPoint)
        {
            PointD pt = pixelToGeo.Transform(pixelPoint);
            return new GeoPoint(pt.X,pt.Y);
        }

        public override PointD ToPixelPoint(GeoPoint geoPoint)
        {
            return geoToPixel.Transform(new PointD(geoPoint.Latitude,geoPoint.Longitude));
        }
    }

    /// <summary>
    /// Square world image of 256·2^maxZoomLevel pixels per side with its origin at the top left.
    /// Projected (0, 0) sits at the image centre, and one pixel spans the equator's length divided
    /// by the side.
    /// </summary>
    public class SphericalMercatorPixelToGeoPointConverter : PixelToGeoPointConverter
    {
        readonly MercatorProjection projection;

        readonly double sidePixelCount;
        readonly double pixelSizeInMeters;

        public SphericalMercatorPixelToGeoPointConverter(GeoEllipsoid ellipsoid, int maxZoomLevel)
        {
            // This is an int shift: levels up to 22 stay positive, while 23 overflows to a
            // negative value.
            this.sidePixelCount = 256 << maxZoomLevel;
            this.projection = new MercatorProjection(ellipsoid, 0, 0, 0, 0);
            // For WGS84 at zoom 0 this is 2π·6378137 ≈ 40075017 over 256 pixels, about 156543 per
            // pixel.
            this.pixelSizeInMeters = 2 * Math.PI * projection.Ellipsoid.EquatorialRadius  / sidePixelCount;
        }

        /// <summary>
        /// Moves the origin to the image centre and flips Y, since pixel rows grow downward while
        /// northing grows upward. Example at zoom 0: pixel (128, 128) becomes (0, 0), which gives
        /// latitude 0 and longitude 0.
        /// </summary>
        public override GeoPoint ToGeoPoint(PointD pixelPoint)
        {
            return projection.ToGeoPoint(new PointD(
                pixelSizeInMeters * (pixelPoint.X - sidePixelCount / 2),
                pixelSizeInMeters * (sidePixelCount / 2 - pixelPoint.Y)));
        }

        public override PointD ToPixelPoint(GeoPoint geoPoint)
        {
            PointD projected = projection.FromGeoPoint(geoPoint);
            return new PointD(
                projected.X / pixelSizeInMeters + sidePixelCount / 2,
                sidePixelCount / 2 - projected.Y / pixelSizeInMeters);
        }
    }
 
    public class TransverseMercatorPoint
    {
        readonly double x;
        readonly double y;
        public TransverseMercatorPoint(double x, double y)
        {
            this.x = x;
            this.y = y;
        }
        public double X { get { return x; } }
        public double Y { get { return y; } }
    }
}
