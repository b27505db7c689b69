/*
 * Drives a signal plot on which the user marks time selections, each bounded by two markers
 * (Faixa1 and Faixa2) with shading between them. It holds two pltSinal plots. While Configurando
 * is true, rendering, queries and mouse input go to the reference plot, whose data
 * SetarPlotagemReferencia copies from another plot, and to the selections in _Selecoes; otherwise
 * they go to the experiment plot alone. Mouse input runs through the states in _Acao: hovering
 * over a selection's shading, dragging it, and on release snapping both markers onto recorded
 * data. pltSelecao_ValorAlterado keeps the markers in time order, and CriarPreenchimento rebuilds
 * the shading whenever the markers or the camera change.
 */
using System;
using System.Windows.Forms;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;


using CALTETEC.Interfaces;

using CALTETEC.Controles.Grafico;

using CALTETEC.Formularios;
using CALTETEC.Formularios.Experimento;

using CALTETEC.Classes.Calculos.Basicos.Faixa;
using CALTETEC.Classes.Calculos.Basicos.Experimento;

using CALTETEC.Classes.Plotagem;


using CALTETEC.Constantes;
using static CALTETEC.Constantes.Enumeracoes;


namespace CALTETEC.Classes.Calculos.Basicos.Selecao
{
	internal class pltSelecao : ClasseBase, IPlotagemExperimento, IEventosMouse
	{
		/// <summary>
		/// Signature shared by FaixaSelecionada and FaixaMovida; the argument is the current value
		/// of _FaixaSelecionada, which can be null.
		/// </summary>
		public delegate void FaixaGeralHandler(clSelecao.c_Selecao Selecao);

		/// <summary>
		/// Hover margin in screen pixels. MouseDentroAreaMovimentacao converts it to world units
		/// and trims it from both ends of the shaded area, so a pointer close to a marker is left
		/// to the marker itself.
		/// </summary>
		private const float c_Precisao = 5;

		/// <summary>
		/// Raised after a selection becomes current, either because the selection raised its own
		/// FaixaSelecionada event or because a left press landed on its shading.
		/// </summary>
		public event FaixaGeralHandler FaixaSelecionada;
        
        /// <summary>
        /// Raised by MouseUp once a drag of a whole selection ends and both markers have been
        /// snapped.
        /// </summary>
        public event FaixaGeralHandler FaixaMovida;

        /// <summary>
        /// Raised with this object as sender each time the camera moves outside configuration mode.
        /// </summary>
        public event pltSinal.ConfiguracoesAlteradasHandler AtualizarScroll;

		/// <summary>
		/// Mouse interaction state; see e_Setando. MouseMove resets it to Nenhum on every move that
		/// is not part of a drag.
		/// </summary>
		private e_Setando _Acao;

		private clSelecao _Selecao;

		/// <summary>
		/// Every selection created through NovaSelecao, in creation order; SelecionarFaixa
		/// addresses them by index.
		/// </summary>
		private System.Collections.Generic.List<clSelecao.c_Selecao> _Selecoes;

		/// <summary>
		/// Screen X of the pointer at the last applied drag step. It is only updated when a step of
		/// 3 pixels or more is applied, so slower moves add up until they cross that threshold.
		/// </summary>
		private int _PosicaoMouse;

		/// <summary>
		/// Current selection, or null. Drags, cancellation through ReiniciarSelecao and removal on
		/// a mouse shake all act on it.
		/// </summary>
		private clSelecao.c_Selecao _FaixaSelecionada;

		private pltSinal _PlotagemExperimento;

		private pltSinal _PlotagemReferencia;

		/// <summary>
		/// Sprite shown while a second marker is still being placed. It is created once, hidden, by
		/// SetarPlotagemReferencia. While its Plotar flag is true, a right click queues
		/// ReiniciarSelecao.
		/// </summary>
		private clSprite _MouseCancelar;

        /// <summary>
        /// This helper and the two below swallow any exception a subscriber throws, so mouse and
        /// camera handling carry on afterwards.
        /// </summary>
        private void InvokeFaixaSelecionada()
        {
            try
            {
                if (FaixaSelecionada != null)
                {
                    FaixaSelecionada(_FaixaSelecionada);
                }
            }
            catch
            {

            }
        }

        private void InvokeFaixaMovida()
        {
            try
            {
                if (FaixaMovida != null)
                {
                    FaixaMovida(_FaixaSelecionada);
                }
            }
            catch
            {

            }
        }

        private void InvokeAtualizarScroll(object sender)
        {
            try
            {
                if (AtualizarScroll != null)
                {
                    AtualizarScroll(sender);
                }
            }
            catch
            {

            }

        }
       
		/// <summary>
		/// ControleBase must be a clSelecao, or the cast below throws. Both inner plots report
		/// setting changes to the same handler. Only the experiment plot's Scrolled event is
		/// forwarded.
		/// </summary>
		internal pltSelecao(clTreeNode ControleBase)
			: base(ControleBase, true)
		{
			_Acao = e_Setando.Nenhum;

			_Selecoes = new System.Collections.Generic.List<clSelecao.c_Selecao>();

			_Selecao = (clSelecao) ControleBase;

			_Configurando = false;

			_PlotagemExperimento = new pltSinal(ControleBase);
            // The handler queues a reset of this whole object, whichever inner plot changed.
            _PlotagemExperimento.ConfiguracoesAlteradas += _PlotagemReferencia_ConfiguracoesAlteradas;

			_PlotagemReferencia = new pltSinal(ControleBase);
			_PlotagemReferencia.ConfiguracoesAlteradas += _PlotagemReferencia_ConfiguracoesAlteradas;

            _PlotagemExperimento.Scrolled += InvokeScrolled;

            _FaixaSelecionada = null;
		}

		public e_Setando Acao
		{
			get { return _Acao; }
			set { _Acao = value; }
		}

		/// <summary>
		/// Pushes the mode to both inner plots before switching. On entry it hooks ValorAlterado on
		/// the existing selections and applies the reference plot's camera limits. It repositions
		/// the plot only if ControleBase is already configured. On exit it unhooks the selections
		/// and makes the experiment plot draw into this object's viewport.
		/// </summary>
		public override bool Configurando
		{
			set
			{
				_Configurando = value;

				_PlotagemReferencia.Configurando = value;

                _PlotagemExperimento.Configurando = value;

				if (value)
				{
                    CriarEventosSelecoes();

                    if (_PlotagemReferencia != null)
                    {
                        _PlotagemReferencia.PlotagemExperimento.SetLimiteCamera();

						if (ControleBase.Configurado)
						{
							CameraMoved();
						}
                    } 
				}
				else
				{
                    RemoverEventosSelecoes();

					if (_PlotagemExperimento != null)
					{
                        _PlotagemExperimento.ViewPortExterno = ViewPort;
                        _PlotagemExperimento.UsarViewPortExterno = true;

                        _PlotagemExperimento.SetLimiteCamera();
					}
				}
            }
        }

        /// <summary>
        /// The camera limits always belong to the experiment plot, whatever the mode.
        /// </summary>
        public override CALTETEC.Controles.Grafico.Camera.s_LimitesCameras LimiteCamera
        {
            get { return _PlotagemExperimento.LimiteCamera; }
            set { _PlotagemExperimento.LimiteCamera = value; }
        }

        public IPlotagemExperimento PlotagemReferencia
        {
            get { return _PlotagemReferencia; }
        }

		public System.Collections.Generic.List<clSelecao.c_Selecao> Selecoes
		{
            get { return _Selecoes; }
		}

		public override bool Carregando
		{
			set    
			{
				base.Carregando = value;

				if (_PlotagemReferencia != null)
				{
					_PlotagemReferencia.PlotagemExperimento.Carregando = value;
				}

                if (_PlotagemExperimento != null)
                {
                    _PlotagemExperimento.Carregando = value;
                }
			}
            get { return base.Carregando; }
		}

        public override Color CorFundo
        {
            get 
            {
                return _PlotagemExperimento.CorFundo;
            }
        }

		public pltSinal PlotagemExperimento
		{
			get { return _PlotagemExperimento; }
			set { _PlotagemExperimento = value; }
		}

		/// <summary>
		/// Every query from here to RetornarValorWorld follows one rule. In configuration mode it
		/// asks the reference plot, otherwise the experiment plot. It returns 0 (false for
		/// MouseDentroAreaUtil) when that plot is null.
		/// </summary>
		public float MultiplicadorDivisaoHorizontal()
		{
			if (_Configurando && PlotagemReferencia != null)
			{
				return PlotagemReferencia.PlotagemExperimento.Grades.MultiplicadorDivisaoHorizontalWorld;
			}
			else if (!_Configurando && PlotagemExperimento != null)
			{
				return PlotagemExperimento.Grades.MultiplicadorDivisaoHorizontalWorld;
			}

			return 0;
		}

		public float MultiplicadorDivisaoVertical()
		{
			if (_Configurando && PlotagemReferencia != null)
			{
				return PlotagemReferencia.PlotagemExperimento.Grades.MultiplicadorDivisaoVerticalWorld;
			}
			else if (!_Configurando && PlotagemExperimento != null)
			{
				return PlotagemExperimento.Grades.MultiplicadorDivisaoVerticalWorld;
			}

			return 0;
		}

		public float RetornarTempo(float PosicaoWorld)
		{
			if (_Configurando && PlotagemReferencia != null)
			{
				return PlotagemReferencia.PlotagemExperimento.RetornarTempo(PosicaoWorld);
			}
			else if (!_Configurando && PlotagemExperimento != null)
			{
				return PlotagemExperimento.RetornarTempo(PosicaoWorld);
			}

			return 0;
		}

		/// <summary>
		/// The conversion also needs the chosen plot to have loaded data in TrechoMemoria; without
		/// it the result is 0.
		/// </summary>
		public float RetornarPosicaoWorld(float Tempo)
		{
			if (_Configurando && PlotagemReferencia != null && PlotagemReferencia.PlotagemExperimento.TrechoMemoria != null)
			{
				return PlotagemReferencia.PlotagemExperimento.RetornarPosicaoWorldX(Tempo);
			}
			else if (!_Configurando && PlotagemExperimento != null && PlotagemExperimento.TrechoMemoria != null)
			{
				return PlotagemExperimento.RetornarPosicaoWorldX(Tempo);
			}

			return 0;
		}
        
        /// <summary>
        /// Unlike the queries around it, this one always reads the experiment plot's data, even
        /// during configuration, and returns 0 when there is none.
        /// </summary>
        public float CalcularValor(float Tempo)
        {
            if (_PlotagemExperimento != null && _PlotagemExperimento.TrechoMemoria != null && PlotagemExperimento.TrechoMemoria != null)
            {
                return _PlotagemExperimento.TrechoMemoria.CalcularValor(Tempo);
            }

            return 0;
        }

		public bool MouseDentroAreaUtil()
		{
            if (_Configurando && _PlotagemReferencia != null)
            {
                return _PlotagemReferencia.MouseDentroAreaUtil();
            }
            else if (!_Configurando && _PlotagemExperimento != null)
            {
                return _PlotagemExperimento.MouseDentroAreaUtil();
            }

            return false;
		}

		public float RetornarValor(float PosicaoWorld)
		{
			if (_Configurando && PlotagemReferencia != null)
			{
				return PlotagemReferencia.RetornarValor(PosicaoWorld);
			}
			else if (!_Configurando && PlotagemExperimento != null)
			{
				return PlotagemExperimento.RetornarValor(PosicaoWorld);
			}

			return 0;
		}

		public float RetornarValorWorld(float Valor)
		{
			if (_Configurando && PlotagemReferencia != null && PlotagemReferencia.PlotagemExperimento.TrechoMemoria != null)
			{
				return PlotagemReferencia.PlotagemExperimento.RetornarValorWorld(Valor);
			}
			else if (!_Configurando && PlotagemExperimento != null && PlotagemExperimento.TrechoMemoria != null)
			{
				return PlotagemExperimento.RetornarValorWorld(Valor);
			}

			return 0;
		}

		/// <summary>
		/// Does nothing for a null source. Otherwise it takes the source's data, channel and a
		/// cloned list of original markings, and reports the point count. When configuring or
		/// loading, it also aligns the camera and grid divisions with the source and reuses this
		/// object's viewport.
		/// </summary>
		internal void SetarPlotagemReferencia(IPlotagemExperimento PlotagemReferencia)
		{
			if (PlotagemReferencia != null)
			{
                _PlotagemReferencia.TrechoMemoria = PlotagemReferencia.PlotagemExperimento.TrechoMemoria;
                _PlotagemReferencia.CanalArquivo = PlotagemReferencia.PlotagemExperimento.CanalArquivo;
                PlotagemReferencia.PlotagemExperimento.CanalArquivo.CopyTo(_PlotagemReferencia.CanalArquivo);

				ControleBase.InvokeTotalDePontos(_PlotagemReferencia.TrechoMemoria.TotalPontos);

				// The markings are cloned one by one, so edits on this plot leave the source's
				// list untouched.
				_PlotagemReferencia.MarcacoesOriginais.Clear();

				for (int i = 0; i < PlotagemReferencia.PlotagemExperimento.MarcacoesOriginais.Count; i++)
				{
					_PlotagemReferencia.MarcacoesOriginais.Add(PlotagemReferencia.PlotagemExperimento.MarcacoesOriginais[i].Clone());
				}

				if (_Configurando || Carregando)
				{
                    // Places this viewport's camera at the source camera's X and Y, so the
                    // reference plot opens on the same stretch the source was showing.
                    ViewPort._Camera.PosicionarCamera(PlotagemReferencia.PlotagemExperimento.ViewPort._Camera.Position.X, PlotagemReferencia.PlotagemExperimento.ViewPort._Camera.Position.Y);

                    _PlotagemReferencia.UsarViewPortExterno = false;
                    _PlotagemReferencia.ViewPortExterno = ViewPort;
                    _PlotagemReferencia.UsarViewPortExterno = true;


					_PlotagemReferencia.Grades.TempoDivisao = PlotagemReferencia.PlotagemExperimento.Grades.TempoDivisao;
					_PlotagemReferencia.Grades.ValorDivisao = PlotagemReferencia.PlotagemExperimento.Grades.ValorDivisao;

					// The sprite sits at the top-left corner of the plot area, inside its borders.
					// It starts hidden; Faixa1Setada shows it.
					if (_ControleGrafico != null && _MouseCancelar == null)
					{
						Vector2 Posicao;
						Posicao.X = ViewPort._Viewport.X + _PlotagemReferencia.PlotagemExperimento.Bordas.Esquerda;
						Posicao.Y = ViewPort._Viewport.Y + _PlotagemReferencia.PlotagemExperimento.Bordas.Superior;

						_MouseCancelar = new clSprite(_ControleGrafico, "Texturas/MouseBEC", Posicao, clSprite.e_TransparenciaPlotagem.Solida);
						_MouseCancelar.Plotar = false;
					}

					_PlotagemReferencia.Resetar();

					// The source's start and end segments are copied after Resetar has run.
					_PlotagemReferencia.TrechoInicial = PlotagemReferencia.PlotagemExperimento.TrechoInicial;
					_PlotagemReferencia.TrechoFinal = PlotagemReferencia.PlotagemExperimento.TrechoFinal;
				}
			}
		}

		/// <summary>
		/// Hands the graphics control to both inner plots before the base class takes it.
		/// </summary>
		internal override void SetControleGrafico(ctrlXNAControl Controle)
		{
			_PlotagemExperimento.SetControleGrafico(Controle);
			_PlotagemReferencia.SetControleGrafico(Controle);

			base.SetControleGrafico(Controle);
		}

		/// <summary>
		/// Queues a reset on the experiment form instead of resetting here, for changes from either
		/// inner plot.
		/// </summary>
		private void _PlotagemReferencia_ConfiguracoesAlteradas(object sender)
		{
			_ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(this));
		}

		/// <summary>
		/// Only the experiment plot is reset, and only outside configuration mode.
		/// </summary>
		internal override void ResetDevice()
		{
			base.ResetDevice();

			if (!_Configurando)
			{
				_PlotagemExperimento.ResetDevice();
			}
		}

		internal override void Resize()
		{
			base.Resize();

            if (!_Configurando)
			{
				_PlotagemExperimento.Resize();
			}
			else
			{
                _PlotagemReferencia.PlotagemExperimento.Resize();
			}
		}

		/// <summary>
		/// Outside configuration the experiment plot follows the camera and AtualizarScroll is
		/// raised. In configuration each marker is repositioned and its shading rebuilt, because
		/// the shading vertices copy marker points and would otherwise stay at their old screen
		/// positions.
		/// </summary>
		protected override void CameraMoving()
		{
			if (!_Configurando)
			{
				_PlotagemExperimento.CameraMoved();
                InvokeAtualizarScroll(this);
			}
			else
			{
				for (int i = 0; i < _Selecoes.Count; i++)
				{
					_Selecoes[i]._Faixa1.CameraMoved();
					_Selecoes[i]._Faixa2.CameraMoved();

					CriarPreenchimento(_Selecoes[i]);
				}

				_PlotagemReferencia.PlotagemExperimento.CameraMoved();
			}
		}

		/// <summary>
		/// Resets whichever inner plot is active. In both modes it then resets every selection and
		/// rebuilds its shading.
		/// </summary>
		protected override void Resetando()
		{
            if (!_Configurando)
            {
                _PlotagemExperimento.Resetar();
            }
            else 
            {
                if (_PlotagemReferencia != null)
                {
                    _PlotagemReferencia.PlotagemExperimento.Resetar();
                }
            }

			for (int i = 0; i < _Selecoes.Count; i++)
			{
				_Selecoes[i].Resetar();

				CriarPreenchimento(_Selecoes[i]);
			}
		}

		/// <summary>
		/// In configuration, only markers that have been set are drawn. Shading is drawn at level 0
		/// only, and is skipped while the first two vertices share a Y, as they do after
		/// RemoverPreenchimento zeroes them. The reference plot is drawn after the selections.
		/// Outside configuration the experiment plot is drawn only when the calculation status is
		/// OK. Any exception is swallowed.
		/// </summary>
		protected override void Rendering(GraphicsDevice Device, byte Nivel)
		{
            try
            {
                if (_Configurando)
                {
                    for (int i = 0; i < _Selecoes.Count; i++)
                    {
                        if (_Selecoes[i]._Faixa1.FaixaUnica.Estatus != e_EstatusCalculoFaixa.NaoSetado)
                        {
                            _Selecoes[i]._Faixa1.Render(Device, Nivel);
                        }

                        if (_Selecoes[i]._Faixa2.FaixaUnica.Estatus != e_EstatusCalculoFaixa.NaoSetado)
                        {
                            _Selecoes[i]._Faixa2.Render(Device, Nivel);
                        }

                        if (Nivel == 0 && _Selecoes[i]._Triangulos[0].Position.Y != _Selecoes[i]._Triangulos[1].Position.Y)
                        {
                            // Six vertices form the two triangles of the shading (TriangleList
                            // with a primitive count of 2).
                            Device.DrawUserPrimitives<VertexPositionColor>(PrimitiveType.TriangleList, _Selecoes[i]._Triangulos, 0, 2);
                        }
                    }

                    _PlotagemReferencia.Render(Device, Nivel);
                }
                else if (_ControleBase.Estatus == e_EstatusCalculo.OK)
                {
                    _PlotagemExperimento.Render(Device, Nivel);
                }
            }
            catch (Exception)
            {
            }
		}

		/// <summary>
		/// Sprite pass. The cancel sprite is drawn at level 2 only, and only while configuring.
		/// </summary>
		internal override void Render(SpriteBatch spriteBatch, byte Nivel)
		{
			if (_Configurando)
			{
				_PlotagemReferencia.PlotagemExperimento.Render(spriteBatch, Nivel);

				if (Nivel == 2 && _MouseCancelar != null)
				{
					_MouseCancelar.Render(spriteBatch);
				}
			}
            else if (_ControleBase.Estatus == e_EstatusCalculo.OK)
			{
				_PlotagemExperimento.Render(spriteBatch, Nivel);
			}
		}

		/// <summary>
		/// Registers for all five mouse events, and calls the base method, only when an event
		/// manager has been set.
		/// </summary>
		internal override void VincularEventosMouse()
		{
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

		/// <summary>
		/// Keeps Faixa1 earlier than Faixa2. When Faixa1's time passes a set Faixa2, both markers
		/// are cleared and their data swapped through Temp. The marker that now holds the moving
		/// edge keeps following the mouse. Example: Faixa1 dragged to 12 s while Faixa2 sits at 10
		/// s; after the swap Faixa1 is 10 s and Faixa2, at 12 s, continues the drag.
		/// </summary>
		private void pltSelecao_ValorAlterado(clSelecao.c_Selecao sender, clSelecao.c_Selecao.EventoValorMudado e)
		{
			if (sender.Faixa1.FaixaUnica.TempoI > sender.Faixa2.FaixaUnica.TempoI && sender.Faixa2.FaixaUnica.Estatus != e_EstatusCalculoFaixa.NaoSetado)
			{
				// Records which marker was being dragged before the statuses are overwritten, so
				// the drag can be handed to the marker that receives its data.
				bool Faixa1SetandoTempoInicial = false;

				if (sender.Faixa1.FaixaUnica.Estatus == e_EstatusCalculoFaixa.SetandoXI)
				{
					Faixa1SetandoTempoInicial = true;
				}

				sender.Faixa1.MousePressionado = false;
				sender.Faixa2.MousePressionado = false;

				sender.Faixa1.FaixaUnica.Selecionada = false;
				sender.Faixa2.FaixaUnica.Selecionada = false;

				sender.Faixa1.FaixaUnica.Estatus = e_EstatusCalculoFaixa.Setado;
				sender.Faixa2.FaixaUnica.Estatus = e_EstatusCalculoFaixa.Setado;

				sender.Faixa1.SetarNoClique = false;
				sender.Faixa2.SetarNoClique = false;

                clFaixa.s_Faixa Temp = new clFaixa.s_Faixa();

				sender.Faixa1.FaixaUnica.CopyTo(Temp);
				sender.Faixa2.FaixaUnica.CopyTo(sender.Faixa1.FaixaUnica);

                Temp.CopyTo(sender.Faixa2.FaixaUnica);

                Temp.Dispose();
                Temp = null;

				if (Faixa1SetandoTempoInicial)
				{
					sender.Faixa2.FaixaUnica.Estatus = e_EstatusCalculoFaixa.SetandoXI;
					sender.Faixa2.MousePressionado = true;
				}
				else
				{
					sender.Faixa1.FaixaUnica.Estatus = e_EstatusCalculoFaixa.SetandoXI;
					sender.Faixa1.MousePressionado = true;
				}
			}

			// Rebuilds the shading of the current selection, not necessarily of sender. A null
			// current selection is absorbed by CriarPreenchimento's catch.
			CriarPreenchimento(_FaixaSelecionada);
		}

		/// <summary>
		/// Finds the sender by reference; a sender that is not in _Selecoes is ignored.
		/// </summary>
		private void xiSelecao_FaixaSelecionada(clSelecao.c_Selecao sender)
		{
			for (int i = 0; i < _Selecoes.Count; i++)
			{
				if (_Selecoes[i] == sender)
				{
					SelecionarFaixa(i);
                    InvokeFaixaSelecionada();
					break;
				}
			}
		}

		internal override void DesvincularEventosMouse()
		{
			base.DesvincularEventosMouse();
		}

		/// <summary>
		/// In configuration, the reference plot gets the move first, for panning and zooming. Then
		/// come an active drag, the hover test over shading and finally each marker's own handler;
		/// the first one that handles the move returns true. Outside configuration only the
		/// experiment plot is asked.
		/// </summary>
		public bool MouseMove(object sender, MouseEventArgs e)
		{
			if (_Configurando)
			{
				if (_PlotagemReferencia != null && _PlotagemReferencia.PlotagemExperimento.MouseMove(sender, e))
				{
					ForcarCameraMoved = _PlotagemReferencia.ForcarCameraMoved;

					_Cursor = _PlotagemReferencia.PlotagemExperimento.Cursor;

					return true;
				}

				if (_Acao == e_Setando.DeslocandoFaixa)
				{
                    // Drag step. The pointer's horizontal change, kept with its sign, is added to
                    // the first point of both markers, which are then recalculated through
                    // GetPickedPositionScreen, so both markers move by the same amount. Example:
                    // _PosicaoMouse 100 and e.X 96 give Diferenca -4; a move to 98 (under 3
                    // pixels) is ignored and returns true.
                    lock (_FaixaSelecionada)
                    {
                        _Cursor = Cursors.SizeAll;

                        int Diferenca = Math.Abs(e.X - _PosicaoMouse);

                        if (Diferenca < 3)
                        {
                            return true;
                        }

                        if (e.X < _PosicaoMouse)
                        {
                            Diferenca *= -1;
                        }

                        Vector3 Posicao = ControleGrafico.GetPickedPositionScreen(ViewPort, new Vector2(_FaixaSelecionada.Faixa1.FaixaUnica.Pontos[0].Position.X + Diferenca, 0));

                        _FaixaSelecionada.Faixa1.RecalcularTempoEValores(Posicao.X, 0);

                        Posicao = ControleGrafico.GetPickedPositionScreen(ViewPort, new Vector2(_FaixaSelecionada.Faixa2.FaixaUnica.Pontos[0].Position.X + Diferenca, 0));

                        _FaixaSelecionada.Faixa2.RecalcularTempoEValores(Posicao.X, 0);

                        _PosicaoMouse = e.X;

                        CriarPreenchimento(_FaixaSelecionada);
                    }

					return true;
				}

				_Acao = e_Setando.Nenhum;

				if (MouseDentroAreaUtil())
				{
					// Only selections whose shading exists and whose markers are not being placed
					// can be hovered. A miss sets the default cursor, which a later hit in the
					// loop can still replace.
					for (int i = 0; i < _Selecoes.Count; i++)
					{
						if (_Selecoes[i]._Triangulos[0].Position.Y != _Selecoes[i]._Triangulos[1].Position.Y &&
							_Selecoes[i].Faixa1.FaixaUnica.Estatus != e_EstatusCalculoFaixa.SetandoXI &&
							_Selecoes[i].Faixa2.FaixaUnica.Estatus != e_EstatusCalculoFaixa.SetandoXI)
						{
							if (MouseDentroAreaMovimentacao(e.X, _Selecoes[i]))
							{
								_Acao = e_Setando.MouseSobreFaixa;
								_Cursor = Cursors.SizeAll;

								return true;
							}
							else
							{
                                _Cursor = Cursors.Default;
							}
						}
					}
				}

				// Not over any shading, so each marker gets the move in turn: Faixa1 before
				// Faixa2, earlier selections first.
				for (int i = 0; i < _Selecoes.Count; i++)
				{
					if (_Selecoes[i].Faixa1.MouseMove(sender, e))
					{
						_Cursor = _Selecoes[i].Faixa1.Cursor;
						return true;
					}
					else if (_Selecoes[i].Faixa2.MouseMove(sender, e))
					{
						_Cursor = _Selecoes[i].Faixa2.Cursor;
						return true;
					}
				}
			}
            else if (_PlotagemExperimento != null && _PlotagemExperimento.MouseMove(sender, e))
			{
				ForcarCameraMoved = _PlotagemExperimento.ForcarCameraMoved;

				_Cursor = _PlotagemExperimento.Cursor;

				return true;
			}

			return false;
		}

		/// <summary>
		/// In configuration, the reference plot gets the press first. A left press while hovering
		/// over shading selects the first selection under the pointer and starts a drag from this
		/// X. Any other left press goes to the markers. A right press while the cancel sprite is
		/// visible queues ReiniciarSelecao on the form and still returns false.
		/// </summary>
		public bool MouseDown(object sender, MouseEventArgs e)
		{
			if (_Configurando)
			{
				if (_PlotagemReferencia != null && _PlotagemReferencia.PlotagemExperimento.MouseDown(sender, e))
				{
					_Cursor = _PlotagemReferencia.PlotagemExperimento.Cursor;

					return true;
				}

				else if (e.Button == MouseButtons.Left)
				{
					if (_Acao == e_Setando.MouseSobreFaixa)
					{
						for (int i = 0; i < _Selecoes.Count; i++)
						{
							if (MouseDentroAreaMovimentacao(e.X, _Selecoes[i]))
							{
								SelecionarFaixa(i);
								InvokeFaixaSelecionada();

								break;
							}
						}

						_PosicaoMouse = e.X;

						_Cursor = Cursors.SizeAll;
						_Acao = e_Setando.DeslocandoFaixa;

						return true;
					}

					else
					{
						for (int i = 0; i < _Selecoes.Count; i++)
						{
							if (_Selecoes[i].Faixa1.MouseDown(sender, e))
							{
								_Cursor = _Selecoes[i].Faixa1.Cursor;

								return true;
							}
							else if (_Selecoes[i].Faixa2.MouseDown(sender, e))
							{
								_Cursor = _Selecoes[i].Faixa2.Cursor;

								return true;
							}
						}
					}
				}
				else if (e.Button == MouseButtons.Right)
				{
					if (_MouseCancelar.Plotar)
					{
						_ControleBase.FormularioExperimento.AdicionarAcaoSincrona(new frmExperimento.UsoGeralHandler(ReiniciarSelecao));
					}
				}
			}
            else if (_PlotagemExperimento != null && _PlotagemExperimento.MouseDown(sender, e))
			{
				_Cursor = _PlotagemExperimento.Cursor;

				return true;
			}

			return false;
		}

		/// <summary>
		/// Ending a drag returns the state to MouseSobreFaixa, snaps Faixa1 forward and Faixa2
		/// backward onto recorded data, and raises FaixaMovida. Any other left release hides the
		/// cancel sprite and goes to the markers. A release handled by Faixa2 also re-enables the
		/// buttons on the ctrlSelecao settings control before snapping.
		/// </summary>
		public bool MouseUp(object sender, MouseEventArgs e)
		{
			if (_Configurando)
			{
				if (_PlotagemReferencia != null && _PlotagemReferencia.PlotagemExperimento.MouseUp(sender, e))
				{
					_Cursor = _PlotagemReferencia.PlotagemExperimento.Cursor;

					return true;
				}

                else if (e.Button == MouseButtons.Left)
                {
                    if (_Acao == e_Setando.DeslocandoFaixa)
                    {
                        _Acao = e_Setando.MouseSobreFaixa;

                        if (_FaixaSelecionada != null)
                        {
                            AjustarFaixa(_FaixaSelecionada.Faixa1, true);
                            AjustarFaixa(_FaixaSelecionada.Faixa2, false);
                        }

                        InvokeFaixaMovida();
                        
                        return true;
                    }

                    else
                    {
                        _MouseCancelar.Plotar = false;

                        for (int i = 0; i < _Selecoes.Count; i++)
                        {
                            if (_Selecoes[i].Faixa1.MouseUp(sender, e))
                            {
                                _Cursor = _Selecoes[i].Faixa1.Cursor;

                                AjustarFaixa(_Selecoes[i].Faixa1, true);

                                return true;
                            }
                            else if (_Selecoes[i].Faixa2.MouseUp(sender, e))
                            {
                                _Cursor = _Selecoes[i].Faixa2.Cursor;

                                ((ctrlSelecao)_ControleBase._Configuracoes).HabilitarBotoes();

                                AjustarFaixa(_Selecoes[i].Faixa2, false);

                                return true;
                            }
                        }
                    }
                }
			}
            else if (_PlotagemExperimento.MouseUp(sender, e))
		    {
                _Cursor = _PlotagemExperimento.Cursor;

                return true;
		    }

			return false;
		}

        /// <summary>
        /// In configuration, after the reference plot declines, a shake asks the settings control
        /// to remove the current selection, as long as at least one of its markers is set. That
        /// path still returns false.
        /// </summary>
        public bool MouseShaked(object sender)
        {
			if (_Configurando)
			{
                if (_PlotagemReferencia != null && _PlotagemReferencia.PlotagemExperimento.MouseShaked(sender))
                {
                    _Cursor = _PlotagemReferencia.PlotagemExperimento.Cursor;

                    return true;
                }

                else if (_FaixaSelecionada != null && (_FaixaSelecionada._Faixa1.FaixaUnica.Estatus != e_EstatusCalculoFaixa.NaoSetado || _FaixaSelecionada._Faixa2.FaixaUnica.Estatus != e_EstatusCalculoFaixa.NaoSetado))
                {
                    ctrlSelecao Controle = (ctrlSelecao)_ControleBase._Configuracoes;

                    Controle.RemoverSelecaoCorrente();
                }
			}
            else if (_PlotagemExperimento.MouseShaked(sender))
            {
                _Cursor = _PlotagemExperimento.Cursor;

                return true;
            }

            return false;
        }

        /// <summary>
        /// Wheel input only goes to the active plot; selections do not react to it.
        /// </summary>
        public bool MouseWheel(object sender, MouseEventArgs e)
        {
            if (_Configurando)
            {
                if (_PlotagemReferencia != null && _PlotagemReferencia.PlotagemExperimento.MouseWheel(sender, e))
                {
                    _Cursor = _PlotagemReferencia.PlotagemExperimento.Cursor;

                    return true;
                }
            }
            else if (_PlotagemExperimento.MouseWheel(sender, e))
            {
                _Cursor = _PlotagemExperimento.Cursor;

                return true;
            }

            return false;
        }
        
        /// <summary>
        /// Does nothing until both markers are set. Each vertex takes a marker point's position and
        /// its color with alpha set to 50, for translucent shading between Faixa1 and Faixa2. Any
        /// exception, including one from a null Selecao, is swallowed.
        /// </summary>
        public void CriarPreenchimento(clSelecao.c_Selecao Selecao)
        {
            try
            {
                if (Selecao._Faixa1.FaixaUnica.Estatus != e_EstatusCalculoFaixa.NaoSetado && Selecao._Faixa2.FaixaUnica.Estatus != e_EstatusCalculoFaixa.NaoSetado)
                {
                    Selecao._Triangulos[(int)Triangulos.PrimeiroVermelho].Position.X = Selecao._Faixa1.FaixaUnica.Pontos[(int)clFaixa.e_PosFaixa.X2].Position.X;
                    Selecao._Triangulos[(int)Triangulos.PrimeiroVermelho].Position.Y = Selecao._Faixa1.FaixaUnica.Pontos[(int)clFaixa.e_PosFaixa.X2].Position.Y;

                    Color C = Selecao._Faixa1.FaixaUnica.Pontos[(int)clFaixa.e_PosFaixa.X2].Color;
                    Selecao._Triangulos[(int)Triangulos.PrimeiroVermelho].Color = new Color(C.R, C.G, C.B, 50);

                    Selecao._Triangulos[(int)Triangulos.PrimeiroAzul].Position.X = Selecao._Faixa1.FaixaUnica.Pontos[(int)clFaixa.e_PosFaixa.X1].Position.X;
                    Selecao._Triangulos[(int)Triangulos.PrimeiroAzul].Position.Y = Selecao._Faixa1.FaixaUnica.Pontos[(int)clFaixa.e_PosFaixa.X1].Position.Y;

                    C = Selecao._Faixa1.FaixaUnica.Pontos[(int)clFaixa.e_PosFaixa.X1].Color;
                    Selecao._Triangulos[(int)Triangulos.PrimeiroAzul].Color = new Color(C.R, C.G, C.B, 50);


                    Selecao._Triangulos[(int)Triangulos.SegundoVermelho].Position.X = Selecao._Faixa2.FaixaUnica.Pontos[(int)clFaixa.e_PosFaixa.X1].Position.X;
                    Selecao._Triangulos[(int)Triangulos.SegundoVermelho].Position.Y = Selecao._Faixa2.FaixaUnica.Pontos[(int)clFaixa.e_PosFaixa.X1].Position.Y;

                    C = Selecao._Faixa2.FaixaUnica.Pontos[(int)clFaixa.e_PosFaixa.X1].Color;
                    Selecao._Triangulos[(int)Triangulos.SegundoVermelho].Color = new Color(C.R, C.G, C.B, 50);


                    Selecao._Triangulos[(int)Triangulos.SegundoAzul].Position.X = Selecao._Faixa2.FaixaUnica.Pontos[(int)clFaixa.e_PosFaixa.X1].Position.X;
                    Selecao._Triangulos[(int)Triangulos.SegundoAzul].Position.Y = Selecao._Faixa2.FaixaUnica.Pontos[(int)clFaixa.e_PosFaixa.X1].Position.Y;

                    C = Selecao._Faixa2.FaixaUnica.Pontos[(int)clFaixa.e_PosFaixa.X1].Color;
                    Selecao._Triangulos[(int)Triangulos.SegundoAzul].Color = new Color(C.R, C.G, C.B, 50);


                    Selecao._Triangulos[(int)Triangulos.TerceiroVermelho].Position.X = Selecao._Faixa2.FaixaUnica.Pontos[(int)clFaixa.e_PosFaixa.X2].Position.X;
                    Selecao._Triangulos[(int)Triangulos.TerceiroVermelho].Position.Y = Selecao._Faixa2.FaixaUnica.Pontos[(int)clFaixa.e_PosFaixa.X2].Position.Y;

                    C = Selecao._Faixa2.FaixaUnica.Pontos[(int)clFaixa.e_PosFaixa.X2].Color;
                    Selecao._Triangulos[(int)Triangulos.TerceiroVermelho].Color = new Color(C.R, C.G, C.B, 50);


                    Selecao._Triangulos[(int)Triangulos.TerceiroAzul].Position.X = Selecao._Faixa1.FaixaUnica.Pontos[(int)clFaixa.e_PosFaixa.X2].Position.X;
                    Selecao._Triangulos[(int)Triangulos.TerceiroAzul].Position.Y = Selecao._Faixa1.FaixaUnica.Pontos[(int)clFaixa.e_PosFaixa.X2].Position.Y;

                    C = Selecao._Faixa1.FaixaUnica.Pontos[(int)clFaixa.e_PosFaixa.X2].Color;
                    Selecao._Triangulos[(int)Triangulos.TerceiroAzul].Color = new Color(C.R, C.G, C.B, 50);
                }
            }
            catch
            {
            	
            }
		}

		/// <summary>
		/// Zeroes every vertex position but leaves the colors. The equal Y values then make
		/// Rendering skip the shading and make the hover test in MouseMove ignore the selection.
		/// </summary>
		private void RemoverPreenchimento(clSelecao.c_Selecao Selecao)
		{
			if (Selecao != null)
			{
				Selecao._Triangulos[(int)Triangulos.PrimeiroVermelho].Position.X = 0;
				Selecao._Triangulos[(int)Triangulos.PrimeiroVermelho].Position.Y = 0;

				Selecao._Triangulos[(int)Triangulos.PrimeiroAzul].Position.X = 0;
				Selecao._Triangulos[(int)Triangulos.PrimeiroAzul].Position.Y = 0;

				Selecao._Triangulos[(int)Triangulos.SegundoVermelho].Position.X = 0;
				Selecao._Triangulos[(int)Triangulos.SegundoVermelho].Position.Y = 0;

				Selecao._Triangulos[(int)Triangulos.SegundoAzul].Position.X = 0;
				Selecao._Triangulos[(int)Triangulos.SegundoAzul].Position.Y = 0;

				Selecao._Triangulos[(int)Triangulos.TerceiroVermelho].Position.X = 0;
				Selecao._Triangulos[(int)Triangulos.TerceiroVermelho].Position.Y = 0;

				Selecao._Triangulos[(int)Triangulos.TerceiroAzul].Position.X = 0;
				Selecao._Triangulos[(int)Triangulos.TerceiroAzul].Position.Y = 0;
			}
		}

		/// <summary>
		/// Hooks the swap-and-refresh handler on the current selections. Selections added later are
		/// hooked by NovaSelecao itself.
		/// </summary>
		private void CriarEventosSelecoes()
		{
            for (int i = 0; i < _Selecoes.Count; i++)
            {
                _Selecoes[i].ValorAlterado += pltSelecao_ValorAlterado;
            }
		}

        private void RemoverEventosSelecoes()
        {
            for (int i = 0; i < _Selecoes.Count; i++)
            {
                _Selecoes[i].ValorAlterado -= pltSelecao_ValorAlterado;
            }
        }

		/// <summary>
		/// Sets one marker's time and marks it Setado. A marker that is still being placed
		/// (SetandoXI) is left alone. A null Selecao is ignored, and exceptions are swallowed.
		/// </summary>
		public void AtualizarTempo(float Tempo, clSelecao.c_Selecao Selecao, bool Faixa1)
		{
			try
			{
				if (Selecao != null)
				{
					if (Faixa1)
					{
						if (Selecao.Faixa1.FaixaUnica.Estatus != e_EstatusCalculoFaixa.SetandoXI)
						{
							Selecao.Faixa1.SetValue(Tempo);
							Selecao.Faixa1.FaixaUnica.Estatus = e_EstatusCalculoFaixa.Setado;
						}
					}
					else
					{
						if (Selecao.Faixa2.FaixaUnica.Estatus != e_EstatusCalculoFaixa.SetandoXI)
						{
							Selecao.Faixa2.SetValue(Tempo);
							Selecao.Faixa2.FaixaUnica.Estatus = e_EstatusCalculoFaixa.Setado;
						}
					}
				}
			}
			catch
			{
				
			}
		}

		/// <summary>
		/// Deselects the previous selection and rebuilds its shading, then selects the one at
		/// Index. An Index at or past the end leaves nothing selected. If the new selection has no
		/// marker set and no mouse action is in progress, the camera jumps to Faixa1's first point
		/// X and keeps its Y.
		/// </summary>
		public void SelecionarFaixa(int Index)
		{
			if (_FaixaSelecionada != null && _FaixaSelecionada.Faixa1 != null && _FaixaSelecionada.Faixa2 != null)
			{
				_FaixaSelecionada.RemoverSelecaoFaixa();
			
				CriarPreenchimento(_FaixaSelecionada);
			}

			_FaixaSelecionada = null;

			if (Index < _Selecoes.Count)
			{
				_FaixaSelecionada = _Selecoes[Index];

				_FaixaSelecionada.SelecionarFaixa();

				CriarPreenchimento(_FaixaSelecionada);

				if (_FaixaSelecionada.Faixa1.FaixaUnica.Estatus == e_EstatusCalculoFaixa.NaoSetado &&
					_FaixaSelecionada.Faixa2.FaixaUnica.Estatus == e_EstatusCalculoFaixa.NaoSetado &&
					_Acao == e_Setando.Nenhum)
				{
                    ViewPort._Camera.PosicionarCamera(_FaixaSelecionada.Faixa1.FaixaUnica.Pontos[0].Position.X, ViewPort._Camera.Position.Y);
					
					if (_Configurando)
					{
						_PlotagemReferencia.PlotagemExperimento.CameraMoved();
					}
				}
			}
		}

		/// <summary>
		/// Runs once the first marker is placed and only while Faixa2 is unset. Faixa2 starts as a
		/// copy of Faixa1 and is put in SetandoXI with the mouse pressed, so it follows the pointer
		/// while the user stretches out the selection. The cancel sprite is shown, and Faixa1 is
		/// snapped forward onto data.
		/// </summary>
		public void Faixa1Setada(clSelecao.c_Selecao Selecao)
		{
			if (Selecao.Faixa2.FaixaUnica.Estatus == e_EstatusCalculoFaixa.NaoSetado)
			{
				Selecao.Faixa1.SetarNoClique = false;

				Selecao.Faixa1.FaixaUnica.CopyTo(Selecao.Faixa2.FaixaUnica);

				Selecao.Faixa2.MousePressionado = true;

				Selecao.Faixa2.FaixaUnica.Estatus = e_EstatusCalculoFaixa.SetandoXI;
				Selecao.Faixa2.FaixaUnica.Selecionada = false;

				Selecao.Faixa2.SetarNoClique = false;

				_MouseCancelar.Plotar = true;

				AjustarFaixa(Selecao.Faixa1, true);
			}
		}

		/// <summary>
		/// Undoes a pending second marker. Faixa1 takes Faixa2's data and waits for a new click,
		/// Faixa2 goes back to NaoSetado, and the sprite and shading are cleared. It runs through
		/// AdicionarAcaoSincrona after a right click.
		/// </summary>
		private void ReiniciarSelecao()
		{
			if (_FaixaSelecionada != null)
			{
				_FaixaSelecionada.Faixa2.FaixaUnica.CopyTo(_FaixaSelecionada.Faixa1.FaixaUnica);

				_FaixaSelecionada.Faixa1.SetarNoClique = true;
				_FaixaSelecionada.Faixa1.FaixaUnica.Estatus = e_EstatusCalculoFaixa.SetandoXI;

				_FaixaSelecionada.Faixa2.MousePressionado = false;
				_FaixaSelecionada.Faixa2.FaixaUnica.Estatus = e_EstatusCalculoFaixa.NaoSetado;

				_MouseCancelar.Plotar = false;

				RemoverPreenchimento(_FaixaSelecionada);
			}
		}

		/// <summary>
		/// Compares in world units. The pointer must lie strictly past the Faixa1 edge plus the
		/// margin and at or before the Faixa2 edge minus the margin. Example: shading from 10 to 20
		/// with a margin of 0.5 gives true for 10.5 &lt; x &lt;= 19.5.
		/// </summary>
		private bool MouseDentroAreaMovimentacao(float MouseX, clSelecao.c_Selecao Selecao)
		{
			float Mouse = _ControleGrafico.GetPickedPosition(ViewPort, new Vector2(MouseX, 0)).X;
			
			float Precisao = _ControleGrafico.GetPickedPosition(ViewPort, new Vector2(c_Precisao, 0)).X;
			Precisao -= _ControleGrafico.GetPickedPosition(ViewPort, new Vector2(0, 0)).X;

			return
				(Mouse > Selecao._Triangulos[(int)Triangulos.PrimeiroVermelho].Position.X + Precisao &&
				 Mouse <= Selecao._Triangulos[(int)Triangulos.SegundoVermelho].Position.X - Precisao);
		}

		/// <summary>
		/// Relies on the graphics control being set and on its form's MDI parent being a
		/// frmPrincipal, because the cast throws otherwise. The new selection gets the event
		/// manager and graphics control for both markers, and both handlers, before it is appended.
		/// </summary>
		public clSelecao.c_Selecao NovaSelecao()
		{
			frmPrincipal _Form = (frmPrincipal) ControleGrafico.ParentForm.MdiParent;

			clSelecao.c_Selecao Selecao = new clSelecao.c_Selecao(_Selecao, ControleGrafico, _Form, ViewPort, Carregando);

			Selecao.Faixa1.SetGerenciaEventos(_GerenciaEventos);
			Selecao.Faixa2.SetGerenciaEventos(_GerenciaEventos);

			Selecao.Faixa1.SetControleGrafico(_ControleGrafico);
			Selecao.Faixa2.SetControleGrafico(_ControleGrafico);

            Selecao.ValorAlterado += pltSelecao_ValorAlterado;
			Selecao.FaixaSelecionada += xiSelecao_FaixaSelecionada;

			_Selecoes.Add(Selecao);

			return Selecao;
		}
		
		/// <summary>
		/// Saving and loading go through the experiment plot only; the selections are not part of
		/// this string.
		/// </summary>
		public string Salvar()
		{
			return _PlotagemExperimento.Salvar();
		}

		public void Carregar(string Dados)
		{
			_PlotagemExperimento.Carregar(Dados);
		}

		/// <summary>
		/// Passes the manager to the experiment plot and to both markers of every existing
		/// selection; NovaSelecao passes it to later ones.
		/// </summary>
		public override void SetGerenciaEventos(clGerenciaEventos GerenciaEventos)
		{
			base.SetGerenciaEventos(GerenciaEventos);

			_PlotagemExperimento.SetGerenciaEventos(GerenciaEventos);

            for (int i = 0; i < _Selecoes.Count; i++)
            {
                _Selecoes[i]._Faixa1.SetGerenciaEventos(GerenciaEventos);
                _Selecoes[i]._Faixa2.SetGerenciaEventos(GerenciaEventos);
            }
		}

		/// <summary>
		/// Snaps a marker's time onto the reference data, whose segments are assumed to be in
		/// ascending time order. A time inside a segment is kept. In a gap, Faixa1 moves forward to
		/// the next segment's start and Faixa2 back to the previous segment's end. Example:
		/// segments [0,5] and [8,12]: Faixa1 at 6 becomes 8, Faixa2 at 6 becomes 5, and either at
		/// 14 becomes 12. With no segments the marker is set to 0.
		/// </summary>
		private void AjustarFaixa(pltFaixa Faixa, bool Faixa1)
		{
			float Novo = 0;

			for (int i = 0; i < _PlotagemReferencia.TrechoMemoria.Count; i++)
			{
				if (Faixa.FaixaUnica.TempoI >= _PlotagemReferencia.TrechoMemoria[i].TempoInicial && Faixa.FaixaUnica.TempoI <= _PlotagemReferencia.TrechoMemoria[i].TempoFinal)
				{
					return;
				}
				else if (Faixa.FaixaUnica.TempoI < _PlotagemReferencia.TrechoMemoria[i].TempoInicial)
				{
					// A gap before the first segment has no previous end, so Faixa2 also moves
					// forward.
					if (Faixa1 || i == 0)
					{
						Novo = _PlotagemReferencia.TrechoMemoria[i].TempoInicial;
					}
					else
					{
						Novo = _PlotagemReferencia.TrechoMemoria[i - 1].TempoFinal;
					}

					break;
				}
				else if (i == _PlotagemReferencia.TrechoMemoria.Count - 1 && Faixa.FaixaUnica.TempoI > _PlotagemReferencia.TrechoMemoria[i].TempoFinal)
				{
					Novo = _PlotagemReferencia.TrechoMemoria[i].TempoFinal;
				}
			}

			Faixa.SetValue(Novo);
		}

		/// <summary>
		/// Centres the active plot on a point index.
		/// </summary>
		public void PosicionarCamera(uint IndexPonto)
		{
			if (_Configurando)
			{
				_PlotagemReferencia.PosicionarCamera(IndexPonto);
			}
			else
			{
				_PlotagemExperimento.PosicionarCamera(IndexPonto);
			}
		}

		/// <summary>
		/// Returns the index of the point nearest the active plot's camera, or 0 if that lookup
		/// throws.
		/// </summary>
		public uint RetornarIndexCamera()
		{

            try
            {
                if (_Configurando)
                {
                    return _PlotagemReferencia.RetornarIndexPontoMaisProximoCamera();
                }
                else
                {
                    return _PlotagemExperimento.RetornarIndexPontoMaisProximoCamera();
                }
            }
            catch
            {
            }
			return 0;
		}

		/// <summary>
		/// Reports the active plot's point count to ControleBase, or 0 when that plot or its data
		/// is missing.
		/// </summary>
		public void AtualizarTotalPontos()
		{
			if (_Configurando)
			{
                if (_PlotagemReferencia != null && _PlotagemReferencia.TrechoMemoria != null)
                {
                    ControleBase.InvokeTotalDePontos(_PlotagemReferencia.TrechoMemoria.TotalPontos);
                }
                else
                {
                    ControleBase.InvokeTotalDePontos(0);
                }
            }
            else
            {
                if (_PlotagemExperimento != null && _PlotagemExperimento.TrechoMemoria != null)
                {
                    ControleBase.InvokeTotalDePontos(_PlotagemExperimento.TrechoMemoria.TotalPontos);
                }
                else
                {
                    ControleBase.InvokeTotalDePontos(0);
                }
            }
        }

        /// <summary>
        /// Unhooks and disposes both inner plots and the cancel sprite, drops all AtualizarScroll
        /// subscribers, then lets the base class finish.
        /// </summary>
        internal override void Dispose()
        {
            if(_PlotagemExperimento != null)
                _PlotagemExperimento.ConfiguracoesAlteradas -= _PlotagemReferencia_ConfiguracoesAlteradas;

            _PlotagemExperimento.Dispose();
            _PlotagemExperimento = null;

            if (_PlotagemReferencia != null)
            {
                _PlotagemReferencia.ConfiguracoesAlteradas -= _PlotagemReferencia_ConfiguracoesAlteradas;
                _PlotagemReferencia.Dispose();
            }
            _PlotagemReferencia = null;

            if (_MouseCancelar != null)
            {
                _MouseCancelar.Dispose();
            }
            _MouseCancelar = null;

            AtualizarScroll = null;

            base.Dispose();
        }

		/// <summary>
		/// Mouse states for dragging a whole selection: Nenhum → MouseSobreFaixa on hover →
		/// DeslocandoFaixa on a left press, and back to MouseSobreFaixa on release.
		/// </summary>
		internal enum e_Setando
		{
			Nenhum,
			MouseSobreFaixa,
			DeslocandoFaixa

		}
	}
}
