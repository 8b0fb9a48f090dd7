/*
 * Geodesic helpers on a fixed ellipsoid. CalcDistance runs the iterative Vincenty inverse formula
 * to find the distance between two latitude/longitude points, in the length unit of the axis
 * constants. Deviate shifts a point by degree offsets and folds the result back into normal ranges
 * through NormLon and NormLat. The ToDeg overloads turn degrees plus minutes into decimal degrees,
 * negated for southern or western hemispheres.
 */
using System;
using System.Linq;

namespace RalleLor.GuardTracker.Common.Maps
{
    //class taken from http://en.wikipedia.org/wiki/Vincenty's_formulae
    public sealed class GeoUtils
    {
        const double a = 6378245.0;                // length of semi-major axis of the ellipsoid (radius at equator)
        const double f = 0.003352329869259135;     // flattening of the ellipsoid 
        const double b = 6356863.018773047;        // b = (1 - f)a
        const double EPS = 5E-11;                // accuracy (min value to check for zero)

        const int RECORD_SIZE = 48;

        /// <summary>
        /// Returns 0 when the values lie within epsilon of each other, and otherwise the sign of d1
        /// - d2. For example, 1.0 and 1.00000001 with epsilon 1e-7 compare equal.
        /// </summary>
        static int CompareDoubles(double d1, double d2, double epsilon)
        {
            double delta = d1 - d2;
            if(Math.Abs(delta) <= epsilon) return 0;
            return Math.Sign(delta);
        }

        /// <summary>Converst lattitude to normalizedformat (-90..90)</summary>
        static void NormLat(double oldLat, double oldLon,
                    out double newLat, out double newLon)
        {
            // Folding across a pole mirrors the latitude and moves the longitude to the opposite
            // meridian. For example, latitude 100 becomes 80, and longitude 30 turns into 210,
            // which NormLon wraps to -150.
            if (oldLat > 90)
            { //+90<lat<=+270
                newLat = 180 - oldLat;
                newLon = NormLon(oldLon + 180.0);
            }
            else if (oldLat < -90)
            { //-270<=lat<-90
                newLat = -180 - oldLat;
                newLon = NormLon(oldLon + 180.0);
            }
            else
            {
                newLat = oldLat;
                newLon = oldLon;
            }
        }

        /// <summary>Converst longitude to normalized format (-180..180)</summary>
        static double NormLon(double lon)
        {
            // Applies a single 360-degree shift, so only values within -540..540 land in range;
            // for example, 190 gives -170. Exactly ±180 is returned unchanged.
            if (lon > 180) return lon - 360.0;
            if (lon < -180) return lon + 360.0;
            return lon;
        }


        public static double? CalcDistance(double lat1, double lon1, double lat2, double lon2)
        {
            const double EPSILON_DEGREE = 0.0000001;
        
            // Points closer than 1e-7 degrees in both coordinates return 0 at once, so coincident
            // points never enter the iteration.
            if (CompareDoubles(lat1, lat2, EPSILON_DEGREE) == 0 && CompareDoubles(lon1, lon2, EPSILON_DEGREE) == 0)
            {
                return 0;
            }
            
            try
            {
                // The inputs are in degrees, and this factor converts them to radians for the
                // trigonometric calls.
                lon1 *= 0.017453292519943295;
                lat1 *= 0.017453292519943295;
                lon2 *= 0.017453292519943295;
                lat2 *= 0.017453292519943295;

                double A, B, C, D;
                // Reduced latitudes: each tangent is scaled by 1 - f and turned back into an angle
                // with Atan before its sine and cosine are taken.
                double U1 = (1 - f) * Math.Tan(lat1);
                double U2 = (1 - f) * Math.Tan(lat2);
                double U1a = Math.Atan(U1);
                double U2a = Math.Atan(U2);
                double sinU1 = Math.Sin(U1a);
                double cosU1 = Math.Cos(U1a);
                double sinU2 = Math.Sin(U2a);
                double cosU2 = Math.Cos(U2a);
                D = lon2 - lon1;
                
                double L = D;
                double Lb;
                double sinL, cosL;
                double sinSqOmega, cosOmega, tanOmega, omega;
                double sinAlpha;
                double cos2Omega_m;
                double uSq;
                do
                {
                    Lb = L;

                    sinL = Math.Sin(L);
                    cosL = Math.Cos(L);
                    
                    sinSqOmega = cosU2 * sinL * cosU2 * sinL + (cosU1 * sinU2 - sinU1 * cosU2 * cosL) * (cosU1 * sinU2 - sinU1 * cosU2 * cosL);

                    cosOmega = sinU1 * sinU2 + cosU1 * cosU2 * cosL;
                    tanOmega = Math.Sqrt(sinSqOmega) / cosOmega;
                    // Atan alone covers only -pi/2..pi/2, so when the tangent is not positive, pi
                    // is added to place the angle in the upper half.
                    if (tanOmega > 0)
                        omega = Math.Atan(tanOmega);
                    else
                        omega = Math.Atan(tanOmega) + Math.PI;

                    // When sinSqOmega is zero, sinAlpha is set to 0 instead of dividing by zero.
                    if (sinSqOmega == 0)
                        sinAlpha = 0;
                    else
                        sinAlpha = cosU1 * cosU2 * sinL / Math.Sqrt(sinSqOmega);

                    // cos² alpha is zero for a geodesic along the equator, and cos2Omega_m is then
                    // set to 0 rather than divided by zero.
                    if (Math.Cos(Math.Asin(sinAlpha)) * Math.Cos(Math.Asin(sinAlpha)) == 0)
                        cos2Omega_m = 0;
                    else
                        cos2Omega_m = cosOmega - 2 * sinU1 * sinU2 / (Math.Cos(Math.Asin(sinAlpha)) * Math.Cos(Math.Asin(sinAlpha)));
                    C = f / 16 * Math.Cos(Math.Asin(sinAlpha)) * Math.Cos(Math.Asin(sinAlpha)) * (4 + f * (4 - 3 * Math.Cos(Math.Asin(sinAlpha)) * Math.Cos(Math.Asin(sinAlpha))));
                    // Computes the next lambda from the current alpha and sigma terms; the loop
                    // repeats until lambda changes by less than EPS between passes.
                    L = D + (1 - C) * f * sinAlpha * (Math.Acos(cosOmega) + C * Math.Sin(Math.Acos(cosOmega)) * (cos2Omega_m + C * cosOmega * (-1 + 2 * cos2Omega_m * cos2Omega_m)));

                }
                while (Math.Abs(L - Lb) >= EPS);

                // After convergence, the series terms A and B are built from uSq and give the
                // distance as b·A·(sigma − delta sigma).
                uSq = Math.Cos(Math.Asin(sinAlpha)) * Math.Cos(Math.Asin(sinAlpha)) * 2.723018405806172e+11 / 4.040970743944438e+13;
                A = 1 + uSq / 16384 * (4096 + uSq * (-768 + uSq * (320 - 175 * uSq)));
                B = uSq / 1024 * (256 + uSq * (-128 + uSq * (74 - 47 * uSq)));
                double omega1 = B * Math.Sqrt(sinSqOmega) * (cos2Omega_m + B / 4 * (cosOmega * (-1 + 2 * cos2Omega_m * cos2Omega_m) - B / 6 * cos2Omega_m * (-3 + 4 * sinSqOmega) * (-3 + 4 * cos2Omega_m * cos2Omega_m)));
                return b * A * (omega - omega1);
            }
            catch (ArithmeticException)
            {
                // Any ArithmeticException raised during the computation is reported as null
                // instead of being thrown.
                return null;
            }
        }

        /// <summary>
        /// Longitude is shifted and wrapped first, and then latitude is folded, which can move the
        /// longitude by 180 degrees again. For example, latitude 80 plus 20 at longitude 10 gives
        /// latitude 80 and longitude -170.
        /// </summary>
        public static void Deviate(double oldLat, double oldLon, double deltaLat, double deltaLon,
            out double newLat, out double newLon)
        {
            NormLat(oldLat + deltaLat,
                NormLon(oldLon + deltaLon),
                out newLat, out newLon);
        }

        /// <summary>
        /// Преобразовывает градусы и минуты с применением полушария
        /// </summary>
        /// <param name="dd">градусы</param>
        /// <param name="mm">минуты</param>
        /// <param name="hemisphere">полушарие</param>
        public static double ToDeg(double dd, double mm, string hemisphere)
        {
            // Only the exact uppercase strings "S" and "W" negate the result; any other value,
            // null included, keeps it positive. For example, 55, 30, "S" gives -55.5.
            double deg = ToDeg(dd, mm);

            // Учтем полушарие
            if (hemisphere == "S" || hemisphere == "W")
                return -deg;

            return deg;
        }


        /// <summary>
        /// Преобразовывает градусы и минуты в градусы. Полушарие учитывается лишь минусом
        /// </summary>
        /// <param name="dd">градусы</param>
        /// <param name="mm">минуты</param>
        public static double ToDeg(double dd, double mm)
        {
            // Minutes count as sixtieths of a degree, so 37 and 45 give 37.75.
            return dd + mm / 60;
        }
    }
}
