/*
 * Draws one horizontal or vertical marker line over a reference experiment plot and lets the user
 * drag it with the mouse, converting between world coordinates and the plot's time or value units.
 * The line's state lives in FaixaUnica. AjustarFaixas and AjustarFaixasReset rebuild its two
 * vertices when the viewport, device or camera changes, and PosicionarFaixa moves them during a
 * drag or a programmatic placement. A mouse cycle runs MouseDown, which enters SetandoXI when the
 * cursor is on the line, then MouseMove, which repositions while SetandoXI, then MouseUp, which
 * stores the value, marks it Setado and raises AtualizarValor and FaixaSetada. Nearly every path
 * returns early until SetReferencia supplies a reference plot.
 */
using System;

using System.Windows.Forms;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using CALTETEC.Constantes;
using CALTETEC.Controles;
using CALTETEC.Controles.Grafico;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Classes.Plotagem;
using CALTETEC.Classes;

using CALTETEC.Interfaces;
using CALTETEC.Classes.Calculos.Basicos.Experimento;

using PointF = System.Drawing.PointF;
namespace CALTETEC.Classes.Calculos.Basicos.Faixa
{
	#region pltFaixa
	/// <summary>
	/// Marker bound to a clTreeNode. It implements IEventosMouse, so the manager used in
	/// VincularEventosMouse can route mouse down, up and move events to it.
	/// </summary>
	internal class pltFaixa : ClasseBase, IEventosMouse
	{
        #region Definições de Eventos
        internal delegate void FaixaSetadaHandler();
        internal delegate void AtualizarValorHandler(object sender, EventoAtualizar e);
        internal delegate void FaixaSelecionadaHandler(object sender);
        /// <summary>
        /// How each Y end of a vertical line is anchored. Borda follows the viewport's top or
        /// bottom pixel row (see ViewportAlterado). Magnetico and Custom use the stored
        /// PontoInicial or PontoFinal Y scaled to world units, and a Magnetico end also follows the
        /// signal value in PosicionarFaixa.
        /// </summary>
        public enum e_TipoFixacaoFaixa {Borda=0,Magnetico,Custom}
        /// <summary>
        /// Carries the line's TempoI, ValorI and Formato to AtualizarValor subscribers at the
        /// moment the event is raised.
        /// </summary>
        public class EventoAtualizar : EventArgs
		{
			private float _Valor;
			private float _Tempo;
			private Constantes.Enumeracoes.e_FormatoCalculoFaixa _Tipo;
			public EventoAtualizar(float Tempo,float Valor,Constantes.Enumeracoes.e_FormatoCalculoFaixa Tipo)
			{
				_Tempo = Tempo;
				_Valor = Valor;
				_Tipo = Tipo;
			}
			public float Valor
			{
				get
				{
					return _Valor;
				}
			}
			public float Tempo
			{
				get
				{
					return _Tempo;
				}
			}
			public Constantes.Enumeracoes.e_FormatoCalculoFaixa Tipo
			{
				get
				{
					return _Tipo;
				}
			}
        }
        #endregion

        internal event AtualizarValorHandler AtualizarValor = null;
        /// <summary>
        /// Raised by MouseUp when a drag ends, and by MouseDown when a click sets the line under
        /// SetarNoClique; SetValue does not raise it.
        /// </summary>
        internal event FaixaSelecionadaHandler FaixaSetada = null;
        /// <summary>
        /// Raised by MouseDown when a left click on the line starts positioning.
        /// </summary>
        internal event FaixaSelecionadaHandler FaixaSelecionada = null;


        /// <summary>
        /// Any exception inside this block is caught and discarded, including one thrown by a
        /// subscriber or one caused by a null FaixaUnica, so the mouse handler that called it keeps
        /// running.
        /// </summary>
        private void InvokeAtulalizarValor()
        {
            try
            {
                if (AtualizarValor!=null)
                {
                    AtualizarValor(this,new EventoAtualizar(FaixaUnica.TempoI,FaixaUnica.ValorI,FaixaUnica.Formato));
                }
            }
            catch
            {
            }
        }
        private void InvokeFaixaSetada()
        {
            try
            {
                if (FaixaSetada!=null)
                {
                    FaixaSetada(this);
                }
            }
            catch
            {
            }
        }
        private void InvokeFaixaSelecionada()
        {
            try
            {
                if (FaixaSelecionada!=null)
                {
                    FaixaSelecionada(this);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Line data. NovaFaixa creates two vertices, and all positioning and drawing code reads
        /// only indexes 0 and 1. A horizontal line keeps both Y equal and spans X; a vertical line
        /// keeps both X equal and spans Y.
        /// </summary>
        public clFaixa.s_Faixa FaixaUnica;
        private bool _MousePressionado;
		private clTreeNode _clFaixa;
		/// <summary>
		/// Changes how MouseDown treats a click on a line that is already SetandoXI: when true the
		/// click marks it Setado instead of restarting positioning. PosicionarFaixa also shows the
		/// default cursor instead of a resize cursor.
		/// </summary>
		private bool _SetarNoClique;

		/// <summary>
		/// Reference plot that supplies the viewport, the world/time/value conversions and the data
		/// segments used for snapping. While it is null, mouse handlers return false and Rendering
		/// draws nothing.
		/// </summary>
		private IPlotagemExperimento _pltReferencia;
		/// <summary>
		/// When the reference node is an ISinal, the line and its label are drawn only while its
		/// SelectedIndex equals this value.
		/// </summary>
		private int _IndexCanalReferencia;

		private bool _PlotarTexto;

		private Textos _Texto;

		/// <summary>
		/// When true, PosicionarFaixa snaps the chosen time to a real sample in the reference's
		/// TrechoMemoria.
		/// </summary>
		private bool _PontoExato;
		private e_TipoFixacaoFaixa _FixacaoYI;
		private e_TipoFixacaoFaixa _FixacaoYF;
		/// <summary>
		/// Only Y is read. For a Borda end it is a screen pixel row set by ViewportAlterado. For
		/// Magnetico or Custom it is a value in signal units that AjustarFaixas multiplies into
		/// world units.
		/// </summary>
		private PointF _PontoInicial;
		private PointF _PontoFinal;
		/// <summary>
		/// Rendering pass on which the line is drawn. The setter clamps to 0..2: 5 becomes 2.
		/// </summary>
		private byte _NivelPlotar;
		/// <summary>
		/// Segment and sample index found by the last snap in PosicionarFaixa. Each call resets
		/// them to 0, and they stay 0 when no snap happens.
		/// </summary>
		private int _IndexTrecho;

		private int _IndexPonto;

		internal pltFaixa(clTreeNode ControleBase)
			: base(ControleBase,false)
		{
			_clFaixa = ControleBase;
			// ViewPort stays null until SetReferencia copies the reference's viewport. Both Y
			// anchors start as Borda (value 0).
			_SetarNoClique = false;

			ViewPort = null;
			
			_Texto = new Textos(1);

			_FixacaoYI = _FixacaoYF = 0 ;
			
			_PontoExato = false;

		}
		internal pltFaixa(clTreeNode ControleBase,bool PontoExato) : this(ControleBase)
		{
			_PontoExato = PontoExato;
		}
		public bool MousePressionado
		{
			get
			{
				return _MousePressionado;
			}
			set
			{
				_MousePressionado = value;
			}
		}

		public bool SetarNoClique
		{
			get
			{
				return _SetarNoClique;
			}
			set
			{
				_SetarNoClique = value;
			}
		}
		public pltSinal Referencia
		{
			get
			{
				// Throws NullReferenceException if no reference has been set.
				return _pltReferencia.PlotagemExperimento;
			}
		}
		public int IndexCanalReferencia
		{
			get
			{
				return _IndexCanalReferencia;
			}
			set
			{
                _IndexCanalReferencia = value;
			}
		}
		public bool PlotarTexto
		{
			get
			{
				return _PlotarTexto;
			}
			set
			{
				_PlotarTexto = value;
				// Repositions the label immediately. PosicionarTexto does nothing until the font
				// exists and a reference is set.
				PosicionarTexto();
			}
		}
		public string Texto
		{
			get
			{
				// Returns the first label's text, or an empty string when there is no label or
				// reading it fails.
				try
				{
					if (_Texto!=null && _Texto._Textos.Length>0)
					{
						return _Texto._Textos[0].Text;
					}
				}
				catch
				{
				}
				return "";
			}
		}
		public e_TipoFixacaoFaixa FixacaoYInicial
		{
			get
			{
				return _FixacaoYI;
			}
			set
			{
				_FixacaoYI = value;
			}
		}
		public e_TipoFixacaoFaixa FixacaoYFinal
		{
			get
			{
				return _FixacaoYF;
			}
			set
			{
				// Switching to Magnetico calls PosicionarFaixa with a null mouse argument and
				// TempoI. For a vertical line that number is read as a time, so ValorI is
				// recomputed at TempoI and the magnetic end moves to it.
				if (_FixacaoYF!=value)
				{
					_FixacaoYF = value;
					if (value==e_TipoFixacaoFaixa.Magnetico)
					{
						PosicionarFaixa(null,FaixaUnica.TempoI);
					}
				}
				
			}
		}
		public PointF PontoInicial
		{
			get
			{
				return _PontoInicial;
			}
			set
			{
				_PontoInicial = value;
			}
		}
		public PointF PontoFinal
		{
			get
			{
				return _PontoFinal;
			}
			set
			{
				_PontoFinal = value;
			}
		}

		public byte NivelPlotar
		{
			get
			{
				return _NivelPlotar;
			}
			set
			{
				if (value>2)
				{
					value=2;
				}
				_NivelPlotar = value;
			}
		}
		public bool PontoExato
		{
			get
			{
				return _PontoExato;
			}
			set
			{
				_PontoExato = value;
			}
		}
		public int IndexTrecho
		{
			get
			{
				return _IndexTrecho;
			}
		}
		public int IndexPonto
		{
			get
			{
				return _IndexPonto;
			}
		}
		internal void NovaFaixa()
		{
			// Replaces the line data with a fresh instance holding two default vertices.
			FaixaUnica = new clFaixa.s_Faixa();
			FaixaUnica.Pontos = new VertexPositionColor[2];
			FaixaUnica.Pontos[0].Color = FaixaUnica.Pontos[0].Color;
			FaixaUnica.Pontos[1].Color = FaixaUnica.Pontos[0].Color;
		}
		internal override void SetControleGrafico(ctrlXNAControl Controle)
		{
			base.SetControleGrafico(Controle);
			// The label font needs the graphics control, so labels cannot be measured or drawn
			// before this runs.
			if(_ControleGrafico!=null)
			{
				
				_Texto.CriarFonte(_ControleGrafico);
				_Texto.Cor = Color.Blue;
			}
		}
		/// <summary>
		/// Centres the label on the line's first vertex converted to screen X, just above the
		/// reference plot's top border. Example: text 40 px wide, vertex at screen X 300, border at
		/// Y 50, text height 12 gives a label at (280, 38). Resetar clears the previous label so
		/// only one remains.
		/// </summary>
		private void PosicionarTexto()
		{
			if (_PlotarTexto && _Texto.FonteCriada && _pltReferencia!=null)
			{
				Vector2 Tamanho = _Texto.Fonte.MeasureString(FaixaUnica.Texto);
				Vector2 Vetor = new Vector2();

				Vetor.Y = _pltReferencia.PlotagemExperimento.Bordas.Superior - Tamanho.Y;
				Vetor.X = _ControleGrafico.GetPickedPositionScreen(ViewPort,new Vector2(FaixaUnica.Pontos[0].Position.X)).X;
				Vetor.X = Vetor.X - Tamanho.X / 2f;

				_Texto.Resetar();

				_Texto.Add(FaixaUnica.Texto,Vetor);
			}
		}
		/// <summary>
		/// Disposes the current line data before storing the result of Faixa.Clone(), then
		/// refreshes the label.
		/// </summary>
		internal void SetFaixas(clFaixa.s_Faixa Faixa)
		{
			if (FaixaUnica!=null)
			{
				FaixaUnica.Dispose();
			}
			FaixaUnica = null;
			FaixaUnica = Faixa.Clone();

			PosicionarTexto();
		}
		/// <summary>
		/// While true, Rendering skips the check that hides the line when another node is
		/// principal.
		/// </summary>
		internal void SetConfigurando(bool Configurando)
		{
			_Configurando = Configurando;
		}
		internal override void AlterarViewPort()
		{
		}
		/// <summary>
		/// Resizing changes the screen-to-world mapping, so the line's extent is rebuilt.
		/// </summary>
		internal override void Resize()
		{
			AjustarFaixas();
		}
		internal override void ResetDevice()
		{
			AjustarFaixas();
		}
		/// <summary>
		/// Seta o gráfico que servirá como referencia no plot da Faixa, podendo utilizar o viewport e pegar os valores minimos e máximos do sinal
		/// </summary>
		/// <param name="Referencia"></param>
		public void SetReferencia(IPlotagemExperimento Referencia)
		{
			//Desvincular o evento Scrolled do gráfico de referencia anterior.
			if (_pltReferencia!=null && _pltReferencia.PlotagemExperimento!=null)
			{
   				// Unhooks the old plot so its scrolling no longer drives CameraMoved on this line.
   				_pltReferencia.PlotagemExperimento.Scrolled -= CameraMoved;
			}

			_pltReferencia = Referencia;

			//Vincular o evento Scrolled ao novo gráfico e setar o viewport dessa faixa com o dele
			if (Referencia!=null && Referencia.PlotagemExperimento!=null)
			{
				_pltReferencia.PlotagemExperimento.Scrolled += CameraMoved;
				// Sharing the reference's viewport makes every GetPickedPosition conversion here
				// match the plot the line is drawn over.
				ViewPort = Referencia.PlotagemExperimento.ViewPort;
				if (!Carregando)
				{
					// Outside loading, queues this line in the form's reset list through a
					// clResetar wrapper.
					ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(this));
				}
			}
			else
			{
				// Clearing the reference also clears the form's temporary principal node.
				_clFaixa.FormularioExperimento.SetarPrincipalTemp(null);
			}
		}
		/// <summary>
		/// Rebuilds the line's extent, not its own coordinate. Horizontal X ends come from the
		/// viewport's left and right edges, or from TempoI and TempoF through RetornarPosicaoWorld
		/// when Fixacao is Manual. Vertical Y ends come from PontoInicial and PontoFinal. Example:
		/// multiplier 10 with a Custom start of 1.5 gives world Y 15.
		/// </summary>
		private void AjustarFaixas()
		{
			if (_ControleGrafico==null || ViewPort==null || _pltReferencia==null)
			{
				return;
			}
			if (FaixaUnica==null)
			{
				return;
			}
			float ValorIni = _PontoInicial.Y;
			float ValorFin = _PontoFinal.Y;
			// Screen-space left and right edges. They are paired with the stored Ys, which are
			// correct only for Borda ends; the switches below override the Y for the other anchor
			// modes.
			float x1 = ViewPort._Viewport.X;
			float x2 = ViewPort._Viewport.X+ViewPort._Viewport.Width;
			Vector3 VetorInicial = _ControleGrafico.GetPickedPosition(ViewPort,new Vector2(x1,ValorIni));
			Vector3 VetorFinal = _ControleGrafico.GetPickedPosition(ViewPort,new Vector2(x2,ValorFin));

			switch (_FixacaoYI)
			{
				case e_TipoFixacaoFaixa.Magnetico:
				case e_TipoFixacaoFaixa.Custom:
					VetorInicial.Y = _PontoInicial.Y * _pltReferencia.MultiplicadorDivisaoHorizontal();
					break;
			}
			switch (_FixacaoYF)
			{
				case e_TipoFixacaoFaixa.Magnetico:
				case e_TipoFixacaoFaixa.Custom:
					VetorFinal.Y = _PontoFinal.Y * _pltReferencia.MultiplicadorDivisaoHorizontal();
					break;
			}
			switch (FaixaUnica.Formato)
			{
				case Constantes.Enumeracoes.e_FormatoCalculoFaixa.Horizontal:
					if (FaixaUnica.Fixacao==clFaixa.s_Faixa.e_Fixacao.Manual)
					{
						FaixaUnica.Pontos[0].Position.X = _pltReferencia.RetornarPosicaoWorld(FaixaUnica.TempoI);
						FaixaUnica.Pontos[1].Position.X = _pltReferencia.RetornarPosicaoWorld(FaixaUnica.TempoF);
					}
					else
					{
						FaixaUnica.Pontos[0].Position.X = VetorInicial.X;
						FaixaUnica.Pontos[1].Position.X = VetorFinal.X;
					}
					break;
				case Constantes.Enumeracoes.e_FormatoCalculoFaixa.Vertical:
					FaixaUnica.Pontos[0].Position.Y = VetorInicial.Y;
					FaixaUnica.Pontos[1].Position.Y = VetorFinal.Y;
					break;
			}
		}
		#region Rendering
		/// <summary>
		/// Draws only when a reference exists and the node's calculation status is OK. Unless
		/// configuring, the line is hidden when the form has a principal node that is neither the
		/// reference nor the temporary principal.
		/// </summary>
		protected override void Rendering(GraphicsDevice Device,byte Nivel)
		{
			if (_pltReferencia==null || _ControleBase.Estatus!=Constantes.Enumeracoes.e_EstatusCalculo.OK)
			{
				return;
			}
			if (!_Configurando && _ControleBase.FormularioExperimento.NodePrincipal!=null && _ControleBase.FormularioExperimento.NodePrincipal!=_pltReferencia.PlotagemExperimento.ControleBase && _ControleBase.FormularioExperimento.NodePrincipalTemp!=_pltReferencia.PlotagemExperimento.ControleBase)
			{
				return;
			}
			if (Nivel==_NivelPlotar)
			{
				if (_pltReferencia.PlotagemExperimento.ControleBase is ISinal)
				{
					if (((ISinal)_pltReferencia.PlotagemExperimento.ControleBase).SelectedIndex==_IndexCanalReferencia)
					{
						// LineStrip with a primitive count of 1 draws the single segment from
						// Pontos[0] to Pontos[1].
						Device.DrawUserPrimitives<VertexPositionColor>(PrimitiveType.LineStrip,FaixaUnica.Pontos,0,1);
					}
				}
				else
				{
					Device.DrawUserPrimitives<VertexPositionColor>(PrimitiveType.LineStrip,FaixaUnica.Pontos,0,1);
				}
			}
		}
		/// <summary>
		/// The label is drawn on pass 2, and only while its centre lies inside the viewport minus
		/// the plot's left and right borders. Example: viewport X 0, width 800, borders 50 and 20
		/// means the centre must lie within 50..780.
		/// </summary>
		internal override void Render(SpriteBatch spriteBatch, byte Nivel)
		{
            if (Nivel == 2 && _PlotarTexto)
            {
                float pos1 = _Texto._Textos[0].Tamanho.X / (float)2;
                ClasseBase.s_Bordas Bordas = _pltReferencia.PlotagemExperimento.Bordas;
                if (_Texto._Textos[0].Posicao.X + pos1 >= ViewPort._Viewport.X + Bordas.Esquerda && _Texto._Textos[0].Posicao.X + pos1 <= ViewPort._Viewport.X + ViewPort._Viewport.Width - Bordas.Direita)
                {
                    if (_pltReferencia.PlotagemExperimento.ControleBase is ISinal)
                    {
                        if (((ISinal)_pltReferencia.PlotagemExperimento.ControleBase).SelectedIndex == _IndexCanalReferencia)
                        {
                            _Texto.Render(spriteBatch);
                        }
                    }
                    else
                    {
                        _Texto.Render(spriteBatch);
                    }
                }
            }
		}
		#endregion
		#region Resetar
		/// <summary>
		/// Re-syncs the viewport with the reference when they differ, then restores the line from
		/// its stored values.
		/// </summary>
		protected override void Resetando()
		{
			if (ViewPort!=null && _pltReferencia!=null  && ViewPort!=_pltReferencia.PlotagemExperimento.ViewPort)
			{
				ViewPort = _pltReferencia.PlotagemExperimento.ViewPort;

			}
            AjustarFaixasReset();
		}

        /// <summary>
        /// Restores the line's own coordinate from stored units, then calls AjustarFaixas for the
        /// extent. A horizontal line gets Y = ValorI × multiplier (ValorI 2.5 with multiplier 4
        /// gives 10). A vertical line gets X = RetornarPosicaoWorld(TempoI). Any exception is
        /// discarded.
        /// </summary>
        private void AjustarFaixasReset()
        {
            try
            {
            if (_ControleGrafico == null || ViewPort == null || _pltReferencia == null)
            {
                return;
            }
            if (FaixaUnica==null)
            {
                return;
            }
            // Serialises this rebuild with other code that locks the same instance.
            lock (this)
            {
                Vector3 VetorInicial = _ControleGrafico.GetPickedPosition(ViewPort, new Vector2(ViewPort._Viewport.X, ViewPort._Viewport.Y));
                switch (FaixaUnica.Formato)
                {
                    case Constantes.Enumeracoes.e_FormatoCalculoFaixa.Horizontal:
                        FaixaUnica.Pontos[0].Position.Y = FaixaUnica.ValorI * _pltReferencia.MultiplicadorDivisaoHorizontal();
                        FaixaUnica.Pontos[1].Position.Y = FaixaUnica.Pontos[0].Position.Y;
                        break;
                    case Constantes.Enumeracoes.e_FormatoCalculoFaixa.Vertical:
                        FaixaUnica.Pontos[0].Position.X = _pltReferencia.RetornarPosicaoWorld(FaixaUnica.TempoI);

                        FaixaUnica.Pontos[1].Position.X = FaixaUnica.Pontos[0].Position.X;
                        break;
                }
                AjustarFaixas();
            }
            }
            catch
            {
            }
        }
		#endregion
		#region Methods
		/// <summary>
		/// Registers all three mouse handlers. Without an event manager nothing is registered and
		/// the bound flag is left unchanged.
		/// </summary>
		internal override void VincularEventosMouse()
		{
			if (_GerenciaEventos!=null)
			{
				_GerenciaEventos.AdicionarMouseDown(this);
				_GerenciaEventos.AdicionarMouseUP(this);
				_GerenciaEventos.AdicionarMouseMove(this);
				_EventosMouseVinculados = true;
			}
		}
		/// <summary>
		/// Scrolling changes the world area shown, so the extent and the label are rebuilt.
		/// </summary>
		protected override void CameraMoving()
		{
			AjustarFaixas();
			PosicionarTexto();
		}
		#endregion
		#region Interface IEventosMouse
		#region MouseUP
		public bool MouseUp(object sender, MouseEventArgs e)
		{
			if (_pltReferencia==null)
			{
				return false;
			}
			bool retornar = false;
			if (_MousePressionado && (e.Button==MouseButtons.Left))
			{
				
				_MousePressionado = false;
				_Cursor = Cursors.Default;

				if (FaixaUnica.Estatus==Constantes.Enumeracoes.e_EstatusCalculoFaixa.SetandoXI)
				{
					switch (FaixaUnica.Formato)
					{
						case Constantes.Enumeracoes.e_FormatoCalculoFaixa.Horizontal:
							float Valor;
							Valor = FaixaUnica.Pontos[0].Position.Y / _pltReferencia.MultiplicadorDivisaoHorizontal();
                            FaixaUnica.ValorI = FaixaUnica.ValorF =  Valor;
                            FaixaUnica.Estatus = Constantes.Enumeracoes.e_EstatusCalculoFaixa.Setado;
                            InvokeAtulalizarValor();
							InvokeFaixaSetada();
							retornar = true;
							break;
						case Constantes.Enumeracoes.e_FormatoCalculoFaixa.Vertical:
							float Tempo = _pltReferencia.RetornarTempo(FaixaUnica.Pontos[0].Position.X);

							FaixaUnica.TempoI = FaixaUnica.TempoF =  Tempo;
							FaixaUnica.Estatus = Constantes.Enumeracoes.e_EstatusCalculoFaixa.Setado;
                            InvokeAtulalizarValor();
							InvokeFaixaSetada();
							retornar = true;
							break;
					}
				}

			}
			return retornar;
		}
		#endregion
		#region MouseDown
		/// <summary>
		/// A left click on the line starts positioning unless SetarNoClique is on and the line is
		/// already SetandoXI. In that case the click instead marks it Setado and raises
		/// FaixaSetada. Returns true only when the click was handled here.
		/// </summary>
		public bool MouseDown(object sender, MouseEventArgs e)
		{
			if (_pltReferencia==null)
			{
				return false;
			}
			if (e.Button==MouseButtons.Left)
			{
				bool SobreFaixa = MouseSobreFaixa(sender,e,FaixaUnica);

				if (SobreFaixa)
				{
					if (!_SetarNoClique || FaixaUnica.Estatus!=Constantes.Enumeracoes.e_EstatusCalculoFaixa.SetandoXI)
					{
						_MousePressionado = true;

                        FaixaUnica.Estatus = Constantes.Enumeracoes.e_EstatusCalculoFaixa.SetandoXI;
                        InvokeFaixaSelecionada();
						return true;
					}
				}
				if (SobreFaixa && _SetarNoClique)
				{
					//Setar a faixa.
                    FaixaUnica.Estatus = Constantes.Enumeracoes.e_EstatusCalculoFaixa.Setado;
                    InvokeFaixaSetada();
                    return true;
				}
			}
			return false;
		}
		#endregion
		#region MouseMove
		/// <summary>
		/// With no drag of its own, a held left button returns false and leaves the move to other
		/// handlers. Otherwise, inside the plot's useful area, a SetandoXI line follows the cursor,
		/// and any other line only runs the hover test that sets the cursor. While pressed, the
		/// same choice runs without the area check.
		/// </summary>
		public bool MouseMove(object sender, MouseEventArgs e)
		{
			if (_pltReferencia == null)
			{
				return false;
			}
			if (!_MousePressionado)
			{
				if (e.Button==MouseButtons.Left)
				{
					return false;
				}
				if (_pltReferencia.MouseDentroAreaUtil())
				{
					if (FaixaUnica.Estatus != Constantes.Enumeracoes.e_EstatusCalculoFaixa.SetandoXI)
					{
						return MouseSobreFaixa(sender, e, FaixaUnica);
					}
					return PosicionarFaixa(e, 0);
				}
			}
			else
			{
				if (FaixaUnica.Estatus != Constantes.Enumeracoes.e_EstatusCalculoFaixa.SetandoXI)
				{
					return MouseSobreFaixa(sender, e, FaixaUnica);
				}
				return PosicionarFaixa(e, 0);
			}
			return false;
		}
		#endregion
		#region MouseShaked
		public bool MouseShaked(object sender)
		{
			return false;
		}
		#endregion
		#region MouseWheel
		public bool MouseWheel(object sender,MouseEventArgs e)
		{
			return false;
		}
		/// <summary>
		/// Puts the line's own coordinate at the mouse position without unit conversion. The extent
		/// is rebuilt first when it has collapsed (equal ends). For vertical lines it is also
		/// rebuilt when either end is magnetic, because those ends depend on the signal value.
		/// </summary>
		private void MoverFaixa(MouseEventArgs e,clFaixa.s_Faixa Faixa)
		{
			switch (FaixaUnica.Formato)
			{
				case Constantes.Enumeracoes.e_FormatoCalculoFaixa.Horizontal:
					if (Faixa.Pontos[0].Position.X==Faixa.Pontos[1].Position.X)
					{
						AjustarFaixas();
					}
					Faixa.Pontos[0].Position.Y = _ControleGrafico.GetPickedPosition(ViewPort,new Vector2(0,e.Y)).Y;
					Faixa.Pontos[1].Position.Y = Faixa.Pontos[0].Position.Y; 
					
					break;
				case Constantes.Enumeracoes.e_FormatoCalculoFaixa.Vertical:
					if  (Faixa.Pontos[0].Position.Y==Faixa.Pontos[1].Position.Y || _FixacaoYI==e_TipoFixacaoFaixa.Magnetico || _FixacaoYF==e_TipoFixacaoFaixa.Magnetico)
					{
						AjustarFaixas();
					}
					Faixa.Pontos[0].Position.X = _ControleGrafico.GetPickedPosition(ViewPort,new Vector2(e.X,0)).X;
					Faixa.Pontos[1].Position.X = Faixa.Pontos[0].Position.X; 
					break;
			}
		}
		/// <summary>
		/// Hit test in world units with a tolerance of ±5, so its width in pixels depends on zoom.
		/// Example: a vertical line at world X 100 is hit at 103 and missed at 106. A vertical hit
		/// also needs Y between Pontos[1].Y and Pontos[0].Y, so it succeeds only when vertex 0 is
		/// the upper end. It also sets the matching resize cursor.
		/// </summary>
		private bool MouseSobreFaixa(object sender,MouseEventArgs e,clFaixa.s_Faixa Faixa)
		{
			Vector3 VetorMouse = _ControleGrafico.GetPickedPosition(ViewPort,new Vector2(e.X,e.Y));


			float YDinamico = VetorMouse.Y;
			float XDinamico = VetorMouse.X;

			_Cursor = Cursors.Default;

			switch (Faixa.Formato)
			{
				case Constantes.Enumeracoes.e_FormatoCalculoFaixa.Horizontal:
					if (YDinamico>=Faixa.Pontos[0].Position.Y-5 && YDinamico <= Faixa.Pontos[0].Position.Y+5)
					{
						_Cursor = Cursors.SizeNS;
						return true;
					}
					break;
				case Constantes.Enumeracoes.e_FormatoCalculoFaixa.Vertical:
					if (XDinamico>=Faixa.Pontos[0].Position.X-5 && XDinamico <= Faixa.Pontos[0].Position.X+5 && YDinamico<=Faixa.Pontos[0].Position.Y && YDinamico>=Faixa.Pontos[1].Position.Y)
					{
						_Cursor = Cursors.SizeWE;
						return true;
					}
					break;
			}
			return false;
		}
        /// <summary>
        /// When limits are active, clamps the value (horizontal) or time (vertical) and moves the
        /// world coordinate to the stored position of that limit. Example: limits 0..10 and value
        /// −2 give value 0 and Y = PosicaoLimite1. Only the lower bound is checked first, so only
        /// one bound applies per call.
        /// </summary>
        private void VerificarLimitesFaixas(ref float Tempo, ref float Valor, ref  Vector3 Vetor)
        {
            if (!FaixaUnica._Limites.AtivarLimites)
            {
                return;
            }

            switch (FaixaUnica.Formato)
            {
                case Constantes.Enumeracoes.e_FormatoCalculoFaixa.Horizontal:
                    if(Valor<FaixaUnica._Limites.Limite1)
                    {
                        Valor = FaixaUnica._Limites.Limite1;
                        Vetor.Y = FaixaUnica._Limites.PosicaoLimite1;
                    }
                    else if(Valor>FaixaUnica._Limites.Limite2)
                    {
                        Valor = FaixaUnica._Limites.Limite2;
                        Vetor.Y = FaixaUnica._Limites.PosicaoLimite2;
                    }
                    break;
                case Constantes.Enumeracoes.e_FormatoCalculoFaixa.Vertical:
                    if(Tempo<FaixaUnica._Limites.Limite1)
                    {
                        Tempo = FaixaUnica._Limites.Limite1;
                        Vetor.X = FaixaUnica._Limites.PosicaoLimite1;
                    }
                    else if (Tempo>FaixaUnica._Limites.Limite2)
                    {
                        Tempo = FaixaUnica._Limites.Limite2;
                        Vetor.X = FaixaUnica._Limites.PosicaoLimite2;
                    }
                    break;
            }
        }
		/// <summary>
		/// With a mouse event, the pixel is converted to world and both time and value are derived
		/// from it. With a null event, Valor is read in units, as a value for horizontal and a time
		/// for vertical, and converted to world. Limits and optional snapping follow, then the
		/// stored values and vertices are updated. Returns true for both formats.
		/// </summary>
		public bool PosicionarFaixa(MouseEventArgs e, float Valor)
		{
			Vector3 Vetor = new Vector3();
            float Tempo = 0;
            float ValorM = 0;
			bool AlterouY= false;
            bool AchouPonto = false;
			if (e!=null)
			{
				Vetor = _ControleGrafico.GetPickedPosition(ViewPort,new Vector2(e.X,e.Y));
			}
			else
			{
				switch (FaixaUnica.Formato)
				{
					case Constantes.Enumeracoes.e_FormatoCalculoFaixa.Horizontal:
						ValorM = Valor * _pltReferencia.MultiplicadorDivisaoHorizontal();
						Vetor.Y = ValorM;
						break;
					case Constantes.Enumeracoes.e_FormatoCalculoFaixa.Vertical:
						Vetor.X = _pltReferencia.RetornarPosicaoWorld(Valor);
						break;
				}
			}
			if (e!=null)
			{
				Tempo = _pltReferencia.RetornarTempo(Vetor.X);
				ValorM = Vetor.Y / _pltReferencia.MultiplicadorDivisaoHorizontal();
			}
			else
			{
				switch (FaixaUnica.Formato)
				{
					case Constantes.Enumeracoes.e_FormatoCalculoFaixa.Horizontal:
						ValorM = Valor;
						break;
					case Constantes.Enumeracoes.e_FormatoCalculoFaixa.Vertical:
						Tempo = Valor;
						break;
				}
			}
            //Verificar se o ponto está nos limites.
            VerificarLimitesFaixas(ref Tempo, ref ValorM, ref Vetor);


            _IndexTrecho = 0;
            _IndexPonto = 0;
			// Scans segments for one whose time range contains Tempo, then its samples in order.
			// It takes an exact match, or the first sample past Tempo swapped for the previous one
			// when that one is closer, or the last sample. Example: samples at 1.0 and 1.4 with
			// Tempo 1.1 give 0.3 > 0.1, so 1.0 and index j−1 are chosen.
			if (_PontoExato)
			{
				AchouPonto = false;
				VertexPositionColor PTemp = new VertexPositionColor();
				for (int i=0;i<_pltReferencia.PlotagemExperimento.TrechoMemoria.Count;i++)
				{
					Classes.AbrirArquivos.Memoria.TrechoMemoria Trecho = _pltReferencia.PlotagemExperimento.TrechoMemoria[i];

					if(Tempo >= Trecho.TempoInicial && Tempo <= Trecho.TempoFinal)
					{
						for(int j =0;j<Trecho.TotalPontos;j++)
						{
							VertexPositionColor PTrecho = Trecho.RetornaPonto(j);
						
							if(PTrecho.Position.X == Tempo || j == Trecho.TotalPontos-1 )
							{
								Tempo = PTrecho.Position.X;
                                ValorM = PTrecho.Position.Y;
                                Vetor.X = _pltReferencia.RetornarPosicaoWorld(Tempo);
								AchouPonto = true;
								_IndexPonto = j;
								_IndexTrecho = i;
								break;
							}
							else if (PTrecho.Position.X > Tempo)
							{
								if(j != 0)
								{
									if(PTrecho.Position.X - Tempo > Tempo - PTemp.Position.X)
									{
										PTrecho.Position.X = PTemp.Position.X;
										PTrecho.Position.Y = PTemp.Position.Y;
										j--;
									}
								}
								Tempo = PTrecho.Position.X;
                                ValorM = PTrecho.Position.Y;
                                Vetor.X = _pltReferencia.RetornarPosicaoWorld(Tempo);
								_IndexPonto = j;
								_IndexTrecho = i;
								AchouPonto = true;
								break;		
							}
							else
							{
								PTemp.Position.X = PTrecho.Position.X;
								PTemp.Position.Y = PTrecho.Position.Y;
							}
						}
					}

					if(AchouPonto)
						break;
				}
			}

			switch (FaixaUnica.Formato)
			{
				case Constantes.Enumeracoes.e_FormatoCalculoFaixa.Horizontal:
					// While loading, stored values are left untouched and only the vertices move.
					if (!Carregando)
					{
						FaixaUnica.ValorI = FaixaUnica.ValorF = ValorM;
					}
					if (!_SetarNoClique)
					{
						_Cursor = Cursors.SizeNS;
					}
					else
					{
						_Cursor = Cursors.Default;
					}
					// Equal X ends mean the extent was never built, so AjustarFaixas runs before
					// the Y is set.
					if (FaixaUnica.Pontos[0].Position.X == FaixaUnica.Pontos[1].Position.X)
					{
						AjustarFaixas();
					}
					
					FaixaUnica.Pontos[0].Position.Y = Vetor.Y;
					FaixaUnica.Pontos[1].Position.Y = FaixaUnica.Pontos[0].Position.Y;
                    InvokeAtulalizarValor();
					PosicionarTexto();
					return true;
				case Constantes.Enumeracoes.e_FormatoCalculoFaixa.Vertical:
					if (!Carregando)
					{
						FaixaUnica.TempoI = FaixaUnica.TempoF = Tempo;
						// A vertical line's value is the signal at that time. Magnetic ends follow
						// it, and AjustarFaixas reruns only if an end actually changed.
						FaixaUnica.ValorI = FaixaUnica.ValorF = _pltReferencia.CalcularValor(Tempo);

						if (_FixacaoYI==e_TipoFixacaoFaixa.Magnetico && _PontoInicial.Y!=FaixaUnica.ValorI)
						{
							_PontoInicial.Y = FaixaUnica.ValorI;
							AlterouY = true;
						}
						if (_FixacaoYF==e_TipoFixacaoFaixa.Magnetico && _PontoFinal.Y!=FaixaUnica.ValorI)
						{
							_PontoFinal.Y = FaixaUnica.ValorI;
							AlterouY = true;
						}
						if (AlterouY)
						{
							AjustarFaixas();
						}
						
					}
					if (!_SetarNoClique)
					{
						_Cursor = Cursors.SizeWE;
					}
					else
					{
						_Cursor = Cursors.Default;
					}

					FaixaUnica.Pontos[0].Position.X = Vetor.X;
					FaixaUnica.Pontos[1].Position.X = FaixaUnica.Pontos[0].Position.X; 
                    InvokeAtulalizarValor();
					PosicionarTexto();
					return true;
			}
			return false;
		}

        /// <summary>
        /// Takes a screen pixel, moves the line there and stores the matching time or value,
        /// without limits, snapping or the Carregando check. MoverFaixa receives synthetic
        /// left-button arguments so its extent rebuild runs before the coordinate is set again.
        /// </summary>
        public void RecalcularTempoEValores(float X,float Y)
        {
            Vector3 Vetor = _ControleGrafico.GetPickedPosition(ViewPort,new Vector2(X,Y));

            float Tempo = _pltReferencia.RetornarTempo(Vetor.X);
            float Valor = Vetor.Y / _pltReferencia.MultiplicadorDivisaoHorizontal();
            MoverFaixa(new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.Left,0,(int)X,(int)Y,0),FaixaUnica);

            switch (FaixaUnica.Formato)
            {
                case Constantes.Enumeracoes.e_FormatoCalculoFaixa.Horizontal:
                    
                    FaixaUnica.Pontos[0].Position.Y = Vetor.Y;
                    FaixaUnica.Pontos[1].Position.Y = Vetor.Y;

                    FaixaUnica.ValorI = FaixaUnica.ValorF = Valor ;
                    InvokeAtulalizarValor();
                    break;
                case Constantes.Enumeracoes.e_FormatoCalculoFaixa.Vertical:
                    FaixaUnica.Pontos[0].Position.X = Vetor.X;
                    FaixaUnica.Pontos[1].Position.X = Vetor.X;

                    FaixaUnica.TempoI = FaixaUnica.TempoF = Tempo;
                    InvokeAtulalizarValor();
                    break;
            }
        }
        /// <summary>
        /// Places the line programmatically: Value is a value for horizontal lines and a time for
        /// vertical ones. The line is then marked Setado without raising FaixaSetada. Does nothing
        /// until a reference has supplied a viewport.
        /// </summary>
        public void SetValue(float Value)
        {
            if (ViewPort==null)
            {
                return;
            }
            PosicionarFaixa(null,Value);
            FaixaUnica.Estatus = Constantes.Enumeracoes.e_EstatusCalculoFaixa.Setado;
        }
		#endregion
		#endregion
		/// <summary>
		/// Builds a new line on the same node with the same event manager, graphics control,
		/// SetarNoClique and reference. Fixation modes, points, NivelPlotar, PontoExato, channel
		/// index and label setting start from constructor defaults.
		/// </summary>
		public pltFaixa Clone()
		{
			pltFaixa Faixa = new pltFaixa(_ControleBase);
			Faixa.SetFaixas(FaixaUnica.Clone());
			Faixa.SetGerenciaEventos(_GerenciaEventos);
			Faixa.SetControleGrafico(_ControleGrafico);
			Faixa.SetarNoClique = _SetarNoClique;
			Faixa.SetReferencia(_pltReferencia);
			return Faixa;
		}
		/// <summary>
		/// Borda ends track the viewport's top and bottom pixel rows. Example: viewport Y 20 and
		/// height 300 give 20 and 320, which AjustarFaixas then converts to world.
		/// </summary>
		protected override void ViewportAlterado()
		{
			base.ViewportAlterado();
			if (ViewPort==null)
			{
				return;
			}
			if (_FixacaoYI==e_TipoFixacaoFaixa.Borda)
			{
				_PontoInicial.Y = (float)ViewPort._Viewport.Y ;
			}
			if (_FixacaoYF==e_TipoFixacaoFaixa.Borda)
			{
				_PontoFinal.Y = (float)(ViewPort._Viewport.Y+ViewPort._Viewport.Height);
			}
		}
		/// <summary>
		/// Unhooks mouse handlers, drops the viewport and all subscribers, then disposes the line
		/// data and the label.
		/// </summary>
		internal override void Dispose()
		{
            DesvincularEventosMouse();
            ViewPort = null;
            base.Dispose();
            AtualizarValor = null;
            FaixaSetada = null;
            FaixaSelecionada = null;

            if (FaixaUnica!=null)
            {
                FaixaUnica.Dispose();
            }
            FaixaUnica = null;
			if (_Texto!=null)
			{
				_Texto.Dispose();
				_Texto = null;
			}
		}
	}
	#endregion
}
