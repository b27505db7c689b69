/*
 * Fits the three-coefficient logistic curve A / (1 + exp((B - x) / C)) to points by damped
 * least-squares steps in the Levenberg-Marquardt style. ABX evaluates the current coefficients: it
 * builds a finite-difference Jacobian, the normal matrix Alpha, the gradient Beta and the
 * chi-square, and stores them in _Dados. GetNewCoeficients adds the damping Lamda to Alpha's
 * diagonal and solves for a trial step; XX scores that trial. CalcularCoeficientes drives the
 * loop, raising Lamda on a rejected step and lowering it on an accepted one, so ABX must refresh
 * _Dados before each GetNewCoeficients.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.Analysis.Math;

namespace CALTETEC.Classes.Calculos.Forca.Contracao
{
    internal class clAjustarSigmoide
    {
        private clDados _Dados;

        public clAjustarSigmoide()
        {
            this._Dados = new clDados();
        }

        #region Métodos públicos

        /// <summary>
        /// The caller's Coeficientes array becomes the working array, so accepted steps overwrite
        /// it and the same array is returned on success. Interacoes caps the number of trial steps,
        /// and every point gets weight 1.
        /// </summary>
        public double[] CalcularCoeficientes(double[] X, double[] Y, double[] Coeficientes, int Interacoes)
        {
            this._Dados.Lamda = 0.001F;
            this._Dados.Coeficientes = Coeficientes;
            this._Dados.Variavel = 0;
            double[] W = new double[Y.Length], VoltouCheio;
            double ChiSQR = 0;
            bool DiminuiuQui;
            bool Convergiu = false;
            bool Continue;
            double MaxX = 0, MinX = 0, Aceitavel;

            for (int i = 0; i < Y.Length; i++)
            {
                if (Y[i] > MaxX || i == 0) { MaxX = Y[i]; }
                if (Y[i] < MinX || i == 0) { MinX = Y[i]; }
            }
            // The stop threshold is 1e-5 of the range of Y: with Y from 2 to 12 it is 0.0001.
            Aceitavel = ((MaxX - MinX) * 0.00001);

            for (int i = 0; i < W.Length; i++)
            {
                W[i] = 1;
            }
            
            // Fills Alpha, Beta and ChiSQR for the starting coefficients before the first trial
            // step.
            ABX(X, Y, W, this._Dados.Coeficientes);            

            for (int i = 0; i < Interacoes; i++)
            {
                try
                {
                    Convergiu = true;
                    // A failed solve marks the run as not converged and leaves an empty trial
                    // array.
                    VoltouCheio = GetNewCoeficients();
                }
                catch
                {
                    Convergiu = false;
                    VoltouCheio = new double[0];
                }
                ChiSQR = XX(X, Y, W, VoltouCheio);

                // True when the trial chi-square exceeds the current one; the trial is then
                // rejected and the current coefficients are kept.
                DiminuiuQui = ChiSQR > this._Dados.ChiSQR;

                if (!DiminuiuQui)
                {
                    for (int a = 0; a < this._Dados.Coeficientes.Length; a++)
                    {
                        this._Dados.Coeficientes[a] = VoltouCheio[a];
                    }
                }

                // A rejected or failed step multiplies Lamda by 10 (0.001 becomes 0.01); the loop
                // continues only if the solve succeeded.
                if (DiminuiuQui || !Convergiu)
                {
                    this._Dados.Lamda *= 10.0F;
                    Continue = Convergiu;
                }
                else
                {
                    // On an accepted step the old chi-square is kept, Lamda is multiplied by 0.4,
                    // and ABX recomputes the matrices at the new coefficients. Continue is
                    // computed before Variavel is counted, so the loop ends on the accepted step
                    // that follows the first improvement smaller than Aceitavel.
                    ChiSQR = this._Dados.ChiSQR;
                    this._Dados.Lamda *= 0.4;
                    ABX(X, Y, W, VoltouCheio);
                    Continue = (Convergiu && this._Dados.Variavel != 1);

                    if (ChiSQR - this._Dados.ChiSQR < Aceitavel) { this._Dados.Variavel++; }
                }

                if (!Continue) { break; }
            }

            // Returns an empty array when the last solve threw.
            if (Convergiu)
            {
                return this._Dados.Coeficientes;
            }
            else
            {
                return new double[0];
            }
        }

        #endregion

        #region Métodos privados

        /// <summary>
        /// Returns the weighted sum of W times (Y - f(X)) squared without changing _Dados, so a
        /// trial can be scored before it is accepted.
        /// </summary>
        private double XX(double[] X, double[] Y, double[] W, double[] Coeficientes)
        {
            double[] Retorno = CalcularFormula(X, Coeficientes);
            double F = 0;

            Retorno = CalcularArrays(Y, Retorno, e_Contas.Subtrair);
            Retorno = CalcularArrays(Retorno, Retorno, e_Contas.Multiplicar);
            Retorno = CalcularArrays(Retorno, W, e_Contas.Multiplicar);

            for (int i = 0; i < Retorno.Length; i++)
            {
                F += Retorno[i];
            }

            return F;
        }

        /// <summary>
        /// The 3x3 matrix fixes the fit at three coefficients. Each diagonal entry becomes
        /// a(1+Lamda)+Lamda; with a = 4 and Lamda = 0.001 that is 4.005. The solved step is added
        /// into a new array, leaving the current coefficients untouched.
        /// </summary>
        private double[] GetNewCoeficients()
        {
            double[,] Alpha = new double[3, 3];
            double[] Beta;

            for (int i = 0; i < this._Dados.Alpha.Count; i++)
            {
                for (int j = 0; j < this._Dados.Alpha[i].Length; j++)
                {
                    Alpha[i, j] = this._Dados.Alpha[i][j];
                }
            }

            for (int i = 0; i < this._Dados.Alpha.Count; i++)
            {
                Alpha[i, i] = (Alpha[i, i] * (this._Dados.Lamda + 1)) + this._Dados.Lamda;
            }

            Beta = LinearAlgebra.SolveLinearEquationsSingleRightHand(Alpha, MatrixType.General, this._Dados.Beta);

            return CalcularArrays(this._Dados.Coeficientes, Beta, e_Contas.Somar);
        }
        
        private double[] ABX(double[] X, double[] Y, double[] W, double[] Coeficientes)
        {
            double[] Y2;
            double[] Res = CalcularFormula(X, Coeficientes);
            double Deriv = 0.000001F;
            List<double[]> X2 = new List<double[]>();
            List<double[]> Alpha2 = new List<double[]>();
            List<double[]> Alpha = new List<double[]>();
            double[] Sum, WxSum, Teste;
            double[] Beta = new double[Coeficientes.Length];
            double[] WxResXSum = new double[Coeficientes.Length];
            double ChiSQR = 0;

            #region Derivadas

            // Uses forward differences: each coefficient in turn is raised by Deriv, and
            // (f(raised) - f)/Deriv gives its derivative at every point. The local Beta holds the
            // raised copy, not the gradient.
            for (int i = 0; i < Coeficientes.Length; i++)
            {
                for (int j = 0; j < Coeficientes.Length; j++)
                {
                    Beta[j] = Coeficientes[j];
                }
                Beta[i] += Deriv;
                Sum = CalcularFormula(X, Beta);
                Sum = CalcularArrays(Sum, Res, e_Contas.Subtrair);
                Sum = CalcularArrays(Sum, Deriv, e_Contas.Dividir);
                X2.Add(Sum);
            }

            // From here on, Res holds the residuals Y - f(X).
            Res = CalcularArrays(Y, Res, e_Contas.Subtrair);
            for (int i = 0; i < X2.Count; i++)
            {
                Teste = new double[Res.Length];
                for (int j = 0; j < Res.Length; j++){
                    Teste[j] = X2[i][j];
                }
                Alpha2.Add(Teste);
            }

            #endregion

            for (int i = 0; i < Coeficientes.Length; i++)
            {
                Alpha.Add(new double[Coeficientes.Length]);
            }

            #region Matrizes

            // For each point, Sum gathers the derivatives for every coefficient. The gradient
            // accumulates W·r·Sum, and row i of Alpha accumulates W·Sum·Sum[i], giving the normal
            // matrix.
            for (int I = 0; I < Res.Length; I++)
            {
                Sum = new double[Coeficientes.Length];

                for (int i = 0; i < Sum.Length; i++)
                {
                    Sum[i] = X2[i][I];
                }

                WxSum = CalcularArrays(Sum, W[I], e_Contas.Multiplicar);

                WxResXSum = CalcularArrays(
                    WxResXSum,
                    CalcularArrays(WxSum, Res[I], e_Contas.Multiplicar),
                    e_Contas.Somar);

                for (int i = 0; i < Alpha.Count; i++)
                {
                    Alpha[i] = CalcularArrays(
                        Alpha[i],
                        CalcularArrays(WxSum, Sum[i], e_Contas.Multiplicar),
                        e_Contas.Somar);
                }
            }

            #endregion

            Y2 = CalcularArrays(Res, Res, e_Contas.Multiplicar);
            Y2 = CalcularArrays(Y2, W, e_Contas.Multiplicar);

            for (int i = 0; i < Y2.Length; i++) { ChiSQR += Y2[i]; }

            // GetNewCoeficients and the loop read these three values next.
            this._Dados.Alpha = Alpha;
            this._Dados.Beta = WxResXSum;
            this._Dados.ChiSQR = ChiSQR;

            return Res;
        }

        /// <summary>
        /// Adding and subtracting use the shorter length; multiplying returns an empty array when
        /// the lengths differ; any other operation yields zeros.
        /// </summary>
        private double[] CalcularArrays(double[] Array1, double[] Array2, e_Contas Conta)
        {

            int Maior = Array1.Length;

            if (Maior > Array2.Length) { Maior = Array2.Length; }

            double[] Retorno = new double[Maior];

            if (Conta == e_Contas.Somar)
            {
                for (int i = 0; i < Maior; i++)
                    Retorno[i] = Array1[i] + Array2[i];
            }
            else if(Conta == e_Contas.Subtrair)
            {
                for (int i = 0; i < Maior; i++)
                    Retorno[i] = Array1[i] - Array2[i];
            }
            else if(Conta == e_Contas.Multiplicar)
            {
                if (Array1.Length != Array2.Length) { return new double[0]; }
                Retorno = new double[Array1.Length];
                for (int i = 0; i < Retorno.Length; i++)
                    Retorno[i] = Array1[i] * Array2[i];
            }

            return Retorno;
        }

        private int RetornarValor(double[] Array, int Index)
        {
            if (Index >= Array.Length)
                return Index - Array.Length;
            else
                return Index;
        }

        /// <summary>
        /// Only multiplication and division by the scalar are handled; any other operation yields
        /// zeros.
        /// </summary>
        private double[] CalcularArrays(double[] Array1, double Valor, e_Contas Conta)
        {
            double[] Retorno = new double[Array1.Length];

            if(Conta == e_Contas.Multiplicar)
            {
                for (int i = 0; i < Array1.Length; i++) { Retorno[i] = Array1[i] * Valor; }
            }
            else if(Conta == e_Contas.Dividir)
            {
                for (int i = 0; i < Array1.Length; i++) { Retorno[i] = Array1[i] / Valor; }
            }

            return Retorno;
        }

        private enum e_Contas
        {
            Somar,
            Subtrair,
            Multiplicar,
            Dividir
        }

        #endregion

        /// <summary>
        /// A null X gives an empty array.
        /// </summary>
        public static double[] CalcularFormula(double[] X, double[] Coeficientes)
        {
            if (X == null) { return new double[0]; }
            double[] Retorno = new double[X.Length];

            for (int i = 0; i < X.Length; i++)
            {
                Retorno[i] = CalcularFormula(X[i], Coeficientes);
            }

            return Retorno;
        }
        /// <summary>
        /// Needs at least three coefficients. Example: A = 10, B = 5, C = 2 at x = 5 gives
        /// 10/(1+e^0) = 5, half of A; as x grows, the value tends to A.
        /// </summary>
        public static double CalcularFormula(double X, double[] Coeficientes)
        {
            double Retorno = Coeficientes[1] - X;
            Retorno /= Coeficientes[2];

            Retorno = (Double)Math.Exp(Retorno);
            Retorno++;
            Retorno = Coeficientes[0] / Retorno;

            return Retorno;
        }

        /// <summary>
        /// Holds the state shared by ABX, GetNewCoeficients and the loop: normal-matrix rows,
        /// gradient, chi-square of the current coefficients, damping Lamda, current coefficients,
        /// and Variavel, the count of small improvements.
        /// </summary>
        private class clDados
        {
            public List<double[]> Alpha;
            public double[] Beta;
            public double ChiSQR;
            public double Lamda;
            public double[] Coeficientes;
            public int Variavel;
        }
    }
}
