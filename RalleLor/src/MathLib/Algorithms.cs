/*
 * Dense linear algebra on MatrixD, done in place: LU factorization with partial row pivoting,
 * solving a linear system from the factors, and inverting a matrix from its factors.
 * CreateLUDecomposition overwrites its argument. The strict lower part then holds the multipliers
 * of a unit lower triangular L, the upper part holds U, and each row exchange is recorded in
 * Pivots. LinearSolve and Invert both read that combined matrix and pivot list, so a decomposition
 * must exist before either is called. Invert then overwrites the factors with the inverse.
 */
namespace RalleLor.MathLib {
    using System;
    using System.Runtime.CompilerServices;

    public static class Algorithms {
        /// <summary>
        /// Works column by column: pick the largest-magnitude entry at or below the diagonal, swap
        /// it up, divide the entries beneath it by it to get the multipliers, then subtract
        /// multiples of the pivot row from the rows below. Example with [[1,2],[3,4]]: row 1 is
        /// chosen, giving [[3,4],[1,2]], the multiplier 1/3 replaces the 1, and the remaining entry
        /// becomes 2 - 4/3 = 2/3, so LU ends as [[3,4],[1/3,2/3]] with pivots [1,1].
        /// </summary>
        public static LUDecompositionD CreateLUDecomposition(MatrixD matrix) {
            LUDecompositionD d = new LUDecompositionD(matrix);
            int height = matrix.Height;
            int width = matrix.Width;
            int pivotCount = Math.Min(width, height);
            for (int i = 0; i < pivotCount; i++) {
                int rowIndex = FindRowIndexOfMaxAbsoluteElement(matrix, i, i, height);
                // The pivot row is recorded even when nothing is swapped, so Pivots[i] == i marks
                // a step with no exchange.
                d.Pivots[i] = rowIndex;
                // A zero here means every candidate in the column is zero. The scaling is skipped
                // to avoid dividing by zero, and the elimination below then subtracts zero
                // multiples, leaving those rows unchanged.
                if (matrix[rowIndex, i] != 0.0) {
                    if (rowIndex != i) {
                        matrix.ExchangeRows(rowIndex, i);
                    }
                    if (i < height) {
                        matrix.MultiplyColumn(i, 1.0 / matrix[i, i], i + 1, height);
                    }
                }
                if (i < pivotCount) {
                    int startColumn = i + 1;
                    for (int j = i + 1; j < height; j++) {
                        double factor = matrix[j, i];
                        // Only columns right of i are updated, because column i below the diagonal
                        // now stores the multipliers for L.
                        for (int k = startColumn; k < width; k++) {
                            matrix[j, k] -= factor * matrix[i, k];
                        }
                    }
                }
            }
            return d;
        }

        /// <summary>
        /// Scans rows from..to-1 of one column. The strict comparison keeps the first row on ties,
        /// so the diagonal row stays in place when it is already among the largest.
        /// </summary>
        private static int FindRowIndexOfMaxAbsoluteElement(MatrixD matrix, int columnIndex, int from, int to) {
            int maxIndex = from;
            for (int i = from + 1; i < to; i++) {
                if (Math.Abs(matrix[i, columnIndex]) > Math.Abs(matrix[maxIndex, columnIndex])) {
                    maxIndex = i;
                }
            }
            return maxIndex;
        }

        /// <summary>
        /// Solves A x = b from the factors of A, first by forward substitution with the unit lower
        /// L, then by back substitution with U. b is permuted in place, so the caller's vector is
        /// changed.
        /// </summary>
        public static VectorD LinearSolve(LUDecompositionD decomposition, VectorD b) {
            MatrixD lu = decomposition.LU;
            VectorI pivots = decomposition.Pivots;
            ApplyPivot(b, pivots);
            int length = b.Length;
            double[] y = new double[length];
            VectorD x = new VectorD(length);
            // L has an implicit unit diagonal, so the forward step needs no division: each y[i] is
            // b[i] minus the terms already known.
            y[0] = b[0];
            for (int i = 1; i < length; i++) {
                double sum = 0.0;
                for (int k = i - 1; k >= 0; k--) {
                    sum += lu[i, k] * y[k];
                }
                y[i] = b[i] - sum;
            }
            // Back substitution runs from the last row upward, dividing by U's diagonal. A zero
            // diagonal gives an infinity or NaN under double arithmetic rather than an exception.
            x[length - 1] = y[length - 1] / lu[length - 1, length - 1];
            for (int j = length - 2; j >= 0; j--) {
                double sum = 0.0;
                for (int k = j + 1; k < length; k++) {
                    sum += lu[j, k] * x[k];
                }
                x[j] = (y[j] - sum) / lu[j, j];
            }
            return x;
        }

        /// <summary>
        /// Replays the row exchanges in the same increasing order the factorization made them;
        /// swapping in another order would produce a different permutation.
        /// </summary>
        private static void ApplyPivot(VectorD target, VectorI pivots) {
            int length = target.Length;
            for (int i = 0; i < length; i++) {
                if (pivots[i] != i) {
                    double temp = target[i];
                    target[i] = target[pivots[i]];
                    target[pivots[i]] = temp;
                }
            }
        }

        /// <summary>
        /// Replaces the factors with the inverse of the original matrix. U is inverted in place
        /// first. Each column is then multiplied through by the inverse of L, from the last column
        /// to the first. Finally the row exchanges are undone as column exchanges in reverse order.
        /// Returns false when U has a zero diagonal entry, in which case the matrix may already be
        /// partly overwritten.
        /// </summary>
        public static bool Invert(LUDecompositionD lu) {
            MatrixD a = lu.LU;
            VectorI pivots = lu.Pivots;
            int size = pivots.Length;
            int pivot = 0;
            double sum = 0.0;
            int k = 0;
            if (size == 0) {
                return true;
            }
            double[] t = new double[size];
            if (!InvertUpperTriangular(a)) {
                return false;
            }
            int column = size - 1;
            while (column >= 0) {
                // Moves this column's L multipliers into t and clears them, so the column holds
                // only U-inverse entries before the already finished columns to its right are
                // folded in.
                for (int i = column + 1; i <= (size - 1); i++) {
                    t[i] = a[i, column];
                    a[i, column] = 0.0;
                }
                if (column < (size - 1)) {
                    for (int j = 0; j <= (size - 1); j++) {
                        sum = 0.0;
                        k = column + 1;
                        while (k <= (size - 1)) {
                            sum += a[j, k] * t[k];
                            k++;
                        }
                        a[j, column] = a[j, column] - sum;
                    }
                }
                column--;
            }
            // Starts at size - 2 because the last pivot search covers only the last row, so that
            // pivot always equals its own index. Going in reverse undoes the last exchange first.
            for (column = size - 2; column >= 0; column--) {
                pivot = pivots[column];
                if (pivot != column) {
                    for (k = 0; k < size; k++) {
                        t[k] = a[k, column];
                    }
                    for (k = 0; k < size; k++) {
                        a[k, column] = a[k, pivot];
                    }
                    for (k = 0; k < size; k++) {
                        a[k, pivot] = t[k];
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Inverts an upper triangular matrix in place, one column at a time. The diagonal entry is
        /// replaced by its reciprocal, and the entries above it become the already inverted
        /// upper-left block times the old column, scaled by minus the new diagonal. Example
        /// [[2,4],[0,4]]: column 0 gives 0.5; column 1 gives 0.25, then 0.5 * 4 = 2 scaled by
        /// -0.25, so the result is [[0.5,-0.5],[0,0.25]]. Entries below the diagonal are neither
        /// read nor written. Stops with false at the first zero diagonal, leaving earlier columns
        /// already inverted.
        /// </summary>
        public static bool InvertUpperTriangular(MatrixD a) {
            int row;
            int column;
            int k;
            int width = a.Width;
            double[] columnValues = new double[width];
            for (column = 0; column < width; column++) {
                if (a[column, column] == 0.0) {
                    return false;
                }
                a[column, column] = 1.0 / a[column, column];
                double diagonalFactor = -a[column, column];
                if (column > 0) {
                    for (k = 0; k < column; k++) {
                        // The old column is copied first because the loop below overwrites it
                        // while still needing its original values.
                        columnValues[k] = a[k, column];
                    }
                    double sum = 0.0;
                    for (row = 0; row < column; row++) {
                        if (row < (column - 1)) {
                            sum = 0.0;
                            for (k = row + 1; k < column; k++) {
                                sum += a[row, k] * columnValues[k];
                            }
                        }
                        else {
                            sum = 0.0;
                        }
                        a[row, column] = sum + (a[row, row] * columnValues[row]);
                    }
                    for (k = 0; k < column; k++) {
                        a[k, column] = diagonalFactor * a[k, column];
                    }
                }
            }
            return true;
        }
    }
}
