// Stand-in for the Mapack matrix library: only the members ThemaG calls, with the numerics
// handed on to MathNet.Numerics.
using System.Linq;
using MathNet.Numerics.LinearAlgebra;

namespace Mapack
{
    /// <summary>
    /// A dense matrix of doubles.
    /// </summary>
    public class Matrix
    {
        internal readonly Matrix<double> m;

        public Matrix(int rows, int columns)
        {
            m = Matrix<double>.Build.Dense(rows, columns);
        }

        internal Matrix(Matrix<double> m)
        {
            this.m = m;
        }

        public double this[int row, int column]
        {
            get { return m[row, column]; }
            set { m[row, column] = value; }
        }

        public int Rows
        {
            get { return m.RowCount; }
        }

        public int Columns
        {
            get { return m.ColumnCount; }
        }

        public double Determinant
        {
            get { return m.Determinant(); }
        }

        /// <summary>
        /// X in this * X = rightHandSide (square matrix).
        /// </summary>
        public Matrix Solve(Matrix rightHandSide)
        {
            return new Matrix(m.Solve(rightHandSide.m));
        }
    }

    /// <summary>
    /// Only answers whether the columns are independent (tall matrices too).
    /// </summary>
    public class LuDecomposition
    {
        readonly bool nonSingular;

        public LuDecomposition(Matrix value)
        {
            // numerical rank from the singular values, with the usual max(n,k) * eps * s[0] tolerance
            double[] s = value.m.Svd(false).S.ToArray();
            double tol = System.Math.Max(value.Rows, value.Columns) * s[0] * 2.220446049250313e-16;
            nonSingular = s.Count(x => x > tol) == value.Columns;
        }

        public bool NonSingular
        {
            get { return nonSingular; }
        }
    }

    public class SingularValueDecomposition
    {
        readonly Matrix value;

        public SingularValueDecomposition(Matrix value)
        {
            this.value = value;
        }

        /// <summary>
        /// Least-squares X minimising |value * X - b| for each column of b.
        /// </summary>
        public Matrix Solve(Matrix b, out int rank, out int columns)
        {
            var svd = value.m.Svd(true);
            rank = svd.Rank;
            columns = value.Columns;
            return new Matrix(svd.Solve(b.m));
        }
    }
}
