/*
 * Finds peaks, valleys, their means and the rates between successive peaks or valleys in a
 * reference signal, draws them as markers over that signal, and can turn each result list into a
 * new plotted signal. The signal passed to SetReferencia becomes entry 0 of _Sinais and of the
 * channel menu. Calcular walks every point of every segment of entry 0, either against the peak
 * and valley threshold bands or through an automatic calculator whose events fill the same result
 * lists; each result is tagged with its segment index. GerarSinais appends signals built from
 * those lists as further menu entries, and the next Calcular removes them. Resetando recomputes
 * marker sizes from the current zoom, and markers and bands are drawn only while menu entry 0 is
 * selected. SetControleGrafico must run with a non-null control before anything that touches the
 * menu or the effect.
 */
using System;
using System.Collections.Generic;

using CALTETEC.Classes.Plotagem;
using CALTETEC.Classes;
using CALTETEC.Classes.Calculos.Basicos.Faixa;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Controles.Grafico;
using CALTETEC.Classes.Calculos;
using CALTETEC.Constantes;
using CALTETEC.Interfaces;
using CALTETEC.Formularios.Experimento;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using CALTETEC.Classes.AbrirArquivos.Memoria;
using s_PicosVales = CALTETEC.Classes.Calculos.Basicos.PicosVales.clPicosVales.s_PicosVales;

namespace CALTETEC.Classes.Calculos.Basicos.PicosVales
{
    /// <summary>
    /// Plot layer that owns the source signal, the generated result signals, the threshold bands
    /// and the marker lists, and routes mouse input to them.
    /// </summary>
    internal class pltPicosVales : ClasseBase, IEventosMouse, IPlotagemExperimento
    {
        /// <summary>
        /// Backing delegate for GraficoChanged; the explicit add and remove accessors only combine
        /// and remove handlers on it.
        /// </summary>
        private frmExperimento.ParametrosIntGeralHandler _frm;
        public event frmExperimento.ParametrosIntGeralHandler GraficoChanged
        {
            add
            {
                _frm += value;
            }
            remove
            {
                _frm -= value;
            }
        }

        /// <summary>
        /// Raises GraficoChanged with the newly selected menu index. Copying the delegate to a
        /// local keeps the null check and the call on the same instance. Any exception thrown by a
        /// subscriber is caught and dropped, so SelecionarSinal still goes on to publish the point
        /// total and refresh the scroll.
        /// </summary>
        private void InvokeGraficoChanged(int Index)
        {
            try
            {
                frmExperimento.ParametrosIntGeralHandler handler = _frm;
                if (handler != null)
                    handler(Index);
            }
            catch (Exception)
            {   
            }
        }

        #region Variaveis
        /// <summary>
        /// The tree node passed to the constructor, cast to clPicosVales; it is released in
        /// Dispose.
        /// </summary>
        private clPicosVales _clPicoVale;
        /// <summary>
        /// Peak switch; CalcularPicosVales checks it both in manual mode and when it configures the
        /// automatic calculator.
        /// </summary>
        private bool _CalcularPicos;
        private bool _CalcularVales;
        private bool _CalcularMedia;
        /// <summary>
        /// Frequency switches; in manual mode they decide whether CriarFrequencia runs on the peak
        /// and valley lists.
        /// </summary>
        private bool _CalcularFreqPicos;
        private bool _CalcularFreqVales;
        /// <summary>
        /// True sends every point to clCalculoPicosVales; false compares points against the ValorI
        /// thresholds of _FaixaPico and _FaixaVale.
        /// </summary>
        private bool _FaixaAutomatica;
        /// <summary>
        /// Chooses the mean formula used in manual mode. For example, a peak of 120 and a valley of
        /// 80 give 100 with Aritmetica and (240 + 80) / 3 = 106.67 with PressaoMediaFormula.
        /// </summary>
        private Enumeracoes.e_TipoMedia _TipoMedia;

        /// <summary>
        /// Threshold bands for peaks and valleys. Both may reference the same object, and the event
        /// and mouse code then acts on it only once, as the peak band.
        /// </summary>
        internal pltFaixa _FaixaPico = null;
        internal pltFaixa _FaixaVale = null;
        private Enumeracoes.e_UnidadeFrequencia _UnidadeFrequencia;

        /// <summary>
        /// Result lists. Every entry carries the index of the source segment it came from, and that
        /// index picks its drawing offset and its segment when the list becomes a signal.
        /// </summary>
        public List<s_PicosVales> _Picos;
        public List<s_PicosVales> _Vales;
        public List<s_PicosVales> _Medias;
        public List<s_PicosVales> _FrequenciaPicos;
        public List<s_PicosVales> _FrequenciaVales;
        /// <summary>
        /// Read-only band copies added through AdicionarFaixa; they are drawn only over menu entry
        /// 0.
        /// </summary>
        public List<pltFaixa> _FaixasPlotar;

        /// <summary>
        /// True means _FrequenciaFaixa is in Hz; false means it is per minute and is divided by 60
        /// before it reaches the automatic calculator.
        /// </summary>
        private bool _UnidadeFaixaHz;
        /// <summary>
        /// Frequency handed to the automatic calculator for both peaks and valleys.
        /// </summary>
        private decimal _FrequenciaFaixa;


        Color _CorPico = Color.Red;
        Color _CorVale = Color.Blue;
        Color _CorMedia = Color.Green;
        /// <summary>
        /// Shader parameters looked up in SetControleGrafico: Fator carries the grid multipliers,
        /// Cor the marker colour and Deslocar each marker's offset.
        /// </summary>
        EffectParameter _ParamFator;
        EffectParameter _ParamCor;
        EffectParameter _ParamDeslocar;

        /// <summary>
        /// Entry 0 is the source signal from SetReferencia; later entries come from GerarSinais and
        /// are disposed by the next calculation. Indices match _MenuCanais entries.
        /// </summary>
        private List<pltSinal> _Sinais;
        private pltSinal _SinalSelecionado;
        /// <summary>
        /// Channel menu with one entry per signal; it exists only after SetControleGrafico has
        /// received a non-null control.
        /// </summary>
        private clMenuCanais _MenuCanais;

        /// <summary>
        /// Segment currently being fed to the automatic calculator; its event handlers read it to
        /// tag each result.
        /// </summary>
        int _IndexTrechoCalculandoValores =0;
        #endregion

        #region Construtores
        /// <summary>
        /// Casts the node to clPicosVales, so any other node type throws InvalidCastException. The
        /// constructor creates every list empty and starts in manual band mode.
        /// </summary>
        internal pltPicosVales(clTreeNode ControleBase)
            :base(ControleBase, true)
        {
            _clPicoVale = (clPicosVales)ControleBase;

            _Picos = new List<s_PicosVales>();
            _Vales = new List<s_PicosVales>();
            _Medias = new List<s_PicosVales>();
            _Sinais = new List<pltSinal>();
            _FaixasPlotar = new List<pltFaixa>();

            _FrequenciaPicos = new List<s_PicosVales>();
            _FrequenciaVales = new List<s_PicosVales>();
            _FaixaAutomatica = false;
        }

        internal pltPicosVales(clTreeNode ControleBase, pltSinal Exp)
            :this(ControleBase)
        {
        }

        /// <summary>
        /// Stores the two bands. Their change events are not hooked until CriarEventosFaixas is
        /// called.
        /// </summary>
        internal pltPicosVales(clTreeNode ControleBase, pltSinal Exp, pltFaixa FaixaPico, pltFaixa FaixaVale)
            :this(ControleBase, Exp)
        {
            _FaixaPico = FaixaPico;
            _FaixaVale = FaixaVale;
        }        
        #endregion

        #region Propriedades Publicas
        public bool CalcularPicos
        {
            get { return _CalcularPicos; }
            set { _CalcularPicos = value; }
        }

        public bool CalcularVales
        {
            get { return _CalcularVales; }
            set { _CalcularVales = value; }
        }

        public bool CalcularMedias
        {
            get { return _CalcularMedia; }
            set { _CalcularMedia = value; }
        }

        public bool CalcularFreqPicos
        {
            get { return _CalcularFreqPicos; }
            set { _CalcularFreqPicos = value; }
        }

        public bool CalcularFreqVales
        {
            get { return _CalcularFreqVales; }
            set { _CalcularFreqVales = value; }
        }

        public pltSinal SinalSelecionado
        {
            get
            {
                return _SinalSelecionado;
            }
        }

        public List<pltSinal> Sinais
        {
            get
            {
               return _Sinais;
            }
        }

        /// <summary>
        /// Reads the menu directly, so it throws until SetControleGrafico has created _MenuCanais.
        /// </summary>
        public int SelectedIndex
        {
            get 
            {
                return this._MenuCanais.SelectedIndex;
            }
        }

        public Enumeracoes.e_TipoMedia TipoMedia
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

        public Enumeracoes.e_UnidadeFrequencia UnidadeFrequencias
        {
            get
            {
               return _UnidadeFrequencia;
            }
            set
            {
                _UnidadeFrequencia = value;
            }
        }

        public bool FaixaAutomatica
        {
            get
            {
                return _FaixaAutomatica;
            }
            set
            {
                _FaixaAutomatica = value;
            }
        }

        public bool FrequenciaFaixaHz
        {
            get
            {
                return _UnidadeFaixaHz;
            }
            set
            {
                _UnidadeFaixaHz = value;
            }
        }

        /// <summary>
        /// Interpreted as Hz or per minute according to FrequenciaFaixaHz, and used only when
        /// FaixaAutomatica is true.
        /// </summary>
        public decimal MenorFrequenciaFaixa
        {
            get
            {
                return _FrequenciaFaixa;
            }
            set
            {
                _FrequenciaFaixa = value;
            }
        }
        #endregion

        #region Metodos Gerais da Plotagem
        /// <summary>
        /// Resizes the selected signal together with the base view and fits the menu to that
        /// signal's viewport. The loop then resizes every other signal and skips the selected one
        /// so it is not resized twice. Resetando runs last so marker sizes match the new pixel
        /// scale.
        /// </summary>
        internal override void Resize()
        {            
            //Ajusta as configurações internas da XNA para normalizar o desenho        
            //Ajustar o ViewPort da classe
            if (_SinalSelecionado != null)
            {
                base.Resize();
                _SinalSelecionado.Resize();
                if (_MenuCanais != null)
                {
                    this._MenuCanais.AjustarMedidas(this._SinalSelecionado.ViewPort, this._SinalSelecionado.Bordas);
                }
            }

            for (int i = 0; i < _Sinais.Count; i++)
            {
                if (this._SinalSelecionado != this._Sinais[i])
                {                
                    _Sinais[i].Resize();
                }
            }
            this.Resetando();
        }

        internal override void ResetDevice()
        {
            base.ResetDevice();
            this.Resetando();
        }

        /// <summary>
        /// Passes the camera move to the selected signal and to every read-only band. Markers are
        /// then resized, because zoom changes how much world space a pixel covers.
        /// </summary>
        protected override void CameraMoving()
        {                        
            if (_SinalSelecionado != null)
            {
                _SinalSelecionado.CameraMoved();
            }

            for (int i = 0; i < _FaixasPlotar.Count; i++)
            {
                _FaixasPlotar[i].CameraMoved();
            }

            this.Resetando();
        }

        /// <summary>
        /// Returns false when no signal is selected; otherwise returns whatever the selected signal
        /// reports.
        /// </summary>
        internal override bool AtualizarCamera()
        {
            if (_SinalSelecionado != null)
            {
                return _SinalSelecionado.AtualizarCamera();
            }
            return false;
        }

        /// <summary>
        /// Loads the effect and binds its three named parameters, then creates the channel menu and
        /// hooks its index change. Every later use of _HDSL, the parameters or _MenuCanais depends
        /// on this having run with a non-null control.
        /// </summary>
        internal override void SetControleGrafico(ctrlXNAControl Controle)
        {
            //Definindo o Grafico
            base.SetControleGrafico(Controle);

            if (Controle != null)
            {
                this._UsarHDSL = true;
                CarregarHDSL("Content\\MeuEfeito");

                _ParamFator = this._HDSL.Parameters["Fator"];
                _ParamCor = _HDSL.Parameters["Cor"];
                _ParamDeslocar = _HDSL.Parameters["Deslocar"];
                this._MenuCanais = new clMenuCanais(this._ControleGrafico, this.ViewPort);
                this._MenuCanais.IndexChanged += new clMenuCanais.IndexChangedHandler(_MenuCanais_IndexChanged);
            }
        }

        /// <summary>
        /// Does not switch signals directly. It queues SelecionarSinal with the menu's new index on
        /// the form's synchronous parameter actions.
        /// </summary>
        void _MenuCanais_IndexChanged(object sender, clMenuCanais.IndexChangedEventArgs e)
        {
            this._ControleBase.FormularioExperimento.AdicionarAcaoSincronaParametros(new frmExperimento.ParametrosIntGeralHandler(this.SelecionarSinal),
                _MenuCanais.SelectedIndex);
        }
        
        /// <summary>
        /// Replaces everything with the reference's signal. Limpar also nulls _FaixaPico and
        /// _FaixaVale and disposes _FaixasPlotar, so the bands must be assigned again after this
        /// call.
        /// </summary>
        public void SetReferencia(IPlotagemExperimento Referencia)
        {
            if (Referencia == null || Referencia.PlotagemExperimento == null)
                return;

            this.Limpar();
            // After Limpar this signal becomes entry 0, and AdicionarSinal selects it when the
            // menu has no selection.
            this.AdicionarSinal(Referencia.PlotagemExperimento.CanalArquivo);
            
            // The setup below runs only when the source signal ended up selected as menu entry 0.
            if (_SinalSelecionado != null && _MenuCanais.SelectedIndex == 0)
            {
                // Makes the source signal draw in this plot's viewport, then copies the
                // reference's grid scales and camera position so both views line up.
                this._SinalSelecionado.UsarViewPortExterno = false;
                this._SinalSelecionado.ViewPortExterno = this.ViewPort;
                this._SinalSelecionado.UsarViewPortExterno = true;
                this._SinalSelecionado.Grades.ValorDivisao = Referencia.PlotagemExperimento.Grades.ValorDivisao;
                this._SinalSelecionado.Grades.TempoDivisao = Referencia.PlotagemExperimento.Grades.TempoDivisao;
                this._SinalSelecionado.ViewPort._Camera.PosicionarCamera(Referencia.PlotagemExperimento.ViewPort._Camera.Position.X, 
                    Referencia.PlotagemExperimento.ViewPort._Camera.Position.Y);
                // A configuration change on the source signal queues a reset of this whole plot on
                // the form.
                _SinalSelecionado.ConfiguracoesAlteradas += new pltSinal.ConfiguracoesAlteradasHandler(_SinalSelecionado_ConfiguracoesAlteradas);
                this.Resetar();
                // Publishes the source's point total and refreshes the scroll, as SelecionarSinal
                // does.
                this._ControleBase.InvokeTotalDePontos(this._SinalSelecionado.TrechoMemoria.TotalPontos);
                this._ControleBase.InvokeAtualizarScroll();
            }
        }

        /// <summary>
        /// Queues a clResetar for this plot on the form instead of resetting inline.
        /// </summary>
        void _SinalSelecionado_ConfiguracoesAlteradas(object sender)
        {
            _ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(this));
        }

        /// <summary>
        /// Nivelr: indica que a renderização é de sinais (nivel1) ou menu (nivel2) ou numero ((nivel3))
        /// </summary>
        /// <param name="device"></param>
        /// <param name="Nivel"></param>
        protected override void Rendering(GraphicsDevice Device, byte Nivel)
        {
            // Nothing is drawn while the node's calculation status is anything other than OK.
            if (_ControleBase != null && _ControleBase.Estatus != Constantes.Enumeracoes.e_EstatusCalculo.OK)
                return;
           
            if (_SinalSelecionado != null )
            {
                _SinalSelecionado.Render(Device, Nivel);
            }

            // Bands and markers belong to the source signal, so they are drawn only while menu
            // entry 0 is shown; generated signals are drawn alone.
            if (_MenuCanais.SelectedIndex == 0)
            {
                for (int i = 0; i < _FaixasPlotar.Count; i++)
                {
                    _FaixasPlotar[i].Render(Device, Nivel);
                }
                // Markers are drawn on pass level 1 only, and only when a signal is selected.
                if (Nivel == 1 && _SinalSelecionado != null)
                {
                    // If Begin throws, the effect is ended and begun again.
                    try
                    {
                        this._HDSL.Begin();
                    }
                    catch (Exception)
                    {
                        this._HDSL.End();
                        this._HDSL.Begin();
                    }

                    // Each marker is a two-triangle strip from pt.PlotarPonto. Fator scales it
                    // with the grid multipliers, and Deslocar shifts it by the marker's segment
                    // offset.
                    if (_Picos.Count > 0)
                    {
                        this._ParamFator.SetValue(new Vector4(this._SinalSelecionado.Grades.MultiplicadorDivisaoVerticalWorld,
                                this._SinalSelecionado.Grades.MultiplicadorDivisaoHorizontalWorld, 0, 1));
                        _ParamCor.SetValue(_CorPico.ToVector4());

                        // Deslocar is set before each pass.Begin, so every marker is drawn with
                        // its own offset.
                        foreach (EffectPass pass in this._HDSL.CurrentTechnique.Passes)
                        {
                            foreach (s_PicosVales pt in _Picos)
                            {
                                _ParamDeslocar.SetValue(pt.Deslocar);
                                try
                                {
                                    // As with the effect, a throwing Begin is followed by End and
                                    // a second Begin.
                                    pass.Begin();
                                }
                                catch (Exception)
                                {
                                    pass.End();
                                    pass.Begin();
                                }

                                Device.DrawUserPrimitives<VertexPositionColor>(PrimitiveType.TriangleStrip, pt.PlotarPonto, 0, 2);
                                pass.End();
                            }
                        }
                    }
                    // Valleys reuse the same scale and drawing steps as peaks, with the valley
                    // colour.
                    if (_Vales.Count > 0)
                    {
                        this._ParamFator.SetValue(new Vector4(this._SinalSelecionado.Grades.MultiplicadorDivisaoVerticalWorld,
                                this._SinalSelecionado.Grades.MultiplicadorDivisaoHorizontalWorld, 0, 1));
                        _ParamCor.SetValue(this._CorVale.ToVector4());

                        foreach (EffectPass pass in this._HDSL.CurrentTechnique.Passes)
                        {
                            foreach (s_PicosVales pt in _Vales)
                            {
                                _ParamDeslocar.SetValue(pt.Deslocar);
                                try
                                {
                                    pass.Begin();
                                }
                                catch (Exception)
                                {
                                    pass.End();
                                    pass.Begin();
                                }
                                Device.DrawUserPrimitives<VertexPositionColor>(PrimitiveType.TriangleStrip, pt.PlotarPonto, 0, 2);
                                pass.End();
                            }
                        }
                    }
                    // Means are drawn the same way with the mean colour, but without the Begin
                    // retry.
                    if (_Medias.Count > 0)
                    {
                        this._ParamFator.SetValue(new Vector4(this._SinalSelecionado.Grades.MultiplicadorDivisaoVerticalWorld,
                                this._SinalSelecionado.Grades.MultiplicadorDivisaoHorizontalWorld, 0, 1));
                        _ParamCor.SetValue(this._CorMedia.ToVector4());
                        foreach (EffectPass pass in this._HDSL.CurrentTechnique.Passes)
                        {
                            foreach (s_PicosVales pt in _Medias)
                            {
                                _ParamDeslocar.SetValue(pt.Deslocar);

                                pass.Begin();                                
                                Device.DrawUserPrimitives<VertexPositionColor>(PrimitiveType.TriangleStrip, pt.PlotarPonto, 0, 2);
                                pass.End();                                
                            }
                        }
                    }                    
                    // Closes the effect opened for the three marker groups.
                    this._HDSL.End();
                }
            }
        }

        /// <summary>
        /// Sprite pass: the selected signal draws at every level, and the menu is added at level 2.
        /// </summary>
        internal override void Render(SpriteBatch spriteBatch, byte Nivel)
        {
            if (_SinalSelecionado != null)
                this._SinalSelecionado.Render(spriteBatch, Nivel);

            //Renderizando os menus
            if (Nivel == 2)
            {
                this._MenuCanais.Render(spriteBatch);
            }
        }
        #endregion

        /// <summary>
        /// Verifica se deve recalcular as medições na tela
        /// </summary>
        protected override void Resetando()
        {
            // Resets the selected signal and every read-only band before the markers are rebuilt.
            if (_SinalSelecionado != null)
            {
                _SinalSelecionado.Resetar();
            }

            for (int i = 0; i < _FaixasPlotar.Count; i++)
            {
                _FaixasPlotar[i].Resetar();
            }

            // Only peaks, valleys and means are resized; the frequency lists are never drawn as
            // markers.
            if (this._SinalSelecionado != null)
            {
                this.CalcularValoresNaTela(_Picos);
                this.CalcularValoresNaTela(_Vales);
                this.CalcularValoresNaTela(_Medias);
            }
        }       

        #region Módulos de Cálculo
        /// <summary>
        /// Peak tracker driven once per point. While points stay at or above ValorI it holds the
        /// highest one; the first point of a run is taken unconditionally, and later ties replace
        /// it because the test is &gt;=. The held point is added when a point drops below the
        /// threshold. For a threshold of 10 and the values 5, 12, 15, 11, 8, the run starts at 12,
        /// 15 replaces it, 11 does not, and 8 adds the point at 15. A run still above the threshold
        /// at the last point adds nothing.
        /// </summary>
        private void CriarPicos(clFaixa.s_Faixa FaixaPico, VertexPositionColor PontoCorrente, ref VertexPositionColor MaiorPonto, ref bool AcimaFaixa, int IndexTrecho, pltSinal Sinal)
        {
            // Shares this instance's lock with CriarVales, so the two never append to the lists at
            // the same moment.
            lock (this)
            {
                //Faixa de Pico
                if ((PontoCorrente.Position.Y) >= FaixaPico.ValorI)
                {
                    if (PontoCorrente.Position.Y >= MaiorPonto.Position.Y || !AcimaFaixa)
                    {
                        MaiorPonto.Position.X = PontoCorrente.Position.X;
                        MaiorPonto.Position.Y = PontoCorrente.Position.Y;
                    }
                    AcimaFaixa = true;
                }
                else
                {
                    if (AcimaFaixa)
                    {
                        AcimaFaixa = false;
                        _Picos.Add(new s_PicosVales(MaiorPonto, IndexTrecho));
                    }
                }
            }
        }

        /// <summary>
        /// Mirror of CriarPicos for valleys, using the valley band's ValorI. The strict &lt; keeps
        /// the earliest of equal minima. For a threshold of 10 and the values 12, 8, 6, 6, 9, 11,
        /// the run starts at 8, the first 6 replaces it, the second 6 and the 9 do not, and 11 adds
        /// the first 6.
        /// </summary>
        private void CriarVales(clFaixa.s_Faixa FaixaPico, VertexPositionColor PontoCorrente, ref VertexPositionColor MenorPonto, ref bool AbaixoFaixa, int IndexTrecho, pltSinal Sinal)
        {
            lock (this)
            {
                //Faixa de Pico
                if (PontoCorrente.Position.Y <= (FaixaPico.ValorI))
                {
                    if ((PontoCorrente.Position.Y) < MenorPonto.Position.Y || !AbaixoFaixa)
                    {
                        MenorPonto.Position.X = PontoCorrente.Position.X;
                        MenorPonto.Position.Y = PontoCorrente.Position.Y;
                    }
                    AbaixoFaixa = true;
                }
                else
                {
                    if (AbaixoFaixa)
                    {
                        AbaixoFaixa = false;
                        _Vales.Add(new s_PicosVales(MenorPonto, IndexTrecho));
                    }
                }
            }
        }
        #endregion

        #region Eventos Mouse
        /// <summary>
        /// Registers this plot for down, up, move, shake and wheel events, and calls the base only
        /// when an event manager has been set.
        /// </summary>
        internal override void VincularEventosMouse()
        {
            if (_GerenciaEventos != null)
            {
                this._GerenciaEventos.AdicionarMouseDown(this);
                this._GerenciaEventos.AdicionarMouseUP(this);
                this._GerenciaEventos.AdicionarMouseMove(this);
                this._GerenciaEventos.AdicionarMouseShaked(this);
                this._GerenciaEventos.AdicionarMouseWheel(this);
                base.VincularEventosMouse();
            }
        }
        #endregion

        #region Métodos Uteis
        /// <summary>
        /// Sizes markers from the source signal, entry 0, whatever entry is selected, and returns
        /// early on an empty or null collection.
        /// </summary>
        private void CalcularValoresNaTela(List<s_PicosVales> Colecao)
        {
            pltSinal Sinal = this._Sinais[0];
            if (Sinal == null || Colecao == null || Colecao.Count == 0)
                return;

            // Picks the world positions under screen points (0,0) and (2,-2). Their difference is
            // the world size of two pixels at the current zoom.
            Vector3 Zero = this.ControleGrafico.GetPickedPosition(this.ViewPort, new Vector2(0, 0));
            Vector3 V = this.ControleGrafico.GetPickedPosition(this.ViewPort, new Vector2(2, -2));

            float MediaVert = V.X - Zero.X;
            float MediaHorz = V.Y - Zero.Y;

            //Junta o multiplicador para corrigir o zoom atual
            MediaVert = MediaVert / Sinal.Grades.MultiplicadorDivisaoVerticalWorld;
            MediaHorz = MediaHorz / Sinal.Grades.MultiplicadorDivisaoHorizontalWorld;

            for (int i = 0; i < Colecao.Count; i++)
            {
                // Each marker takes the source signal's DeslocamentoDempo entry for its own
                // segment, then rebuilds its geometry from the two spans.
                Colecao[i].Deslocar = Sinal.DeslocamentoDempo[Colecao[i].IndexTrecho];
                Colecao[i].GerarArea(MediaVert, MediaHorz);
            }
        }

        #endregion

        #region Metodos Publicos
        /// <summary>
        /// Runs the full calculation with the current peak, valley and mean switches.
        /// </summary>
        public void Calcular()
        {
            this.CalcularPicosVales(_CalcularPicos, _CalcularVales, _CalcularMedia);
        }

        private void CalcularPicosVales(bool CalcularPico, bool CalcularVale, bool CalcularMedia)
        {
            // With no source signal there is nothing to scan, and the result lists are left as
            // they are.
            if (_Sinais.Count == 0)
                return;
            pltSinal Sinal = _Sinais[0];
            clCalculoPicosVales xiCalculoPV = null;
            // Limpanto os selns já plotados
            for (; ; )
            {
                if (_Sinais.Count <= 1)
                    break;
                pltSinal s = _Sinais[1];
                _Sinais.RemoveAt(1);
                if (s == this._SinalSelecionado)
                    this._SinalSelecionado = null;
                s.TrechoMemoria.Dispose();
                s.TrechoMemoria = null;
                s.Dispose();
                s = null;
            }

            // Trims the menu to its first entry so menu indices keep matching _Sinais.
            while (this._MenuCanais.Count > 1)
                this._MenuCanais.RemoveAt(1);

            if (this._SinalSelecionado == null)
                SelecionarSinal(0);
            
            //Declara as variaveis temporarias pois não se sabe qual cálculo será usado
            #region Faixa Pico
            bool AcimaFaixa = false;
            // Peak and valley trackers live outside the segment loop. The maximum and minimum
            // points are reset at each segment's first point, but the above-band and below-band
            // flags carry over between segments.
            VertexPositionColor MaiorPonto = new VertexPositionColor();
            if (this._FaixaPico != null)
            {
                if (CalcularPico)
                {
                    if (_Picos != null)
                        _Picos.Clear();
                    else
                        _Picos = new List<s_PicosVales>();
                }
            }
            #endregion

            #region Faixa Vale
            bool AbaixoFaixa = false;
            VertexPositionColor MenorPonto = new VertexPositionColor();
            if (this._FaixaVale != null)
            {
                if (CalcularVale)
                {
                    if (_Vales != null)
                        _Vales.Clear();
                    else
                        _Vales = new List<s_PicosVales>();
                }
            }
            #endregion

            //Resetar listas de resultado
            if (_Picos != null)
                _Picos.Clear();

            if (_Vales != null)
                _Vales.Clear();

            if (_Medias != null)
                _Medias.Clear();

            if (_FrequenciaPicos != null)
                _FrequenciaPicos.Clear();

            if (_FrequenciaVales != null)
                _FrequenciaVales.Clear();


            VertexPositionColor PontoCorrente;
            if (Sinal != null)
            {
                // Automatic mode wires the calculator's five result events to handlers that append
                // to the same lists.
                if (_FaixaAutomatica)
                {
                    xiCalculoPV = new clCalculoPicosVales();
                    xiCalculoPV.CalcularPicos = _CalcularPicos;
                    xiCalculoPV.CalcularVales = _CalcularVales;
                    xiCalculoPV.CalcularFreqPicos = _CalcularFreqPicos;
                    xiCalculoPV.CalcularFreqVales = _CalcularFreqVales;
                    xiCalculoPV.CalcularMedias = _CalcularMedia;
                    xiCalculoPV.UnidadeFrequencias = _UnidadeFrequencia;

                    xiCalculoPV.onPicos += new clCalculoPicosVales.d_ValoresEncontrados(xiCalculoPV_onPicos);
                    xiCalculoPV.onVales += new clCalculoPicosVales.d_ValoresEncontrados(xiCalculoPV_onVales);
                    xiCalculoPV.onPressaoMedia += new clCalculoPicosVales.d_ValoresEncontrados(xiCalculoPV_onPressaoMedia);
                    xiCalculoPV.onFrequenciaPico += new clCalculoPicosVales.d_ValoresEncontrados(xiCalculoPV_onFrequenciaPico);
                    xiCalculoPV.onFrequenciaVale += new clCalculoPicosVales.d_ValoresEncontrados(xiCalculoPV_onFrequenciaVale);
                    // The third argument is 1000 over the first segment's Interval, and it is used
                    // for every segment; an Interval of 4 gives 250. In per-minute mode the band
                    // frequency is divided by 60 first, so 90 becomes 1.5.
                    if (_UnidadeFaixaHz)
                        xiCalculoPV.SetFrequencias((float)_FrequenciaFaixa, (float)_FrequenciaFaixa, 1000 / Sinal.TrechoMemoria[0].Interval);
                    else
                        xiCalculoPV.SetFrequencias((float)_FrequenciaFaixa / 60, (float)_FrequenciaFaixa / 60, 1000 / Sinal.TrechoMemoria[0].Interval);
                }

                // Visits every point of every segment of the source signal in order.
                for (int i = 0; i < Sinal.TrechoMemoria.Count; i++)
                {               
                    //Reiniciar
                    for (int j = 0; j < Sinal.TrechoMemoria[i].TotalPontos; j++)
                    {
                        PontoCorrente = Sinal.TrechoMemoria[i].RetornaPonto(j);
                        // A new segment restarts both trackers at its first point.
                        if (j == 0)
                        {
                            MaiorPonto.Position.X = MenorPonto.Position.X = PontoCorrente.Position.X;
                            MaiorPonto.Position.Y = MenorPonto.Position.Y = PontoCorrente.Position.Y;
                        }
                        if (!_FaixaAutomatica)
                        {
                            //Faixa de Pico
                            if (this._CalcularPicos && this._FaixaPico != null)
                            {
                                if (CalcularPico)
                                    CriarPicos(this._FaixaPico.FaixaUnica, PontoCorrente, ref MaiorPonto, ref AcimaFaixa, i, Sinal);
                            }

                            //Faixa de Vale
                            if (_CalcularVales && this._FaixaVale != null)
                            {
                                if (CalcularVale)
                                    CriarVales(this._FaixaVale.FaixaUnica, PontoCorrente, ref MenorPonto, ref AbaixoFaixa, i, Sinal);
                            }
                        }
                        else
                        {
                            // The segment index is recorded before each point is fed, so any
                            // result event raised during Calcular is tagged with this segment.
                            _IndexTrechoCalculandoValores = i;
                            xiCalculoPV.Calcular(PontoCorrente.Position.X,PontoCorrente.Position.Y);
                        }
                    }
                }
            }

            

            // Means and frequencies are built here only in manual mode; in automatic mode the
            // calculator's events have already filled those lists.
            if (!_FaixaAutomatica)
            {
               
                if (CalcularMedia)
                {
                    if (_Medias != null)
                        _Medias.Clear();
                    else
                        _Medias = new List<s_PicosVales>();

                    // Walks the peaks in order. A peak pairs with the current valley only if it
                    // comes later in X, and the valley index then advances; peaks at or before the
                    // current valley are skipped. With valleys at x = 1 and 5 and peaks at x = 0,
                    // 3 and 7, the peak at 0 is skipped, 3 pairs with 1, and 7 pairs with 5.
                    if (_Picos.Count > 0 && _Vales.Count > 0)
                    {
                        int p = 0;
                        int v = 0;
                        float MediaValor = 0;

                        //fazer um loop em picos que o tempo do pico for maior que o tempo do vale....
                        p = 0;
                        for (; p < _Picos.Count && v < _Vales.Count; p++)
                        {
                            if (_Picos[p].Ponto.Position.X > _Vales[v].Ponto.Position.X)
                            {
                                // Any TipoMedia other than these two reuses the previous
                                // MediaValor, which starts at 0.
                                switch (this._TipoMedia)
                                {
                                    case Enumeracoes.e_TipoMedia.Aritmetica:
                                        MediaValor = (_Picos[p].Ponto.Position.Y + _Vales[v].Ponto.Position.Y) / 2;
                                        break;
                                    case Enumeracoes.e_TipoMedia.PressaoMediaFormula:
                                        MediaValor = (2 * _Picos[p].Ponto.Position.Y + _Vales[v].Ponto.Position.Y) / 3;
                                        break;
                                }

                                // The mean is placed at the peak's X and tagged with the peak's
                                // segment.
                                _Medias.Add(new s_PicosVales(_Picos[p].Ponto.Position.X, MediaValor, _Picos[p].IndexTrecho));
                                v += 1;
                            }
                        }
                    }

                }


                // Frequencies are rebuilt from the peak and valley lists produced above.
                _FrequenciaPicos.Clear();
                if (CalcularFreqPicos)
                {
                    CriarFrequencia(_Picos, _FrequenciaPicos);
                }


                _FrequenciaVales.Clear();
                if (CalcularFreqVales)
                {
                    CriarFrequencia(_Vales, _FrequenciaVales);
                }
            }            
            // Resets the plot after every calculation so the new results can be redrawn.
            this.Resetar();
        }

        /// <summary>
        /// Calculator event handler: Valores[0] becomes the X and Valores[1] the value, as with the
        /// means built in manual mode. The entry is tagged with the segment recorded just before
        /// the point was fed. The four handlers below work the same way for their own lists.
        /// </summary>
        void xiCalculoPV_onFrequenciaVale(float[] Valores)
        {
            this._FrequenciaVales.Add(new s_PicosVales(Valores[0], Valores[1], _IndexTrechoCalculandoValores));
        }

        void xiCalculoPV_onFrequenciaPico(float[] Valores)
        {
            this._FrequenciaPicos.Add(new s_PicosVales(Valores[0], Valores[1], _IndexTrechoCalculandoValores));
        }

        void xiCalculoPV_onPressaoMedia(float[] Valores)
        {
            this._Medias.Add(new s_PicosVales(Valores[0], Valores[1], _IndexTrechoCalculandoValores));
        }

        void xiCalculoPV_onVales(float[] Valores)
        {
            this._Vales.Add(new s_PicosVales(Valores[0], Valores[1], _IndexTrechoCalculandoValores));
        }

        void xiCalculoPV_onPicos(float[] Valores)
        {
            this._Picos.Add(new s_PicosVales(Valores[0], Valores[1], _IndexTrechoCalculandoValores));
        }

        /// <summary>
        /// Turns successive entries of one segment into rates. The first entry of each segment only
        /// starts the timing, so N entries in a segment give N - 1 rates. For Tempo values 1000 and
        /// 1800, 1 / (800 / 1000) gives 1.25 Hz, or 75 in bpm. Each rate is placed at the later
        /// entry's X. Two entries with equal Tempo give an infinite rate through float division.
        /// </summary>
        private void CriarFrequencia(List<s_PicosVales> Origem, List<s_PicosVales> Destino)
        {
            int Index = -1;
            float FreqTemp = 0;
            float FreqIncremento = 0;
            VertexPositionColor VPC = new VertexPositionColor();

            for (int i = 0; i < Origem.Count; i++)
            {
                if (Index != Origem[i].IndexTrecho)
                {
                    Index = Origem[i].IndexTrecho;
                    FreqTemp = Origem[i].Tempo;
                }
                else
                {
                    FreqIncremento = 1 / ((Origem[i].Tempo - FreqTemp) / 1000);
                    FreqTemp = Origem[i].Tempo;

                    if (this._UnidadeFrequencia == Enumeracoes.e_UnidadeFrequencia.bpm)
                        FreqIncremento = FreqIncremento * 60;

                    VPC.Position.X = Origem[i].Ponto.Position.X;
                    VPC.Position.Y = FreqIncremento;
                    Destino.Add(new s_PicosVales(VPC, Origem[i].IndexTrecho));
                }
            }
        }

        public enum e_TipoResetar { Pico, Vale, Media, FreqPicos, FreqVales}

        /// <summary>
        /// Empties one result list without calling Dispose on its entries, unlike Limpar.
        /// </summary>
        internal void ZerarPontos(e_TipoResetar Resetar)
        {
            switch (Resetar)
            {
                case e_TipoResetar.Pico:
                    _Picos.Clear();
                    break;
                case e_TipoResetar.Vale:
                    _Vales.Clear();
                    break;
                case e_TipoResetar.Media:
                    _Medias.Clear();
                    break;
                case e_TipoResetar.FreqPicos:
                    _FrequenciaPicos.Clear();
                    break;
                case e_TipoResetar.FreqVales:
                    _FrequenciaVales.Clear();
                    break;
            }
        }

        #region Faixa de Leitura
        /// <summary>
        /// Removing first keeps repeated calls from stacking handlers. The valley handler is added
        /// only when the valley band is a separate object, so a shared band triggers one
        /// recalculation per change.
        /// </summary>
        public void CriarEventosFaixas()
        {
            RemoverEventosFaixas();
            if (this._FaixaPico != null)
            {
                this._FaixaPico.AtualizarValor += new pltFaixa.AtualizarValorHandler(_PlotFaixaPico_AtualizarValor);
            }

            if (this._FaixaVale != null && this._FaixaVale != this._FaixaPico)
            {
                this._FaixaVale.AtualizarValor += new pltFaixa.AtualizarValorHandler(_PlotFaixaVale_AtualizarValor);
            }
        }

        /// <summary>
        /// Removes both handlers from each band. Removing a handler that was never added has no
        /// effect, so this is fine as the first step of CriarEventosFaixas.
        /// </summary>
        public void RemoverEventosFaixas()
        {
            if (this._FaixaPico != null)
            {
                this._FaixaPico.AtualizarValor -= new pltFaixa.AtualizarValorHandler(_PlotFaixaPico_AtualizarValor);
            }

            if (this._FaixaVale != null)
            {
                this._FaixaVale.AtualizarValor -= new pltFaixa.AtualizarValorHandler(_PlotFaixaVale_AtualizarValor);
            }
        }

        /// <summary>
        /// A valley band change queues a recalculation of this node on the form. When the band's
        /// node is exactly a clFaixa, the node also gets a clone of the band's current FaixaUnica.
        /// Subclasses fail the exact type check and are left unchanged.
        /// </summary>
        void _PlotFaixaVale_AtualizarValor(object sender, pltFaixa.EventoAtualizar e)
        {
            if (this._FaixaVale != null)
            {
                if (this._FaixaVale.ControleBase != null)
                {

                    this.ControleBase.FormularioExperimento.AdicionarCalcular(this._ControleBase as ICalculo);
                    if (this._FaixaVale.ControleBase.GetType() == typeof(clFaixa))
                    {
                        ((clFaixa)this._FaixaVale.ControleBase)._FaixaUnica = this._FaixaVale.FaixaUnica.Clone();
                    }
                }
            }
        }

        /// <summary>
        /// Same handling for the peak band: queue a recalculation, then copy the band values back
        /// when the node's type is exactly clFaixa.
        /// </summary>
        void _PlotFaixaPico_AtualizarValor(object sender, pltFaixa.EventoAtualizar e)
        {
            if (this._FaixaPico != null)
            {
                if (this._FaixaPico.ControleBase != null)
                {

                    this.ControleBase.FormularioExperimento.AdicionarCalcular(this._ControleBase as ICalculo);
                    if (this._FaixaPico.ControleBase.GetType() == typeof(clFaixa))
                    {
                        ((clFaixa)this._FaixaPico.ControleBase)._FaixaUnica = this._FaixaPico.FaixaUnica.Clone();
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Wraps a channel in a new signal that shares this plot's graphics control and event
        /// manager, and appends it to _Sinais and the menu together. The label is the new position
        /// plus the title, or "Sinal" when the title is blank; a third entry without a title reads
        /// "3 - Sinal". Returns null for a null channel.
        /// </summary>
        public pltSinal AdicionarSinal(CanaisArquivo Canal)
        {
            String TextoMenu = "";

            //Se for valido esta adicionando
            if (Canal != null)
            {
                //Adicionando o sinal para plotar
                pltSinal SinalTemp = new pltSinal(_ControleBase);
                SinalTemp.SetControleGrafico(_ControleGrafico);
                SinalTemp.TrechoMemoria = Canal.Trechos;
                SinalTemp.CanalArquivo = Canal;
                SinalTemp.SetGerenciaEventos(this._GerenciaEventos);
                SinalTemp._PosicionarPrimeiroPonto = true;
       

                this._Sinais.Add(SinalTemp);

                TextoMenu = Convert.ToString(_MenuCanais.Count + 1) + " - ";
                if (Canal.Titulo != null && Canal.Titulo.Trim() != "")
                    TextoMenu += Canal.Titulo;
                else
                    TextoMenu += "Sinal";

                
                this._MenuCanais.Add(TextoMenu);

                // The first signal added to an empty menu with no selection becomes the selected
                // one.
                if (_MenuCanais.SelectedIndex == -1)
                    SelecionarSinal(0);

                SinalTemp.Resetar();
                return SinalTemp;
            }
            return null;
        }

        /// <summary>
        /// Drops the current selection. When Index is within the menu count, it selects that
        /// signal, syncs the menu, raises GraficoChanged and publishes the point total and scroll.
        /// An index at or past the count leaves nothing selected, and a negative index throws from
        /// the list indexer.
        /// </summary>
        public virtual void SelecionarSinal(int Index)
        {
            //Se já tiver um sinal selecionado resetar as configurações do sinal
            if (this._SinalSelecionado != null)
            {
                this._SinalSelecionado = null;
            }
            if (Index < _MenuCanais.Count)
            {
                this._SinalSelecionado = _Sinais[Index];
                this._SinalSelecionado.Resetar();

                this._MenuCanais.SelectedIndex = Index;
                this._MenuCanais.AjustarMedidas(this._SinalSelecionado.ViewPort, this._SinalSelecionado.Bordas);

                //sincronizando a troca de sinal
                this.InvokeGraficoChanged(Index);

                this._ControleBase.InvokeTotalDePontos(this._SinalSelecionado.TrechoMemoria.TotalPontos);

                this._ControleBase.InvokeAtualizarScroll();
            }
        }

        /// <summary>
        /// Passes a scroll refresh request through to the node when one is set.
        /// </summary>
        private void _SinalSelecionado_AtualizarScroll(object sender)
        {
            if (_ControleBase != null)
            {
                _ControleBase.InvokeAtualizarScroll();
            }
        }

        /// <summary>
        /// Disposes and removes every entry of the five result lists from the front, then clears
        /// the bands. It sets the selection to null before disposing all signals, and empties the
        /// menu last.
        /// </summary>
        public void Limpar()
        {
            #region Limpando Picos
            if (this._Picos != null)
            {
                while (this._Picos.Count > 0)
                {
                    s_PicosVales VTemp = this._Picos[0];
                    _Picos.RemoveAt(0);
                    VTemp.Dispose();
                    VTemp = null;
                }
            }
            #endregion

            #region Limpando Vales
            if (this._Vales != null)
            {
                while (this._Vales.Count > 0)
                {
                    s_PicosVales VTemp = this._Vales[0];
                    _Vales.RemoveAt(0);
                    VTemp.Dispose();
                    VTemp = null;
                }
            }
            #endregion

            #region Limpando Medias
            if (this._Medias != null)
            {
                while (this._Medias.Count > 0)
                {
                    s_PicosVales VTemp = this._Medias[0];
                    _Medias.RemoveAt(0);
                    VTemp.Dispose();
                    VTemp = null;
                }
            }
            #endregion

            #region Limpando Freq Picos
            if (this._FrequenciaPicos != null)
            {
                while (this._FrequenciaPicos.Count > 0)
                {
                    s_PicosVales VTemp = this._FrequenciaPicos[0];
                    _FrequenciaPicos.RemoveAt(0);
                    VTemp.Dispose();
                    VTemp = null;
                }
            }
            #endregion

            #region Limpando Freq Vales
            if (this._FrequenciaVales != null)
            {
                while (this._FrequenciaVales.Count > 0)
                {
                    s_PicosVales VTemp = this._FrequenciaVales[0];
                    _FrequenciaVales.RemoveAt(0);
                    VTemp.Dispose();
                    VTemp = null;
                }
            }
            #endregion

            this.LimparFaixas();
 
            #region Limpando Sinais
            this._SinalSelecionado = null;
            while (this._Sinais.Count > 0)
            {
                pltSinal SinalTemp = this._Sinais[0];
                this._Sinais.RemoveAt(0);
                SinalTemp.Dispose();
                SinalTemp = null;
            }

            if (this._MenuCanais != null)
            {
                this._MenuCanais.Clear();
            }
            #endregion            
        }

        /// <summary>
        /// Limpa apenas as Faixas
        /// </summary>
        public void LimparFaixas()
        {
            this._FaixaPico = null;
            this._FaixaVale = null;

            #region Limpando Faixas
            if (this._FaixasPlotar != null)
            {
                while (this._FaixasPlotar.Count > 0)
                {
                    pltFaixa VTemp = this._FaixasPlotar[0];
                    _FaixasPlotar.RemoveAt(0);
                    VTemp.Dispose();
                    VTemp = null;
                }
            }
            #endregion
        }

        /// <summary>
        /// Adiciona Faixa de Somente Leitura
        /// </summary>
        /// <param name="Faixa"></param>
        public void AdicionarFaixa(pltFaixa Faixa)
        {
            pltFaixa FaixaTemp = new pltFaixa(this._ControleBase);
            FaixaTemp.SetControleGrafico(this._ControleGrafico);
            FaixaTemp.SetGerenciaEventos(this.GerenciadorEventos);
            FaixaTemp.SetReferencia(this.SinalSelecionado);
            FaixaTemp.SetFaixas(Faixa.FaixaUnica);

            this._FaixasPlotar.Add(FaixaTemp);
        }

        /// <summary>
        /// Turns each non-empty result list into a new signal, in the order peaks, valleys, means,
        /// peak frequency and valley frequency. Their menu positions follow that order after entry
        /// 0. Titles come from localized messages, and the mean title's key is the TipoMedia name
        /// in lower case.
        /// </summary>
        public void GerarSinais()
        {
            //Gerando Picos em Sinais
            if (this._Picos != null && this._Picos.Count > 0)
            {
                GerandoSinais(this._Picos, Constantes.Idiomas.Idiomas.RetornaMensagem("picos", typeof(Constantes.Gerais)));
            }

            //Gerando Vales em Sinais
            if (this._Vales != null && this._Vales.Count > 0)
            {
                GerandoSinais(this._Vales, Constantes.Idiomas.Idiomas.RetornaMensagem("vales", typeof(Constantes.Gerais)));
            }
            
            //Gerando Medias em Sinais
            if (this._Medias.Count > 0)
            {
                GerandoSinais(this._Medias, Constantes.Idiomas.Idiomas.RetornaMensagem(this._TipoMedia.ToString().ToLower(), typeof(Constantes.Gerais)));
            }

            //Gerando Frequencia dos Picos em Sinais
            if (this._FrequenciaPicos != null && this._FrequenciaPicos.Count > 0)
            {
                GerandoSinais(this._FrequenciaPicos, Constantes.Idiomas.Idiomas.RetornaMensagem("frequenciapicos", typeof(Constantes.Gerais)));
            }

            //Gerando Frequencia dos Vales em Sinais
            if (this._FrequenciaVales != null && this._FrequenciaVales.Count > 0)
            {
                GerandoSinais(this._FrequenciaVales, Constantes.Idiomas.Idiomas.RetornaMensagem("frequenciavales", typeof(Constantes.Gerais)));
            }
        }

        /// <summary>
        /// Builds a channel with one memory segment per run of equal IndexTrecho values. For
        /// indices 0, 0, 1, 1, 1, the counts are [2, 3] and the segment indices are [0, 1].
        /// </summary>
        private void GerandoSinais(List<s_PicosVales> Valores, String Titulo)
        {
            CanaisArquivo NovoCanal = new CanaisArquivo();
            NovoCanal.Titulo = Titulo;

            int IndexTrecho = -1;
            List<int> TrechosMemoria = new List<int>();
            List<int> IndicesTrecho = new List<int>();
            //primeiro verifica quantos trechos terão o novo sinal
            foreach (s_PicosVales item in Valores)
            {
                if (IndexTrecho != item.IndexTrecho)
                {
                    IndexTrecho = item.IndexTrecho;
                    TrechosMemoria.Add(1);//criando novo trecho
                    IndicesTrecho.Add(item.IndexTrecho);
                }
                else
                {
                    TrechosMemoria[TrechosMemoria.Count - 1] = TrechosMemoria[TrechosMemoria.Count - 1] + 1;
                    //criando novo ponto no mesmo trecho
                }
            }

            //Criando os trechos
            for (int i = 0; i < TrechosMemoria.Count; i++)
            {
                // Each segment is created with its counted size, then filled by scanning every
                // value for its segment index.
                TrechoMemoria Trc = new TrechoMemoria(TrechosMemoria[i], true);
                //copiando os dados...
                foreach (s_PicosVales item in Valores)
                {
                    if (item.IndexTrecho == IndicesTrecho[i])
                    {
                        Trc.Add(item.Ponto.Position.X, item.Ponto.Position.Y);
                    }
                }

                NovoCanal.Trechos.Add(Trc);
            }

            // Finalizes the channel only after all of its segments have been added.
            NovoCanal.Trechos.FinalizarCarregamento();

            pltSinal Sinal = this.AdicionarSinal(NovoCanal);

            // Copies the source's markers whose Tempo falls inside the new channel's X range,
            // together with its grid scales, so the generated signal lines up with the source.
            if (Sinal != null && _Sinais.Count > 0)
            {
                //Copia Marcacoes do original
                for (int i = 0; i < this._Sinais[0].MarcacoesOriginais.Count; i++)
                {
                    if (this._Sinais[0].MarcacoesOriginais[i].Tempo >= NovoCanal.Trechos.MenorX &&
                        this._Sinais[0].MarcacoesOriginais[i].Tempo <= NovoCanal.Trechos.MaiorX)
                    {
                        Sinal.MarcacoesOriginais.Add(this._Sinais[0].MarcacoesOriginais[i].Clone());
                    }
                }

                Sinal.Grades.ValorDivisao = this._Sinais[0].Grades.ValorDivisao;
                Sinal.Grades.TempoDivisao = this._Sinais[0].Grades.TempoDivisao;

                Sinal._PosicionarPrimeiroPonto = true;

                Sinal.Resetar();
            }
        }

        /// <summary>
        /// Moves the selected signal's camera to the given index, then calls CameraMoved.
        /// </summary>
        public void AtualizarCamera(uint Index)
        {
            if (this._SinalSelecionado != null)
            {
                this._SinalSelecionado.PosicionarCamera(Index);
                this.CameraMoved();
            }
        }

        /// <summary>
        /// Limpar disposes the lists, bands and signals before the references are nulled. The menu
        /// handler is unhooked before the menu is disposed, and the base is disposed last.
        /// </summary>
        internal override void Dispose()
        {
            this.Limpar();

            _clPicoVale = null;
            _FaixaPico = null;
            _FaixaVale = null;
            _Picos = null;
            _Vales = null;
            _Medias = null;
            _FrequenciaPicos = null;
            _FrequenciaVales = null;
            _ParamCor = null;
            _ParamDeslocar = null;
            _ParamFator = null;
            _Sinais = null;
            _SinalSelecionado = null;
            if (this._MenuCanais != null)
            {
                this._MenuCanais.IndexChanged -= new clMenuCanais.IndexChangedHandler(_MenuCanais_IndexChanged);
                this._MenuCanais.Dispose();
                this._MenuCanais = null;
            }
            _FaixasPlotar = null;

            base.Dispose();
        }
        #endregion

        #region IEventosMouse Members

        /// <summary>
        /// Input goes first to the selected signal, then to the peak band, then to the valley band
        /// when it is a separate object, and the first one that accepts it supplies the cursor.
        /// Otherwise the menu gets the event, but the method still returns false.
        /// </summary>
        public bool MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this._SinalSelecionado != null && this._SinalSelecionado.MouseDown(sender, e))
            {
                _Cursor = _SinalSelecionado.Cursor;
                return true;
            }
            else if (_FaixaPico != null && _FaixaPico.MouseDown(sender, e))
            {
                _Cursor = _FaixaPico.Cursor;
                return true;
            }
            else if (_FaixaVale != null && _FaixaVale != _FaixaPico && _FaixaVale.MouseDown(sender, e))
            {
                _Cursor = _FaixaVale.Cursor;
                return true;
            }
            else
            {
                this._MenuCanais.MouseDown(sender, e);
            }
            return false;
        }

        /// <summary>
        /// Same order as MouseDown. Releasing either band also asks the form to show the
        /// calculation results under the node's text.
        /// </summary>
        public bool MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this._SinalSelecionado != null && this._SinalSelecionado.MouseUp(sender, e))
            {
                _Cursor = _SinalSelecionado.Cursor;
                return true;
            }
            else if (_FaixaPico != null && _FaixaPico.MouseUp(sender, e))
            {
                _Cursor = _FaixaPico.Cursor;
                _ControleBase.FormularioExperimento.MostrarResultadoCalculos(_ControleBase.Text);
                return true;
            }
            else if (_FaixaVale != null && _FaixaVale != _FaixaPico && _FaixaVale.MouseUp(sender, e))
            {
                _Cursor = _FaixaVale.Cursor;
                _ControleBase.FormularioExperimento.MostrarResultadoCalculos(_ControleBase.Text);
                return true;
            }
            else
            {
                this._MenuCanais.MouseUp(sender, e); 
            }
            return false;
        }

        /// <summary>
        /// Same routing as MouseDown, for mouse moves.
        /// </summary>
        public bool MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this._SinalSelecionado != null && this._SinalSelecionado.MouseMove(sender, e))
            {
                _Cursor = _SinalSelecionado.Cursor;
                return true;
            }
            else if (_FaixaPico != null && _FaixaPico.MouseMove(sender, e))
            {
                _Cursor = _FaixaPico.Cursor;
                return true;
            }
            else if (_FaixaVale != null && _FaixaVale != _FaixaPico && _FaixaVale.MouseMove(sender, e))
            {
                _Cursor = _FaixaVale.Cursor;
                return true;
            }
            else
            {
                this._MenuCanais.MouseMove(sender, e); 
            }
            return false;
        }

        /// <summary>
        /// Shake and wheel events go only to the selected signal.
        /// </summary>
        public bool MouseShaked(object sender)
        {            
            if (this._SinalSelecionado != null && this._SinalSelecionado.MouseShaked(sender))
            {
                _Cursor = _SinalSelecionado.Cursor;
                return true;
            }
            return false;
        }

        public bool MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this._SinalSelecionado != null && this._SinalSelecionado.MouseWheel(sender, e))
            {
                _Cursor = _SinalSelecionado.Cursor;
                return true;
            }
            return false;
        }

        #endregion

        #region IPlotagemExperimento Members

        /// <summary>
        /// SetReferencia on another plot reads this getter to take the selected signal.
        /// </summary>
        public pltSinal PlotagemExperimento
        {
            get
            {
                return this._SinalSelecionado;
            }
            set
            {
                throw new Exception("The method or operation is not implemented.");
            }
        }

        #endregion

        #region IPlotagemExperimento Members
        /// <summary>
        /// Retorna o multiplicador da Divisão Horizontal (Tempo)
        /// o multiplicador retorna em coordenadas de Tela
        /// </summary>
        /// <returns></returns>
        public float MultiplicadorDivisaoHorizontal()
        {
            if (_SinalSelecionado != null)
                return _SinalSelecionado.MultiplicadorDivisaoHorizontal();

            return 0;
        }

        /// <summary>
        /// Retorna o multiplicador da Divisão Vertical (Valor)
        /// o multiplicador retorna em coordenadas de Tela
        /// </summary>
        /// <returns></returns>
        public float MultiplicadorDivisaoVertical()
        {
            if (_SinalSelecionado != null)
                return _SinalSelecionado.MultiplicadorDivisaoVertical();
            return 0;
        }

        /// <summary>
        /// Retorna o Tempo de acordo com a posição do Mundo (XNA World Position)
        /// </summary>
        /// <param name="PosicaoWorld">Posição no world (transform)</param>
        /// <returns>Tempo em mili segundos</returns>
        public float RetornarTempo(float PosicaoWorld)
        {
            if (_SinalSelecionado != null)
                return _SinalSelecionado.RetornarTempo(PosicaoWorld);
            return 0;
        }

        /// <summary>
        /// Retorna o posicionamento no mundo (transform XY)
        /// </summary>
        /// <param name="Tempo"></param>
        /// <returns></returns>
        public float RetornarPosicaoWorld(float Tempo)
        {
            if (_SinalSelecionado != null)
                return _SinalSelecionado.RetornarPosicaoWorld(Tempo);
            return 0;
        }
        /// <summary>
        /// Retorna o valor de acordo com o tempo informado
        /// </summary>
        /// <param name="Tempo"></param>
        /// <returns></returns>
        public float CalcularValor(float Tempo)
        {
            if (_SinalSelecionado != null)
                return _SinalSelecionado.CalcularValor(Tempo);
            return 0;
        }

        /// <summary>
        /// Retorna se o ponto atual do mouse esta dentro da area util do grafico (area do display)
        /// </summary>
        /// <returns></returns>
        public bool MouseDentroAreaUtil()
        {
            // False when no signal is selected; otherwise the selected signal decides.
            return this._SinalSelecionado != null && this._SinalSelecionado.MouseDentroAreaUtil();
        }

        /// <summary>
        /// Dimensiona o valor de acordo com o indicado do Script
        /// Foi retirado o procedimento de calcular o posicionamento no gráfico pois este é a soma de um incremento 
        /// aplicado sobre o deslocamento de acordo com a posição que foi aumentado/diminuido o valro do dado
        /// </summary>
        /// <param name="PosicaoWorld"></param>
        /// <returns></returns>

        public float RetornarValor(float PosicaoWorld)
        {
            if (_SinalSelecionado != null)            
                return _SinalSelecionado.RetornarValor(PosicaoWorld);
            return 0;
        }

        /// <summary>
        /// O contrario dimensiona um valor real em seu equivalente para o scenario
        /// </summary>
        /// <param name="Valor"></param>
        /// <returns></returns>
        public float RetornarValorWorld(float Valor)
        {
            if (_SinalSelecionado != null)                       
                return _SinalSelecionado.RetornarValorWorld(Valor);
            return 0;
        }
        #endregion
    }
}
