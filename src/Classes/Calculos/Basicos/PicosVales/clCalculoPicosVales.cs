using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace CALTETEC.Classes.Calculos.Basicos.PicosVales
{
    #region Classe criada para calcular os picos e vales e calcular a media e frequencia dos mesmos
    /// <summary>
    /// Classe para se calcular os picos e vales de um sinal e calcular a média e frequencia dos mesmos.
    /// </summary>
    internal class clCalculoPicosVales : IDisposable
    {
        #region Classe Interna
        /// <summary>
        /// Running state used to track either peaks or valleys. Times are in ms.
        /// </summary>
        private class cl_Dados
        {
            #region Variáveis
            public float TempoUltimoValor;
            public float UltimoValor;
            /// <summary>
            /// True while the raw signal is on the far side of the moving average and an extreme is
            /// being tracked.
            /// </summary>
            public bool Acima;
            public bool Primeiro;
            //Informações a partir do dado a procura.
            public int TotalPontos;
            public float ValorTotal;
            #endregion
            /// <summary>
            /// Construtor
            /// </summary>
            public cl_Dados()
            {
                Reiniciar();
            }

            /// <summary>
            /// Reinicia as variaveis
            /// </summary>
            public void Reiniciar()
            {
                TempoUltimoValor = 0;
                UltimoValor = 0;
                Acima = false;
                // TotalPontos and ValorTotal are not reset here. They are overwritten on the next
                // valley candidate.
                Primeiro = true;
            }
        }
        #endregion
        #region Eventos
        /// <summary>
        /// Evento para quando se calcular um pico
        /// </summary>
        public event d_ValoresEncontrados onPicos;

        /// <summary>
        /// Evento para quando se calcular um vale
        /// </summary>
        public event d_ValoresEncontrados onVales;

        /// <summary>
        /// Evento para quando se calcular um valor de media entre picos e vales.
        /// </summary>
        public event d_ValoresEncontrados onPressaoMedia;

        /// <summary>
        /// Evento para quando se calcular uma frequencia do pico.
        /// </summary>
        public event d_ValoresEncontrados onFrequenciaPico;

        /// <summary>
        /// Evento para quando se calcular uma frequencia de vale.
        /// </summary>
        public event d_ValoresEncontrados onFrequenciaVale; 
        #endregion

        #region Metodos de Invocação dos Eventos
        private void InvokeOnPicos(float[] Valores)
        {
            try
            {
                if (onPicos != null)
                    onPicos(Valores);
            }
            catch { }
        }

        private void InvokeOnVales(float[] Valores)
        {
            try
            {
                if (onVales != null)
                    onVales(Valores);
            }
            catch { }
        }

        private void InvokeOnPressaoMedia(float[] Valores)
        {
            try
            {
                if (onPressaoMedia != null)
                    onPressaoMedia(Valores);
            }
            catch { }
        }

        private void InvokeOnFrequenciaPico(float[] Valores)
        {
            try
            {
                if (onFrequenciaPico != null)
                    onFrequenciaPico(Valores);
            }
            catch { }
        }

        private void InvokeOnFrequenciaVale(float[] Valores)
        {
            try
            {
                if (onFrequenciaVale != null)
                    onFrequenciaVale(Valores);
            }
            catch { }
        }
        #endregion

        #region VariaveisGlobais
        private cl_Dados _Picos;
        private cl_Dados _Vales;
        private Filtros.FiltroMedia _FiltroMedia;
        private int _TotalPontosMedia;
        private float _ValorTotalMedia;
        private Constantes.Enumeracoes.e_UnidadeFrequencia _UnidadeFrequencias;
        //Opções
        private bool _CalcularPicos;
        private bool _CalcularVales;
        private bool _CalcularMedias;
        private bool _CalcularFreqPicos;
        private bool _CalcularFreqVales;
        //Últimos picos e vales encontrados
        private float[] _UltimoPico;
        private float[] _UltimoVale;
        //Resultados
        private List<float> _ValoresPicos;
        private List<float> _ValoresVales;
        private List<float> _ValoresMedias;
        private List<float> _ValoresFreqPicos;
        private List<float> _ValoresFreqVales;
        //Bkp opções
        private float _MaiorFrequencia;
        #endregion

        /// <summary>
        /// Construtor da classe
        /// </summary>
        public clCalculoPicosVales()
        {
            _Picos = new cl_Dados();
            _Vales = new cl_Dados();
            _Vales.Acima = true;
            _FiltroMedia = new Filtros.FiltroMedia();
            // The moving average acts as the threshold. A peak is a stretch above it, and a valley
            // is a stretch below it.
            _FiltroMedia.TipoMedia = Filtros.FiltroMedia.e_TiposMedias.Janela2;
            _UltimoPico = new float[2];
            _UltimoVale = new float[2];
            _ValoresPicos = new List<float>();
            _ValoresVales = new List<float>();
            _ValoresMedias = new List<float>();
            _ValoresFreqPicos = new List<float>();
            _ValoresFreqVales = new List<float>();

            _CalcularPicos = false;
            _CalcularVales = false;
            _CalcularMedias = false;
            _CalcularFreqPicos = false;
            _CalcularFreqVales = false;

            _UnidadeFrequencias = Constantes.Enumeracoes.e_UnidadeFrequencia.hz;
        }

        #region Opções
        /// <summary>
        /// Retorna ou coloca se é para calcular os picos
        /// </summary>
        public bool CalcularPicos
        {
            get { return _CalcularPicos; }
            set { _CalcularPicos = value; }
        }

        /// <summary>
        /// Retorna ou coloca se é para calcular os vales
        /// </summary>
        public bool CalcularVales
        {
            get { return _CalcularVales; }
            set { _CalcularVales = value; }
        }

        /// <summary>
        /// Retorna ou coloca se é para calcular as medias
        /// </summary>
        public bool CalcularMedias
        {
            get { return _CalcularMedias; }
            set { _CalcularMedias = value; }
        }

        /// <summary>
        /// Retorna ou coloca se é para calcula a frequencia dos picos
        /// </summary>
        public bool CalcularFreqPicos
        {
            get { return _CalcularFreqPicos; }
            set { _CalcularFreqPicos = value; }
        }

        /// <summary>
        /// Retorna ou coloca se é para calcular a frequencia dos vales
        /// </summary>
        public bool CalcularFreqVales
        {
            get { return _CalcularFreqVales; }
            set { _CalcularFreqVales = value; }
        }

        /// <summary>
        /// Retorna ou coloca a unidade de frequencia a ser utilizada.
        /// </summary>
        public Constantes.Enumeracoes.e_UnidadeFrequencia UnidadeFrequencias
        {
            get { return _UnidadeFrequencias; }
            set { _UnidadeFrequencias = value; }
        }
        #endregion

        /// <summary>
        /// Função utilizada para reiniciar os valores de calculo
        /// </summary>
        public void Reiniciar()
        {
            _Picos.Reiniciar();
            _Vales.Reiniciar();
            _Vales.Acima = true;
            _FiltroMedia.ReiniciarMedia();
            _TotalPontosMedia = 0;
            _ValorTotalMedia = 0;
            _UltimoPico[0] = 0;
            _UltimoPico[1] = 0;
            _UltimoVale[0] = 0;
            _UltimoVale[1] = 0;
        }

        /// <summary>
        /// Função utilizada para configurar a menor e maior frequencia.
        /// </summary>
        /// <param name="MenorFrequencia">Menor frequencia a se calcular</param>
        /// <param name="MaiorFrequencia">Maior frequencia a se calcular</param>
        /// <param name="TaxaAquisicao">Taxa de aquisição utilizada</param>
        public void SetFrequencias(float MenorFrequencia, float MaiorFrequencia, float TaxaAquisicao)
        {
            // The averaging window covers one period of the lowest frequency. For example, a rate
            // of 1000 with a lowest frequency of 2 gives a window of 500 points.
            int Pontos = (int)Math.Ceiling(TaxaAquisicao / MenorFrequencia);
            _FiltroMedia.SetPontos(Pontos);
            _MaiorFrequencia = MaiorFrequencia;
        }

        /// <summary>
        /// Função para ser calculada
        /// </summary>
        /// <param name="Tempo">Tempo em ms correspondente a este ponto</param>
        /// <param name="Valor">Valor da coordenada Y</param>
        public void Calcular(float Tempo, float Valor)
        {
            float ValorFiltrado = this._FiltroMedia.Calcular(Valor);
            // Means are computed inside the valley step, so they need valleys to be tracked. The
            // peak step is also run for means because the mean depends on _UltimoPico.
            if (_CalcularVales || _CalcularFreqVales || _CalcularMedias)
                CalculandoVales(Tempo, Valor, ValorFiltrado);
            if (_CalcularPicos || _CalcularFreqPicos || _CalcularMedias)
                CalculandoPicos(Tempo, Valor, ValorFiltrado);
         }


        private void CalculandoPicos(float Tempo, float Valor, float ValorFiltrado)
        {
            // The rate is computed from the time since the current peak candidate. For example,
            // 250 ms gives 4 Hz. Candidates faster than _MaiorFrequencia are not accepted.
            float Hz = (Tempo - _Picos.TempoUltimoValor) / 1000;
            Hz = 1 / Hz;
            bool Dentro = Hz <= _MaiorFrequencia;
            if (Valor >= ValorFiltrado && !_Picos.Acima)
            {
                // The first crossing above the average is ignored, so that a partial peak at the
                // start of the signal is not reported.
                if (_Picos.Primeiro)
                    _Picos.Primeiro = false;
                else
                {
                    _Picos.Acima = true;
                    _Picos.UltimoValor = Valor;
                    _Picos.TempoUltimoValor = Tempo;
                }
            }
            else if (Valor < ValorFiltrado && _Picos.Acima)
            {
                //filtrando os picos de altissima frequencia.
                if (Dentro)
                {
                    _Picos.Acima = false;
                    _ValoresPicos.Add(_Picos.TempoUltimoValor);
                    _ValoresPicos.Add(_Picos.UltimoValor);

                    if (_CalcularFreqPicos && _UltimoPico[0] != 0)
                    {
                        _ValoresFreqPicos.Add(_Picos.TempoUltimoValor);
                        // The frequency is 1000 divided by the ms between consecutive peaks. For
                        // example, 500 ms gives 2 Hz, or 120 bpm. The first peak has no previous
                        // peak, so it gives no frequency.
                        _ValoresFreqPicos.Add(1000 / (_Picos.TempoUltimoValor - _UltimoPico[0]));
                        if (_UnidadeFrequencias == Constantes.Enumeracoes.e_UnidadeFrequencia.bpm)
                            _ValoresFreqPicos[_ValoresFreqPicos.Count - 1] *= 60;
                    }

                    _UltimoPico[0] = _Picos.TempoUltimoValor;
                    _UltimoPico[1] = _Picos.UltimoValor;
                }

            }
            // While above the average, this keeps the highest sample and its time.
            if (_Picos.Acima && Valor > _Picos.UltimoValor)
            {
                _Picos.UltimoValor = Valor;
                _Picos.TempoUltimoValor = Tempo;
            }
            // Results are sent as flat pairs of time and value, and the buffer is emptied right
            // after each event.
            if (this._ValoresPicos.Count > 0)
            {
                InvokeOnPicos(this._ValoresPicos.ToArray());
                this._ValoresPicos.Clear();
            }
            if (this._ValoresFreqPicos.Count > 0)
            {
                InvokeOnFrequenciaPico(this._ValoresFreqPicos.ToArray());
                this._ValoresFreqPicos.Clear();
            }
        }

        private void CalculandoVales(float Tempo, float Valor, float ValorFiltrado)
        {
            // The rate filter measures time from the last peak candidate, not the last valley, so
            // valley acceptance depends on the peak state.
            float Hz = (Tempo - _Picos.TempoUltimoValor) / 1000;
            Hz = 1 / Hz;
            bool Dentro = Hz <= _MaiorFrequencia;
            // Para se calcular a media e necessario que seja adicionada as informações aqui.
            _TotalPontosMedia++;
            _ValorTotalMedia += Valor;
            if (Valor <= ValorFiltrado && _Vales.Acima)
            {
                // As for the peaks, the first crossing below the average is ignored, so that a
                // partial valley at the start of the signal is not reported.
                if (_Vales.Primeiro)
                    _Vales.Primeiro = false;
                else
                {
                    _Vales.Acima = false;
                    _Vales.UltimoValor = Valor;
                    _Vales.TempoUltimoValor = Tempo;
                    //media
                    _Vales.TotalPontos = _TotalPontosMedia;
                    _Vales.ValorTotal = _ValorTotalMedia;
                }

            }
            else if (Valor > ValorFiltrado && !_Vales.Acima)
            {
                //filtrando os vales de altissima frequencia.
                if (Dentro)
                {
                    _Vales.Acima = true;
                    _ValoresVales.Add(_Vales.TempoUltimoValor);
                    _ValoresVales.Add(_Vales.UltimoValor);
                    // A mean is only reported after a peak has been seen. The averaged stretch is
                    // then removed from the running totals, so the next mean starts after this
                    // valley.
                    if (_UltimoPico[0] != 0 && _CalcularMedias)
                    {
                        _ValoresMedias.Add(_UltimoPico[0]);
                        // The mean covers the points up to and including the valley minimum. For
                        // example, points summing to 300 over 3 samples give 100.
                        _ValoresMedias.Add(_Vales.ValorTotal / _Vales.TotalPontos);
                        _TotalPontosMedia -= _Vales.TotalPontos;
                        _ValorTotalMedia -= _Vales.ValorTotal;
                    }
                    if (_CalcularFreqVales && _UltimoVale[0] != 0)
                    {
                        _ValoresFreqVales.Add(_Vales.TempoUltimoValor);
                        _ValoresFreqVales.Add(1000 / (_Vales.TempoUltimoValor - _UltimoVale[0]));
                        if (_UnidadeFrequencias == Constantes.Enumeracoes.e_UnidadeFrequencia.bpm)
                            _ValoresFreqVales[_ValoresFreqVales.Count - 1] *= 60;
                    }

                    _UltimoVale[0] = _Vales.TempoUltimoValor;
                    _UltimoVale[1] = _Vales.UltimoValor;
                }
            }
            // While below the average, this keeps the lowest value and a matching snapshot of the
            // running totals.
            if (!_Vales.Acima)
                if (Valor < _Vales.UltimoValor)
                {
                    _Vales.UltimoValor = Valor;
                    _Vales.TempoUltimoValor = Tempo;

                    _Vales.TotalPontos = _TotalPontosMedia;
                    _Vales.ValorTotal = _ValorTotalMedia;
                }
            if (this._ValoresVales.Count > 0)
            {
                InvokeOnVales(this._ValoresVales.ToArray());
                this._ValoresVales.Clear();
            }
            if (this._ValoresMedias.Count > 0)
            {
                InvokeOnPressaoMedia(this._ValoresMedias.ToArray());
                this._ValoresMedias.Clear();
            }
            if (this._ValoresFreqVales.Count > 0)
            {
                InvokeOnFrequenciaVale(this._ValoresFreqVales.ToArray());
                this._ValoresFreqVales.Clear();
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Funcão utilizada para destruir esta classe.
        /// </summary>
        public void Dispose()
        {
            // Events are cleared so that subscribers are not kept alive. Calling Calcular after
            // this throws because the lists are null.
            _Picos = null;
            _Vales = null;
            _ValoresMedias = null;
            _ValoresFreqPicos = null;
            _ValoresFreqVales = null;
            _ValoresPicos = null;
            _ValoresVales = null;
            onPicos = null;
            onVales = null;
            onPressaoMedia = null;
            onFrequenciaPico = null;
            onFrequenciaVale = null;
        }
        #endregion
        /// <summary>
        /// Delegate utilizado para informar que algum valor foi encontrado. Como picos, vales, ect.
        /// </summary>
        /// <param name="Valores">Valor encontrados. 0 = Eixo x do valor, 1 = Eixo Y do valor.</param>
        public delegate void d_ValoresEncontrados(float[] Valores);
    }
    #endregion
}
