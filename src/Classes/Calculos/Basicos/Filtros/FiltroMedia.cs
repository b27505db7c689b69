/*
 * Smooths a stream of samples with a moving average over a fixed-size ring buffer. A running sum
 * keeps each call constant-time. SetPontos sizes the window and resets the state, and Calcular
 * then takes one sample at a time and returns the current average.
 */
using System;

namespace CALTETEC.Classes.Calculos.Basicos.Filtros
{
    class FiltroMedia : IDisposable
    {
        public enum e_TiposMedias
        {
            Janela1,
            Janela2
        }

        /// <summary>
        /// Running sum of the values currently held in the ring.
        /// </summary>
        private float _ValorGuardado;
        private float _QNDPontos;
        private float[] _Pontos;
        private int _Posicao;
        private e_TiposMedias _TipoMedia;
        private bool _BufferPreenchido;

        public e_TiposMedias TipoMedia
        {
            get
            {
                return _TipoMedia;
            }
            set
            {
                _TipoMedia = value;
            }
        }

        public FiltroMedia()
        {
            _ValorGuardado = 0;
            _Posicao = 0;
            _Pontos = new float[0];
            SetPontos(5);
            _TipoMedia = e_TiposMedias.Janela1;
            _BufferPreenchido = false;
        }

        public void SetPontos(int Pontos)
        {
            // Negative sizes are ignored and keep the old window. Zero is accepted, but then
            // Calcular returns 0, because indexing the empty array throws and the exception is
            // caught.
            if (Pontos < 0) { return; }
            _QNDPontos = Pontos;
            _Pontos = new float[(int)_QNDPontos];
            ReiniciarMedia();
        }

        public void ReiniciarMedia()
        {
            // This resets the sum and the index and clears the ring values, so the sum stays
            // consistent with the slots after a reset.
            if (_Pontos != null) { Array.Clear(_Pontos, 0, _Pontos.Length); }
            _ValorGuardado = 0;
            _Posicao = 0;
            _BufferPreenchido = false;
        }
        public float Calcular(float Valor)
        {
            try
            {
                // Swapping the oldest slot's value out of the sum keeps the sum equal to the total
                // of all slots.
                _ValorGuardado -= _Pontos[_Posicao];
                _ValorGuardado += Valor;
                _Pontos[_Posicao] = Valor;
                _Posicao++;
                if (_Posicao == _QNDPontos)
                { _Posicao = 0; _BufferPreenchido = true; }
                switch (_TipoMedia)
                {
                    // Always divides by the full window, so during warm-up the unfilled zero slots
                    // pull the result down: with window 5, a first sample of 10 gives 2.
                    case e_TiposMedias.Janela1:
                        {
                            return _ValorGuardado / _QNDPontos;
                        }
                    case e_TiposMedias.Janela2:
                        {
                            // Divides by the number of samples seen until the ring first wraps:
                            // with window 5, a first sample of 10 gives 10, and then 20 gives 15.
                            if (_BufferPreenchido)
                            {
                                return _ValorGuardado / _QNDPontos;
                            }
                            else
                            {
                                return _ValorGuardado / _Posicao;
                            }
                        }
                }


            }
            catch
            {
            }
            return 0;
        }

        public void Dispose()
        {
            _Pontos = new float[0];
            _Pontos = null;
        }
    }
}
