/*
 * Shows two or more signal traces stacked in one graphics control and keeps them in step for
 * comparison. Traces are added with AdicionarTracado, and SelecaoMudada then splits the control
 * height into one viewport per trace, limits every camera to the X range the traces share and
 * gives each trace a vertical range marker. Mouse input goes to the trace under the last
 * mouse-down, and that trace drives the others: its camera time is copied to the other traces in
 * CameraMoving, and its marker value is copied to the other markers in _Faixa_AtualizarValor.
 * Device resets, reset requests and changes to plot settings are rerouted through this class, so
 * that every trace's layout and limits are rebuilt together.
 */
using CALTETEC.Classes.AbrirArquivos.Memoria;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Classes.Calculos.Basicos.Faixa;
using CALTETEC.Classes.Plotagem;
using CALTETEC.Constantes;
using static CALTETEC.Constantes.Enumeracoes;
using CALTETEC.Controles.Grafico;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Interfaces;
using Microsoft.Xna.Framework.Graphics;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Xna.Framework;

namespace CALTETEC.Classes.Calculos.Ferramentas.Comparar
{
    internal class pltComparar : ClasseBase, IEventosMouse
    {
        #region Variáveis
        public delegate void MediaTotalHandler(double MediaTotal);
        public event MediaTotalHandler MediaTotal;
        public delegate void GeralHanlder();

        public CALTETEC.Interfaces.IPlotagemExperimento _pltExperimento;
        public List<c_Tracados> _Tracados;
        private bool _AtualizandoValorFaixas;

        private c_Tracados _TracadoSelecionado;
        #endregion

        #region Eventos

        /// <summary>
        /// Raises MediaTotal with the given value when it has subscribers; any exception thrown by
        /// a handler is swallowed here.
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

        #endregion

        /// <summary>
        /// Starts with an empty trace list; viewports, markers and camera limits are only set up
        /// later, by AdicionarTracado and SelecaoMudada.
        /// </summary>
        public pltComparar(CALTETEC.Classes.Calculos.clTreeNode ControleBase)
            : base(ControleBase)
        {
            _Tracados = new System.Collections.Generic.List<c_Tracados>();
        }

        /// <summary>
        /// Subscribes to the trace's settings-changed event only when it has a plot, but adds the
        /// trace to the list in every case, even when it is null. When the second trace arrives,
        /// the first viewport is resized to the top half of the control. For example, a height of
        /// 600 gives it Y 0 and height 300. The other viewports are laid out later by
        /// SelecaoMudada.
        /// </summary>
        public void AdicionarTracado(c_Tracados Tracado)
        {
            if (Tracado != null && Tracado.Plotagem != null)
            {
                Tracado.Plotagem.ConfiguracoesAlteradas += new CALTETEC.Classes.Calculos.Basicos.Experimento.pltSinal.ConfiguracoesAlteradasHandler(PlotagemExperimento_ConfiguracoesAlteradas);
            }
            _Tracados.Add(Tracado);
            if (_Tracados.Count == 2)
            {
                AjustarViewPort(0);
            }
        }

        #region Render

        /// <summary>
        /// SpriteBatch pass: draws each trace's plot overlay, skipping traces that have no memory
        /// segment loaded.
        /// </summary>
        internal override void Render(Microsoft.Xna.Framework.Graphics.SpriteBatch spriteBatch, byte Nivel)
        {
            if (_Tracados != null)
            {
                for (int i = 0; i < _Tracados.Count; i++)
                {
                    if (_Tracados[i].Plotagem != null && _Tracados[i].Plotagem.TrechoMemoria != null)
                    {
                        _Tracados[i].Plotagem.PlotagemExperimento.Render(spriteBatch, Nivel);
                    }
                }
            }
        }

        /// <summary>
        /// Draws each trace into its own viewport in turn. The device viewport is switched, the
        /// basic effect gets an identity world and the trace camera's view and projection, and then
        /// the plot is drawn inside the first pass of the first technique. The marker is drawn
        /// after the effect has ended, and the control's viewport is restored last. Each trace sits
        /// in its own try block, so an exception in one trace skips only that trace's drawing.
        /// </summary>
        internal override void Render(Microsoft.Xna.Framework.Graphics.GraphicsDevice Device, byte Nivel)
        {
            for (int i = 0; i < _Tracados.Count; i++)
            {
                try
                {
                    if (_Tracados[i].Plotagem != null && _Tracados[i].ViewPort != null &&  _Tracados[i].ViewPort._EfeitosBasicos != null && _ControleGrafico != null && _Tracados[i].Plotagem.TrechoMemoria != null)
                    {
                        _ControleGrafico.Device.Viewport = _Tracados[i].ViewPort._Viewport;

                        _Tracados[i].ViewPort._EfeitosBasicos.World = Matrix.Identity;
                        _Tracados[i].ViewPort._EfeitosBasicos.View = _Tracados[i].ViewPort._Camera.ViewMatrix;
                        _Tracados[i].ViewPort._EfeitosBasicos.Projection = _Tracados[i].ViewPort._Camera.ProjectionMatrix;

                        // Matrices are committed before Begin so the pass uses this trace's camera
                        // and not the previous trace's.
                        _Tracados[i].ViewPort._EfeitosBasicos.CommitChanges();
                        _Tracados[i].ViewPort._EfeitosBasicos.Begin();
                        _Tracados[i].ViewPort._EfeitosBasicos.Techniques[0].Passes[0].Begin();

                        Device.VertexDeclaration = _Tracados[i].ViewPort._basicEffectVertexDeclaration;

                        _Tracados[i].Plotagem.PlotagemExperimento.Render(Device, Nivel);

                        _Tracados[i].ViewPort._EfeitosBasicos.Techniques[0].Passes[0].End();
                        _Tracados[i].ViewPort._EfeitosBasicos.End();

                        _Tracados[i]._Faixa.Render(Device, Nivel);

                        // Restores the control's own viewport so that the next trace, or the code
                        // that follows, does not draw into this trace's strip.
                        _ControleGrafico.RetornarViewPort();
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        #endregion

        #region Camera

        /// <summary>
        /// Only the selected trace's camera is updated, and the update runs under a lock on that
        /// camera object. With nothing selected it reports no movement.
        /// </summary>
        internal override bool AtualizarCamera()
        {
            bool Andou;
            if (_TracadoSelecionado != null)
            {
                lock (_TracadoSelecionado.ViewPort._Camera)
                {
                    Andou = _TracadoSelecionado.ViewPort._Camera.Atualizar();
                }
            }
            else
            {
                return false;
            }
            return Andou;
        }

        /// <summary>
        /// Copies the selected trace's camera position, as a time, to every other loaded trace, so
        /// that all traces scroll together. It then keeps each trace's marker inside its plot area,
        /// with a 10-pixel margin from the borders.
        /// </summary>
        protected override void CameraMoving()
        {
            float XMoved = 0;
            float XCursor = 0;

            if (_TracadoSelecionado != null && _TracadoSelecionado.Plotagem != null && _TracadoSelecionado.Plotagem.PlotagemExperimento != null)
            {
                _TracadoSelecionado.Plotagem.PlotagemExperimento.CameraMoved();

                // Converts the selected camera's world X into a time value, because each trace may
                // map time to world X in its own way.
                XMoved = _TracadoSelecionado.Plotagem.PlotagemExperimento.RetornarTempo(_TracadoSelecionado.ViewPort._Camera.Position.X);

                for (int i = 0; i < _Tracados.Count; i++)
                {
                    if (_Tracados[i].Plotagem != null && _Tracados[i].Plotagem.TrechoMemoria != null)
                    {
                        if (_Tracados[i] != _TracadoSelecionado)
                        {
                            _Tracados[i].Plotagem.PlotagemExperimento.PosicionarTempo(XMoved);
                            _Tracados[i].Plotagem.PlotagemExperimento.CameraMoved();

                            _Tracados[i]._Faixa.CameraMoved();
                        }

                        // Projects the marker's first point into screen space of this trace's
                        // viewport, to check whether it has scrolled out of view.
                        Vector2 Teste = new Vector2(_Tracados[i]._Faixa.FaixaUnica.Pontos[0].Position.X, 0);
                        XCursor = ControleGrafico.GetPickedPositionScreen(_Tracados[i].ViewPort, Teste).X;

                        // Example: with a left border of 40, a screen X of 30 is clamped to 50,
                        // and the marker is moved there with a synthetic, buttonless mouse event.
                        if (XCursor < _Tracados[i].Plotagem.PlotagemExperimento.Bordas.Esquerda + 10)
                        {
                            XCursor = _Tracados[i].Plotagem.PlotagemExperimento.Bordas.Esquerda + 10;
                            _Tracados[i]._Faixa.PosicionarFaixa(new MouseEventArgs(MouseButtons.None, 0, (int)XCursor, 0, 0), 0);
                        }
                        else if (XCursor > _Tracados[i].ViewPort._Viewport.Width - _Tracados[i].Plotagem.PlotagemExperimento.Bordas.Direita - 10)
                        {
                            XCursor = _Tracados[i].ViewPort._Viewport.Width - _Tracados[i].Plotagem.PlotagemExperimento.Bordas.Direita - 10;
                            _Tracados[i]._Faixa.PosicionarFaixa(new MouseEventArgs(MouseButtons.None, 0, (int)XCursor, 0, 0), 0);
                        }
                    }
                }
                _TracadoSelecionado._Faixa.CameraMoved();
            }
        }

        /// <summary>
        /// Resets every loaded trace with its own viewport active on the device, and places the
        /// marker once if SelecaoMudada asked for that. If the traces then show different times,
        /// all of them are aligned to the first trace's time.
        /// </summary>
        protected override void Resetando()
        {
            float Tempo = 0;
            float TempoAnt = 0;
            bool DiferenteTempo = false;

            for (int i = 0; i < _Tracados.Count; i++)
            {
                if (_Tracados[i].Plotagem != null && _Tracados[i].ViewPort != null && _Tracados[i].Plotagem.TrechoMemoria != null)
                {
                    // The device viewport is switched first, so that the reset runs with this
                    // trace's strip dimensions.
                    _ControleGrafico.Device.Viewport = _Tracados[i].ViewPort._Viewport;
                    // The camera limits come from SelecaoMudada, so the reset is told not to
                    // adjust them.
                    _Tracados[i].Plotagem.PlotagemExperimento._AjustarLimiteCameraNoReset = false;
                    _Tracados[i].Plotagem.PlotagemExperimento.Resetar();

                    if (_Tracados[i]._Faixa != null)
                    {
                        _Tracados[i]._Faixa.Resetar();
                        // The _PosicionarFaixa flag is raised by SelecaoMudada. It puts the marker
                        // at Limite1, the start of the shared range, on the first reset only, then
                        // clears itself.
                        if (_Tracados[i]._PosicionarFaixa)
                        {
                            _Tracados[i]._PosicionarFaixa = false;
                            _Tracados[i]._Faixa.SetValue(_Tracados[i]._Faixa.FaixaUnica._Limites.Limite1);
                            _Tracados[i]._Controle.AtualizarValores();
                        }
                    }

                    _Tracados[i].Plotagem.PlotagemExperimento.CameraMoved();
                    // TempoAnt stops being updated once a difference has been found; Tempo always
                    // holds the first processed trace's time.
                    if (!DiferenteTempo)
                    {
                        TempoAnt = _Tracados[i].Plotagem.RetornarTempo(_Tracados[i].ViewPort._Camera.Position.X);
                    }

                    if (i == 0)
                    {
                        Tempo = TempoAnt;
                    }
                    else
                    {
                        // Example: the first trace at time 2.0 and the second at 3.5 set
                        // DiferenteTempo, and both are then positioned at 2.0.
                        DiferenteTempo |= Tempo != TempoAnt;
                    }
                }
            }

            if (DiferenteTempo)
            {
                for (int i = 0; i < _Tracados.Count; i++)
                {
                    if (_Tracados[i].Plotagem != null)
                    {
                        _Tracados[i].Plotagem.PlotagemExperimento.PosicionarTempo(Tempo);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the whole comparison layout. Each loaded trace gets its strip viewport and is
        /// reset. The X range common to all traces is found, and each camera and marker is limited
        /// to that range. Missing markers are created, the plot and marker reset entries are
        /// replaced by this class, and the device resources are recreated.
        /// </summary>
        public void SelecaoMudada()
        {
            // -1 marks that no trace has been seen yet; the first loaded trace then sets both
            // bounds.
            float MaiorX = -1;
            float MenorX = -1;
            float LimiteDeslizarEsquerda = 0;
            float LimiteDeslizarDireita = 0;
            
            for (int i = 0; i < _Tracados.Count; i++)
            {
                if (_Tracados[i] != null && _Tracados[i].Plotagem != null && _Tracados[i].Plotagem.TrechoMemoria != null)
                {
                    AjustarViewPort(i);

                    _Tracados[i].Plotagem.Resetar();

                    ColecaoTrechoMemoria coltrechoMemoria = _Tracados[i].Plotagem.PlotagemExperimento.TrechoMemoria;

                    if (MaiorX == -1)
                    {
                        MaiorX = coltrechoMemoria.MaiorX;
                        MenorX = coltrechoMemoria.MenorX;
                    }
                    else
                    {
                        // Taking the smallest maximum and the largest minimum gives the overlap.
                        // Example: ranges [0,10] and [2,8] give MenorX 2 and MaiorX 8.
                        if (MaiorX > coltrechoMemoria.MaiorX)
                        {
                            MaiorX = coltrechoMemoria.MaiorX;
                        }
                        if (MenorX < coltrechoMemoria.MenorX)
                        {
                            MenorX = coltrechoMemoria.MenorX;
                        }
                    }

                    // Every trace except the last hides its vertical text and bottom border, so
                    // the axis labels appear only under the bottom strip. This holds only when the
                    // last trace has data loaded.
                    if (i < _Tracados.Count - 1 && _Tracados[_Tracados.Count - 1].Plotagem.TrechoMemoria != null)
                    {
                        _Tracados[i].Plotagem.PlotagemExperimento.PlotarTextoVertical = false;
                        _Tracados[i].Plotagem.PlotagemExperimento.Bordas.PlotarBordaInferior = false;
                    }
                    else
                    {
                        _Tracados[i].Plotagem.PlotagemExperimento.PlotarTextoVertical = true;
                        _Tracados[i].Plotagem.PlotagemExperimento.Bordas.PlotarBordaInferior = true;
                    }
                }
            }

            for (int i = 0; i < _Tracados.Count; i++)
            {
                if (_Tracados[i] != null && _Tracados[i].Plotagem != null && _Tracados[i].Plotagem.TrechoMemoria != null)
                {
                    // The shared range is converted to world X separately for each trace, because
                    // each plot has its own mapping from X value to world position.
                    LimiteDeslizarDireita = _Tracados[i].Plotagem.RetornarPosicaoWorld(MaiorX);
                    LimiteDeslizarEsquerda = _Tracados[i].Plotagem.RetornarPosicaoWorld(MenorX);

                    CALTETEC.Controles.Grafico.Camera.s_LimitesCameras LimitesCamera = new CALTETEC.Controles.Grafico.Camera.s_LimitesCameras();
                    LimitesCamera.LimitarEixoX = true;
                    LimitesCamera.LimitarEixoY = true;

                    LimitesCamera.LimiteCameraDireita.X = LimiteDeslizarDireita;
                    // Only X is restricted to the shared range; the Y limits are kept from the
                    // plot's own camera limits.
                    LimitesCamera.LimiteCameraDireita.Y = _Tracados[i].Plotagem.LimiteCamera.LimiteCameraDireita.Y;
                    LimitesCamera.LimiteCameraEsquerda.X = LimiteDeslizarEsquerda;
                    LimitesCamera.LimiteCameraEsquerda.Y = _Tracados[i].Plotagem.LimiteCamera.LimiteCameraEsquerda.Y;

                    _Tracados[i].ViewPort._Camera.SetLimiteCamera(LimitesCamera);

                    // A camera left outside the new X limits is moved to the left limit, and its Y
                    // is kept.
                    if (_Tracados[i].ViewPort._Camera.Position.X < LimitesCamera.LimiteCameraEsquerda.X
                        || _Tracados[i].ViewPort._Camera.Position.X > LimitesCamera.LimiteCameraDireita.X)
                    {
                        _Tracados[i].ViewPort._Camera.PosicionarCamera(LimitesCamera.LimiteCameraEsquerda.X, _Tracados[i].ViewPort._Camera.Position.Y);
                    }

                    if (_Tracados[i]._Faixa == null)
                    {
                        // A marker is created only once per trace, in the Setado state with
                        // vertical format, and it shares this class's event manager. Its value
                        // changes go through _Faixa_AtualizarValor so that the other traces can
                        // follow.
                        Calculos.Basicos.Faixa.clFaixa.s_Faixa Faixa = new Calculos.Basicos.Faixa.clFaixa.s_Faixa();
                        Faixa.Estatus = e_EstatusCalculoFaixa.Setado;

                        _Tracados[i]._Faixa = new pltFaixa(_Tracados[i].Plotagem.PlotagemExperimento.ControleBase);
                        _Tracados[i]._Faixa.SetControleGrafico(_Tracados[i].Plotagem.ControleGrafico);
                        _Tracados[i]._Faixa.SetFaixas(Faixa);
                        _Tracados[i]._Faixa.FaixaUnica.Formato = e_FormatoCalculoFaixa.Vertical;
                        _Tracados[i]._Faixa.SetGerenciaEventos(_GerenciaEventos);
                        _Tracados[i]._Faixa.AtualizarValor += new pltFaixa.AtualizarValorHandler(_Faixa_AtualizarValor);
                        _Tracados[i].Plotagem.PlotagemExperimento._PosicionarPrimeiroPonto = true;
                    }

                    _Tracados[i]._Faixa.SetReferencia(_Tracados[i].Plotagem);
                    // The marker's own reset entry is removed and this class's reset wrapper is
                    // added at the end. Resets then run through Resetando, which places the
                    // markers.
                    ControleBase.FormularioExperimento.RemoverPlotagemResetar(_Tracados[i]._Faixa);
                    _Tracados[i]._PosicionarFaixa = true;

                    _Tracados[i]._Faixa.FaixaUnica._Limites.AtivarLimites = true;
                    _Tracados[i]._Faixa.FaixaUnica._Limites.Limite1 = MenorX;
                    _Tracados[i]._Faixa.FaixaUnica._Limites.Limite2 = MaiorX;
                    _Tracados[i]._Faixa.FaixaUnica._Limites.PosicaoLimite1 = LimiteDeslizarEsquerda;
                    _Tracados[i]._Faixa.FaixaUnica._Limites.PosicaoLimite2 = LimiteDeslizarDireita;

                    // The marker's direct mouse hookup is removed, because this class forwards
                    // mouse events to the selected trace's marker itself.
                    _Tracados[i]._Faixa.DesvincularEventosMouse();

                    if (i == 0)
                    {
                        // When the first trace is processed, the second trace's control is
                        // enabled, which uses index 1.
                        _Tracados[1]._Controle.Enabled = true;
                    }
                }
            }
            // Effects and vertex declarations are recreated and the cameras rebuilt, so that the
            // projections match the new strip sizes.
            ResetDevice();
            ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(this));
        }

        /// <summary>
        /// Unsubscribes this class from the settings-changed event of each trace's plot experiment.
        /// </summary>
        public void RemoverEventosGraficosReferencias()
        {
            for (int i = 0; i < _Tracados.Count; i++)
            {
                if (_Tracados[i] != null && _Tracados[i].Plotagem != null)
                {
                    _Tracados[i].Plotagem.PlotagemExperimento.ConfiguracoesAlteradas -= new CALTETEC.Classes.Calculos.Basicos.Experimento.pltSinal.ConfiguracoesAlteradasHandler(PlotagemExperimento_ConfiguracoesAlteradas);
                }
            }
        }

        /// <summary>
        /// Defers the limit adjustment to the form's synchronous action queue instead of running it
        /// inside the event.
        /// </summary>
        private void PlotagemExperimento_ConfiguracoesAlteradas(object sender)
        {
            _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(new frmExperimento.UsoGeralHandler(AjustandoLimites));
        }

        /// <summary>
        /// Each plot is reset once with camera-limit adjustment switched on, and the flag is
        /// cleared right away so that later resets do not adjust limits. SelecaoMudada then
        /// reapplies the shared range on top.
        /// </summary>
        private void AjustandoLimites()
        {
            for (int i = 0; i < _Tracados.Count; i++)
            {
                if (_Tracados[i] != null && _Tracados[i].Plotagem != null)
                {
                    _Tracados[i].Plotagem.PlotagemExperimento._AjustarLimiteCameraNoReset = true;
                    _Tracados[i].Plotagem.PlotagemExperimento.Resetar();
                    _Tracados[i].Plotagem.PlotagemExperimento._AjustarLimiteCameraNoReset = false;
                }
            }

            SelecaoMudada();
        }

        /// <summary>
        /// Copies the selected trace's marker time to every other marker and refreshes each trace's
        /// control. The _AtualizandoValorFaixas flag makes any call that arrives while the loop
        /// runs return at once, so the SetValue and AtualizarValores calls inside cannot recurse
        /// into this handler. Exceptions are swallowed, and the flag is cleared after the try block
        /// in every case.
        /// </summary>
        private void _Faixa_AtualizarValor(object sender, pltFaixa.EventoAtualizar e)
        {
            if (_AtualizandoValorFaixas || _TracadoSelecionado == null)
            {
                return;
            }
            _AtualizandoValorFaixas = true;
            try
            {
                _TracadoSelecionado._Controle.AtualizarValores();
                for (int i = 0; i < _Tracados.Count; i++)
                {
                    if (_Tracados[i] != _TracadoSelecionado)
                    {
                        _Tracados[i]._Faixa.SetValue(_TracadoSelecionado._Faixa.FaixaUnica.TempoI);
                        _Tracados[i]._Controle.AtualizarValores();
                    }
                }
            }
            catch
            {
            }
            _AtualizandoValorFaixas = false;
        }

        #endregion

        /// <summary>
        /// Gives the trace at Index an equal horizontal strip of the control, full width and depth
        /// range 0 to 1. Y is multiplied before dividing, so that integer rounding does not build
        /// up. For example, height 500 with 3 traces gives strips 166 high at Y 0, 166 and 333.
        /// </summary>
        private void AjustarViewPort(int Index)
        {
            _Tracados[Index].ViewPort._Camera.PosicionarCamera(_Tracados[Index].ViewPort._Camera.Position.X, _Tracados[Index].ViewPort._Camera.Position.Y);
            _Tracados[Index].ViewPort._Viewport.Height = ControleGrafico.Height / _Tracados.Count;

            _Tracados[Index].ViewPort._Viewport.Y = Index * ControleGrafico.Height / _Tracados.Count;
            _Tracados[Index].ViewPort._Viewport.Width = ControleGrafico.Width;
            _Tracados[Index].ViewPort._Viewport.MaxDepth = 1;
            _Tracados[Index].ViewPort._Viewport.MinDepth = 0;

            // Points the plot at this trace's viewport the first time only, and takes the plot out
            // of the form's reset list, because this class now resets it.
            if (_Tracados[Index].Plotagem != null && _Tracados[Index].ViewPort != _Tracados[Index].Plotagem.PlotagemExperimento.ViewPortExterno)
            {
                _Tracados[Index].Plotagem.ViewPortExterno = _Tracados[Index].ViewPort;
                _Tracados[Index].Plotagem.UsarViewPortExterno = true;
                ControleBase.FormularioExperimento.RemoverPlotagemResetar(_Tracados[Index].Plotagem);
            }
        }

        /// <summary>
        /// Registers this class for mouse down, up, move and shake with the event manager, and
        /// calls the base registration only when a manager exists.
        /// </summary>
        internal override void VincularEventosMouse()
        {
            if (_GerenciaEventos != null)
            {
                _GerenciaEventos.AdicionarMouseDown(this);
                _GerenciaEventos.AdicionarMouseUP(this);
                _GerenciaEventos.AdicionarMouseMove(this);
                _GerenciaEventos.AdicionarMouseShaked(this);

                base.VincularEventosMouse();
            }
        }

        #region Funções

        /// <summary>
        /// Finds the first trace whose node text equals NomeReferencia and copies its time and
        /// value grid divisions to every trace with a different name. Each of those is reset
        /// without adjusting camera limits, and then the layout is rebuilt. Nothing changes if no
        /// trace matches.
        /// </summary>
        public void VerificarMudancaEscala(string NomeReferencia)
        {
            bool MudarOutros = false;
            float TempoDivisao = 0;
            float ValorDivisao = 0;

            for (int i = 0; i < _Tracados.Count; i++)
            {
                if (_Tracados[i].Plotagem != null && _Tracados[i].Plotagem.PlotagemExperimento != null && _Tracados[i].Plotagem.PlotagemExperimento.ControleBase.Text == NomeReferencia)
                {
                    MudarOutros = true;
                    TempoDivisao = _Tracados[i].Plotagem.PlotagemExperimento.Grades.TempoDivisao;
                    ValorDivisao = _Tracados[i].Plotagem.PlotagemExperimento.Grades.ValorDivisao;
                    break;
                }
            }

            if (MudarOutros)
            {
                MudarOutros = false;
                for (int i = 0; i < _Tracados.Count; i++)
                {
                    if (_Tracados[i] != null && _Tracados[i].Plotagem != null && _Tracados[i].Plotagem.PlotagemExperimento.ControleBase.Text != NomeReferencia)
                    {
                        _Tracados[i].Plotagem.PlotagemExperimento.Grades.TempoDivisao = TempoDivisao;
                        _Tracados[i].Plotagem.PlotagemExperimento.Grades.ValorDivisao = ValorDivisao;
                        _Tracados[i].Plotagem.PlotagemExperimento._AjustarLimiteCameraNoReset = false;
                        _Tracados[i].Plotagem.PlotagemExperimento.Resetar();
                    }
                }

                SelecaoMudada();
            }
        }

        #endregion

        /// <summary>
        /// Disposes and recreates the basic effect and vertex declaration of each viewport on the
        /// current device, and then rebuilds the cameras.
        /// </summary>
        internal override void ResetDevice()
        {
            for (int i = 0; i < _Tracados.Count; i++)
            {
                if (_Tracados[i].ViewPort != null)
                {
                    if (_Tracados[i].ViewPort._EfeitosBasicos != null)
                    {
                        _Tracados[i].ViewPort._EfeitosBasicos.Dispose();
                        _Tracados[i].ViewPort._EfeitosBasicos = null;
                    }
                    if (_Tracados[i].ViewPort._basicEffectVertexDeclaration != null)
                    {
                        _Tracados[i].ViewPort._basicEffectVertexDeclaration.Dispose();
                        _Tracados[i].ViewPort._basicEffectVertexDeclaration = null;
                    }
                    _Tracados[i].ViewPort._basicEffectVertexDeclaration = new VertexDeclaration(_ControleGrafico.Device, VertexPositionColor.VertexElements);
                    // Vertex colours are switched on to match the VertexPositionColor declaration
                    // created just above.
                    _Tracados[i].ViewPort._EfeitosBasicos = new BasicEffect(_ControleGrafico.Device, null);
                    _Tracados[i].ViewPort._EfeitosBasicos.VertexColorEnabled = true;
                }
            }

            RecriarCamera();
        }

        /// <summary>
        /// Rebinds each camera to its viewport and rebuilds the projection from the viewport's
        /// current width and height. Viewports must therefore be sized, as in AjustarViewPort,
        /// before this runs.
        /// </summary>
        protected override void RecriarCamera()
        {
            for (int i = 0; i < _Tracados.Count; i++)
            {
                if (_Tracados[i].ViewPort != null)
                {
                    _Tracados[i].ViewPort._Camera._ViewPort = _Tracados[i].ViewPort;
                    _Tracados[i].ViewPort._Camera.CreateProjectionMatrix(_Tracados[i].ViewPort._Viewport.Width, _Tracados[i].ViewPort._Viewport.Height);
                    _Tracados[i].ViewPort._Camera.CreateViewMatrix();
                }
            }
        }

        /// <summary>
        /// Runs the base disposal, detaches the settings-changed handlers, disposes the selected
        /// trace and drops the experiment plot reference.
        /// </summary>
        internal override void Dispose()
        {
            base.Dispose();
            RemoverEventosGraficosReferencias();
            if(_TracadoSelecionado != null)
            {
                _TracadoSelecionado.Dispose();
                _TracadoSelecionado = null;
            }
            _pltExperimento = null;
        }

        #region Eventos Mouse

        /// <summary>
        /// Selects the first trace whose viewport contains the click. Bounds are inclusive, so a
        /// click at Y 300 between strips 0–300 and 300–600 selects the upper strip. A click outside
        /// every strip keeps the previous selection. The plot gets the event first, and the marker
        /// only if the plot does not handle it.
        /// </summary>
        public bool MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Viewport ViewPort;

            for (int i = 0; i < _Tracados.Count; i++)
            {
                ViewPort = _Tracados[i].ViewPort._Viewport;

                if (e.X >= ViewPort.X && e.X <= ViewPort.X + ViewPort.Width
                    && e.Y >= ViewPort.Y && e.Y <= ViewPort.Y + ViewPort.Height)
                {
                    _TracadoSelecionado = _Tracados[i];
                    break;
                }
            }

            if (_TracadoSelecionado != null)
            {
                if (_TracadoSelecionado.Plotagem != null && _TracadoSelecionado.Plotagem.PlotagemExperimento != null && _TracadoSelecionado.Plotagem.TrechoMemoria != null 
                    && _TracadoSelecionado.Plotagem.PlotagemExperimento.MouseDown(sender, e))
                {
                    _Cursor = _TracadoSelecionado.Plotagem.PlotagemExperimento.Cursor;
                    return true;
                }
                
                if(_TracadoSelecionado._Faixa.MouseDown(sender, e))
                {
                    _Cursor = _TracadoSelecionado._Faixa.Cursor;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Sends the release to the selected trace's plot, then to its marker, and takes the cursor
        /// of whichever one handles it.
        /// </summary>
        public bool MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_TracadoSelecionado != null)
            {
                if (_TracadoSelecionado.Plotagem != null && _TracadoSelecionado.Plotagem.PlotagemExperimento != null && _TracadoSelecionado.Plotagem.TrechoMemoria != null
                    && _TracadoSelecionado.Plotagem.MouseUp(sender, e))
                {
                    _Cursor = _TracadoSelecionado.Plotagem.PlotagemExperimento.Cursor;
                    return true;
                }

                if (_TracadoSelecionado._Faixa.MouseUp(sender, e))
                {
                    _Cursor = _TracadoSelecionado._Faixa.Cursor;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// When the selected plot handles the move, CameraMoved is queued as a synchronous action,
        /// so that the other traces are repositioned after this event.
        /// </summary>
        public bool MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if(_Tracados == null || _Tracados.Count == 0)
            {
                return false;
            }

            if (_TracadoSelecionado != null)
            {
                if (_TracadoSelecionado.Plotagem != null && _TracadoSelecionado.Plotagem.PlotagemExperimento != null && _TracadoSelecionado.Plotagem.TrechoMemoria != null
                    && _TracadoSelecionado.Plotagem.PlotagemExperimento.MouseMove(sender, e))
                {
                    _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(new frmExperimento.UsoGeralHandler(CameraMoved));
                    _Cursor = _TracadoSelecionado.Plotagem.PlotagemExperimento.Cursor;
                    return true;
                }

                if (_TracadoSelecionado._Faixa.MouseMove(sender, e))
                {
                    _Cursor = _TracadoSelecionado._Faixa.Cursor;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Only the selected trace's plot takes part in shake handling; its marker does not.
        /// </summary>
        public bool MouseShaked(object sender)
        {
            if (_Tracados == null || _Tracados.Count == 0)
            {
                return false;
            }

            if (_TracadoSelecionado != null && _TracadoSelecionado.Plotagem != null && _TracadoSelecionado.Plotagem.PlotagemExperimento != null
                    && _TracadoSelecionado.Plotagem.PlotagemExperimento.MouseShaked(sender))
            {
                _Cursor = _TracadoSelecionado.Plotagem.PlotagemExperimento.Cursor;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only the selected trace's plot takes the wheel, and only when it has a memory segment
        /// loaded.
        /// </summary>
        public bool MouseWheel(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (_Tracados == null || _Tracados.Count == 0)
            {
                return false;
            }

            if (_TracadoSelecionado != null && _TracadoSelecionado.Plotagem != null && _TracadoSelecionado.Plotagem.PlotagemExperimento != null && _TracadoSelecionado.Plotagem.TrechoMemoria != null
                    && _TracadoSelecionado.Plotagem.PlotagemExperimento.MouseWheel(sender, e))
            {
                _Cursor = _TracadoSelecionado.Plotagem.PlotagemExperimento.Cursor;
                return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Per-trace state: the plot, the viewport it draws into, its vertical marker, the flag
        /// that places the marker once on reset, and the UI control showing its values.
        /// </summary>
        public class c_Tracados : IDisposable
        {
            public string Nome;
            public bool Externo;
            CALTETEC.Classes.Calculos.Basicos.Experimento.pltSinal _Plotagem;
            public CALTETEC.Controles.Grafico.ctrlXNAControl.Viewports ViewPort;
            public CALTETEC.Classes.Calculos.Basicos.Faixa.pltFaixa _Faixa;
            public bool _PosicionarFaixa;
            public ctrlTracado _Controle;

            /// <summary>
            /// Creates the plot for the given node on that node's graphics control. The marker
            /// stays null until SelecaoMudada builds it.
            /// </summary>
            public c_Tracados(CALTETEC.Classes.Calculos.clTreeNode ControleBase)
            {
                _Plotagem = new CALTETEC.Classes.Calculos.Basicos.Experimento.pltSinal(ControleBase);
                _Plotagem.SetControleGrafico(ControleBase._Plotagem.ControleGrafico);
                ViewPort = new CALTETEC.Controles.Grafico.ctrlXNAControl.Viewports();
                _Faixa = null;
            }

            public CALTETEC.Classes.Calculos.Basicos.Experimento.pltSinal Plotagem
            {
                get
                {
                    return _Plotagem;
                }
            }

            /// <summary>
            /// Drops the control reference and disposes the marker. The plot experiment's external
            /// viewport is cleared before the viewport is disposed, so that the plot no longer
            /// refers to it.
            /// </summary>
            public void Dispose()
            {
                _Controle = null;
                if (_Faixa != null)
                {
                    _Faixa.Dispose();
                    _Faixa = null;
                }

                if (Plotagem != null && Plotagem.PlotagemExperimento != null)
                {
                    Plotagem.PlotagemExperimento.UsarViewPortExterno = false;
                    Plotagem.PlotagemExperimento.ViewPortExterno = null;
                }

                if (ViewPort != null)
                {
                    ViewPort.Dispose();
                }
            }
        }
    }
}
