// Replacement for the Butterworth filters of National Instruments Measurement Studio Analysis
// (NationalInstruments.Analysis.Dsp.Filters): that library can't be had here. These classes design
// the digital IIR Butterworth filter for real (analog prototype poles, bilinear transform with
// pre-warping, lowpass-to-highpass/bandpass/bandstop transformation, cascaded second-order
// sections with unity gain in the pass band) and run it forward over the data with the state
// starting at zero.
using System;
using System.Collections.Generic;
using System.Numerics;

namespace NationalInstruments.Analysis.Dsp.Filters
{
    public interface IFilter
    {
        double[] FilterData(double[] data);
    }

    /// <summary>
    /// Common part of the Butterworth filters: the digital zeros and poles found by each filter
    /// are grouped into second-order sections (b0 + b1 z^-1 + b2 z^-2) / (1 + a1 z^-1 + a2 z^-2),
    /// each scaled to gain 1 at the reference frequency of the pass band.
    /// </summary>
    public abstract class ButterworthFilterBase : IFilter
    {
        private struct s_Secao
        {
            public double B0, B1, B2, A1, A2;
        }

        private s_Secao[] _Secoes;
        private readonly int _Ordem;
        private readonly double _FrequenciaAmostragem;

        protected ButterworthFilterBase(int order, double samplingRate)
        {
            if (order < 1)
                throw new ArgumentException("A ordem do filtro deve ser maior ou igual a 1.", "order");
            if (double.IsNaN(samplingRate) || double.IsInfinity(samplingRate) || samplingRate <= 0)
                throw new ArgumentException("A frequência de amostragem deve ser maior que zero.", "samplingRate");

            _Ordem = order;
            _FrequenciaAmostragem = samplingRate;
        }

        protected void VerificarCorte(double Corte, string Nome)
        {
            if (double.IsNaN(Corte) || Corte <= 0 || Corte >= _FrequenciaAmostragem / 2.0)
                throw new ArgumentException("A frequência de corte deve estar entre 0 e a metade da frequência de amostragem.", Nome);
        }

        /// <summary>
        /// Analog cut-off in rad/s after pre-warping, so the digital filter keeps its -3 dB point at
        /// the requested frequency.
        /// </summary>
        protected double PreDistorcer(double Corte)
        {
            return 2.0 * _FrequenciaAmostragem * System.Math.Tan(System.Math.PI * Corte / _FrequenciaAmostragem);
        }

        /// <summary>
        /// Poles of the normalized analog Butterworth lowpass (cut-off 1 rad/s), all in the left
        /// half plane.
        /// </summary>
        protected Complex[] PolosPrototipo()
        {
            Complex[] Polos = new Complex[_Ordem];
            for (int k = 0; k < _Ordem; k++)
            {
                double Angulo = System.Math.PI * (2.0 * k + _Ordem + 1) / (2.0 * _Ordem);
                Polos[k] = new Complex(System.Math.Cos(Angulo), System.Math.Sin(Angulo));
            }
            return Polos;
        }

        /// <summary>
        /// Bilinear transform z = (2fs + s) / (2fs - s).
        /// </summary>
        protected Complex Bilinear(Complex s)
        {
            double Dois_fs = 2.0 * _FrequenciaAmostragem;
            return (Dois_fs + s) / (Dois_fs - s);
        }

        /// <summary>
        /// Builds the sections from the digital zeros and poles. Conjugate pairs share a section and
        /// real roots are paired two by two; a single real pole left over makes a first-order
        /// section. ReferenciaOmega is the digital frequency (rad/sample) where the gain is 1.
        /// </summary>
        protected void MontarSecoes(List<Complex> Zeros, List<Complex> Polos, double ReferenciaOmega)
        {
            List<double[]> Denominadores = AgruparRaizes(Polos);
            List<double[]> Numeradores = AgruparRaizes(Zeros);

            // The zeros are handed out in the same order: a first-order section (a2 = 0) takes a
            // first-order numerator when there is one.
            List<double[]> NumeradoresPrimeiraOrdem = new List<double[]>();
            List<double[]> NumeradoresSegundaOrdem = new List<double[]>();
            foreach (double[] N in Numeradores)
            {
                if (N.Length == 4)
                    NumeradoresPrimeiraOrdem.Add(N);
                else
                    NumeradoresSegundaOrdem.Add(N);
            }

            Complex zRef = Complex.FromPolarCoordinates(1.0, ReferenciaOmega);
            Complex zRef1 = 1.0 / zRef;
            Complex zRef2 = zRef1 * zRef1;

            _Secoes = new s_Secao[Denominadores.Count];
            for (int i = 0; i < Denominadores.Count; i++)
            {
                double[] D = Denominadores[i];
                double[] N;
                bool PrimeiraOrdem = D.Length == 4;
                if (PrimeiraOrdem && NumeradoresPrimeiraOrdem.Count > 0)
                {
                    N = NumeradoresPrimeiraOrdem[0];
                    NumeradoresPrimeiraOrdem.RemoveAt(0);
                }
                else if (NumeradoresSegundaOrdem.Count > 0)
                {
                    N = NumeradoresSegundaOrdem[0];
                    NumeradoresSegundaOrdem.RemoveAt(0);
                }
                else if (NumeradoresPrimeiraOrdem.Count > 0)
                {
                    N = NumeradoresPrimeiraOrdem[0];
                    NumeradoresPrimeiraOrdem.RemoveAt(0);
                }
                else
                    N = new double[] { 1, 0, 0 };

                s_Secao Secao = new s_Secao();
                Secao.B0 = N[0];
                Secao.B1 = N[1];
                Secao.B2 = N[2];
                Secao.A1 = D[1];
                Secao.A2 = D[2];

                Complex Num = Secao.B0 + Secao.B1 * zRef1 + Secao.B2 * zRef2;
                Complex Den = 1.0 + Secao.A1 * zRef1 + Secao.A2 * zRef2;
                double Ganho = (Num / Den).Magnitude;
                if (Ganho > 0 && !double.IsInfinity(Ganho) && !double.IsNaN(Ganho))
                {
                    Secao.B0 /= Ganho;
                    Secao.B1 /= Ganho;
                    Secao.B2 /= Ganho;
                }
                _Secoes[i] = Secao;
            }
        }

        /// <summary>
        /// Groups roots into real polynomials 1 + c1 z^-1 + c2 z^-2. A polynomial of a single real
        /// root is returned with a fourth element as a first-order marker.
        /// </summary>
        private static List<double[]> AgruparRaizes(List<Complex> Raizes)
        {
            const double Tolerancia = 1e-10;
            List<double[]> Polinomios = new List<double[]>();
            List<double> Reais = new List<double>();

            foreach (Complex r in Raizes)
            {
                if (System.Math.Abs(r.Imaginary) <= Tolerancia * System.Math.Max(1.0, r.Magnitude))
                    Reais.Add(r.Real);
                else if (r.Imaginary > 0)
                    Polinomios.Add(new double[] { 1.0, -2.0 * r.Real, r.Real * r.Real + r.Imaginary * r.Imaginary });
                // The conjugate with negative imaginary part is covered by its partner.
            }

            // Pairing the real roots in sorted order keeps the first and last together, which for a
            // bandpass gives sections with one zero at z = 1 and one at z = -1.
            Reais.Sort();
            int Inicio = 0, Fim = Reais.Count - 1;
            while (Inicio < Fim)
            {
                double r1 = Reais[Inicio], r2 = Reais[Fim];
                Polinomios.Add(new double[] { 1.0, -(r1 + r2), r1 * r2 });
                Inicio++;
                Fim--;
            }
            if (Inicio == Fim)
                Polinomios.Add(new double[] { 1.0, -Reais[Inicio], 0.0, 1.0 });

            return Polinomios;
        }

        /// <summary>
        /// Runs the sections in cascade (transposed direct form II), forward and causal, with the
        /// state starting at zero.
        /// </summary>
        public double[] FilterData(double[] data)
        {
            if (data == null)
                throw new ArgumentNullException("data");

            double[] Saida = new double[data.Length];
            Array.Copy(data, Saida, data.Length);

            for (int s = 0; s < _Secoes.Length; s++)
            {
                s_Secao Secao = _Secoes[s];
                double w1 = 0, w2 = 0;
                for (int n = 0; n < Saida.Length; n++)
                {
                    double x = Saida[n];
                    double y = Secao.B0 * x + w1;
                    w1 = Secao.B1 * x - Secao.A1 * y + w2;
                    w2 = Secao.B2 * x - Secao.A2 * y;
                    Saida[n] = y;
                }
            }

            return Saida;
        }
    }

    public class ButterworthLowpassFilter : ButterworthFilterBase
    {
        public ButterworthLowpassFilter(int order, double samplingRate, double cutoffFrequency)
            : base(order, samplingRate)
        {
            VerificarCorte(cutoffFrequency, "cutoffFrequency");

            double Wc = PreDistorcer(cutoffFrequency);
            List<Complex> Polos = new List<Complex>();
            List<Complex> Zeros = new List<Complex>();
            foreach (Complex p in PolosPrototipo())
            {
                Polos.Add(Bilinear(Wc * p));
                Zeros.Add(new Complex(-1, 0));
            }

            MontarSecoes(Zeros, Polos, 0.0);
        }
    }

    public class ButterworthHighpassFilter : ButterworthFilterBase
    {
        public ButterworthHighpassFilter(int order, double samplingRate, double cutoffFrequency)
            : base(order, samplingRate)
        {
            VerificarCorte(cutoffFrequency, "cutoffFrequency");

            double Wc = PreDistorcer(cutoffFrequency);
            List<Complex> Polos = new List<Complex>();
            List<Complex> Zeros = new List<Complex>();
            foreach (Complex p in PolosPrototipo())
            {
                Polos.Add(Bilinear(Wc / p));
                Zeros.Add(new Complex(1, 0));
            }

            MontarSecoes(Zeros, Polos, System.Math.PI);
        }
    }

    public class ButterworthBandpassFilter : ButterworthFilterBase
    {
        public ButterworthBandpassFilter(int order, double samplingRate, double lowCutoffFrequency, double highCutoffFrequency)
            : base(order, samplingRate)
        {
            VerificarCorte(lowCutoffFrequency, "lowCutoffFrequency");
            VerificarCorte(highCutoffFrequency, "highCutoffFrequency");
            if (lowCutoffFrequency >= highCutoffFrequency)
                throw new ArgumentException("A frequência de corte inferior deve ser menor que a superior.", "lowCutoffFrequency");

            double W1 = PreDistorcer(lowCutoffFrequency);
            double W2 = PreDistorcer(highCutoffFrequency);
            double W0 = System.Math.Sqrt(W1 * W2);
            double Banda = W2 - W1;

            // s -> (s^2 + W0^2) / (Banda s): each prototype pole p gives the two roots of
            // s^2 - p Banda s + W0^2 = 0; the zeros go to s = 0 and s = infinity.
            List<Complex> Polos = new List<Complex>();
            List<Complex> Zeros = new List<Complex>();
            foreach (Complex p in PolosPrototipo())
            {
                Complex Meio = p * Banda / 2.0;
                Complex Raiz = Complex.Sqrt(Meio * Meio - W0 * W0);
                Polos.Add(Bilinear(Meio + Raiz));
                Polos.Add(Bilinear(Meio - Raiz));
                Zeros.Add(new Complex(1, 0));
                Zeros.Add(new Complex(-1, 0));
            }

            double Centro = 2.0 * System.Math.Atan(W0 / (2.0 * samplingRate));
            MontarSecoes(Zeros, Polos, Centro);
        }
    }

    public class ButterworthBandstopFilter : ButterworthFilterBase
    {
        public ButterworthBandstopFilter(int order, double samplingRate, double lowCutoffFrequency, double highCutoffFrequency)
            : base(order, samplingRate)
        {
            VerificarCorte(lowCutoffFrequency, "lowCutoffFrequency");
            VerificarCorte(highCutoffFrequency, "highCutoffFrequency");
            if (lowCutoffFrequency >= highCutoffFrequency)
                throw new ArgumentException("A frequência de corte inferior deve ser menor que a superior.", "lowCutoffFrequency");

            double W1 = PreDistorcer(lowCutoffFrequency);
            double W2 = PreDistorcer(highCutoffFrequency);
            double W0 = System.Math.Sqrt(W1 * W2);
            double Banda = W2 - W1;

            // s -> Banda s / (s^2 + W0^2): each prototype pole p gives the two roots of
            // s^2 - (Banda / p) s + W0^2 = 0; the zeros go to s = +-j W0.
            List<Complex> Polos = new List<Complex>();
            List<Complex> Zeros = new List<Complex>();
            double Centro = 2.0 * System.Math.Atan(W0 / (2.0 * samplingRate));
            foreach (Complex p in PolosPrototipo())
            {
                Complex Meio = Banda / (2.0 * p);
                Complex Raiz = Complex.Sqrt(Meio * Meio - W0 * W0);
                Polos.Add(Bilinear(Meio + Raiz));
                Polos.Add(Bilinear(Meio - Raiz));
                Zeros.Add(Complex.FromPolarCoordinates(1.0, Centro));
                Zeros.Add(Complex.FromPolarCoordinates(1.0, -Centro));
            }

            MontarSecoes(Zeros, Polos, 0.0);
        }
    }
}
