/*
 * Dense matrix of doubles backed by a two-dimensional array indexed [row, column], with
 * arithmetic, transpose, copy and inversion. The checked operators verify that dimensions match
 * and throw InvalidOperationException otherwise, then call the matching Unsafe method, which does
 * no check. Arithmetic, Transpose and Clone each build a new matrix, while Invert works on this
 * instance itself through Algorithms.
 */
namespace RalleLor.MathLib {
    using System;
    using System.Runtime.CompilerServices;

    public class MatrixD {
        private readonly double[,] values;

        /// <summary>
        /// Arguments are width then height, but the array is allocated height by width so that the
        /// first index is the row.
        /// </summary>
        public MatrixD(int width, int height) {
            this.values = new double[height, width];
        }

        public double this[int row, int col] {
            get {
                return this.values[row, col];
            }
            set {
                this.values[row, col] = value;
            }
        }

        /// <summary>
        /// Width is the column count, which is the array's second dimension.
        /// </summary>
        public int Width {
            get {
                return this.values.GetLength(1);
            }
        }

        public int Height {
            get {
                return this.values.GetLength(0);
            }
        }

        /// <summary>
        /// Used by the LU factorization to move a pivot row into place.
        /// </summary>
        internal void ExchangeRows(int r1, int r2) {
            int width = this.Width;
            for (int i = 0; i < width; i++) {
                double temp = this.values[r1, i];
                this.values[r1, i] = this.values[r2, i];
                this.values[r2, i] = temp;
            }
        }

        internal void MultiplyColumn(int columnIndex, double multiplier) {
            this.MultiplyColumn(columnIndex, multiplier, 0, this.Height);
        }

        /// <summary>
        /// Scales rows from..to-1 of one column; the two-argument overload covers the whole column.
        /// </summary>
        internal void MultiplyColumn(int columnIndex, double multiplier, int from, int to) {
            for (int i = from; i < to; i++) {
                this.values[i, columnIndex] *= multiplier;
            }
        }

        /// <summary>
        /// Dot product of one row with v; it reads v at every column index, so v must have at least
        /// Width entries.
        /// </summary>
        protected internal double Multiply(int rowIndex, VectorD v) {
            double sum = 0.0;
            for (int i = 0; i < this.Width; i++) {
                sum += this.values[rowIndex, i] * v[i];
            }
            return sum;
        }

        public static VectorD operator *(MatrixD m1, VectorD v) {
            if (v.Length != m1.Width) {
                throw new InvalidOperationException();
            }
            return m1.MultiplyUnsafe(v);
        }

        public static MatrixD operator *(MatrixD m1, MatrixD m2) {
            if (m1.Width != m2.Height) {
                throw new InvalidOperationException();
            }
            return m1.MultiplyUnsafe(m2);
        }

        public static MatrixD operator +(MatrixD m1, MatrixD m2) {
            if ((m1.Width != m2.Width) || (m1.Height != m2.Height)) {
                throw new InvalidOperationException();
            }
            return m1.AddUnsafe(m2);
        }

        public static MatrixD operator -(MatrixD m1, MatrixD m2) {
            if ((m1.Width != m2.Width) || (m1.Height != m2.Height)) {
                throw new InvalidOperationException();
            }
            return m1.SubtractUnsafe(m2);
        }

        /// <summary>
        /// The result takes this matrix's row count and the argument's column count. Without the
        /// operator's check, the argument's height must be at least this Width or the indexer
        /// throws.
        /// </summary>
        public MatrixD MultiplyUnsafe(MatrixD matrix) {
            MatrixD result = new MatrixD(matrix.Width, this.Height);
            for (int rowIndex = 0; rowIndex < result.Height; rowIndex++) {
                for (int columnIndex = 0; columnIndex < result.Width; columnIndex++) {
                    double sum = 0.0;
                    for (int k = 0; k < this.Width; k++) {
                        sum += this.values[rowIndex, k] * matrix[k, columnIndex];
                    }
                    result[rowIndex, columnIndex] = sum;
                }
            }
            return result;
        }

        /// <summary>
        /// Returns a vector of Height entries, each the product of one row with v.
        /// </summary>
        public VectorD MultiplyUnsafe(VectorD v) {
            VectorD result = new VectorD(this.Height);
            for (int rowIndex = 0; rowIndex < this.Height; rowIndex++) {
                result[rowIndex] = this.Multiply(rowIndex, v);
            }
            return result;
        }

        public MatrixD AddUnsafe(MatrixD matrix) {
            MatrixD result = new MatrixD(this.Width, this.Height);
            for (int rowIndex = 0; rowIndex < this.Height; rowIndex++) {
                for (int columnIndex = 0; columnIndex < this.Width; columnIndex++) {
                    result[rowIndex, columnIndex] = this.values[rowIndex, columnIndex] + matrix[rowIndex, columnIndex];
                }
            }
            return result;
        }

        public MatrixD SubtractUnsafe(MatrixD matrix) {
            MatrixD result = new MatrixD(this.Width, this.Height);
            for (int rowIndex = 0; rowIndex < this.Height; rowIndex++) {
                for (int columnIndex = 0; columnIndex < this.Width; columnIndex++) {
                    result[rowIndex, columnIndex] = this.values[rowIndex, columnIndex] - matrix[rowIndex, columnIndex];
                }
            }
            return result;
        }

        /// <summary>
        /// Factors and inverts this matrix in place, so the returned matrix is this same instance
        /// and the original values are lost; Clone first to keep them. Returns null when U has a
        /// zero diagonal entry, with this matrix left partly overwritten.
        /// </summary>
        public MatrixD Invert() {
            LUDecompositionD lu = Algorithms.CreateLUDecomposition(this);
            if (!Algorithms.Invert(lu)) {
                return null;
            }
            return lu.LU;
        }

        public MatrixD Transpose() {
            // Width and height swap, so a 2 by 3 matrix becomes 3 by 2.
            MatrixD result = new MatrixD(this.Height, this.Width);
            for (int rowIndex = 0; rowIndex < this.Height; rowIndex++) {
                for (int columnIndex = 0; columnIndex < this.Width; columnIndex++) {
                    result[columnIndex, rowIndex] = this.values[rowIndex, columnIndex];
                }
            }
            return result;
        }

        public MatrixD Clone() {
            // Copies every element into a new array, so the copy and the original can change
            // independently.
            MatrixD result = new MatrixD(this.Width, this.Height);
            for (int rowIndex = 0; rowIndex < this.Height; rowIndex++) {
                for (int columnIndex = 0; columnIndex < this.Width; columnIndex++) {
                    result[rowIndex, columnIndex] = this.values[rowIndex, columnIndex];
                }
            }
            return result;
        }
    }
}
