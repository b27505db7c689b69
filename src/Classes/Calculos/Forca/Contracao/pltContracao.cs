/*
 * Builds a dose-response view for a contraction calculation. A private copy of a reference signal
 * plot, or of the signal behind a mean node, supplies drug markers, which are parsed into
 * per-curve drug lists. The drug intervals are searched for a peak or valley response, and a
 * sigmoid is fitted to the resulting (log concentration, response) pairs. A channel menu drives
 * every view method: entry 0 shows the reference signal with its peak bands, entry n shows
 * _Curvas[n-1], and _Configurando switches between that editing view and the combined response
 * graph. SetControleGrafico must run before anything that touches the menu; the usual order is
 * then SetReferencia, a Calcular call, and GerarGraficoResposta.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Windows.Forms;
using CALTETEC.Classes.Calculos.Basicos.Faixa;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Classes.Calculos.Basicos.GraficoXY;
using CALTETEC.Classes.Calculos.Basicos.Media;
using CALTETEC.Classes.Plotagem;
using CALTETEC.Constantes;
using CALTETEC.Constantes.Idiomas;
using static CALTETEC.Constantes.Enumeracoes;
using CALTETEC.Controles.Grafico;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Classes.AbrirArquivos.Memoria;
using CALTETEC.Classes.Calculos.CalculosInternos;
using CALTETEC.Classes.Criptografia;
using CALTETEC.Interfaces;

namespace CALTETEC.Classes.Calculos.Forca.Contracao
{
    /// <summary>
    /// The IEventosMouse implementation lets the event manager route mouse input here.
    /// VincularEventosMouse registers it only while configuring, and every mouse method below also
    /// returns false when _Configurando is off.
    /// </summary>
    class pltContracao : ClasseBase, IEventosMouse
    {
        #region DECLARAÇÃO DE VARIÁVEIS
        public delegate void GeralHanlder();
        /// <summary>
        /// Raised at the end of both drug-processing paths, after the curve list and the menu
        /// entries have been rebuilt. A subscriber can therefore read Curvas and expect the menu to
        /// match it.
        /// </summary>
        public event GeralHanlder DrogasProcessadas;

        public delegate void IntGeralHandler(Int32 Valor);
        /// <summary>
        /// Carries the menu index read at the moment of raising. It fires on a real menu change and
        /// also when drug processing forces the view back to entry 0.
        /// </summary>
        public event IntGeralHandler IndexChanged;

        /// <summary>
        /// Used to queue FaixaPicoAlterada on the experiment form with the affected curve as its
        /// single parameter, so the recalculation runs through the form's synchronous action queue.
        /// </summary>
        public delegate void CurvaGeralHandler(clCurva curva);

        public delegate void MediaTotalHandler(Double MediaTotal);
        public event MediaTotalHandler MediaTotal;

        private clContracao.e_TiposContracao _Tipo;
        /// <summary>
        /// Distance added below the first and above the last concentration when the fitted curve is
        /// sampled in Calcular. With data from -7 to -5 and a value of 2, the green curve spans -9
        /// to -3; a negative value narrows the span instead.
        /// </summary>
        private Int32 _ComprimentoCurva;
        /// <summary>
        /// Camera position of the reference view (menu entry 0). It is stored when the view leaves
        /// entry 0 and restored when it comes back, because all views share one viewport and
        /// camera.
        /// </summary>
        private Single _XCamera, _YCamera;
        /// <summary>
        /// Read only by ProcessarDrogasPeloSinal: when set, a marker that falls past the end of the
        /// current memory segment starts a new curve, so each segment gets its own sigmoid.
        /// </summary>
        private Boolean _CadaTrecho;
        /// <summary>
        /// Margins handed to the menu layout on creation and on every Resize; the constructor sets
        /// them to 35, 30, 60, 22.
        /// </summary>
        private ClasseBase.s_Bordas _Bordas;
        /// <summary>
        /// Created in SetControleGrafico, not in the constructor, so rendering, resizing,
        /// Configurando and the mouse handlers all depend on SetControleGrafico having run first.
        /// </summary>
        private clMenuCanais _MenuCanais;
        /// <summary>
        /// Curve shown while the menu is on entry n &gt; 0 (it is _Curvas[n-1]). It is null on
        /// entry 0, after LimparCurvas, and when the index has no matching curve.
        /// </summary>
        private clCurva _GraficoSelecionado;
        /// <summary>
        /// Extra sample count for the fitted curve in Calcular, on top of one sample per data pair.
        /// In GerarGraficoResposta it is the whole sample count.
        /// </summary>
        private Int32 _Suavizacao = 100;
        /// <summary>
        /// 100% reference for Relativa mode in ProcessarValor. It changes only through
        /// SetCurvaControle and stays 0 until that succeeds.
        /// </summary>
        private Single _ValorMaximo;
        /// <summary>
        /// True makes RetornarPonto search for maxima, false for minima. In Relativa mode false
        /// also turns the percentage into 100 minus the percentage.
        /// </summary>
        private Boolean _CalcularContracao;
        /// <summary>
        /// When set, ProcessarValor subtracts _ValorBasal from each response and, in Relativa mode,
        /// from _ValorMaximo as well.
        /// </summary>
        private Boolean _UsarFaixaBasal;

        /// <summary>
        /// Channel passed to RetornarSinalPeloCanal when the reference is a signal node, so it has
        /// to be set before SetReferencia; the mean path uses the mean's own CanalReferencia
        /// instead.
        /// </summary>
        private Int32 _CanalSelecionado = -1;

        /// <summary>
        /// Combined response graph, rebuilt from scratch by GerarGraficoResposta and drawn, resized
        /// and reset only while _Configurando is false.
        /// </summary>
        private pltGraficoXY _GraficoResposta;

        //Referencia e testemunha, os classes plotar sinal os trechos gerados pelo sinal selecionado.
        public pltSinal _pltReferencia;
        /// <summary>
        /// Basal level used by ProcessarValor when _UsarFaixaBasal is on; the constructor sets it
        /// to 0.
        /// </summary>
        private Single _ValorBasal;

        /// <summary>
        /// Null when the reference is a signal node and set to the node when it is a clMedia.
        /// ProcessarDrogas and Calcular pick their branch from this field.
        /// </summary>
        private clTreeNode _clReferencia;

        //Curvas geradas por todos os canais do sinal.
        private List<clCurva> _Curvas;
        #endregion DECLARAÇÃO DE VARIÁVEIS

        #region AÇÕESGERAIS

        #region MÉTODOS DE INVOCAÇÃO
        /// <summary>
        /// Exceptions thrown by a subscriber are swallowed, so a failing handler cannot interrupt
        /// the caller.
        /// </summary>
        private void InvokeMediaTotal(Double Valor)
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
        /// Invoca o evento indicando que as drogas foram processadas.
        /// </summary>
        private void InvokeDrogasProcessadas()
        {
            // Same null check and swallowed exception as the other invokers; called once per
            // drug-processing pass.
            try
            {
                if (DrogasProcessadas != null)
                {
                    DrogasProcessadas();
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Reads _MenuCanais.SelectedIndex at call time, so callers set the index first and then
        /// invoke.
        /// </summary>
        private void InvokeIndexChanged()
        {
            try
            {
                if (IndexChanged != null)
                {
                    IndexChanged(_MenuCanais.SelectedIndex);
                }
            }
            catch
            {
            }
        }
        #endregion MÉTODOS DE INVOCAÇÃO

        /// <summary>
        /// The private reference plot draws into this plot's own viewport. The constructor also
        /// adds one empty curve; LimparCurvas removes it on the first drug processing or load.
        /// </summary>
        public pltContracao(clTreeNode ControleBase) : base(ControleBase, true)
        {
            _Tipo = clContracao.e_TiposContracao.Maxima;

            _Curvas = new List<clCurva>();
            _pltReferencia = new pltSinal(ControleBase);
            // Any change of the reference plot's settings queues this whole plot for a reset on
            // the experiment form, not just the reference.
            _pltReferencia.ConfiguracoesAlteradas += _pltReferencia_ConfiguracoesAlteradas;

            // Carregando is held true while the external viewport is assigned and dropped right
            // after.
            _pltReferencia.UsarViewPortExterno = true;
            _pltReferencia.Carregando = true;

            _pltReferencia.ViewPortExterno = ViewPort;

            _pltReferencia.Carregando = false;

            // This initial curve receives its graphics control in SetControleGrafico, which loops
            // over _Curvas.
            _Curvas.Add(new clCurva(ControleBase, ViewPort));

            _Bordas = new ClasseBase.s_Bordas(35, 30, 60, 22);

            _GraficoSelecionado = null;
            // Peaks, not valleys, are searched until CalcularContracao is set to false.
            _CalcularContracao = true;
            _ValorBasal = 0;
        }

        #region PROPRIEDADES
        /// <summary>
        /// Indica o tipo de cálculo.
        /// </summary>
        public clContracao.e_TiposContracao Tipo
        {
            get
            {
                return _Tipo;
            }
            set
            {
                _Tipo = value;
            }
        }

        /// <summary>
        /// Retorna a plotagem sinal de referencia.
        /// </summary>
        public CALTETEC.Interfaces.IPlotagemExperimento Referencia
        {
            get
            {
                return _pltReferencia;
            }
        }

        /// <summary>
        /// Coeficiente A da curva selecionada.
        /// </summary>
        public Double CoefA
        {
            // Returns 0 when no curve is selected, and the setter then does nothing. The stored
            // value is the starting coefficient handed to clAjustarSigmoide in Calcular. CoefB and
            // CoefC follow the same rule.
            get
            {
                if (_GraficoSelecionado != null)
                {
                    return _GraficoSelecionado.CoefA;
                }
                return 0;
            }
            set
            {
                if (_GraficoSelecionado != null)
                {
                    _GraficoSelecionado.CoefA = value;
                }
            }
        }

        /// <summary>
        /// Coeficiente B da curva selecionada.
        /// </summary>
        public Double CoefB
        {
            get
            {
                if (_GraficoSelecionado != null)
                {
                    return _GraficoSelecionado.CoefB;
                }
                return 0;
            }
            set
            {
                if (_GraficoSelecionado != null)
                {
                    _GraficoSelecionado.CoefB = value;
                }
            }
        }

        /// <summary>
        /// Coeficiente C da curva selecionada.
        /// </summary>
        public Double CoefC
        {
            get
            {
                if (_GraficoSelecionado != null)
                {
                    return _GraficoSelecionado.CoefC;
                }
                return 0;
            }
            set
            {
                if (_GraficoSelecionado != null)
                {
                    _GraficoSelecionado.CoefC = value;
                }
            }
        }

        /// <summary>
        /// Comprimento maximo que a curva pode alcançar a partir do ponto inicial e do final do sinal.
        /// </summary>
        public Int32 ComprimentoCurva
        {
            get
            {
                return _ComprimentoCurva;
            }
            // No range check is made; the value is added to and subtracted from the concentration
            // range in Calcular.
            set
            {
                _ComprimentoCurva = value;
            }
        }

        /// <summary>
        /// Quantidade de pontos da curva acomodacao.
        /// </summary>
        public Int32 Suavizacao
        {
            get
            {
                return _Suavizacao;
            }
            // No range check is made; the value is added to the pair count to size the
            // fitted-curve sample array, and in GerarGraficoResposta it is the sample count
            // itself.
            set
            {
                _Suavizacao = value;
            }
        }

        /// <summary>
        /// Indica se será criada uma curva para cada trecho do sinal.
        /// </summary>
        public Boolean CadaTrecho
        {
            get
            {
                return _CadaTrecho;
            }
            // Changing this does not reprocess anything; it takes effect on the next
            // ProcessarDrogasPeloSinal.
            set
            {
                if (_CadaTrecho != value)
                {
                    _CadaTrecho = value;
                }
            }
        }

        /// <summary>
        /// Curvas geradas a partir da referência.
        /// </summary>
        public List<clCurva> Curvas
        {
            // Returns the live list, not a copy. Adding or removing items here bypasses the menu
            // entries, which are rebuilt only by processing and loading.
            get
            {
                return _Curvas;
            }
        }

        /// <summary>
        /// Retorna a curva selecionada.
        /// </summary>
        public clCurva CurvaSelecionada
        {
            get
            {
                return _GraficoSelecionado;
            }
        }

        /// <summary>
        /// Indica o tipo de plotagem que esta senco utilizado.
        /// </summary>
        public Int32 SelectedIndex
        {
            // Entry 0 is the reference signal; entry n maps to Curvas[n-1].
            get
            {
                return _MenuCanais.SelectedIndex;
            }
        }

        /// <summary>
        /// Write-only. It is read by Calcular, through the Menor flag of RetornarPonto, and by
        /// ProcessarValor.
        /// </summary>
        public Boolean CalcularContracao
        {
            set
            {
                _CalcularContracao = value;
            }
        }

        public Boolean UsarFaixaBasal
        {
            get
            {
                return _UsarFaixaBasal;
            }
            set
            {
                _UsarFaixaBasal = value;
            }
        }

        public Single XCamera
        {
            get
            {
                return _XCamera;
            }
            set
            {
                _XCamera = value;
            }
        }

        public Single YCamera
        {
            get
            {
                return _YCamera;
            }
            set
            {
                _YCamera = value;
            }
        }

        /// <summary>
        /// Entering configuration moves the menu back to the reference and puts the camera at the
        /// stored reference position. Leaving while on the reference stores the reference plot's
        /// camera, so the next entry restores it. Both paths refresh the point count.
        /// </summary>
        public override bool Configurando
        {
            get
            {
                return base.Configurando;
            }
            set
            {
                base.Configurando = value;
                if (value == true)
                {
                    if (_MenuCanais.SelectedIndex > 0)
                    {
                        _MenuCanais.SelectedIndex = 0;
                    }

                    ViewPort._Camera.PosicionarCamera(_XCamera, _YCamera);
                }
                else
                {
                    if (_MenuCanais.SelectedIndex == 0)
                    {
                        _XCamera = _pltReferencia.PosicaoCamera.X;
                        _YCamera = _pltReferencia.PosicaoCamera.Y;
                    }
                }

                // Runs after the mode change so the point count reflects the new mode: the
                // reference count only while configuring on entry 0, otherwise 0.
                AtualizarTotalPontos();
            }
        }

        public Int32 CanalSelecionado
        {
            set
            {
                _CanalSelecionado = value;
            }
        }

        public Single ValorBasal
        {
            get
            {
                return _ValorBasal;
            }
            set
            {
                _ValorBasal = value;
            }
        }

        public Single ValorMaximo
        {
            get
            {
                return _ValorMaximo;
            }
        }
        #endregion PROPRIEDADES

        #region INICIALIZAÇÃO
        /// <summary>
        /// Queues the whole plot for a reset whenever the reference plot reports changed settings.
        /// </summary>
        private void _pltReferencia_ConfiguracoesAlteradas(object sender)
        {
            _ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(this));
        }

        /// <summary>
        /// Leaving entry 0 stores the shared camera position as the reference camera. Arriving at
        /// entry 0 schedules that position for the next update. The selected curve is then
        /// recomputed from the new index.
        /// </summary>
        private void _MenuCanais_IndexChanged(object sender, clMenuCanais.IndexChangedEventArgs e)
        {
            if (e.NewIndex != e.OldIndex)
            {
                if (e.OldIndex == 0)
                {
                    _XCamera = ViewPort._Camera.Position.X;
                    _YCamera = ViewPort._Camera.Position.Y;
                }
                else if (e.NewIndex == 0)
                {
                    ViewPort._Camera.PosicionarProximaAtualizacao(_XCamera, _YCamera);
                }

                _GraficoSelecionado = null;
                if (e.NewIndex > 0)
                {
                    // Bounds check: with two curves, index 2 selects _Curvas[1], while index 3
                    // leaves _GraficoSelecionado null and nothing is drawn in that view.
                    if (e.NewIndex - 1 < _Curvas.Count)
                    {
                        _GraficoSelecionado = _Curvas[e.NewIndex - 1];
                    }
                }
                AtualizarTotalPontos();
                ForcarCameraMoved = true;
                // The reset is queued on the form rather than done here, so the newly visible plot
                // is rebuilt on the form's schedule.
                _ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(this));

                InvokeIndexChanged();
            }
        }

        /// <summary>
        /// Raised when the user sets a peak band. Band ii of a curve belongs to pair ii of
        /// PontosReais, so its value goes to the odd slot 2*ii+1; for example band 1 writes
        /// PontosReais[3]. The search stops at the first matching band.
        /// </summary>
        private void xipltFaixa_FaixaSetada(object sender)
        {
            for (Int32 i = 0; i < _Curvas.Count; i++)
            {
                for (Int32 ii = 0; ii < _Curvas[i].FaixasPicos.Count; ii++)
                {
                    if (_Curvas[i].FaixasPicos[ii] == sender)
                    {
                        // Calcular rebuilds PontosReais only while LocalizarPontosMaximos is true,
                        // and it clears that flag after the first pass, so this manual value is
                        // kept by the recalculation instead of being searched again.
                        _Curvas[i].PontosReais[(ii * 2) + 1] = _Curvas[i].FaixasPicos[ii].FaixaUnica.ValorI;
                        // The recalculation is queued through the form with the matched curve as
                        // its argument, not run inline inside the band's event.
                        _ControleBase.FormularioExperimento.AdicionarAcaoSincronaParametros(new CurvaGeralHandler(FaixaPicoAlterada), new Object[] { _Curvas[i] });
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Refits only the curve whose band moved, then refreshes the result display for this node.
        /// </summary>
        private void FaixaPicoAlterada(clCurva Curva)
        {
            Calcular(Curva);
            _ControleBase.FormularioExperimento.MostrarResultadoCalculos(_ControleBase.Text);
        }

        /// <summary>
        /// The reference plot and every curve graph share the control. The menu is created here
        /// with a single entry for the reference signal at index 0; drug processing or loading
        /// appends the curve entries later.
        /// </summary>
        internal override void SetControleGrafico(ctrlXNAControl Controle)
        {
            base.SetControleGrafico(Controle);
            _pltReferencia.SetControleGrafico(Controle);
            foreach (clCurva Curva in _Curvas)
            {
                Curva.pltGraficoXY.SetControleGrafico(Controle);
            }

            _MenuCanais = new clMenuCanais(Controle, ViewPort);
            _MenuCanais.IndexChanged += _MenuCanais_IndexChanged;

            _MenuCanais.AjustarMedidas(ViewPort, _Bordas);

            _MenuCanais.Add(Constantes.Gerais.sinaldereferencia);
            _MenuCanais.SelectedIndex = 0;
        }
        #endregion INICIALIZAÇÃO

        #region MÉTODOS HERDADOS
        /// <summary>
        /// While configuring, entry 0 draws every curve's peak bands and then the reference signal
        /// in the same viewport, and other entries draw only the selected curve's graph. Outside
        /// configuration only the response graph is drawn, if one was generated.
        /// </summary>
        protected override void Rendering(GraphicsDevice Device, Byte Nivel)
        {
            if (_Configurando)
            {
                if (_MenuCanais.SelectedIndex == 0)
                {
                    foreach (clCurva Curva in _Curvas)
                    {
                        foreach (pltFaixa xipltFaixa in Curva.FaixasPicos)
                        {
                            xipltFaixa.Render(Device, Nivel);
                        }
                    }
                    _pltReferencia.Render(Device, Nivel);
                }
                else
                {
                    if (_GraficoSelecionado != null)
                    {
                        _GraficoSelecionado.pltGraficoXY.Render(Device, Nivel);
                    }
                }
            }
            else
            {
                if (_GraficoResposta != null)
                {
                    _GraficoResposta.Render(Device, Nivel);
                }
            }
        }

        /// <summary>
        /// Same view choice as Rendering for sprite output. The menu is drawn only on level 2, so
        /// it is painted once per frame and not on every level.
        /// </summary>
        internal override void Render(SpriteBatch spriteBatch, Byte Nivel)
        {
            if (_Configurando)
            {
                if (_MenuCanais.SelectedIndex == 0)
                {
                    _pltReferencia.Render(spriteBatch, Nivel);
                }
                else
                {
                    if (_GraficoSelecionado != null)
                    {
                        _GraficoSelecionado.pltGraficoXY.Render(spriteBatch, Nivel);
                    }
                }

                if (Nivel == 2)
                {
                    _MenuCanais.Render(spriteBatch);
                }
            }
            else
            {
                if (_GraficoResposta != null)
                {
                    _GraficoResposta.Render(spriteBatch, Nivel);
                }
            }
        }

        /// <summary>
        /// Copies the source plot into the private reference: memory segment, file channel, camera
        /// position, grid divisions, and the result of Clone() for each original marker. It returns
        /// false and changes nothing when the source is null.
        /// </summary>
        private Boolean SetPlotagemReferencia(CALTETEC.Interfaces.IPlotagemExperimento Referencia)
        {
            if (Referencia != null)
            {
                _pltReferencia.TrechoMemoria = null;
                _pltReferencia.CanalArquivo = null;

                _pltReferencia.TrechoMemoria = Referencia.PlotagemExperimento.TrechoMemoria;
                _pltReferencia.CanalArquivo = Referencia.PlotagemExperimento.CanalArquivo;

                ViewPort._Camera.Atualizar();

                ViewPort._Camera.PosicionarCamera(Referencia.PlotagemExperimento.ViewPort._Camera.Position.X,
                    Referencia.PlotagemExperimento.ViewPort._Camera.Position.Y);

                _pltReferencia.Grades.TempoDivisao = Referencia.PlotagemExperimento.Grades.TempoDivisao;
                _pltReferencia.Grades.ValorDivisao = Referencia.PlotagemExperimento.Grades.ValorDivisao;

                // Both marker lists are emptied before the copy, so markers from an earlier
                // reference do not remain.
                _pltReferencia.Marcacoes.Clear();
                _pltReferencia.MarcacoesOriginais.Clear();

                for (Int32 i = 0; i < Referencia.PlotagemExperimento.MarcacoesOriginais.Count; i++)
                {
                    _pltReferencia.MarcacoesOriginais.Add(Referencia.PlotagemExperimento.MarcacoesOriginais[i].Clone());
                }

                _pltReferencia.Resetar();

                return true;
            }
            return false;
        }

        /// <summary>
        /// Two kinds of node are handled. A signal node uses _CanalSelecionado and sets
        /// _clReferencia to null so later processing takes the signal path. A node whose exact type
        /// is clMedia is stored, and the signal named by its NomeReferencia, on the mean's own
        /// channel, becomes the reference. Any other node type leaves everything unchanged.
        /// </summary>
        public void SetReferencia(clTreeNode Referencia)
        {
            CALTETEC.Interfaces.IPlotagemExperimento ixPlotagemExperimento = null;

            if (Referencia is CALTETEC.Interfaces.ISinal)
            {
                _clReferencia = null;

                ixPlotagemExperimento = (Referencia as CALTETEC.Interfaces.ISinal).RetornarSinalPeloCanal(_CanalSelecionado);
                if (SetPlotagemReferencia(ixPlotagemExperimento) == true)
                {
                    // Drug processing is skipped while loading, because Carregar restores the
                    // saved curves instead of deriving them from markers.
                    if (Carregando == false)
                    {
                        ProcessarDrogasPeloSinal();
                    }
                    Resetar();
                    // The camera is saved from the source after Resetar, so a later return to
                    // entry 0 lands where the source view was.
                    _XCamera = ixPlotagemExperimento.PlotagemExperimento.ViewPort._Camera.Position.X;
                    _YCamera = ixPlotagemExperimento.PlotagemExperimento.ViewPort._Camera.Position.Y;

                    _pltReferencia.TrechoInicial = ixPlotagemExperimento.PlotagemExperimento.TrechoInicial;
                    _pltReferencia.TrechoFinal = ixPlotagemExperimento.PlotagemExperimento.TrechoFinal;

                    AtualizarTotalPontos();
                    ForcarCameraMoved = true;
                }
            }
            else if (Referencia.GetType() == typeof(clMedia))
            {
                _clReferencia = Referencia;

                // The signal behind the mean is found by name in the tree; if no such node exists
                // or it is not an ISinal, nothing is set.
                CALTETEC.Interfaces.ISinal ixSinal = _ControleBase.SelecionarNode(_ControleBase.TreeView.Nodes,
                    (Referencia as clMedia).NomeReferencia) as CALTETEC.Interfaces.ISinal;
                if (ixSinal != null)
                {
                    ixPlotagemExperimento = ixSinal.RetornarSinalPeloCanal((Referencia as clMedia).CanalReferencia);
                    if (SetPlotagemReferencia(ixPlotagemExperimento) == true)
                    {
                        if (Carregando == false)
                        {
                            ProcessarDrogasPorMedia(Referencia);
                        }

                        Resetar();
                        _XCamera = ixPlotagemExperimento.PlotagemExperimento.ViewPort._Camera.Position.X;
                        _YCamera = ixPlotagemExperimento.PlotagemExperimento.ViewPort._Camera.Position.Y;

                        _pltReferencia.TrechoInicial = ixPlotagemExperimento.PlotagemExperimento.TrechoInicial;
                        _pltReferencia.TrechoFinal = ixPlotagemExperimento.PlotagemExperimento.TrechoFinal;

                        AtualizarTotalPontos();
                        ForcarCameraMoved = true;
                    }
                }
            }
        }

        /// <summary>
        /// Sets _ValorMaximo, the 100% level for Relativa mode. A signal control gives the largest
        /// Y of its memory segment on the given channel; a clMedia control gives its result only
        /// when it has exactly one result. In every other case _ValorMaximo keeps its previous
        /// value.
        /// </summary>
        public void SetCurvaControle(clTreeNode Referencia, Int32 Canal)
        {
            if (Referencia != null)
            {
                if (Referencia is CALTETEC.Interfaces.ISinal)
                {
                    pltSinal ixPlotagemExperimento = (Referencia as CALTETEC.Interfaces.ISinal).RetornarSinalPeloCanal(Canal);
                    if (ixPlotagemExperimento != null && ixPlotagemExperimento.PlotagemExperimento != null)
                    {
                        if (ixPlotagemExperimento.PlotagemExperimento.TrechoMemoria != null)
                        {
                            _ValorMaximo = ixPlotagemExperimento.PlotagemExperimento.TrechoMemoria.MaiorY;
                        }
                    }
                    ixPlotagemExperimento = null;
                }
                else if (Referencia.GetType() == typeof(clMedia))
                {
                    clMedia pltMedia = Referencia as clMedia;
                    if (pltMedia != null && pltMedia.Resultados.Count == 1)
                    {
                        _ValorMaximo = pltMedia.Resultados[0];
                    }
                    pltMedia = null;
                }
            }
        }

        /// <summary>
        /// The selection is cleared first so it cannot point at a disposed curve. Curves are
        /// removed from the front and disposed one at a time until the list is empty.
        /// </summary>
        private void LimparCurvas()
        {
            _GraficoSelecionado = null;

            if (_Curvas != null)
            {
                while (_Curvas.Count > 0)
                {
                    clCurva Curva = _Curvas[0];
                    _Curvas.RemoveAt(0);

                    Curva.Dispose();
                    Curva = null;
                }
            }
        }

        /// <summary>
        /// Processa as drogas com base na referencia.
        /// </summary>
        public void ProcessarDrogas()
        {
            // A null _clReferencia means the reference is a signal, so both null and ISinal take
            // the signal path. Nothing runs while Carregando is true.
            if (_clReferencia == null || _clReferencia is CALTETEC.Interfaces.ISinal)
            {
                if (Carregando == false)
                {
                    ProcessarDrogasPeloSinal();
                }
            }
            else if (_clReferencia.GetType() == typeof(clMedia))
            {
                if (Carregando == false)
                {
                    ProcessarDrogasPorMedia(_clReferencia);
                }
            }
        }

        /// <summary>
        /// Every original marker becomes a drug entry. Markers that cannot be parsed stay in the
        /// list with Usar false, so Calcular skips them. With _CadaTrecho off all drugs go into one
        /// curve. Afterwards the menu is reset to the reference view and rebuilt with one entry per
        /// curve.
        /// </summary>
        private void ProcessarDrogasPeloSinal()
        {
            LimparCurvas();

            if (_pltReferencia != null && _pltReferencia.TrechoMemoria != null && _pltReferencia.TrechoMemoria.Count > 0)
            {
                String[] Concentracao;
                Single Multiplicador = 1;
                Int32 IndexTrechoReferencia = 0;
                clCurva clDrogasCurva = null;
                Boolean bTrocouDeTrecho = false;
                // Segment boundaries are read from the public Referencia, which returns this same
                // private reference plot.
                Single TempoUltimoTrecho = Referencia.PlotagemExperimento.TrechoMemoria[0].TempoFinal;

                for (Int32 im = 0; im < _pltReferencia.MarcacoesOriginais.Count; im++)
                {
                    if (_CadaTrecho)
                    {
                        // Trace with segments ending at 60 and 120 and a marker at 90: the bound
                        // starts at 60, the first pass reads segment 0 again (60) and moves the
                        // index to 1, the second pass reads 120 and moves the index to 2, and the
                        // loop stops with the changed-segment flag set.
                        while (Referencia.PlotagemExperimento.MarcacoesOriginais[im].Tempo > TempoUltimoTrecho)
                        {
                            TempoUltimoTrecho = Referencia.PlotagemExperimento.TrechoMemoria[IndexTrechoReferencia].TempoFinal;
                            IndexTrechoReferencia++;

                            bTrocouDeTrecho = true;
                        }
                    }

                    // The first marker always creates a curve; later markers create one only when
                    // _CadaTrecho is on and the segment changed since the last curve was made.
                    if (clDrogasCurva == null || (_CadaTrecho && bTrocouDeTrecho != false))
                    {
                        clDrogasCurva = new clCurva(_ControleBase, ViewPort);
                        clDrogasCurva.pltGraficoXY.SetControleGrafico(_ControleGrafico);
                        _Curvas.Add(clDrogasCurva);

                        bTrocouDeTrecho = false;
                    }

                    clContracao.clDrogas clDrogaContracaoCurva = new clContracao.clDrogas();
                    try
                    {
                        clDrogaContracaoCurva.Descricao = Referencia.PlotagemExperimento.MarcacoesOriginais[im].Texto;
                        clDrogaContracaoCurva.Manual = false;
                        clDrogaContracaoCurva.Tempo = Referencia.PlotagemExperimento.MarcacoesOriginais[im].Tempo;

                        // The original text must split on '-' into exactly four parts: part 1 is
                        // the number and part 2 the unit prefix. For example, with "10" and "mu",
                        // 10 / 1000000 gives 1e-5, which is stored as -5.
                        Concentracao = Referencia.PlotagemExperimento.MarcacoesOriginais[im].TextoOriginal.Split(new String[] { "-" }, StringSplitOptions.None);
                        if (Concentracao.Length == 4)
                        {
                            // FatorPotencia returns Int64; it is converted to Single for the
                            // division in DefinirConcentracao.
                            Multiplicador = FatorPotencia(Concentracao[2]);
                            DefinirConcentracao(clDrogaContracaoCurva, Concentracao[1], Multiplicador);
                        }
                        else
                        {
                            clDrogaContracaoCurva.Usar = false;
                        }
                    }
                    catch
                    {
                        clDrogaContracaoCurva.Usar = false;
                    }
                    clDrogasCurva.Drogas.Add(clDrogaContracaoCurva);
                    clDrogaContracaoCurva = null;
                }
            }


            // When a curve view was open, the menu returns to the reference and the reference
            // camera is scheduled for the next update, because that curve has just been disposed.
            // IndexChanged is raised explicitly here.
            if (_MenuCanais.SelectedIndex > 0)
            {
                _MenuCanais.SelectedIndex = 0;

                InvokeIndexChanged();
                ViewPort._Camera.PosicionarProximaAtualizacao(_XCamera, _YCamera);
            }

            // Every entry after the reference one is removed, then one entry per new curve is
            // added, labelled with the localized "sigmoide" text and a 1-based number ("... 1",
            // "... 2").
            while (_MenuCanais.Count > 1)
            {
                _MenuCanais.RemoveAt(1);
            }

            for (Int32 io = 0; io < _Curvas.Count; io++)
            {
                _MenuCanais.Add(Idiomas.RetornaMensagem("sigmoide", typeof(CALTETEC.Constantes.Gerais)) + " " + (io + 1));
            }

            InvokeDrogasProcessadas();
        }

        /// <summary>
        /// Builds a single curve from a mean reference. The node chain is followed by
        /// NomeReferencia until a clExperimento node is reached, keeping the channel of the last
        /// node before it. Only markers flagged Droga are used. Drugs after the reference window
        /// are dropped, and of those before it only the latest is kept.
        /// </summary>
        private void ProcessarDrogasPorMedia(clTreeNode NodeReferencia)
        {
            LimparCurvas();

            if (_pltReferencia != null && _pltReferencia.TrechoMemoria != null && _pltReferencia.TrechoMemoria.Count > 0)
            {
                clTreeNode ixNodeReferencia = NodeReferencia;
                Int32 Canal = ixNodeReferencia.CanalReferencia;
                String[] Concentracao;
                Single Multiplicador = 1;
                clCurva clDrogasCurva = null;


                clContracao.clDrogas Drogas = null;
                pltSinal pltSinalEncontrado = null;

                while (ixNodeReferencia != null && ixNodeReferencia.GetType() != typeof(clExperimento))
                {
                    // The channel is updated before moving up, so it ends as the CanalReferencia
                    // of the node that named the experiment.
                    Canal = ixNodeReferencia.CanalReferencia;
                    ixNodeReferencia = _ControleBase.FormularioExperimento.SelecionarNode(_ControleBase.TreeView.Nodes,
                       ixNodeReferencia.NomeReferencia);
                }

                if (ixNodeReferencia == null)
                {
                    // A broken chain returns here after the curves were already cleared, so the
                    // menu rebuild and DrogasProcessadas are skipped.
                    return;
                }

                pltSinalEncontrado = (ixNodeReferencia as CALTETEC.Interfaces.ISinal).RetornarSinalPeloCanal(Canal);

                if (pltSinalEncontrado == null)
                {
                    return;
                }

                // The time window of the reference memory segment; drugs are filtered against it
                // below.
                Single TempoMaximoReferencia = _pltReferencia.TrechoMemoria.MaiorX;
                Single TempoMinimoReferencia = _pltReferencia.TrechoMemoria.MenorX;

                for (Int32 im = 0; im < pltSinalEncontrado.MarcacoesOriginais.Count; im++)
                {
                    // This path never starts a second curve; all drugs share the one created here.
                    if (clDrogasCurva == null)
                    {
                        clDrogasCurva = new clCurva(_ControleBase, ViewPort);
                        clDrogasCurva.pltGraficoXY.SetControleGrafico(_ControleGrafico);
                        _Curvas.Add(clDrogasCurva);
                    }

                    if (pltSinalEncontrado.MarcacoesOriginais[im].Droga == true)
                    {
                        Drogas = new clContracao.clDrogas();
                        try
                        {
                            Drogas.Descricao = pltSinalEncontrado.MarcacoesOriginais[im].Texto;
                            Drogas.Manual = false;
                            Drogas.Tempo = pltSinalEncontrado.MarcacoesOriginais[im].Tempo;

                            Concentracao = pltSinalEncontrado.MarcacoesOriginais[im].TextoOriginal.Split(new String[] { "-" }, StringSplitOptions.None);
                            if (Concentracao.Length == 4)
                            {
                                Multiplicador = FatorPotencia(Concentracao[2]);
                                DefinirConcentracao(Drogas, Concentracao[1], Multiplicador);
                            }
                            else
                            {
                                Drogas.Usar = false;
                            }
                        }
                        catch
                        {
                            Drogas.Usar = false;
                        }
                        clDrogasCurva.Drogas.Add(Drogas);
                        Drogas = null;
                    }
                }

                // Trace with a window starting at 10 and drugs at 2, 5 and 12: drug 2 becomes the
                // kept early drug; drug 5 is later, so drug 2 is removed and the scan restarts. On
                // the rescan drug 5 is kept, and drug 12 is inside the window, so drugs 5 and 12
                // remain.
                for (Int32 im = 0; clDrogasCurva != null && im < clDrogasCurva.Drogas.Count; im++)
                {
                    // A drug after the end of the reference segment cannot have a response in it,
                    // so it is removed. im is stepped back so the element that shifted into this
                    // slot is not skipped.
                    if (clDrogasCurva.Drogas[im].Tempo > TempoMaximoReferencia)
                    {
                        clDrogasCurva.Drogas.RemoveAt(im);
                        im--;
                        continue;
                    }

                    if (clDrogasCurva.Drogas[im].Tempo < TempoMinimoReferencia)
                    {
                        if (Drogas == null || Drogas.Tempo < clDrogasCurva.Drogas[im].Tempo)
                        {
                            if (Drogas != null)
                            {
                                clDrogasCurva.Drogas.Remove(Drogas);
                                Drogas = null;
                                // Setting im to -1 makes the loop's increment restart the scan at
                                // index 0, since removing an earlier element shifts the indexes.
                                im = -1;
                                continue;
                            }
                            Drogas = clDrogasCurva.Drogas[im];
                        }
                    }
                }

                ixNodeReferencia = null;
                Concentracao = null;
                clDrogasCurva = null;
                Drogas = null;
            }

            if (_MenuCanais.SelectedIndex > 0)
            {
                _MenuCanais.SelectedIndex = 0;

                InvokeIndexChanged();
                ViewPort._Camera.PosicionarProximaAtualizacao(_XCamera, _YCamera);
            }

            while (_MenuCanais.Count > 1)
            {
                _MenuCanais.RemoveAt(1);
            }

            for (Int32 i = 0; i < _Curvas.Count; i++)
            {
                _MenuCanais.Add(Idiomas.RetornaMensagem("sigmoide", typeof(CALTETEC.Constantes.Gerais)) + " " + (i + 1));
            }

            InvokeDrogasProcessadas();
        }

        /// <summary>
        /// Stores log10(Numero / Multiplicador) as the drug's concentration. A number of zero or
        /// less gives -infinity or NaN from Log10 rather than an exception, so the drug is marked
        /// as unused instead.
        /// </summary>
        private static void DefinirConcentracao(clContracao.clDrogas Droga, String Numero, Single Multiplicador)
        {
            // The number is parsed with the current culture after trimming. Non-numeric text
            // throws FormatException, which the processing loops catch. Example: "10" with the "m"
            // factor gives log10(10 / 1000) = -2.
            Single Valor = Convert.ToSingle(Math.Log10(Convert.ToSingle(Numero.Trim()) / Multiplicador));
            if (Single.IsInfinity(Valor) || Single.IsNaN(Valor))
                Droga.Usar = false;
            else
                Droga.Concentracao = Valor;
        }

        /// <summary>
        /// The match ignores case, so "MU" and "mu" both give 1000000. An unrecognized prefix gives
        /// 1, so the number is used without scaling.
        /// </summary>
        private Int64 FatorPotencia(String Fator)
        {
            if (Fator.ToLower() == "m")
            {
                return 1000;
            }
            else if (Fator.ToLower() == "mu")
            {
                return 1000000;
            }
            else if (Fator.ToLower() == "n")
            {
                return 1000000000;
            }
            else if (Fator.ToLower() == "p")
            {
                return 1000000000000;
            }

            return 1;
        }

        /// <summary>
        /// Inicia o cálculo da curva acomodação.
        /// </summary>
        public void IniciarCalculo()
        {
            // Queues the parameterless Calcular, for the selected curve, on the form's synchronous
            // action queue instead of running it now.
            _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(Calcular);
        }

        /// <summary>
        /// Inicia o cálculo da curva acomodação.
        /// </summary>
        public void CalcularTodos()
        {
            // Refits every curve, including ones never shown, and then refreshes the result
            // display once.
            foreach (clCurva Curva in _Curvas)
            {
                Calcular(Curva);
            }
            _ControleBase.FormularioExperimento.MostrarResultadoCalculos(_ControleBase.Text);
        }

        public void Calcular()
        {
            // With no curve selected (the reference view), Calcular does nothing, but the results
            // display is still refreshed.
            Calcular(_GraficoSelecionado);
            _ControleBase.FormularioExperimento.MostrarResultadoCalculos(_ControleBase.Text);
        }

        /// <summary>
        /// Peak search runs only while LocalizarPontosMaximos is set. The signal branch walks the
        /// used drugs in order: each interval runs to the next used drug, or to the reference's
        /// largest X for the last one. RetornarPonto finds the extreme value there, a
        /// (concentration, value) pair is appended, and a vertical band marks its time. The mean
        /// branch pairs each mean time with the latest earlier drug. Responses are then passed
        /// through ProcessarValor, and a sigmoid is sampled with the starting and the fitted
        /// coefficients. Any exception ends the method silently, leaving the graphs as far as they
        /// got.
        /// </summary>
        private void Calcular(clCurva Curva)
        {
            try
            {
                if (Curva == null)
                {
                    return;
                }

                List<Single> FloatLista = new List<float>();

                //Localiza os picos máximos das respectivas concentrações.
                if (Curva.LocalizarPontosMaximos)
                {
                    Int32 IndexPonto = -1, PontoFinal = -1;

                    Curva.PontosReais.Clear();
                    Curva.LimparFaixasPicos();
                    Curva.DrogasUtilizadas.Clear();

                    // A null reference means a signal; SetReferencia stores null for signal nodes.
                    if (_clReferencia == null)
                    {
                        for (Int32 i = 0; i < Curva.Drogas.Count; i++)
                        {
                            if (Curva.Drogas[i].Usar)
                            {
                                if (IndexPonto == -1)
                                {
                                    IndexPonto = i;
                                }
                                Curva.DrogasUtilizadas.Add(Curva.Drogas[i].Clone());
                            }
                        }

                        // With no usable drug the method returns before LocalizarPontosMaximos is
                        // cleared, so the next call searches again.
                        if (IndexPonto == -1)
                        {
                            return;
                        }

                        while (IndexPonto > -1 && IndexPonto < Curva.Drogas.Count)
                        {
                            PontoFinal = -1;
                            for (Int32 i = IndexPonto + 1; i < Curva.Drogas.Count; i++)
                            {
                                if (Curva.Drogas[i].Usar)
                                {
                                    PontoFinal = i;
                                    break;
                                }
                            }

                            Single[] Ponto;

                            if (PontoFinal != -1)
                            {
                                // Menor is the negation of _CalcularContracao, so contraction
                                // searches maxima and relaxation searches minima. Example: used
                                // drugs at 10 s and 40 s search 10 to 40 for the first pair, then
                                // 40 to the reference end for the second.
                                Ponto = RetornarPonto(Curva.Drogas[IndexPonto].Tempo, Curva.Drogas[PontoFinal].Tempo, !_CalcularContracao);
                            }
                            else
                            {
                                Ponto = RetornarPonto(Curva.Drogas[IndexPonto].Tempo, _pltReferencia.PlotagemExperimento.TrechoMemoria.MaiorX, !_CalcularContracao);
                            }

                            // Pairs are stored flat: even slots hold the log concentration, odd
                            // slots the raw response. The band index ii matches pair ii.
                            Curva.PontosReais.Add(Curva.Drogas[IndexPonto].Concentracao);
                            Curva.PontosReais.Add(Ponto[1]);

                            // The band is placed at the time of the extreme found, Ponto[0].
                            CALTETEC.Classes.Calculos.Basicos.Faixa.pltFaixa pltFaixa = NovaFaixa(Ponto[0]);

                            try
                            {
                                // The band is bound to its own drug interval, in both time and
                                // world X. Failures while setting the limits are ignored and the
                                // band is still added.
                                pltFaixa.FaixaUnica._Limites.AtivarLimites = true;
                                pltFaixa.FaixaUnica._Limites.Limite1 = Curva.Drogas[IndexPonto].Tempo;
                                pltFaixa.FaixaUnica._Limites.PosicaoLimite1 = _pltReferencia.RetornarPosicaoWorldX(Curva.Drogas[IndexPonto].Tempo);
                                if (PontoFinal != -1)
                                {
                                    pltFaixa.FaixaUnica._Limites.Limite2 = Curva.Drogas[PontoFinal].Tempo;
                                    pltFaixa.FaixaUnica._Limites.PosicaoLimite2 = _pltReferencia.RetornarPosicaoWorldX(Curva.Drogas[PontoFinal].Tempo);
                                }
                                else
                                {
                                    pltFaixa.FaixaUnica._Limites.Limite2 = _pltReferencia.PlotagemExperimento.TrechoMemoria.MaiorX;
                                    pltFaixa.FaixaUnica._Limites.PosicaoLimite2 = _pltReferencia.RetornarPosicaoWorldX(_pltReferencia.PlotagemExperimento.TrechoMemoria.MaiorX);
                                }
                            }
                            catch
                            {
                            }

                            // The band is taken off the form's reset list; this class resets it
                            // itself in Resetando while the reference view is shown.
                            _ControleBase.FormularioExperimento.RemoverPlotagemResetar(pltFaixa);
                            Curva.FaixasPicos.Add(pltFaixa);

                            // Moves to the next used drug; -1 ends the loop after the last
                            // interval.
                            IndexPonto = PontoFinal;
                        }
                    }
                    else if (_clReferencia.GetType() == typeof(clMedia))
                    {
                        // Drugs are always read from the first curve, which is the only curve
                        // ProcessarDrogasPorMedia creates.
                        if (Curvas.Count > 0)
                        {
                            clMedia clMedia = _clReferencia as clMedia;
                            clContracao.clDrogas clDroga = null;
                            for (Int32 im = 0; im < clMedia.Tempos.Count; im++)
                            {
                                for (Int32 ii = 0; ii < Curvas[0].Drogas.Count; ii++)
                                {
                                    // Only strictly earlier drugs count, and the latest of them
                                    // wins. Example: for a mean time of 30 and drugs at 10, 25 and
                                    // 35, the pair uses drug 25. If none is earlier, that mean
                                    // result is skipped.
                                    if (Curvas[0].Drogas[ii].Tempo < clMedia.Tempos[im])
                                    {
                                        if (clDroga == null || clDroga.Tempo < Curvas[0].Drogas[ii].Tempo)
                                        {
                                            clDroga = Curvas[0].Drogas[ii];
                                        }
                                    }
                                }
                                if (clDroga != null)
                                {
                                    Curva.PontosReais.Add(clDroga.Concentracao);
                                    Curva.PontosReais.Add(clMedia.Resultados[im]);
                                }

                                clDroga = null;
                            }
                        }
                    }

                    // From now on PontosReais is kept across recalculations, so band edits and
                    // loaded points survive.
                    Curva.LocalizarPontosMaximos = false;
                }

                //Lógica de processamento nova.
                Curva._PontosMaximos.Clear();
                // Even slots (concentrations) are copied unchanged; odd slots (responses) go
                // through basal and percentage processing.
                for (Int32 i = 0; i < Curva.PontosReais.Count; i++)
                {
                    if (i % 2 != 0)
                    {
                        Curva._PontosMaximos.Add(ProcessarValor(Curva.PontosReais[i]));
                    }
                    else
                    {
                        Curva._PontosMaximos.Add(Curva.PontosReais[i]);
                    }
                }

                // The blue square series shows the processed data pairs.
                Curva.CurvaDoseRespostaOriginal.AdicionarPontos(Curva._PontosMaximos.ToArray());

                //Calcula a curva acomodação.
                clAjustarSigmoide clAjustarSigmoide = new clAjustarSigmoide();

                Double[] PontosY = new double[Curva._PontosMaximos.Count / 2];
                Double[] PontosX;
                Double[] PontosXX = new double[PontosY.Length];
                Double[] PontosYY = new double[PontosY.Length];
                Double[] Constantes;

                for (Int32 i = 0; i < Curva._PontosMaximos.Count; i += 2)
                {
                    PontosY[i / 2] = Curva._PontosMaximos[i];
                    // PontosXX and PontosYY hold the processed data as separate concentration and
                    // response arrays for the fit.
                    PontosXX[i / 2] = Curva._PontosMaximos[i];
                    PontosYY[i / 2] = Curva._PontosMaximos[i + 1];
                }

                // PontosY is reused for evenly spaced concentrations from the first to the last
                // data x, pair count plus 200 samples; 3 pairs over -7 to -5 give 203 samples.
                // CalcularFormula returns the response for each into PontosX, using the starting
                // coefficients.
                PontosY = clCriarArrayPontos.Pontos(Curva._PontosMaximos[0], Curva._PontosMaximos[Curva._PontosMaximos.Count - 2], (Curva._PontosMaximos.Count / 2) + 200);
                PontosX = clAjustarSigmoide.CalcularFormula(PontosY, new Double[] { Curva.CoefA, Curva.CoefB, Curva.CoefC });

                FloatLista.Clear();
                for (Int32 i = 0; i < PontosX.Length; i++)
                {
                    // Points are interleaved as (concentration, response), the same flat layout as
                    // PontosReais.
                    FloatLista.Add((Single)PontosY[i]);
                    FloatLista.Add((Single)PontosX[i]);
                }
                // The red line shows the sigmoid with the starting coefficients, before any
                // fitting.
                Curva.CurvaBaseAcomodacao.AdicionarPontos(FloatLista.ToArray());

                // The fit starts from the user's coefficients and receives the fixed value 1000;
                // the three results become the found coefficients that the response graph and
                // Salvar use.
                Constantes = clAjustarSigmoide.CalcularCoeficientes(PontosXX, PontosYY, new Double[] { Curva.CoefA, Curva.CoefB, Curva.CoefC }, 1000);
                Curva.CoefEncontradoA = Constantes[0];
                Curva.CoefEncontradoB = Constantes[1];
                Curva.CoefEncontradoC = Constantes[2];

                // The fitted curve spans the data range widened by _ComprimentoCurva on each side.
                // Example: 3 pairs over -7 to -5, length 2 and smoothing 100 give 103 samples from
                // -9 to -3.
                PontosY = clCriarArrayPontos.Pontos(Curva._PontosMaximos[0] - _ComprimentoCurva, Curva._PontosMaximos[Curva._PontosMaximos.Count - 2] + _ComprimentoCurva, (Curva._PontosMaximos.Count / 2) + _Suavizacao);
                PontosX = clAjustarSigmoide.CalcularFormula(PontosY, Constantes);

                FloatLista.Clear();
                for (Int32 i = 0; i < PontosX.Length; i++)
                {
                    FloatLista.Add((Single)PontosY[i]);
                    FloatLista.Add((Single)PontosX[i]);
                }

                // The green line shows the sigmoid with the fitted coefficients.
                Curva.CurvaAcomodada.AdicionarPontos(FloatLista.ToArray());
            }
            catch
            {
            }
        }

        /// <summary>
        /// Absolute mode only removes the basal level when enabled. Relativa mode scales to
        /// _ValorMaximo. Example with the basal level on: value 5, basal 2, maximum 14 gives
        /// 3*100/12 = 25, or 75 for relaxation. A zero divisor yields infinity or NaN in Single
        /// arithmetic rather than an exception.
        /// </summary>
        private Single ProcessarValor(Single Valor)
        {
            Single Perc = _ValorMaximo;
            if (_UsarFaixaBasal)
            {
                Valor -= _ValorBasal;
            }

            if (_Tipo == clContracao.e_TiposContracao.Relativa)
            {
                if (_UsarFaixaBasal)
                {
                    Perc -= _ValorBasal;
                }

                Valor = (Valor * 100) / Perc;

                if (_CalcularContracao == false)
                {
                    Valor = 100 - Valor;
                }
            }

            return Valor;
        }

        /// <summary>
        /// Only while configuring: the reference and every band of every curve are told the camera
        /// moved, whichever menu entry is showing.
        /// </summary>
        protected override void CameraMoving()
        {
            if (_Configurando)
            {
                _pltReferencia.CameraMoved();
                foreach (clCurva Curva in _Curvas)
                {
                    foreach (pltFaixa xipltFaixa in Curva.FaixasPicos)
                    {
                        xipltFaixa.CameraMoved();
                    }
                }
            }
        }

        /// <summary>
        /// Only the plot visible for the current menu entry is resized, followed by the menu layout
        /// and, outside configuration, the response graph.
        /// </summary>
        internal override void Resize()
        {
            base.Resize();
            if (_MenuCanais.SelectedIndex == 0)
            {
                _pltReferencia.Resize();
            }
            else
            {
                if (_GraficoSelecionado != null)
                {
                    _GraficoSelecionado.pltGraficoXY.Resize();
                }
            }

            if (_MenuCanais != null)
            {
                _MenuCanais.AjustarMedidas(ViewPort, _Bordas);
            }

            if (_Configurando == false)
            {
                if (_GraficoResposta != null)
                {
                    _GraficoResposta.Resize();
                }
            }
        }

        /// <summary>
        /// Follows the same view choice as Rendering: the reference together with all peak bands on
        /// entry 0, the selected curve's graph on other entries, and the response graph outside
        /// configuration.
        /// </summary>
        protected override void Resetando()
        {
            if (_Configurando)
            {
                if (_MenuCanais.SelectedIndex == 0)
                {
                    _pltReferencia.Resetar();
                    foreach (clCurva Curva in _Curvas)
                    {
                        foreach (pltFaixa xipltFaixa in Curva.FaixasPicos)
                        {
                            xipltFaixa.Resetar();
                        }
                    }
                }
                else
                {
                    if (_GraficoSelecionado != null)
                    {
                        _GraficoSelecionado.pltGraficoXY.Resetar();
                    }
                }
            }
            else
            {
                if (_GraficoResposta != null)
                {
                    _GraficoResposta.Resetar();
                }
            }
        }

        /// <summary>
        /// Limpa a plotagem.
        /// </summary>
        public void Limpar()
        {
        }

        /// <summary>
        /// Registration happens only in configuration mode; otherwise nothing is registered and
        /// _EventosMouseVinculados is left untouched.
        /// </summary>
        internal override void VincularEventosMouse()
        {
            if ((_GerenciaEventos != null) && (_Configurando))
            {
                _GerenciaEventos.AdicionarMouseDown(this);
                _GerenciaEventos.AdicionarMouseUP(this);
                _GerenciaEventos.AdicionarMouseMove(this);
                _GerenciaEventos.AdicionarMouseShaked(this);
                _GerenciaEventos.AdicionarMouseWheel(this);
                _EventosMouseVinculados = true;
            }
        }
        #endregion MÉTODOS HERDADOS

        /// <summary>
        /// Finds the first memory segment whose end is at or after TempoInicial. In an uncalculated
        /// segment the scan starts at the point offset (TempoInicial - start) / Interval; start 0,
        /// interval 0.01 and a time of 12.5 give index 1250. Points are scanned until X passes
        /// TempoFinal, keeping the largest Y, or the smallest when Menor. The first visited point
        /// seeds the result. The return is {time, value}, or {0, 0} if no segment matches.
        /// </summary>
        private Single[] RetornarPonto(Single TempoInicial, Single TempoFinal, Boolean Menor)
        {
            Int32 IndexTrechoInicial = 0, TempoEncontrado = 0;
            Single Tempo = 0;
            Single Valor = 0;
            //Localiza o trecho que corresponde ao tempo inicial.
            for (; IndexTrechoInicial < _pltReferencia.PlotagemExperimento.TrechoMemoria.Count; IndexTrechoInicial++)
            {
                if (_pltReferencia.PlotagemExperimento.TrechoMemoria[IndexTrechoInicial].TempoFinal >= TempoInicial)
                {
                    break;
                }
            }

            if (IndexTrechoInicial != _pltReferencia.PlotagemExperimento.TrechoMemoria.Count)
            {
                TrechoMemoria xiTrechoMemoria = _pltReferencia.PlotagemExperimento.TrechoMemoria[IndexTrechoInicial];

                if (xiTrechoMemoria.Calculado == false)
                {
                    TempoEncontrado = Convert.ToInt32((TempoInicial - xiTrechoMemoria.TempoInicial) / xiTrechoMemoria.Interval);
                }

                // The inner loop reads the segment found above, and the break after one pass means
                // the scan covers only that segment.
                for (Int32 i = IndexTrechoInicial; i < _pltReferencia.PlotagemExperimento.TrechoMemoria.Count; i++)
                {
                    xiTrechoMemoria = _pltReferencia.PlotagemExperimento.TrechoMemoria[IndexTrechoInicial];
                    for (Int32 ii = TempoEncontrado; ii < xiTrechoMemoria.TotalPontos; ii++)
                    {
                        VertexPositionColor ixVertexTela = xiTrechoMemoria.RetornaPonto(ii);

                        if (ixVertexTela.Position.X > TempoFinal)
                        {
                            break;
                        }

                        if (!Menor)
                        {
                            if ((ixVertexTela.Position.Y > Valor) || (ii == TempoEncontrado))
                            {
                                Tempo = ixVertexTela.Position.X;
                                Valor = ixVertexTela.Position.Y;
                            }
                        }
                        else
                        {
                            if ((ixVertexTela.Position.Y < Valor) || (ii == TempoEncontrado))
                            {
                                Tempo = ixVertexTela.Position.X;
                                Valor = ixVertexTela.Position.Y;
                            }
                        }
                    }
                    TempoEncontrado = 0;
                    break;
                }
            }

            return new Single[] { Tempo, Valor };
        }

        /// <summary>
        /// -1 clears the selection. An index at or beyond the curve count leaves the current
        /// selection. Only a valid index queues a reset, passing false to clResetar. The point
        /// count and camera update run in every case.
        /// </summary>
        public void SelecionarCurva(Int32 Index)
        {
            if (Index == -1)
            {
                _GraficoSelecionado = null;
            }
            else if (Index < _Curvas.Count)
            {
                _GraficoSelecionado = _Curvas[Index];
                _ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(this, false));
            }

            AtualizarTotalPontos();
            ForcarCameraMoved = true;
        }

        /// <summary>
        /// Creates a vertical band in the Setado state that shares the reference plot and this
        /// viewport. Setup runs under Carregando, then the band is made magnetic on its final Y,
        /// placed at Valor (the peak time) and wired to xipltFaixa_FaixaSetada so edits flow back
        /// into the curve.
        /// </summary>
        private pltFaixa NovaFaixa(Single Valor)
        {
            clFaixa.s_Faixa xsFaixa = new clFaixa.s_Faixa();
            xsFaixa.Estatus = e_EstatusCalculoFaixa.Setado;
            xsFaixa.Formato = e_FormatoCalculoFaixa.Vertical;

            pltFaixa xiPlotFaixa = new pltFaixa(_ControleBase);
            xiPlotFaixa.Carregando = true;
            xiPlotFaixa.SetReferencia(_pltReferencia);
            xiPlotFaixa.ViewPortExterno = ViewPort;
            xiPlotFaixa.UsarViewPortExterno = true;
            xiPlotFaixa.SetControleGrafico(ControleGrafico);
            xiPlotFaixa.SetFaixas(xsFaixa);
            xiPlotFaixa.Carregando = false;
            xiPlotFaixa.FixacaoYFinal = pltFaixa.e_TipoFixacaoFaixa.Magnetico;
            xiPlotFaixa.SetValue(Valor);
            xiPlotFaixa.FaixaSetada += xipltFaixa_FaixaSetada;

            return xiPlotFaixa;
        }

        #region SALVAR EXPERIMENTO
        /// <summary>
        /// Método responsável por salvar os dados da plotagem do eletromiograma utilizados para o cálculos da força.
        /// </summary>
        /// <returns>Retorna uma string com os dados salvos.</returns>
        public String Salvar()
        {
            // Two nested layers: each curve's Salvar string becomes one row of the general-values
            // table, that table becomes XML with an iso-8859-1 header, and the string is converted
            // through the Criptografia helpers. The result and the reference plot's own string
            // then form the single row of the outer table, encoded the same way.
            String Dados = "";
            String DadosPlot = "";
            DataSet xDs = new DataSet();

            xDs.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.SchemaGeralValores.xsd"));

            foreach (clCurva Curva in _Curvas)
            {
                xDs.Tables[0].Rows.Add((Curva.Salvar()));
            }

            Dados = CALTETEC.Classes.Criptografia.Criptografia.ConverterByteEmString(CALTETEC.Classes.Criptografia.Criptografia.Encode().GetBytes("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" +
                 xDs.GetXml()));

            xDs.Dispose();
            xDs = null;
            xDs = new DataSet();
            xDs.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.Forca.schPLTContracao.xsd"));

            if (_pltReferencia != null)
            {
                DadosPlot = _pltReferencia.Salvar();
            }

            // Rows.Add fills columns by position, so the argument order must follow the outer
            // schema, which Carregar reads back as "curvas" and "dadosgraficoref".
            xDs.Tables[0].Rows.Add(Dados, DadosPlot);

            Dados = CALTETEC.Classes.Criptografia.Criptografia.ConverterByteEmString(CALTETEC.Classes.Criptografia.Criptografia.Encode().GetBytes("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" +
                     xDs.GetXml()));

            xDs.Dispose();
            xDs = null;

            return Dados;
        }

        /// <summary>
        /// Carrega os dados na plotagem do eletromiograma utilizados para o cálculos da força.
        /// </summary>
        /// <param name="Dados">String contendo os dados a serem carregados.</param>
        public void Carregar(String Dados)
        {
            // Existing curves are cleared before the input is checked, so empty input leaves no
            // curves. The outer layer gives the encoded curve list and the reference plot data,
            // then each curve is rebuilt from its row. Curves come back with
            // LocalizarPontosMaximos false, so the saved pairs are fitted instead of searching the
            // signal again.
            LimparCurvas();

            if ((Dados == null) || (Dados.Trim() == ""))
            {
                return;
            }

            Object objDados;

            String Curvas = "";

            Byte[] Byte = CALTETEC.Classes.Criptografia.Criptografia.ConverterStringEmBytes(Dados);
            MemoryStream msDados = new MemoryStream(Byte);
            DataSet Ds = new DataSet();
            Ds.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.Forca.schPLTContracao.xsd"));
            Ds.ReadXml(msDados);

            if ((Ds.Tables.Count > 0) && (Ds.Tables[0].Rows.Count > 0))
            {
                //Curvas geradas por todos os canais do sinal.
                if (clTreeNode.ExisteColuna(Ds, "curvas"))
                {
                    objDados = Ds.Tables[0].Rows[0]["curvas"];
                    if (objDados != null)
                    {
                        if (objDados.ToString() != "")
                        {
                            Curvas = objDados.ToString();
                        }
                    }
                }

                //Dados referencia do gráfico.
                if (clTreeNode.ExisteColuna(Ds, "dadosgraficoref"))
                {
                    objDados = Ds.Tables[0].Rows[0]["dadosgraficoref"];
                    if (objDados != null)
                    {
                        if (objDados.ToString() != "")
                        {
                            // The reference is restored through its own Carregar, and its camera
                            // becomes the stored reference camera for entry 0.
                            _pltReferencia.Carregar(objDados.ToString());

                            _XCamera = _pltReferencia.PosicaoCamera.X;
                            _YCamera = _pltReferencia.PosicaoCamera.Y;
                        }
                    }
                }
            }
            else
            {
                return;
            }

            Ds.Dispose();
            Ds = null;
            msDados.Close();
            msDados.Dispose();
            msDados = null;

            // The second layer decodes the curve list, one encoded clCurva string per row of the
            // "valor" column.
            Byte = CALTETEC.Classes.Criptografia.Criptografia.ConverterStringEmBytes(Curvas);
            msDados = new MemoryStream(Byte);
            Ds = new DataSet();
            Ds.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.SchemaGeralValores.xsd"));
            Ds.ReadXml(msDados);
            for (Int32 i = 0; i < Ds.Tables[0].Rows.Count; i++)
            {
                objDados = Ds.Tables[0].Rows[i]["valor"];
                if (objDados != null)
                {
                    clCurva clPltCurva = new clCurva(_ControleBase, ViewPort);
                    clPltCurva.pltGraficoXY.SetControleGrafico(_ControleGrafico);
                    clPltCurva.Carregar(objDados.ToString(), _ControleBase);
                    clPltCurva.LocalizarPontosMaximos = false;

                    // Restored bands receive the same wiring NovaFaixa gives new ones (reference,
                    // viewport, control, magnetic fixation, edit handler). They are also taken off
                    // the form's reset list, since Resetando resets them.
                    for (Int32 ii = 0; ii < clPltCurva.FaixasPicos.Count; ii++)
                    {
                        pltFaixa xiPlotFaixa = clPltCurva.FaixasPicos[ii];
                        xiPlotFaixa.Carregando = true;
                        xiPlotFaixa.SetReferencia(_pltReferencia);
                        xiPlotFaixa.ViewPortExterno = ViewPort;
                        xiPlotFaixa.UsarViewPortExterno = true;
                        xiPlotFaixa.SetControleGrafico(ControleGrafico);
                        xiPlotFaixa.Carregando = false;
                        xiPlotFaixa.FixacaoYFinal = pltFaixa.e_TipoFixacaoFaixa.Magnetico;
                        xiPlotFaixa.FaixaSetada += xipltFaixa_FaixaSetada;

                        _ControleBase.FormularioExperimento.RemoverPlotagemResetar(xiPlotFaixa);
                    }
                    _Curvas.Add(clPltCurva);
                }
            }

            // Menu entries are appended, one per loaded curve, using the same labels as drug
            // processing.
            for (Int32 i = 0; i < _Curvas.Count; i++)
            {
                _MenuCanais.Add(Idiomas.RetornaMensagem("sigmoide", typeof(CALTETEC.Constantes.Gerais)) + " " + (i + 1));
            }

            // Recomputes every curve's red and green lines from the saved pairs and coefficients,
            // then refreshes the results.
            CalcularTodos();

            Ds.Dispose();
            Ds = null;
            msDados.Close();
            msDados.Dispose();
            msDados = null;
        }
        #endregion SALVAR EXPERIMENTO

        /// <summary>
        /// Replaces any previous response graph. The common X range is the union, over curves
        /// flagged PlotarCurvaComoResposta, of the first and last points of each curve's fitted
        /// line; curves spanning -9 to -3 and -8 to -2 give -9 to -2. Each flagged curve is then
        /// drawn in blue from its found coefficients over _Suavizacao shared samples. Exceptions
        /// leave the graph partly built.
        /// </summary>
        public void GerarGraficoResposta()
        {
            try
            {
                if (_GraficoResposta != null)
                {
                    _GraficoResposta.Dispose();
                    _GraficoResposta = null;
                }

                _GraficoResposta = new pltGraficoXY(_ControleBase);

                _GraficoResposta.UsarViewPortExterno = true;
                _GraficoResposta.ViewPortExterno = ViewPort;
                _GraficoResposta.SetControleGrafico(_ControleGrafico);

                Single Menor = 0, Maior = 0, TMenor = 0, TMaior = 0;
                Int32 Index = 0;
                // Primeiro makes the first flagged curve seed both ends of the range. With no
                // flagged curve the range stays 0 to 0.
                Boolean Primeiro = true;
                foreach (clCurva Curva in _Curvas)
                {
                    if (Curva.PlotarCurvaComoResposta)
                    {
                        // Pontos is indexed as a list of vertex arrays: the first vertex of the
                        // first array gives the lowest X, and the last vertex of the last array
                        // gives the highest.
                        TMenor = Curva.CurvaAcomodada.Pontos[0][0].Position.X;
                        Index = Curva.CurvaAcomodada.Pontos.Count - 1;
                        TMaior = Curva.CurvaAcomodada.Pontos[Index][Curva.CurvaAcomodada.Pontos[Index].Length - 1].Position.X;

                        if (Primeiro || TMenor < Menor)
                        {
                            Menor = TMenor;
                        }

                        if (Primeiro || TMaior > Maior)
                        {
                            Maior = TMaior;
                        }

                        Primeiro = false;
                    }
                }

                clAjustarSigmoide clAjustarSigmoide = new clAjustarSigmoide();

                Double[] PontosY = clCriarArrayPontos.Pontos(Menor, Maior, _Suavizacao);
                Double[] PontosX;

                List<Single> FloatLista = new List<float>();

                foreach (clCurva Curva in _Curvas)
                {
                    if (Curva.PlotarCurvaComoResposta)
                    {
                        pltGraficoXY.clDadosGraficoXY clDadosGrafico = new pltGraficoXY.clDadosGraficoXY();
                        clDadosGrafico.CorTracado = Color.Blue;

                        _GraficoResposta.AdicionarGrafico(clDadosGrafico);

                        PontosX = clAjustarSigmoide.CalcularFormula(PontosY, new Double[] { Curva.CoefEncontradoA, Curva.CoefEncontradoB, Curva.CoefEncontradoC });

                        FloatLista.Clear();
                        for (Int32 i = 0; i < PontosY.Length; i++)
                        {
                            FloatLista.Add((Single)PontosY[i]);
                            FloatLista.Add((Single)PontosX[i]);
                        }

                        clDadosGrafico.AdicionarPontos(FloatLista.ToArray());
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Posiciona a camera no ponto informado.
        /// </summary>
        public void PosicionarCamera(UInt32 IndexPonto)
        {
            // Delegated to the reference plot only in configuration mode; otherwise the call does
            // nothing.
            if (_Configurando)
            {
                _pltReferencia.PosicionarCamera(IndexPonto);
            }
        }

        /// <summary>
        /// Indica o index do ponto mais proximo da camera.
        /// </summary>
        public UInt32 RetornarIndexCamera()
        {
            // The reference's nearest point index is returned only in configuration mode on entry
            // 0; any other state, or an exception, gives 0.
            try
            {
                if (_Configurando && _MenuCanais.SelectedIndex == 0)
                {
                    return _pltReferencia.RetornarIndexPontoMaisProximoCamera();
                }
            }
            catch
            {
            }

            return 0;
        }

        public void AtualizarTotalPontos()
        {
            // Reports the reference segment's point count only when its points are on screen
            // (configuring, entry 0); every other state reports 0.
            if (_pltReferencia != null && _pltReferencia.TrechoMemoria != null && _MenuCanais.SelectedIndex == 0 && _Configurando)
            {
                ControleBase.InvokeTotalDePontos(_pltReferencia.TrechoMemoria.TotalPontos);
            }
            else
            {
                ControleBase.InvokeTotalDePontos(0);
            }
        }

        /// <summary>
        /// The curves are disposed through LimparCurvas and the response graph is disposed; the
        /// reference plot and the events are only dereferenced.
        /// </summary>
        internal override void Dispose()
        {
            ViewPort = null;
            base.Dispose();

            DrogasProcessadas = null;

            _pltReferencia = null;

            _GraficoSelecionado = null;

            LimparCurvas();
            _Curvas = null;

            if (_GraficoResposta != null)
            {
                _GraficoResposta.Dispose();
            }
            _GraficoResposta = null;
        }

        #endregion AÇÕESGERAIS

        #region Interface
        /// <summary>
        /// Priority: the reference plot first, but only on entry 0, then every peak band of every
        /// curve, then the menu. A hit copies that element's cursor and returns true. A menu click
        /// still returns false, and the menu's own IndexChanged does the work.
        /// </summary>
        public Boolean MouseDown(object sender, MouseEventArgs e)
        {
            if (_Configurando)
            {
                if ((_MenuCanais.SelectedIndex == 0) && (_pltReferencia.MouseDown(sender, e)))
                {
                    _Cursor = _pltReferencia.Cursor;
                    return true;
                }

                foreach (clCurva Curva in _Curvas)
                {
                    foreach (pltFaixa xipltFaixa in Curva.FaixasPicos)
                    {
                        if (xipltFaixa.MouseDown(sender, e))
                        {
                            _Cursor = xipltFaixa.Cursor;
                            return true;
                        }
                    }
                }
                _MenuCanais.MouseDown(sender, e);
            }
            return false;
        }

        /// <summary>
        /// Same priority and cursor handling as MouseDown, so a press and its release reach the
        /// same element.
        /// </summary>
        public Boolean MouseUp(object sender, MouseEventArgs e)
        {
            if (_Configurando)
            {
                if ((_MenuCanais.SelectedIndex == 0) && (_pltReferencia.MouseUp(sender, e)))
                {
                    _Cursor = _pltReferencia.Cursor;
                    return true;
                }

                foreach (clCurva Curva in _Curvas)
                {
                    foreach (pltFaixa xipltFaixa in Curva.FaixasPicos)
                    {
                        if (xipltFaixa.MouseUp(sender, e))
                        {
                            _Cursor = xipltFaixa.Cursor;
                            return true;
                        }
                    }
                }
                _MenuCanais.MouseUp(sender, e);
            }
            return false;
        }

        /// <summary>
        /// Same priority as MouseDown; bands of all curves are tested even when a curve view is
        /// showing.
        /// </summary>
        public Boolean MouseMove(object sender, MouseEventArgs e)
        {
            if (_Configurando)
            {
                if ((_MenuCanais.SelectedIndex == 0) && (_pltReferencia.MouseMove(sender, e)))
                {
                    _Cursor = _pltReferencia.Cursor;
                    return true;
                }

                foreach (clCurva Curva in _Curvas)
                {
                    foreach (pltFaixa xipltFaixa in Curva.FaixasPicos)
                    {
                        if (xipltFaixa.MouseMove(sender, e))
                        {
                            _Cursor = xipltFaixa.Cursor;
                            return true;
                        }
                    }
                }
                _MenuCanais.MouseMove(sender, e);
            }
            return false;
        }

        /// <summary>
        /// Shake goes only to the reference plot, whatever menu entry is selected.
        /// </summary>
        public Boolean MouseShaked(object sender)
        {
            if ((_Configurando) && (_pltReferencia != null) && (_pltReferencia.MouseShaked(sender)))
            {
                _Cursor = _pltReferencia.Cursor;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The wheel goes only to the reference plot, whatever menu entry is selected.
        /// </summary>
        public Boolean MouseWheel(object sender, MouseEventArgs e)
        {
            if ((_Configurando) && (_pltReferencia != null) && (_pltReferencia.MouseWheel(sender, e)))
            {
                _Cursor = _pltReferencia.Cursor;
                return true;
            }
            return false;
        }

        #endregion

        #region Classes de curva
        /// <summary>
        /// Para cada canal do sinal plotado na tela, será criada uma classe desta para demonstrar
        /// as curvas acomodação e resposta.
        /// </summary>
        public class clCurva : IDisposable
        {
            /// <summary>
            /// Plotagem das curvas.
            /// </summary>
            public pltGraficoXY pltGraficoXY;

            /// <summary>
            /// Curva de resposta original a ser utilizada a curva acomodade.
            /// </summary>
            public pltGraficoXY.clDadosGraficoXY CurvaDoseRespostaOriginal;

            /// <summary>
            /// Curva acomodação base para ser utilizada por todas as curvas.
            /// </summary>
            public pltGraficoXY.clDadosGraficoXY CurvaBaseAcomodacao;

            /// <summary>
            /// Curva acomodação exclusiva para esta curva.
            /// </summary>
            public pltGraficoXY.clDadosGraficoXY CurvaAcomodada;

            /// <summary>
            /// True until the first Calcular that finds usable drugs; after that PontosReais is
            /// kept and edited instead of searched again. Carregar in the outer class sets it to
            /// false for restored curves.
            /// </summary>
            public Boolean LocalizarPontosMaximos = true;

            /// <summary>
            /// Starting coefficients for the fit, all 200 by default. Salvar stores them times 100
            /// as integers, so only two decimals survive a save.
            /// </summary>
            public Double CoefA = 200.0;
            public Double CoefB = 200.0;
            public Double CoefC = 200.0;
            /// <summary>
            /// Drogas holds every parsed marker, including disabled ones; DrogasUtilizadas holds
            /// clones of the ones with Usar set, rebuilt on each peak search and on load.
            /// </summary>
            public List<clContracao.clDrogas> Drogas;
            public List<clContracao.clDrogas> DrogasUtilizadas;
            /// <summary>
            /// Processed copy of PontosReais in the same flat (x, y) layout, with the responses
            /// passed through ProcessarValor; Calcular rebuilds it on every run.
            /// </summary>
            public List<Single> _PontosMaximos;
            /// <summary>
            /// Flat pairs of (log concentration, raw response): even slots are x and odd slots y,
            /// and pair ii matches FaixasPicos[ii].
            /// </summary>
            public List<Single> PontosReais;

            /// <summary>
            /// Coefficients returned by the fit; GerarGraficoResposta draws with these, not with
            /// the starting ones.
            /// </summary>
            public Double CoefEncontradoA, CoefEncontradoB, CoefEncontradoC;

            public List<pltFaixa> FaixasPicos;

            public Boolean PlotarCurvaComoResposta = true;

            /// <summary>
            /// The three series, in draw order, are the data points (blue squares), the
            /// starting-coefficient sigmoid (red line) and the fitted sigmoid (green line). The
            /// graph shares the parent viewport and is taken off the form's reset list.
            /// </summary>
            public clCurva(clTreeNode ControleBase, ctrlXNAControl.Viewports ViewPort)
            {
                //Plotagem do gráfico.
                pltGraficoXY = new pltGraficoXY(ControleBase);
                pltGraficoXY.UsarViewPortExterno = true;
                pltGraficoXY.ViewPortExterno = ViewPort;

                CurvaDoseRespostaOriginal = new pltGraficoXY.clDadosGraficoXY();
                CurvaDoseRespostaOriginal.TipoPlotagem = pltGraficoXY.e_TipoPlotagem.Quadrado;
                CurvaDoseRespostaOriginal.CorTracado = Color.Blue;
                CurvaBaseAcomodacao = new pltGraficoXY.clDadosGraficoXY();
                CurvaBaseAcomodacao.TipoPlotagem = pltGraficoXY.e_TipoPlotagem.Linha;
                CurvaBaseAcomodacao.CorTracado = Color.Red;
                CurvaAcomodada = new pltGraficoXY.clDadosGraficoXY();
                CurvaAcomodada.TipoPlotagem = pltGraficoXY.e_TipoPlotagem.Linha;
                CurvaAcomodada.CorTracado = Color.Green;

                pltGraficoXY.AdicionarGrafico(CurvaDoseRespostaOriginal);
                pltGraficoXY.AdicionarGrafico(CurvaBaseAcomodacao);
                pltGraficoXY.AdicionarGrafico(CurvaAcomodada);

                //Concentrações do remedio em Log10.
                Drogas = new List<clContracao.clDrogas>();
                DrogasUtilizadas = new List<clContracao.clDrogas>();

                //Pontos maximos em si.
                _PontosMaximos = new List<Single>();

                ControleBase.FormularioExperimento.RemoverPlotagemResetar(pltGraficoXY);

                //Pontos máximos da referência em tempos e conentração de drogas.
                FaixasPicos = new List<pltFaixa>();
                PontosReais = new List<Single>();
            }

            /// <summary>
            /// Removes bands from the front and disposes each until none remain.
            /// </summary>
            public void LimparFaixasPicos()
            {
                while (FaixasPicos.Count > 0)
                {
                    pltFaixa Faixa = FaixasPicos[0];
                    FaixasPicos.RemoveAt(0);

                    Faixa.Dispose();
                    Faixa = null;
                }
            }

            /// <summary>
            /// Releases the graph and the bands; the instance cannot be used afterwards, since the
            /// graph, band and point lists are set to null.
            /// </summary>
            public void Dispose()
            {
                CurvaDoseRespostaOriginal = null;
                CurvaBaseAcomodacao = null;
                CurvaAcomodada = null;

                Drogas.Clear();
                DrogasUtilizadas.Clear();

                pltGraficoXY.Dispose();
                pltGraficoXY = null;

                LimparFaixasPicos();
                FaixasPicos = null;

                PontosReais.Clear();
                PontosReais = null;
            }

            /// <summary>
            /// Columns are filled by position in the curve schema's order: drugs, pairs, the three
            /// starting coefficients, the three found ones, the bands and the response flag.
            /// Convert.ToInt32 rounds to the nearest integer (ties to even), so 1.2345 is stored as
            /// 123 and reads back as 1.23.
            /// </summary>
            public String Salvar()
            {
                String Dados = "";

                DataSet Ds = new DataSet();
                Ds.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.Forca.schCurvaContracao.xsd"));

                Ds.Tables[0].Rows.Add(SalvarDrogas(),
                    SalvarPontosReais(),
                    Convert.ToInt32(CoefA * 100),
                    Convert.ToInt32(CoefB * 100),
                    Convert.ToInt32(CoefC * 100),
                    Convert.ToInt32(CoefEncontradoA * 100),
                    Convert.ToInt32(CoefEncontradoB * 100),
                    Convert.ToInt32(CoefEncontradoC * 100),
                    SalvarFaixas(),
                    PlotarCurvaComoResposta
                    );

                Dados = CALTETEC.Classes.Criptografia.Criptografia.ConverterByteEmString(CALTETEC.Classes.Criptografia.Criptografia.Encode().GetBytes("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" +
                        Ds.GetXml()));
                Ds.Dispose();
                Ds = null;

                return Dados;
            }

            /// <summary>
            /// Every column is optional and values are read from row 0. Coefficients are divided by
            /// 100 back to decimals, matching Salvar. Pairs, drugs and bands are appended to the
            /// current lists. DrogasUtilizadas is rebuilt from the drugs with Usar set.
            /// </summary>
            public void Carregar(String Dados, clTreeNode ControleBase)
            {
                Byte[] Byte = CALTETEC.Classes.Criptografia.Criptografia.ConverterStringEmBytes(Dados);
                MemoryStream msDados = new MemoryStream(Byte);
                DataSet Ds = new DataSet();
                Ds.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.Forca.schCurvaContracao.xsd"));
                Ds.ReadXml(msDados);

                Object objDados;
                for (Int32 i = 0; i < Ds.Tables[0].Rows.Count; i++)
                {
                    if (clTreeNode.ExisteColuna(Ds, "coefa"))
                    {
                        objDados = Ds.Tables[0].Rows[0]["coefa"];
                        if (objDados != null)
                        {
                            CoefA = Convert.ToSingle(objDados) / 100;
                        }
                    }

                    if (clTreeNode.ExisteColuna(Ds, "coefb"))
                    {
                        objDados = Ds.Tables[0].Rows[0]["coefb"];
                        if (objDados != null)
                        {
                            CoefB = Convert.ToSingle(objDados) / 100;
                        }
                    }

                    if (clTreeNode.ExisteColuna(Ds, "coefc"))
                    {
                        objDados = Ds.Tables[0].Rows[0]["coefc"];
                        if (objDados != null)
                        {
                            CoefC = Convert.ToSingle(objDados) / 100;
                        }
                    }

                    if (clTreeNode.ExisteColuna(Ds, "coefreala"))
                    {
                        objDados = Ds.Tables[0].Rows[0]["coefreala"];
                        if (objDados != null)
                        {
                            CoefEncontradoA = Convert.ToSingle(objDados) / 100;
                        }
                    }

                    if (clTreeNode.ExisteColuna(Ds, "coefrealb"))
                    {
                        objDados = Ds.Tables[0].Rows[0]["coefrealb"];
                        if (objDados != null)
                        {
                            CoefEncontradoB = Convert.ToSingle(objDados) / 100;
                        }
                    }

                    if (clTreeNode.ExisteColuna(Ds, "coefrealc"))
                    {
                        objDados = Ds.Tables[0].Rows[0]["coefrealc"];
                        if (objDados != null)
                        {
                            CoefEncontradoC = Convert.ToSingle(objDados) / 100;
                        }
                    }

                    if (clTreeNode.ExisteColuna(Ds, "pontosreais"))
                    {
                        objDados = Ds.Tables[0].Rows[0]["pontosreais"];
                        if (objDados != null)
                        {
                            CarregarPontosReais(objDados.ToString());
                        }
                    }

                    if (clTreeNode.ExisteColuna(Ds, "drogas"))
                    {
                        objDados = Ds.Tables[0].Rows[0]["drogas"];
                        if (objDados != null)
                        {
                            CarregarDrogas(objDados.ToString());
                        }
                    }

                    if (clTreeNode.ExisteColuna(Ds, "faixas"))
                    {
                        objDados = Ds.Tables[0].Rows[0]["faixas"];
                        if (objDados != null)
                        {
                            CarregarFaixas(objDados.ToString(), ControleBase);
                        }
                    }

                    if (clTreeNode.ExisteColuna(Ds, "plotarcomoresposta"))
                    {
                        objDados = Ds.Tables[0].Rows[0]["plotarcomoresposta"];
                        // An empty value leaves the default true, so curves saved without this
                        // column still plot as responses.
                        if (objDados != null && objDados.ToString() != "")
                        {
                            PlotarCurvaComoResposta = Convert.ToBoolean(objDados);
                        }
                    }
                }

                Ds.Dispose();
                Ds = null;
                msDados.Close();
                msDados.Dispose();
                msDados = null;

                for (Int32 i = 0; i < Drogas.Count; i++)
                {
                    if (Drogas[i].Usar)
                    {
                        DrogasUtilizadas.Add(Drogas[i].Clone());
                    }
                }
            }

            /// <summary>
            /// Each value is stored as an integer in thousandths, so -5.4321 becomes -5432 and
            /// reads back as -5.432.
            /// </summary>
            private String SalvarPontosReais()
            {
                String Dados = "";
                DataSet Ds = new DataSet();
                Ds.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.SchemaGeralValores.xsd"));

                foreach (Single Valor in PontosReais)
                {
                    Single Valor1 = Valor;
                    Ds.Tables[0].Rows.Add(Convert.ToInt32(Valor1 * 1000));
                }

                Dados = CALTETEC.Classes.Criptografia.Criptografia.ConverterByteEmString(CALTETEC.Classes.Criptografia.Criptografia.Encode().GetBytes("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" +
                         Ds.GetXml()));

                Ds.Dispose();
                Ds = null;

                return Dados;
            }

            /// <summary>
            /// Each drug writes its own row into the shared DataSet through its Salvar method.
            /// </summary>
            private String SalvarDrogas()
            {
                String Dados = "";
                DataSet Ds = new DataSet();
                Ds.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.Forca.schDrogasContracao.xsd"));

                foreach (clContracao.clDrogas Droga in Drogas)
                {
                    Droga.Salvar(Ds);
                }

                Dados = CALTETEC.Classes.Criptografia.Criptografia.ConverterByteEmString(CALTETEC.Classes.Criptografia.Criptografia.Encode().GetBytes("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" +
                         Ds.GetXml()));

                Ds.Dispose();
                Ds = null;

                return Dados;
            }

            /// <summary>
            /// Each band's FaixaUnica writes its own row; the parent's Carregar finishes wiring the
            /// bands when they are read back.
            /// </summary>
            private String SalvarFaixas()
            {
                String Dados = "";

                DataSet Ds = new DataSet();
                Ds.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schDadosFaixa.xsd"));

                foreach (pltFaixa xipltFaixa in FaixasPicos)
                {
                    xipltFaixa.FaixaUnica.Salvar(Ds);
                }

                Dados = CALTETEC.Classes.Criptografia.Criptografia.ConverterByteEmString(CALTETEC.Classes.Criptografia.Criptografia.Encode().GetBytes("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" +
                        Ds.GetXml()));
                Ds.Dispose();
                Ds = null;

                return Dados;
            }

            /// <summary>
            /// Reads column 0 of each row divided by 1000, the reverse of SalvarPontosReais, and
            /// appends to the existing list.
            /// </summary>
            private void CarregarPontosReais(String Dados)
            {
                if ((Dados == null) || (Dados == ""))
                {
                    return;
                }

                Byte[] Byte = CALTETEC.Classes.Criptografia.Criptografia.ConverterStringEmBytes(Dados);
                MemoryStream msDados = new MemoryStream(Byte);
                DataSet Ds = new DataSet();
                Ds.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.SchemaGeralValores.xsd"));
                Ds.ReadXml(msDados);
                for (Int32 i = 0; i < Ds.Tables[0].Rows.Count; i++)
                {
                    PontosReais.Add(Convert.ToSingle(Ds.Tables[0].Rows[i][0]) / 1000);
                }
                Ds.Dispose();
                Ds = null;
                msDados.Close();
                msDados.Dispose();
                msDados = null;
            }

            /// <summary>
            /// Each row becomes one drug. Missing columns keep the defaults of a new clDrogas.
            /// Concentration is read back as hundredths and time as thousandths.
            /// </summary>
            private void CarregarDrogas(String Dados)
            {
                if ((Dados == null) || (Dados == ""))
                {
                    return;
                }

                Byte[] Byte = CALTETEC.Classes.Criptografia.Criptografia.ConverterStringEmBytes(Dados);
                MemoryStream msDados = new MemoryStream(Byte);
                DataSet Ds = new DataSet();
                Ds.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.Forca.schDrogasContracao.xsd"));
                Ds.ReadXml(msDados);

                Object objDados;
                for (Int32 i = 0; i < Ds.Tables[0].Rows.Count; i++)
                {
                    clContracao.clDrogas NovaDroga = new clContracao.clDrogas();

                    if (clTreeNode.ExisteColuna(Ds, "usar"))
                    {
                        objDados = Ds.Tables[0].Rows[i]["usar"];
                        if (objDados != null)
                        {
                            NovaDroga.Usar = Convert.ToBoolean(objDados);
                        }
                    }

                    if (clTreeNode.ExisteColuna(Ds, "descricao"))
                    {
                        objDados = Ds.Tables[0].Rows[i]["descricao"];
                        if (objDados != null)
                        {
                            NovaDroga.Descricao = objDados.ToString();
                        }
                    }

                    if (clTreeNode.ExisteColuna(Ds, "concentracao"))
                    {
                        objDados = Ds.Tables[0].Rows[i]["concentracao"];
                        if (objDados != null)
                        {
                            NovaDroga.Concentracao = Convert.ToSingle(objDados) / 100;
                        }
                    }

                    if (clTreeNode.ExisteColuna(Ds, "tempo"))
                    {
                        objDados = Ds.Tables[0].Rows[i]["tempo"];
                        if (objDados != null)
                        {
                            NovaDroga.Tempo = Convert.ToSingle(objDados) / 1000;
                        }
                    }

                    if (clTreeNode.ExisteColuna(Ds, "manual"))
                    {
                        objDados = Ds.Tables[0].Rows[i]["manual"];
                        if (objDados != null)
                        {
                            NovaDroga.Manual = Convert.ToBoolean(objDados);
                        }
                    }
                    Drogas.Add(NovaDroga);
                }

                Ds.Dispose();
                Ds = null;
                msDados.Close();
                msDados.Dispose();
                msDados = null;
            }

            /// <summary>
            /// Bands are rebuilt from their saved range data only; the reference, viewport, control
            /// and edit handler are attached afterwards by the outer Carregar.
            /// </summary>
            private void CarregarFaixas(String Dados, clTreeNode ControleBase)
            {
                if ((Dados == null) || (Dados == ""))
                {
                    return;
                }

                Byte[] Byte = CALTETEC.Classes.Criptografia.Criptografia.ConverterStringEmBytes(Dados);
                MemoryStream msDados = new MemoryStream(Byte);
                DataSet Ds = new DataSet();
                Ds.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schDadosFaixa.xsd"));
                Ds.ReadXml(msDados);

                for (Int32 i = 0; i < Ds.Tables[0].Rows.Count; i++)
                {
                    CALTETEC.Classes.Calculos.Basicos.Faixa.pltFaixa xiPltFaixa = new CALTETEC.Classes.Calculos.Basicos.Faixa.pltFaixa(ControleBase);
                    clFaixa.s_Faixa xsFaixa = new clFaixa.s_Faixa();
                    xsFaixa.Carregar(Ds, i);
                    xiPltFaixa.SetFaixas(xsFaixa);

                    FaixasPicos.Add(xiPltFaixa);
                }

                Ds.Dispose();
                Ds = null;
                msDados.Close();
                msDados.Dispose();
                msDados = null;
            }
        }
        #endregion
    }
}
