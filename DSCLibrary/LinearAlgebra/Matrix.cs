using System;

namespace LinearAlgebra
{
	/// <summary>
	/// A dense matrix of doubles, with the arithmetic used by the regression fits, the cubic
	/// spline fits and the stress model.
	/// </summary>
	public class Matrix
	{
		private double[,] values;

		public double[,] Values
		{
			get { return values; }
			set { values = value; }
		}

		/// <summary>
		/// A rows by columns matrix filled with zeros.
		/// </summary>
		public Matrix(int rows, int columns)
		{
			values = new double[rows, columns];
		}

		/// <summary>
		/// A copy that shares no storage with m.
		/// </summary>
		public Matrix(Matrix m)
		{
			values = (double[,])m.Values.Clone();
		}

		public static Matrix operator *(Matrix a, Matrix b)
		{
			Matrix c = new Matrix(a.values.GetLength(0), b.values.GetLength(1));
			for (int i = 0; i < a.values.GetLength(0); i++)
			{
				for (int j = 0; j < b.values.GetLength(1); j++)
				{
					double sum = 0;
					for (int k = 0; k < a.values.GetLength(1); k++)
						sum += a.values[i, k] * b.values[k, j];
					c.values[i, j] = sum;
				}
			}
			return c;
		}

		public static Matrix operator *(double s, Matrix a)
		{
			Matrix c = new Matrix(a.values.GetLength(0), a.values.GetLength(1));
			for (int i = 0; i < a.values.GetLength(0); i++)
				for (int j = 0; j < a.values.GetLength(1); j++)
					c.values[i, j] = s * a.values[i, j];
			return c;
		}

		public static Matrix operator *(Matrix a, double s)
		{
			return s * a;
		}

		public static Matrix operator /(Matrix a, double s)
		{
			return (1.0 / s) * a;
		}

		public static Matrix operator +(Matrix a, Matrix b)
		{
			Matrix c = new Matrix(a.values.GetLength(0), a.values.GetLength(1));
			for (int i = 0; i < a.values.GetLength(0); i++)
				for (int j = 0; j < a.values.GetLength(1); j++)
					c.values[i, j] = a.values[i, j] + b.values[i, j];
			return c;
		}

		public static Matrix operator -(Matrix a, Matrix b)
		{
			return a + (-1.0 * b);
		}

		/// <summary>
		/// a ^ -1 is the inverse of a; other powers multiply a by itself, and 0 gives the identity.
		/// </summary>
		public static Matrix operator ^(Matrix a, int power)
		{
			if (power < 0)
				return a.Invert() ^ (-power);
			Matrix c = new Matrix(a.values.GetLength(0), a.values.GetLength(1));
			c.Identity();
			for (int i = 0; i < power; i++)
				c = c * a;
			return c;
		}

		/// <summary>
		/// a ^ "T" is the transpose of a.
		/// </summary>
		public static Matrix operator ^(Matrix a, string operation)
		{
			if (operation != "T")
				throw new ArgumentException("Unknown matrix operation: " + operation);
			Matrix c = new Matrix(a.values.GetLength(1), a.values.GetLength(0));
			for (int i = 0; i < a.values.GetLength(0); i++)
				for (int j = 0; j < a.values.GetLength(1); j++)
					c.values[j, i] = a.values[i, j];
			return c;
		}

		/// <summary>
		/// Returns a new inverse by Gauss-Jordan elimination with partial pivoting. A singular
		/// matrix gives a matrix of NaN.
		/// </summary>
		public Matrix Invert()
		{
			int n = values.GetLength(0);
			Matrix a = new Matrix(this);
			Matrix inverse = new Matrix(n, n);
			inverse.Identity();
			for (int col = 0; col < n; col++)
			{
				int pivot = col;
				for (int i = col + 1; i < n; i++)
					if (Math.Abs(a.values[i, col]) > Math.Abs(a.values[pivot, col]))
						pivot = i;
				if (a.values[pivot, col] == 0)
					return inverse.SetNaN();
				for (int j = 0; j < n; j++)
				{
					double swap = a.values[col, j];
					a.values[col, j] = a.values[pivot, j];
					a.values[pivot, j] = swap;
					swap = inverse.values[col, j];
					inverse.values[col, j] = inverse.values[pivot, j];
					inverse.values[pivot, j] = swap;
				}
				double scale = a.values[col, col];
				for (int j = 0; j < n; j++)
				{
					a.values[col, j] /= scale;
					inverse.values[col, j] /= scale;
				}
				for (int i = 0; i < n; i++)
				{
					if (i == col)
						continue;
					double factor = a.values[i, col];
					for (int j = 0; j < n; j++)
					{
						a.values[i, j] -= factor * a.values[col, j];
						inverse.values[i, j] -= factor * inverse.values[col, j];
					}
				}
			}
			return inverse;
		}

		public double Trace()
		{
			double sum = 0;
			for (int i = 0; i < Math.Min(values.GetLength(0), values.GetLength(1)); i++)
				sum += values[i, i];
			return sum;
		}

		/// <summary>
		/// The determinant of the 3x3 matrix m.
		/// </summary>
		public double Det3x3(Matrix m)
		{
			double[,] v = m.Values;
			return v[0, 0] * (v[1, 1] * v[2, 2] - v[1, 2] * v[2, 1])
				- v[0, 1] * (v[1, 0] * v[2, 2] - v[1, 2] * v[2, 0])
				+ v[0, 2] * (v[1, 0] * v[2, 1] - v[1, 1] * v[2, 0]);
		}

		/// <summary>
		/// Makes this matrix the identity, in place.
		/// </summary>
		public void Identity()
		{
			for (int i = 0; i < values.GetLength(0); i++)
				for (int j = 0; j < values.GetLength(1); j++)
					values[i, j] = (i == j) ? 1.0 : 0.0;
		}

		/// <summary>
		/// Fills this matrix with zeros, in place.
		/// </summary>
		public void Zero()
		{
			Array.Clear(values, 0, values.Length);
		}

		/// <summary>
		/// Fills this matrix with NaN and returns it.
		/// </summary>
		public Matrix SetNaN()
		{
			for (int i = 0; i < values.GetLength(0); i++)
				for (int j = 0; j < values.GetLength(1); j++)
					values[i, j] = double.NaN;
			return this;
		}
	}
}
