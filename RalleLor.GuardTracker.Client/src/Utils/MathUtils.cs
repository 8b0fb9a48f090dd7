/*
 * Static 2D geometry helpers: tolerance-based double comparison, polygon vertices spaced evenly
 * around the origin, the direction angle from one point to another, integer clamping and squared
 * distance. CalcPolygon builds on CalcCircle, and CalcAbscissaAngle2D builds on CompareDoubles.
 */
using System.Drawing;
using System;

namespace RalleLor.GuardTracker.Client.Utils
{
	public static class MathUtils
	{
		const double epsilon = 0.001;
		static PointF CalcCircle(double radius, double angle)
		{
			double x = radius * Math.Cos(angle);
            double y = radius * Math.Sin(angle);
            return new PointF((float)x, (float)y);
		}
		public static int CompareDoubles(double x1, double x2, double epsilon)
		{
			double dif = x1 - x2;
			// Differences within epsilon count as equal, so with the default 0.001, comparing
			// 1.0005 with 1.0 returns 0.
			if (Math.Abs(dif) <= epsilon)
				return 0;
			return dif < 0 ? -1 : 1;
		}
		public static int CompareDoubles(double x1, double x2)
		{
			return CompareDoubles(x1, x2, epsilon);
		}
		public static PointF[] CalcPolygon(double startAngle, int count, double radius)
		{
			PointF[] res = new PointF[count];
            // The step is a full turn divided by count, so count 4 with startAngle 0 places the
            // points on the four axes.
            double startDelta = 2.0 * Math.PI / count;
			for (int i = 0; i < res.Length; i++)
			{
                res[i] = CalcCircle(radius, startAngle);
                startAngle += startDelta;
			}
			return res;
		}
		public static double CalcAbscissaAngle2D(Point p1, Point p2, double epsilon)
		{
			int cmpX = MathUtils.CompareDoubles(p1.X, p2.X, epsilon);
			int cmpY = MathUtils.CompareDoubles(p1.Y, p2.Y, epsilon);
			// Vertical and horizontal pairs are settled before Atan2, and identical points take
			// this branch and return -π/2.
			if (cmpX == 0)
				return cmpY >= 0 ? Math.PI / -2 : Math.PI / 2;
			if (cmpY == 0)
				return cmpX >= 0 ? Math.PI : 0;
			return Math.Atan2((double)(p2.Y - p1.Y), (double)(p2.X - p1.X));
		}
		public static int NormValue(int edge1, int edge2, int val)
		{
			int minEdgeVal = edge1 < edge2 ? edge1 : edge2;
			// The edges may come in either order, so NormValue(10, 2, 15) returns 10.
			int maxEdgeVal = minEdgeVal == edge1 ? edge2 : edge1;
			if (val < minEdgeVal)
				return minEdgeVal;
			if (val > maxEdgeVal)
				return maxEdgeVal;
			return val;
		}
		public static int CalcDistanceSquare(Point pt1, Point pt2)
		{
			int deltaX = pt1.X - pt2.X;
			int deltaY = pt1.Y - pt2.Y;
			// The square root is skipped, which is enough for comparing distances.
			return deltaX * deltaX + deltaY * deltaY;
		}
	}
}
