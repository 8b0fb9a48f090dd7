/*
 * Provides fixed-length vectors, bivariate polynomials up to a given total order, and conversion
 * between degrees and radians. Coefficients are ordered by total degree and, within one degree, by
 * rising power of y, so order 2 has the terms 1, x, y, x², xy, y². Each order's exponent tables
 * are built once in a PolynominalD2CalculatorBooster and cached in a static dictionary. That cache
 * is shared by evaluation and by the fitting code.
 */
using System;
using System.Collections.Generic;

namespace RalleLor.MathLib
{
    #region Matrices
    public class VectorI
    {
        readonly int[] values;

        public VectorI(int length)
        {
            this.values = new int[length];
        }

        public int this[int index] { get { return values[index]; } set { values[index] = value; } }
        public int Length { get { return values.Length; } }
    }

    /// <summary>
    /// Fixed length over an array that starts zeroed; indexes outside 0 to Length − 1 throw.
    /// </summary>
    public class VectorD
    {
        readonly double[] values;

        public VectorD(int length)
        {
            this.values = new double[length];
        }

        public double this[int index] { get { return values[index]; } set { values[index] = value; } }
        public int Length { get { return values.Length; } }
    }
    #endregion

    public class PolynominalD2
    {
        #region Static
        readonly static Dictionary<int, PolynominalD2CalculatorBooster> boosters = new Dictionary<int, PolynominalD2CalculatorBooster>();
        #endregion

        readonly VectorD coeffs;
        readonly int order;

        public PolynominalD2(VectorD coeffs)
            :this(coeffs, CalculateMaxOrder(coeffs.Length))
        {
        }

        /// <summary>
        /// Calculate reads one basis term per coefficient, so coeffs.Length must not exceed
        /// CalculateCoeffCount(order).
        /// </summary>
        public PolynominalD2(VectorD coeffs, int order)
        {
            this.coeffs = coeffs;
            this.order = order;
        }

        internal static PolynominalD2CalculatorBooster GetCalculatorBooster(int order)
        {
            PolynominalD2CalculatorBooster booster;
            if (!boosters.TryGetValue(order, out booster))
            {
                booster = new PolynominalD2CalculatorBooster(order);
                boosters.Add(order, booster);
            }
            return booster;
        }

        /// <summary>
        /// Non-triangular counts round down. 6 gives (7 − 3)/2 = 2; 7 and 9 give 2.27 and 2.77,
        /// floored to 2; 10 gives 3; counts below 3 give 0 or less.
        /// </summary>
        public static int CalculateMaxOrder(int coeffCount)
        {
            // CoeffCount = (Order + 1)(Order + 2) / 2
            // Solve[CoeffCount == (Order + 1)(Order + 2) / 2, Order]
            double order = (Math.Sqrt(8 * coeffCount + 1) - 3) / 2;
            return (int)Math.Floor(order);
        }

        public static int CalculateCoeffCount(int order)
        {
            return (order + 1) * (order + 2) / 2;
        }

        /// <summary>
        /// Sums coeffs[i]·x^a·y^b over the terms. Example: order 1 with [c0, c1, c2] at (2, 3)
        /// gives c0 + 2·c1 + 3·c2.
        /// </summary>
        public double Calculate(double x, double y)
        {
            PolynominalD2CalculatorBooster booster = GetCalculatorBooster(this.order);
            VectorD pX = booster.CalculateXValues(x);
            VectorD pY = booster.CalculateYValues(y);
            double result = 0;
            for (int i = 0, n = this.coeffs.Length; i < n; i++)
                result += this.coeffs[i] * pX[i] * pY[i];
            return result;
        }
    }

    /// <summary>
    /// Maps each coefficient index to its exponents of x and y, so evaluating a point needs only
    /// order + 1 powers per variable.
    /// </summary>
    public class PolynominalD2CalculatorBooster
    {
        int order, coeffCount;
        List<List<int>> powerIndicesA;
        List<List<int>> powerIndicesB;

        public PolynominalD2CalculatorBooster(int order)
        {
            this.order = order;
            this.coeffCount = PolynominalD2.CalculateCoeffCount(order);
            CalculatePowerIndices(order);
        }

        /// <summary>
        /// The term index runs over total degree i and y exponent j, with x exponent i − j. For
        /// order 1, vectorA is [0, 1, 0] and vectorB is [0, 0, 1].
        /// </summary>
        void CalculatePowerIndices(int order)
        {
            VectorI vectorA = new VectorI(coeffCount);
            VectorI vectorB = new VectorI(coeffCount);

            int index = 0;
            for (int i = 0; i <= order; i++)
                for (int j = 0; j <= i; j++)
                {
                    vectorA[index] = i - j;
                    vectorB[index] = j;
                    ++index;
                }
            this.powerIndicesA = CalculatePowerIndices(vectorA, order);
            this.powerIndicesB = CalculatePowerIndices(vectorB, order);
        }

        /// <summary>
        /// Lists term indices per exponent. For the order 1 vectorA, slot 0 gets terms 0 and 2, and
        /// slot 1 gets term 1.
        /// </summary>
        List<List<int>> CalculatePowerIndices(VectorI powers, int order)
        {
            List<List<int>> result = new List<List<int>>(order + 1);
            for (int i = 0; i <= order; i++) 
                result.Add(new List<int>());
            int count = powers.Length;
            for (int i = 0; i < count; i++) 
                result[powers[i]].Add(i);
            return result;
        }

        VectorD CalculateSequentialPowers(double value, int order)
        {
            double current = 1;
            VectorD result = new VectorD(order + 1);
            for (int i = 0; i <= order; i++)
            {
                result[i] = current;
                current *= value;
            }
            return result;
        }

        /// <summary>
        /// Copies each power into every term that uses it. Example for order 1: CalculateXValues(2)
        /// gives [1, 2, 1] and CalculateYValues(3) gives [1, 1, 3]. Their element-wise product, [1,
        /// 2, 3], is the basis.
        /// </summary>
        VectorD RollupPowersVector(List<List<int>> powerIndices, VectorD sequentialPowers, int n)
        {
            VectorD result = new VectorD(n);
            int count = powerIndices.Count;
            for (int i = 0; i < count; i++)
            {
                int innerCount = powerIndices[i].Count;
                for (int j = 0; j < innerCount; j++)
                    result[powerIndices[i][j]] = sequentialPowers[i];
            }
            return result;
        }

        public VectorD CalculateXValues(double x)
        {
            VectorD sp = CalculateSequentialPowers(x,order);
            return RollupPowersVector(powerIndicesA, sp, coeffCount);
        }

        public VectorD CalculateYValues(double y)
        {
            VectorD sp = CalculateSequentialPowers(y, order);
            return RollupPowersVector(powerIndicesB, sp, coeffCount);
        }
    }
}

namespace RalleLor.MathLib
{
    public static class Units
    {
        public static double DegreesToRadians(double value) { return value * Math.PI / 180; }

        public static double RadiansToDegrees(double value) { return value * 180 / Math.PI; }
    }
}
