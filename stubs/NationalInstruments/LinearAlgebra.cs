// Replacement for the linear solver of National Instruments Measurement Studio Analysis
// (NationalInstruments.Analysis.Math): that library can't be had here. The system A x = y is solved
// for real by Gaussian elimination with partial pivoting.
using System;

namespace NationalInstruments.Analysis.Math
{
    /// <summary>
    /// Only General exists in this stub, whereas Measurement Studio's MatrixType also names other
    /// kinds, such as symmetric and triangular matrices.
    /// </summary>
    public enum MatrixType
    {
        General
    }

    public static class LinearAlgebra
    {
        /// <summary>
        /// Solves A x = y for a square A. The arguments are not changed. A singular (or numerically
        /// singular) matrix throws ArgumentException.
        /// </summary>
        public static double[] SolveLinearEquationsSingleRightHand(double[,] a, MatrixType type, double[] y)
        {
            // The type argument is never read, so every matrix goes through the same elimination,
            // whereas Measurement Studio uses the matrix type to choose its solving method.
            if (a == null)
                throw new ArgumentNullException("a");
            if (y == null)
                throw new ArgumentNullException("y");

            int n = a.GetLength(0);
            if (a.GetLength(1) != n)
                throw new ArgumentException("A matriz deve ser quadrada.", "a");
            if (y.Length != n)
                throw new ArgumentException("O vetor deve ter o mesmo número de linhas da matriz.", "y");

            double[,] M = (double[,])a.Clone();
            double[] b = (double[])y.Clone();

            double Escala = 0;
            for (int i = 0; i < n; i++)
                for (int j = 0; j < n; j++)
                    Escala = System.Math.Max(Escala, System.Math.Abs(M[i, j]));
            double Tolerancia = Escala * n * 1e-15;

            for (int k = 0; k < n; k++)
            {
                int Pivo = k;
                double Maior = System.Math.Abs(M[k, k]);
                for (int i = k + 1; i < n; i++)
                {
                    double v = System.Math.Abs(M[i, k]);
                    if (v > Maior)
                    {
                        Maior = v;
                        Pivo = i;
                    }
                }

                if (Maior <= Tolerancia || double.IsNaN(Maior))
                    throw new ArgumentException("A matriz é singular.", "a");

                if (Pivo != k)
                {
                    for (int j = k; j < n; j++)
                    {
                        double t = M[k, j];
                        M[k, j] = M[Pivo, j];
                        M[Pivo, j] = t;
                    }
                    double tb = b[k];
                    b[k] = b[Pivo];
                    b[Pivo] = tb;
                }

                for (int i = k + 1; i < n; i++)
                {
                    double Fator = M[i, k] / M[k, k];
                    if (Fator == 0)
                        continue;
                    M[i, k] = 0;
                    for (int j = k + 1; j < n; j++)
                        M[i, j] -= Fator * M[k, j];
                    b[i] -= Fator * b[k];
                }
            }

            double[] x = new double[n];
            for (int i = n - 1; i >= 0; i--)
            {
                double Soma = b[i];
                for (int j = i + 1; j < n; j++)
                    Soma -= M[i, j] * x[j];
                x[i] = Soma / M[i, i];
            }

            return x;
        }
    }
}
