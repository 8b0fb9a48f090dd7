/*
 * Pairs a matrix with a pivot list sized to the smaller of its dimensions; the matrix is held by
 * reference, so factoring it through LU changes the caller's matrix.
 */
namespace RalleLor.MathLib {
    using System;

    public class LUDecompositionD {
        private readonly MatrixD lu;
        private readonly VectorI pivots;

        public LUDecompositionD(MatrixD source) {
            this.lu = source;
            this.pivots = new VectorI(Math.Min(source.Width, source.Height));
        }

        public MatrixD LU {
            get {
                return this.lu;
            }
        }

        public VectorI Pivots {
            get {
                return this.pivots;
            }
        }
    }
}
