/*
 * Computes averages of the Y values of a reference plot's stored trechos and draws them as faixas
 * on the same viewport. Calcular clears earlier results and dispatches on Tipo to a total, a
 * segmented (by time, by point count or per trecho) or an advanced calculation, each of which
 * fills _Valores with cl_Resultados. GerarFaixas then builds one pltFaixa per result and per
 * sub-result, and rendering, camera, reset and mouse calls are forwarded to those faixas.
 * SetReferencia must be called before calculating, because every calculation returns without
 * results while the reference is null. In the advanced mode, dragging a marker faixa updates its
 * result and queues a recalculation of its sub-intervals.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using CALTETEC.Classes.Calculos.Basicos.Faixa;
using CALTETEC.Classes.Plotagem;
using CALTETEC.Constantes;
using static CALTETEC.Constantes.Enumeracoes;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Interfaces;
using Microsoft.Xna.Framework;
using System.Windows.Forms;

namespace CALTETEC.Classes.Calculos.Basicos.Media
{
    class pltMedia : ClasseBase, IEventosMouse
    {
        public delegate void MediaTotalHandler(double MediaTotal);
        public delegate void GeralHanlder();

        public event MediaTotalHandler MediaTotal;

        /// <summary>
        /// Raises MediaTotal for CalcularMediaTotal and catches and discards any exception a
        /// subscriber throws, so the calculation carries on.
        /// </summary>
        private void InvokeMediaTotal(double Valor)
        {
            try
            {
                if (MediaTotal != null)
                {
                    MediaTotal(Valor);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Total values kept per advanced marker, the marker itself included: CalcularSubIntervalos
        /// stops after c_TotalSubIntervalosAvancado - 1 = 2 sub-results.
        /// </summary>
        const int c_TotalSubIntervalosAvancado = 3;

        /// <summary>
        /// Holds one averaged value, the time it applies to and the faixa that draws it; IndexPonto
        /// and IndexTrecho locate the source point in the reference's TrechoMemoria, as the
        /// advanced mode uses them.
        /// </summary>
        public class cl_Resultados : IDisposable // Classe usada como resultado do calculo de media. Caso o calculo seja o avançado, ela tb tera um vetor de sub-resultados
        {
                    
            float _Valor;
            float _Tempo;
            pltFaixa _Faixa;
            int _IndexPonto;
            int _IndexTrecho;
            int _Index;
            
            List<cl_Resultados> _SubResultados; // vetor de sub-resultados


            public cl_Resultados()
            {
                _Valor = _Tempo = 0f;
                _Faixa = null;
                _SubResultados = new List<cl_Resultados>();
                _IndexPonto = 0;
            }

            public cl_Resultados(float Valor):this()
            {
                _Valor = Valor;
            }

            /// <summary>
            /// Tempo comes first here, while the one-argument form takes Valor; the chain runs
            /// through this(Valor) and this(), so sub-results start empty.
            /// </summary>
            public cl_Resultados(float Tempo, float Valor) : this(Valor)
            {
                _Tempo = Tempo;
            }

            public float Valor
            {
                get { return _Valor; }
                set { _Valor = value; }
            }

            public float Tempo
            {
                get { return _Tempo; }
                set { _Tempo = value; }
            }


            public pltFaixa Faixa
            {
                get { return _Faixa; }
                // Disposes the previous faixa and hooks the new one's FaixaSetada, so when the
                // user moves it, the result's indices, Valor and Tempo follow the faixa's
                // FaixaUnica start values.
                set
                {
                    if (_Faixa != null)
                    {
                        _Faixa.Dispose();
                        _Faixa = null;
                    }
                    _Faixa = value;

                    if (_Faixa != null)
                    {
                        _Faixa.FaixaSetada += new pltFaixa.FaixaSelecionadaHandler(_Faixa_FaixaSetada);
                    }
                }
            }

            void _Faixa_FaixaSetada(object sender)
            {
                // recebe os dados da faixa se for uma faixa vertical (a)

                pltFaixa Temp = sender as pltFaixa;

                // ValorI and TempoI are copied as start values. In the advanced mode this handler
                // is subscribed before pltMedia's own, so IndexPonto is already updated when the
                // sub-interval recalculation is queued.
                if (Temp != null)
                {
                    _IndexPonto = Temp.IndexPonto;
                    _IndexTrecho = Temp.IndexTrecho;
                    _Valor = Temp.FaixaUnica.ValorI;
                    _Tempo = Temp.FaixaUnica.TempoI;
                }
            }

            public List<cl_Resultados> SubResultados
            {
                get { return _SubResultados; }
            }

            public int IndexPonto
            {
                get { return _IndexPonto; }
                set { _IndexPonto = value; }
            }

            public int IndexTrecho
            {
                get { return _IndexTrecho; }
                set { _IndexTrecho = value; }
            }

            public int Index
            {
                get { return _Index; }
                set { _Index = value; }
            }

            /// <summary>
            /// Zeros the value and time and disposes the faixa and every sub-result, taking each
            /// out of the list before disposing it; the indices are kept.
            /// </summary>
            public void Resetar()
            {
                _Valor = _Tempo = 0f;
                if (_Faixa != null)
                {
                    _Faixa.Dispose();
                    _Faixa = null;
                }
                while (_SubResultados.Count > 0)
                {
                    cl_Resultados Temp = _SubResultados[0];
                    _SubResultados.RemoveAt(0);
                    Temp.Dispose();
                    Temp = null;
                }
            }

            public void CopyTo(cl_Resultados Destino)
            {
                // faz uma copia deste objeto para outro

                if (Destino != null)
                {
                    // Only Valor, Tempo and deep clones of the sub-results are copied; the faixa
                    // and the indices are not, and Resetar first disposes the destination's own
                    // faixa and sub-results.
                    Destino.Resetar();
                    Destino.Valor = this.Valor;
                    Destino.Tempo = this.Tempo;
                    for (int x = 0; x < _SubResultados.Count; x++)
                    {
                        Destino.SubResultados.Add(_SubResultados[x].Clone());
                    }
                }
            }

            public cl_Resultados Clone()
            {
                cl_Resultados Temp = new cl_Resultados();
                CopyTo(Temp);
                return Temp;
            }

            /// <summary>
            /// Weights the object's own value and each sub-value equally, e.g. 2 with sub-values 4
            /// and 6 gives (2+4+6)/3 = 4; with no sub-results the result is just Valor.
            /// </summary>
            public float Media()
            {
                //calcula a media total dos valores do objeto e do subresultados

                float Temp = this.Valor;
                for (int x = 0; x < _SubResultados.Count; x++)
                {
                    Temp += _SubResultados[x].Valor;
                }
                Temp /= (1 + _SubResultados.Count);

                return Temp;
            }

            /// <summary>
            /// Writes five entries in the order Valor, Tempo, IndexPonto, IndexTrecho, Index. The
            /// floats are scaled by 1000 and rounded to int, so 2.5 becomes 2500 and precision
            /// below a thousandth is lost. Sub-results and the faixa are not written.
            /// </summary>
            public List<string> Salvar()
            {
                // salva em um vetor de string as informaçoes do objeto

                List<string> R = new List<string>();
                R.Add(Convert.ToInt32(_Valor * 1000f).ToString());
                R.Add(Convert.ToInt32(_Tempo * 1000f).ToString());
                R.Add(_IndexPonto.ToString());
                R.Add(_IndexTrecho.ToString());
                R.Add(_Index.ToString());

                return R;
            }

            public void Dispose()
            {
                // libera o obj
                Resetar();
                // The list is null after this, so the object must not be reused.
                _SubResultados = null;
            }
        }

        /// <summary>
        /// Results of the last calculation, one per average or marker; each carries the faixa drawn
        /// for it once GerarFaixas has run.
        /// </summary>
        public List<cl_Resultados> _Valores;
        MediaTotalHandler cp;

        IPlotagemExperimento _pltReferencia; // linha referente ao trecho (viewport usada na plotagem)
        clMedia.e_TiposMedia _Tipo;
        /// <summary>
        /// Meaning depends on Tipo: the window length in time for SeguimentoTempo, the points per
        /// group for SeguimentoPontos and the spacing between markers for Avancado. Valor2 is read
        /// only by Avancado, as the spacing between sub-results.
        /// </summary>
        float _Valor1;
        float _Valor2;

        public pltMedia(clTreeNode ControleBase) : base(ControleBase)
        {
            _Tipo = clMedia.e_TiposMedia.Nenhum;
            _Valores = new List<cl_Resultados>();
            this.ViewPort = null;
        }

        public clMedia.e_TiposMedia Tipo
        {
            get { return _Tipo; }
            set { _Tipo = value; }
        }

        public float Valor1
        {
            get { return _Valor1; }
            set { _Valor1 = value; }
        }

        public float Valor2
        {
            get { return _Valor2; }
            set { _Valor2 = value; }
        }


        public IPlotagemExperimento Referencia
        {
            get { return _pltReferencia; }
        }

        internal override void AlterarViewPort()
        {
            // neste caso a viewport eh da linha de referencia por isso nao faz nada
        }

        /// <summary>
        /// Draws each result's faixa followed by its sub-faixas, so it expects GerarFaixas to have
        /// given every result a faixa.
        /// </summary>
        protected override void Rendering(GraphicsDevice Device, byte Nivel)
        {
            // plota as faixas
            for (int x = 0; x < _Valores.Count; x++)
            {
                _Valores[x].Faixa.Render(Device, Nivel);

                for (int y = 0; y < _Valores[x].SubResultados.Count; y++)
                {
                    _Valores[x].SubResultados[y].Faixa.Render(Device, Nivel); // caso o tipo seja o avancado, eh plotado as respectivas sub-faixas
                }
            }
        }

        private void LimparFaixas()
        {
        }

        public void IniciarCalculo()
        {
            IniciarCalculo(_Tipo, _Valor1, _Valor2);
        }

        /// <summary>
        /// Clears the previous results and stores the parameters, then hands the owning control to
        /// the form's calculation queue instead of calculating here.
        /// </summary>
        public void IniciarCalculo(clMedia.e_TiposMedia Tipo, float Valor1, float Valor2)
        {
            LimparValores();
            _Tipo = Tipo;
            _Valor1 = Valor1;
            _Valor2 = Valor2;
            _ControleBase.FormularioExperimento.AdicionarCalcular(_ControleBase as ICalculo);
        }

        public void SetReferencia(IPlotagemExperimento Referencia)
        {
            // referencia eh usada (no caso das varios tipos de medias) como o trecho da plotagem assim sendo a viewport do plotagemexperimento eh a mesma do pltmedia

            _pltReferencia = Referencia;

            // A null reference only clears the field; the viewport and the existing faixas keep
            // the old reference.
            if (Referencia == null)
            {
                return;
            }

            // Sharing the reference plot's viewport lines the faixas up with the plotted trechos,
            // since AlterarViewPort does nothing here.
            ViewPort = Referencia.PlotagemExperimento.ViewPort;

            for (int x = 0; x < _Valores.Count; x++)
            {
                _Valores[x].Faixa.SetReferencia(Referencia);
                for (int y = 0; y < _Valores[x].SubResultados.Count; y++)
                {
                    _Valores[x].SubResultados[y].Faixa.SetReferencia(Referencia);
                }
            }
        }

        private void LimparValores()
        {
            //  limpa o array dos valores

            while (_Valores.Count > 0)
            {
                // Each result is removed before it is disposed, and disposing it also disposes its
                // faixa and sub-results.
                cl_Resultados Temp = _Valores[0];
                _Valores.RemoveAt(0);
                Temp.Dispose();
                Temp = null;
            }
        }

        public void Calcular()
        {
            LimparValores();
            // Results are cleared, recomputed and turned into faixas before this object is
            // registered for resetting and the form is asked to show the results, so the form sees
            // the new values. Nenhum or any other unlisted Tipo yields no results and no faixas.
            switch (Tipo)
            {
                case clMedia.e_TiposMedia.Total:
                    CalcularMediaTotal();
                    break;
                case clMedia.e_TiposMedia.SeguimentoTempo:
                case clMedia.e_TiposMedia.SeguimentoPontos:
                case clMedia.e_TiposMedia.Trecho:
                    CalcularMediaSeguimentada();
                    break;
                case clMedia.e_TiposMedia.Avancado:
                    CalcularAvancao();
                    break;
            }
            GerarFaixas();
            ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(this));
            _ControleBase.FormularioExperimento.MostrarResultadoCalculos(_ControleBase.Text);
            Resetar();
        }

        private void CalcularMediaTotal()
        {
            // calcula a media total

            if (_pltReferencia == null)
            {
                return;
            }

            // Sums the Y of every point of every trecho and divides by the total point count, e.g.
            // trechos with Y values 1, 2 and 3 give 6 / 3 = 2.
            float val = 0f;
            ulong TotalPontos = 0;

            for (int x = 0; x < _pltReferencia.PlotagemExperimento.TrechoMemoria.Count;x++)
            {
                TotalPontos += (ulong)_pltReferencia.PlotagemExperimento.TrechoMemoria[x].TotalPontos; // total de pontos usados no calculo
                for (int y = 0; y < _pltReferencia.PlotagemExperimento.TrechoMemoria[x].TotalPontos; y++)
                {
                    val += _pltReferencia.PlotagemExperimento.TrechoMemoria[x].RetornaPonto(y).Position.Y;
                }
            }

            val /= TotalPontos; // media total

            // Exactly one result is stored, which the Total case of GerarFaixas requires before it
            // draws a line.
            _Valores.Add(new cl_Resultados(val));
            InvokeMediaTotal(val);
        }

        private void CalcularMediaSeguimentada()
        {
            // calcula a média seguimentada com seus modos diferentes (tempo, pontos ou trecho)

            VertexPositionColor RetornoPontoAnterior = new VertexPositionColor();
            VertexPositionColor RetornoPontoAtual = new VertexPositionColor();

            LimparFaixas();
            LimparValores();
            if (_pltReferencia == null)
            {
                return;
            }

            float val = 0f;

            // The previous X is only read from the second point on, because the first point of
            // each trecho adds no time.
            RetornoPontoAnterior.Position.X = 0f;
            switch (_Tipo)
            {
                case clMedia.e_TiposMedia.SeguimentoTempo:

                    if (Valor1 <= 0f)
                    {
                        return; // tempo de segmento menor ou igual a zero
                    }


                    float TempoAtual = -1f; // tempo atual do segmento sendo calculado
                    float TempoLimite = 0f; // tempo que define o final do segmento (ele vai sendo incrementado ate chegar no tempofinal)
                    float TempoTemp = 0f;
                    float TempoInicial = 0f; // eh a posição inicial dos trechos
                    float Interval;
                    bool JaGerouFaixa = false;

                    // Time, limit, sum and count reset for each trecho, so a window never spans
                    // two trechos and a window still open when the trecho ends is not stored. The
                    // loop stops at TotalPontos - 1, so the last point of each trecho is not
                    // visited.
                    for (int x = 0; x < _pltReferencia.PlotagemExperimento.TrechoMemoria.Count; x++)
                    {
                        TempoLimite = Valor1;
                        TempoAtual = 0f;
                        TempoTemp = 0f;
                        val = 0f;
                        JaGerouFaixa = false;
                        Interval = _pltReferencia.PlotagemExperimento.TrechoMemoria[x].Interval;
                        for (int y = 0; y < _pltReferencia.PlotagemExperimento.TrechoMemoria[x].TotalPontos - 1; y++)
                        {

                            RetornoPontoAtual = _pltReferencia.PlotagemExperimento.TrechoMemoria[x].RetornaPonto(y);

                            // Time advances by the trecho's fixed Interval or, for calculated
                            // trechos, by the X gap to the previous point.
                            if (y > 0)
                            {
                                if (!_pltReferencia.PlotagemExperimento.TrechoMemoria[x].Calculado)
                                {
                                    TempoAtual += Interval;
                                }
                                else
                                {
                                    TempoAtual += RetornoPontoAtual.Position.X - RetornoPontoAnterior.Position.X; // a diferença entre o ponto atual e o anterior eh o Interval
                                }
                            }

                            // Example with Valor1 = 1, Interval 0.5 and Y values 2, 4, 6, 8: times
                            // 0, 0.5 and 1 fall in the first window. At 1 the time equals the
                            // limit, so (2+4+6)/3 = 4 is stored at that point's X and the limit
                            // moves to 2. The test is exact float equality; an overshoot goes to
                            // the else branch instead.
                            if (TempoAtual <= TempoLimite)
                            {
                                TempoTemp += RetornoPontoAtual.Position.Y; // vai somando ate chegar no valor desejado
                                val++;
                                if (TempoAtual == TempoLimite)
                                {
                                    _Valores.Add(new cl_Resultados(RetornoPontoAtual.Position.X, TempoTemp / (val)));
                                    JaGerouFaixa = true;


                                    TempoLimite += Valor1;
                                    TempoTemp = 0f;
                                    val = 0f;
                                }
                            }
                            else
                            {
                                // When time jumps past the limit without an exact match, the
                                // open window is still emitted, unless one was just emitted. The
                                // current point then starts a new window as its first sample.
                                if (!JaGerouFaixa)
                                {
                                    _Valores.Add(new cl_Resultados(RetornoPontoAtual.Position.X, TempoTemp / (val)));
                                }

                                JaGerouFaixa = false;
                                val = 1;
                                TempoTemp = RetornoPontoAtual.Position.Y;
                                // The time starts again at zero and the limit at one window, so
                                // the new window is measured from the point that opened it and
                                // lasts Valor1 like the first.
                                TempoAtual = 0;
                                TempoLimite = Valor1;
                                TempoInicial += Valor1;
                            }

                            RetornoPontoAnterior.Position.X = RetornoPontoAtual.Position.X;
                            RetornoPontoAnterior.Position.Y = RetornoPontoAtual.Position.Y;
                        }

                    }
                    break;
                case clMedia.e_TiposMedia.SeguimentoPontos:

                    // Groups every Valor1 consecutive points of a trecho and stores their mean at
                    // the X of the group's last point, e.g. Valor1 = 3 with 7 points gives two
                    // results and drops the seventh point. The counter restarts per trecho, and a
                    // Valor1 that is not a positive whole number never matches, so nothing is
                    // stored.
                    float TempPonto = 0f;

                    for (int x = 0; x < _pltReferencia.PlotagemExperimento.TrechoMemoria.Count; x++)
                    {
                        TempPonto = 0f;
                        val = 0f;
                        for (int y = 0; y < _pltReferencia.PlotagemExperimento.TrechoMemoria[x].TotalPontos; y++)
                        {
                            RetornoPontoAtual = _pltReferencia.PlotagemExperimento.TrechoMemoria[x].RetornaPonto(y);

                            val += RetornoPontoAtual.Position.Y;
                            TempPonto++;

                            if (TempPonto == Valor1)
                            {
                                _Valores.Add(new cl_Resultados(RetornoPontoAtual.Position.X, val / TempPonto));
                                val = 0f;
                                TempPonto = 0f;
                            }
                        }

                    }
                    break;
                case clMedia.e_TiposMedia.Trecho:
                    // Stores one result per trecho, in trecho order, with the mean Y and the
                    // trecho's TempoInicial; GerarFaixas relies on this order to pair result x
                    // with trecho x.
                    for (int x = 0; x < _pltReferencia.PlotagemExperimento.TrechoMemoria.Count; x++)
                    {
                        val = 0f;
                        for (int y = 0; y < _pltReferencia.PlotagemExperimento.TrechoMemoria[x].TotalPontos; y++)
                        {
                            RetornoPontoAtual = _pltReferencia.PlotagemExperimento.TrechoMemoria[x].RetornaPonto(y);

                            val += RetornoPontoAtual.Position.Y;
                        }
                        _Valores.Add(new cl_Resultados(_pltReferencia.PlotagemExperimento.TrechoMemoria[x].TempoInicial,val / _pltReferencia.PlotagemExperimento.TrechoMemoria[x].TotalPontos));
                    }

                    break;
            }
        }

        private void CalcularAvancao()
        {
            // calcula a media no tempo definido com sub-intervalos

            if (_pltReferencia == null)
            {
                return;
            }

            if (_Valor1 == 0f || _Valor2 == 0f)
            {
                return; // valor do segmento eh zero, entao não faz.
            }

            LimparValores();

            float Interval = 0; // recebe o interval da plotagem
            float TempoTemp = 0f; // tempo acumulado
            bool PrimeiraVez = true; // primeira vez que o trecho eh medido ele eh considerado em um marcador

            VertexPositionColor RetornoPontoAtual = new VertexPositionColor();

            for (int x = 0; x < _pltReferencia.PlotagemExperimento.TrechoMemoria.Count; x++)
            {
                // vasculha todos os trechos

                Interval = _pltReferencia.PlotagemExperimento.TrechoMemoria[x].Interval;
                TempoTemp = 0f;
                PrimeiraVez = true; // quando um trecho comeca sempre comeca um intervalo
                for (int y = 0; y < _pltReferencia.PlotagemExperimento.TrechoMemoria[x].TotalPontos; y++)
                {
                    RetornoPontoAtual = _pltReferencia.PlotagemExperimento.TrechoMemoria[x].RetornaPonto(y);

                    // A marker is placed at the first point of each trecho and then at the first
                    // point whose accumulated time reaches Valor1; e.g. Interval 0.5 and Valor1 1
                    // put markers at points 0, 2, 4 and so on. Each marker keeps its point and
                    // trecho index so its sub-intervals can be found from it.
                    if (TempoTemp >= _Valor1 || PrimeiraVez)
                    {

                        cl_Resultados Temp = new cl_Resultados(RetornoPontoAtual.Position.X, RetornoPontoAtual.Position.Y);
                        Temp.IndexPonto = y;
                        Temp.IndexTrecho = x;
                        _Valores.Add(Temp);


                        PrimeiraVez = false;
                        TempoTemp = 0f;
                    }

                    if (!_pltReferencia.PlotagemExperimento.TrechoMemoria[x].Calculado)
                    {
                        TempoTemp += Interval; // incrementa o tempoTemp com a interval de cada ponto
                    }
                    else
                    {
                        // The last point has no next point, so nothing is added there.
                        if (y < _pltReferencia.PlotagemExperimento.TrechoMemoria[x].TotalPontos - 1)
                        {
                            TempoTemp += (_pltReferencia.PlotagemExperimento.TrechoMemoria[x].RetornaPonto(y + 1).Position.X - RetornoPontoAtual.Position.X);
                        }
                    }

                }
            }

            CalcularSubIntervalos(); // calcula os sub-intervalos
        }

        /// <summary>
        /// Disposes every marker's sub-results, then walks from the point after IndexPonto, adding
        /// the trecho's Interval per point and taking a sub-result each time the sum reaches
        /// Valor2, up to two per marker. E.g. Interval 0.5 and Valor2 1 from a marker at point 0
        /// give points 2 and 4. It steps by Interval even for calculated trechos, and a marker near
        /// the end of its trecho may get fewer.
        /// </summary>
        private void CalcularSubIntervalos()
        {
            float Interval = 0f;
            for (int x = 0; x < _Valores.Count; x++)
            {
                while (_Valores[x].SubResultados.Count > 0)
                {

                    cl_Resultados Temp = _Valores[x].SubResultados[0];
                    _Valores[x].SubResultados.RemoveAt(0);
                    Temp.Dispose();
                    Temp = null;
                }
            }
            for (int x = 0; x < _Valores.Count; x++)
            {
                // calcula os sub-intervalos
                int T = _Valores[x].IndexTrecho;
                Interval = _pltReferencia.PlotagemExperimento.TrechoMemoria[T].Interval;
                float TempoTemp = 0f;
                for (int y = _Valores[x].IndexPonto + 1; y < _pltReferencia.PlotagemExperimento.TrechoMemoria[T].TotalPontos; y++)
                {
                    TempoTemp += Interval;
                    if (TempoTemp >= _Valor2)
                    {
                        VertexPositionColor RetornoPontoAtual = _pltReferencia.PlotagemExperimento.TrechoMemoria[T].RetornaPonto(y);

                        _Valores[x].SubResultados.Add(new cl_Resultados(RetornoPontoAtual.Position.X, RetornoPontoAtual.Position.Y));
                        TempoTemp = 0f;
                        if (_Valores[x].SubResultados.Count == c_TotalSubIntervalosAvancado - 1)
                        {
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Disposes every existing faixa and sub-faixa, then builds new ones for the current Tipo;
        /// it runs again after the user moves an advanced marker.
        /// </summary>
        public void GerarFaixas()
        {
            for (int x = 0; x < _Valores.Count; x++)
            {
                if (_Valores[x].Faixa != null)
                {
                    _Valores[x].Faixa.Dispose();
                }
                _Valores[x].Faixa = null;
                for (int y = 0; y < _Valores[x].SubResultados.Count; y++)
                {
                    if (_Valores[x].SubResultados[y].Faixa != null)
                    {
                        _Valores[x].SubResultados[y].Faixa.Dispose();
                    }
                    _Valores[x].SubResultados[y].Faixa = null;
                }
            }

           

            switch (_Tipo)
            {
                case clMedia.e_TiposMedia.Total:
                    // Draws a single horizontal line at the overall average, only when
                    // CalcularMediaTotal stored its one result.
                    if (_Valores.Count == 1)
                    {
                        pltFaixa Temp = NovaFaixa(e_FormatoCalculoFaixa.Horizontal, 0f);
                        // Carregando is set around the setup calls and cleared before SetValue.
                        // Each faixa is taken off the form's reset list, since Resetando resets it
                        // through this object.
                        Temp.Carregando = true;
                        Temp.SetReferencia(_pltReferencia);
                        Temp.SetControleGrafico(_ControleGrafico);
                        Temp.ViewPortExterno = this.ViewPort;
                        Temp.UsarViewPortExterno = true;
                        Temp.FaixaUnica.Estatus = e_EstatusCalculoFaixa.Setado;
                        Temp.IndexCanalReferencia = (_pltReferencia.PlotagemExperimento.ControleBase as ISinal).SelectedIndex;
                        Temp.Carregando = false;
                        Temp.SetValue(_Valores[0].Valor);
                        _ControleBase.FormularioExperimento.RemoverPlotagemResetar(Temp);
                        _Valores[0].Faixa = Temp;
                    }

                    break;
                case clMedia.e_TiposMedia.SeguimentoTempo:
                case clMedia.e_TiposMedia.SeguimentoPontos:
                    // Draws vertical lines at the time of each segment result, where each window
                    // closed.
                    for (int x = 0; x < _Valores.Count; x++)
                    {
                        pltFaixa Temp = NovaFaixa(e_FormatoCalculoFaixa.Vertical, 0f);
                        Temp.Carregando = true;
                        Temp.SetReferencia(_pltReferencia);
                        Temp.SetControleGrafico(_ControleGrafico);
                        Temp.ViewPortExterno = this.ViewPort;
                        Temp.UsarViewPortExterno = true;
                        Temp.FaixaUnica.Estatus = e_EstatusCalculoFaixa.Setado;
                        Temp.IndexCanalReferencia = (_pltReferencia.PlotagemExperimento.ControleBase as ISinal).SelectedIndex;
                        Temp.Carregando = false;
                        Temp.SetValue(_Valores[x].Tempo);
                        _ControleBase.FormularioExperimento.RemoverPlotagemResetar(Temp);
                        _Valores[x].Faixa = Temp;
                    }
                    break;
                case clMedia.e_TiposMedia.Trecho:
                    for (int x = 0; x < _Valores.Count; x++)
                    {
                        // Draws a horizontal orange line at the trecho's mean, spanning that
                        // trecho's start and end times; result x is paired with trecho x.
                        pltFaixa Temp = NovaFaixa(e_FormatoCalculoFaixa.Horizontal, 0f);
                        Temp.FaixaUnica.Fixacao = clFaixa.s_Faixa.e_Fixacao.Manual;
                        Temp.Carregando = true;
                        Temp.SetReferencia(_pltReferencia);
                        Temp.SetControleGrafico(_ControleGrafico);
                        Temp.ViewPortExterno = this.ViewPort;
                        Temp.UsarViewPortExterno = true;
                        Temp.FaixaUnica.Estatus = e_EstatusCalculoFaixa.Setado;
                        Temp.IndexCanalReferencia = (_pltReferencia.PlotagemExperimento.ControleBase as ISinal).SelectedIndex;
                        Temp.Carregando = false;
                        Temp.FaixaUnica.TempoI = _pltReferencia.PlotagemExperimento.TrechoMemoria[x].TempoInicial;
                        Temp.FaixaUnica.TempoF = _pltReferencia.PlotagemExperimento.TrechoMemoria[x].TempoFinal;
                        Temp.SetValue(_Valores[x].Valor);
                        Temp.FaixaUnica.SetColor(Color.Orange);
                        _ControleBase.FormularioExperimento.RemoverPlotagemResetar(Temp);
                        Temp.NivelPlotar = 1;
                        _Valores[x].Faixa = Temp;
                    }

                    break;
                case clMedia.e_TiposMedia.Avancado:
                    for (int x = 0; x < _Valores.Count; x++)
                    {
                        // gera a faixa do calculo
                        pltFaixa Temp = NovaFaixa(e_FormatoCalculoFaixa.Vertical, _Valores[x].Tempo);
                        Temp.Carregando = true;
                        Temp.SetReferencia(_pltReferencia);
                        Temp.SetControleGrafico(_ControleGrafico);
                        Temp.ViewPortExterno = this.ViewPort;
                        Temp.UsarViewPortExterno = true;
                        Temp.FaixaUnica.Estatus = e_EstatusCalculoFaixa.Setado;
                        Temp.IndexCanalReferencia = (_pltReferencia.PlotagemExperimento.ControleBase as ISinal).SelectedIndex;
                        Temp.Carregando = false;
                        Temp.SetValue(_Valores[x].Tempo);
                        _ControleBase.FormularioExperimento.RemoverPlotagemResetar(Temp);
                        _Valores[x].Faixa = Temp;

                        // Moving a marker first updates its result through the Faixa setter's
                        // handler and then queues PrepararParaRecalcularSubInterValos, so the
                        // sub-results follow the new IndexPonto.
                        Temp.FaixaSetada += new pltFaixa.FaixaSelecionadaHandler(xiFaixa_FaixaSetada);
                        Temp.PontoExato = true;

                        // gera a faixa dos sub-resultados
                        for (int y = 0; y < _Valores[x].SubResultados.Count; y++)
                        {
                            // Sub-faixas are light green vertical lines, with only the handler the
                            // Faixa setter adds.
                            Temp = NovaFaixa(e_FormatoCalculoFaixa.Vertical, _Valores[x].SubResultados[y].Tempo);
                            Temp.FaixaUnica.SetColor(Color.LightGreen);
                            Temp.Carregando = true;
                            Temp.SetReferencia(_pltReferencia);
                            Temp.SetControleGrafico(_ControleGrafico);
                            Temp.ViewPortExterno = this.ViewPort;
                            Temp.UsarViewPortExterno = true;
                            Temp.FaixaUnica.Estatus = e_EstatusCalculoFaixa.Setado;
                            Temp.IndexCanalReferencia = (_pltReferencia.PlotagemExperimento.ControleBase as ISinal).SelectedIndex;
                            Temp.Carregando = false;
                            Temp.SetValue(_Valores[x].SubResultados[y].Tempo);
                            _ControleBase.FormularioExperimento.RemoverPlotagemResetar(Temp);
                            _Valores[x].SubResultados[y].Faixa = Temp;
                        }
                    }
                    break;
            }
        }

        void xiFaixa_FaixaSetada(object sender)
        {
            // evento para detectar uma alteração no tempo da faixa principal

            _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(new frmExperimento.UsoGeralHandler(PrepararParaRecalcularSubInterValos)); // recalcula os sub-intervalos e as faixas conforme o tempo da faixa pai
        }

        /// <summary>
        /// Recomputes the sub-results from the markers' current indices and rebuilds all faixas,
        /// the marker faixas included.
        /// </summary>
        private void PrepararParaRecalcularSubInterValos()
        {
            CalcularSubIntervalos();
            GerarFaixas();
        }

        /// <summary>
        /// Creates a green faixa of the given orientation on this object's viewport and reference,
        /// with a new s_Faixa and the initial value; callers configure it further.
        /// </summary>
        private pltFaixa NovaFaixa(e_FormatoCalculoFaixa Formato, float Valor)
        {
            pltFaixa Temp = new pltFaixa(ControleBase);

            Temp.ViewPort = this.ViewPort;
            Temp.SetControleGrafico(ControleGrafico);
            Temp.SetReferencia(_pltReferencia);

            Temp.FaixaUnica = new clFaixa.s_Faixa();
            Temp.FaixaUnica.Formato = Formato;
            Temp.SetValue(Valor);

            Temp.FaixaUnica.SetColor(Color.Green);

            return Temp;
        }

        /// <summary>
        /// Forwards camera movement to every faixa and sub-faixa, which all must exist.
        /// </summary>
        protected override void CameraMoving()
        {
            // atualiza as faixas

            for (int x = 0; x < _Valores.Count; x++)
            {
                _Valores[x].Faixa.CameraMoved();
                for (int y = 0; y < _Valores[x].SubResultados.Count; y++)
                {
                    _Valores[x].SubResultados[y].Faixa.CameraMoved();
                }
            }
        }

        protected override void Resetando()
        {
            // delega as faixas para resetarem 
            for (int x = 0; x < _Valores.Count; x++)
            {
                _Valores[x].Faixa.Resetar();
                for (int y = 0; y < _Valores[x].SubResultados.Count; y++)
                {
                    _Valores[x].SubResultados[y].Faixa.Resetar();
                }
            }
        }

        public void Limpar()
        {
            // LimparValores disposes the results and, with them, their faixas.
            LimparFaixas();
            LimparValores();
        }

        internal override void Dispose()
        {
            // The results list is null afterwards, so no rendering, mouse or calculation call may
            // reach this object again.
            this.ViewPort = null;
            base.Dispose();
            LimparFaixas();
            _pltReferencia = null;
            LimparValores();
            _Valores = null;
        }

        internal override void VincularEventosMouse()
        {
            // Registers with the mouse manager only when one is set; without it no mouse events
            // reach the faixas.
            if (_GerenciaEventos != null)
            {
                _GerenciaEventos.AdicionarMouseDown(this);
                _GerenciaEventos.AdicionarMouseUP(this);
                _GerenciaEventos.AdicionarMouseMove(this);
                _GerenciaEventos.AdicionarMouseShaked(this);
                _GerenciaEventos.AdicionarMouseWheel(this);
                base.VincularEventosMouse();
            }
        }

        #region Implementacao interface Eventos Mouse
        public bool MouseDown(object sender, MouseEventArgs e)
        {
            // Only each result's main faixa is polled, in list order; the first one that handles
            // the event supplies the cursor and ends the search.
            for (int x = 0; x < _Valores.Count; x++)
            {
                if (_Valores[x].Faixa.MouseDown(sender, e))
                {
                    _Cursor = _Valores[x].Faixa.Cursor;
                    return true;
                }
            }
            return false;
        }

        public bool MouseUp(object sender, MouseEventArgs e)
        {

            for (int x = 0; x < _Valores.Count; x++)
            {
                if (_Valores[x].Faixa.MouseUp(sender, e))
                {
                    _Cursor = _Valores[x].Faixa.Cursor;
                    return true;
                }
            }
            return false;
        }

        public bool MouseMove(object sender, MouseEventArgs e)
        {
            for (int x = 0; x < _Valores.Count; x++)
            {
                if (_Valores[x].Faixa.MouseMove(sender, e))
                {
                    _Cursor = _Valores[x].Faixa.Cursor;
                    return true;
                }
            }

            return false;
        }

        public bool MouseShaked(object sender)
        {
            // Shake and wheel events are never handled here.
            return false;
        }

        public bool MouseWheel(object sender, MouseEventArgs e)
        {
            return false;
        }
        #endregion

    }

}
