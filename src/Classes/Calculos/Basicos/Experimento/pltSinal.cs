/*
 * Draws one signal's stored segments on an XNA graphics control and turns mouse input into pan,
 * zoom, configuration and marker editing. Segments sit side by side with a fixed screen gap (a
 * pause) between them. Per-segment offsets in _DeslocamentoTempo map real time to plotted X, and
 * RetornarTempo and RetornarPosicaoWorldX convert between the two. Resetando rebuilds grids, pause
 * lines, offsets, camera limits, texts and markers, then calls CameraMoved. CameraMoving
 * recomputes the visible segment and block range, which Rendering then draws. SetControleGrafico
 * must run before the mouse handlers, Configurando, CorFundo, Resize or Dispose, because it
 * creates _MenuLateral, which they all use.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using CALTETEC.Controles.Grafico;
using CALTETEC.Constantes.Erros;
using System.Reflection;
using static CALTETEC.Constantes.Enumeracoes;
using CALTETEC.Classes.Marcacoes;
using CALTETEC.Classes.AbrirArquivos.Memoria;
using CALTETEC.Classes.Plotagem;

using System.Windows.Forms;
using CALTETEC.Classes.Criptografia;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Formularios.Calculos;
using CALTETEC.Interfaces;
using CALTETEC.Classes.Calculos.Basicos.Faixa;

using System.Data;
using System.IO;
using Color = Microsoft.Xna.Framework.Graphics.Color;

namespace CALTETEC.Classes.Calculos.Basicos.Experimento
{
    class pltSinal : ClasseBase, IEventosMouse, IPlotagemExperimento
    {
        #region Definição de Eventos
        internal delegate void ConfiguracoesAlteradasHandler(Object sender);
        /// <summary>
        /// Raised instead of a direct reset after zoom, undo or dialog changes when this plot draws
        /// into an external viewport, so the owner can apply the change.
        /// </summary>
        internal event ConfiguracoesAlteradasHandler ConfiguracoesAlteradas;
        internal event ConfiguracoesAlteradasHandler AtualizarScroll;
        /// <summary>
        /// Exceptions thrown by subscribers are swallowed, so the queued action or undo step that
        /// raises the event still completes.
        /// </summary>
        private void InvokeConfiguracoesAlteradas()
        {
            try
            {
                if (ConfiguracoesAlteradas != null)
                {
                    ConfiguracoesAlteradas(this);
                }
            }
            catch { }
        }

        /// <summary>
        /// Same null check and exception swallowing as InvokeConfiguracoesAlteradas, for the
        /// AtualizarScroll subscribers.
        /// </summary>
        private void InvokeAtualizarScroll()
        {
            try
            {
                if (AtualizarScroll != null)
                {
                    AtualizarScroll(this);
                }
            }
            catch { }
        }
        #endregion

        #region estruturas privadas
        /// <summary>
        /// Each button has its own bit, so combinations such as Right plus Left can be held
        /// together. MouseDown sets bits with |= and MouseUp clears them with &amp;= ~.
        /// </summary>
        [Flags]
        private enum e_EstatosBotoesMouse
        {
            Right = 0x00000001,
            Left = 0x00000002,
            Middle = 0x00000004,
        }

        /// <summary>
        /// Square dead zone around the point where the middle button was pressed; MouseMove pans
        /// only when the pointer leaves it.
        /// </summary>
        private struct s_Retangulo
        {
            internal const int c_TamanhoAresta = 60;

            internal System.Drawing.Point SuperiorEsquerdo;
            internal System.Drawing.Point SuperiorDireito;
            internal System.Drawing.Point InferiorDireito;
            internal System.Drawing.Point InferiorEsquerdo;
            internal System.Drawing.Point Centro;

            /// <summary>
            /// Builds the square centred on (X, Y) with half-edge 30. For example, (100, 200) gives
            /// corners (70, 170) and (130, 230), with Centro at (100, 200).
            /// </summary>
            internal void SetarValores(int X, int Y)
            {
                const int l_Tamanho = c_TamanhoAresta / 2;
                SuperiorEsquerdo = new System.Drawing.Point(X - l_Tamanho, Y - l_Tamanho);
                SuperiorDireito = new System.Drawing.Point(X + l_Tamanho, Y - l_Tamanho);
                InferiorEsquerdo = new System.Drawing.Point(X - l_Tamanho, Y + l_Tamanho);
                InferiorDireito = new System.Drawing.Point(X + l_Tamanho, Y + l_Tamanho);
                Centro = new System.Drawing.Point(X, Y);
            }
        }
        #endregion

        #region variaveis privadas
        /// <summary>
        /// Width in screen pixels of the gap left between consecutive segments. AjustarPausas turns
        /// it into time units at the current zoom.
        /// </summary>
        private int _EspacoEntrePausa = 20;
        private bool _PlotarBordas = true;
        private bool _PlotarGrades = true;
        private bool _PlotarTextoVertical = true;
        private bool _PlotarTextoHorizontal = true;
        private bool _PlotarSprites = true;
        private bool _PlotarUnidadeMedida = true;
        private bool _PlotarLinhaZero = true;
        private bool _PlotarMarcacoes = true;
        private bool _PlotarPausas = true;
        private bool _PlotarOutros = true;
        private Color _CorTracado = Color.Black;
        private Color _CorPausa = Color.Red;
        //Textos
        public Textos _TextosPausa;
        //Controle da camera
		private System.Drawing.PointF _PosicaoCamera = new System.Drawing.PointF(0, 0);
        //Controle do arquivo em memoria
        private CanaisArquivo _CanalArquivo;
        //Pausa
        private List<VertexPositionColor[]> _Pausa;
        //Controle da plotagem
        private int _TrechoInicial;
        /// <summary>
        /// Visible range set by AjustarCameraMovedTrecho and read by Rendering. Trecho values index
        /// TrechoMemoria, and ArrayPontos values index a segment's _Pontos list of vertex blocks.
        /// </summary>
        private int _TrechoFinal;
        private int _ArrayPontosInicial;
        private int _ArrayPontosFinal;
        /// <summary>
        /// When true, every offset is zero and pause lines are neither positioned nor drawn, so
        /// segments are plotted at their raw times.
        /// </summary>
        private bool _TracadoExpandido;
        private bool _PlotarEmLinha;
        private string _TextoPosicaoMouse = "";

        /// <summary>
        /// One-shot request: the next Resetando puts the camera on the left limit at the first
        /// point's value, then clears the flag.
        /// </summary>
        internal bool _PosicionarPrimeiroPonto;
        //Trechos posicionado no eixo X
        private List<float> _DeslocamentoTempo;   
        //Texturas Original
        internal VertexPositionColor[] LinhaZero;
        //Demais variaveis
        private System.Drawing.PointF _PosicaoAntigaCamera;
        /// <summary>
        /// When true, CameraMoving only refreshes the segment range, zero line and markers, and
        /// skips the axis texts and _PosicaoCamera.
        /// </summary>
        private bool _CameraMovedApenasTrecho;
        private bool _ForcarCameraMovedApenasTrecho;
        //Objetos
        internal Grades Grades;
        /// <summary>
        /// Margins in pixels around the usable plot area. They are used for hit tests, label
        /// placement and the fit and zoom calculations.
        /// </summary>
        internal ClasseBase.s_Bordas Bordas;
        internal Textos _TextosGradeVertical; 
        internal Textos _TextosGradeHorizontal;
        private Textos _TextoUnidadeMedida;
        /// <summary>
        /// Segment collection being plotted. Most methods return early or return 0 while it is null
        /// or empty.
        /// </summary>
        internal ColecaoTrechoMemoria TrechoMemoria;
        //Variaveis para testes
        private VertexPositionColor[] _Teste = new VertexPositionColor[2];
        /// <summary>
        /// Shader parameters looked up once in SetControleGrafico. Fator scales time and value into
        /// world units, Cor sets the colour and Deslocar adds a segment's time offset before
        /// scaling.
        /// </summary>
        private EffectParameter _ParamFator;
        private EffectParameter _ParamCor;
        private EffectParameter _ParamDeslocar;

        private Textos _TextoClick;
        private string _TextoPlotarClick;
        /// <summary>
        /// Mouse buttons currently held, used to detect chords such as right plus left.
        /// </summary>
        private e_EstatosBotoesMouse _EstatosBotoesMouse;
        private clMenuLateral _MenuLateral;
        /// <summary>
        /// Recomputed on every MouseMove by MouseDentroAreaUtil. Corner positions set two border
        /// flags at once.
        /// </summary>
        private bool _MouseDentroAreaUtil;
        private bool _MouseDentroBordaEsquerda;
        private bool _MouseDentroBordaDireita;
        private bool _MouseDentroBordaSuperior;
        private bool _MouseDentroBordaInferior;
        private s_Retangulo _RetanguloPan;
        private bool _AdicionandoNovaMarcacao;
        /// <summary>
        /// Marker data kept in ascending Tempo order. _Marcacoes is rebuilt from it index by index,
        /// and Faixas_FaixaSetada relies on that matching order.
        /// </summary>
        private ColecaoDeMarcacoes _MarcacoesOriginais;
        private List<pltFaixa> _Marcacoes;
        private frmMarcacoes _frmDadosMarcacoes;
        /// <summary>
        /// Its Plotar flag also marks that a new marker is being placed. While true, the temporary
        /// marker is the last entry of _Marcacoes.
        /// </summary>
        private clSprite _MouseCancelar;
        /// <summary>
        /// Read once per Resetando and then set back to true, so clearing it skips the camera-limit
        /// update for a single reset only.
        /// </summary>
        public bool _AjustarLimiteCameraNoReset = true;
        /// <summary>
        /// Undo stack of scale and camera snapshots. CriarUndo pushes and ExecutarUndo pops the
        /// most recent entry.
        /// </summary>
        private List<clUndoZoom> _UndoZoom;
        private bool _AtualizarReferenciados = true;
        private Textos _TextoMouse;
        #endregion

        #region Construtores
        /// <summary>
        /// _MenuLateral is not created here. It is built in SetControleGrafico once a graphics
        /// control exists.
        /// </summary>
        internal pltSinal(clTreeNode ControleBase)
            : base(ControleBase, true)
        {
            _UndoZoom = new List<clUndoZoom>();
            Bordas = new ClasseBase.s_Bordas(35, 30, 60, 22);
            LinhaZero = new VertexPositionColor[2];
            LinhaZero[0] = new VertexPositionColor(Vector3.Zero, Color.Red);
            LinhaZero[1] = new VertexPositionColor(Vector3.Zero, Color.Red);
            //Pausa
            _Pausa = new List<VertexPositionColor[]>();
            _TextosPausa = new Textos();
            _TextosPausa.Cor = Color.Red;
            _DeslocamentoTempo = new List<float>();
            //Textos
            _TextosGradeVertical = new Textos();
            _TextosGradeHorizontal = new Textos();
            _TextoClick = new Textos();
            //Controle da plotagem
            _PlotarEmLinha = true;
            _PosicionarPrimeiroPonto = false;
           //Cria grade
            Grades = new Grades();
            _PosicaoCamera = new PointF(0, 0);
            // -1 is the sentinel for "no saved camera position". Resetando restores the position
            // only when X is something else.
            _PosicaoAntigaCamera.X = -1f;
            _Marcacoes = new List<pltFaixa>();
            _TextoUnidadeMedida = new Textos();
            _MarcacoesOriginais = new ColecaoDeMarcacoes();
            _TextoMouse = new Textos(1);
        }
        #endregion

        #region Enumerações
        /// <summary>
        /// True only when every bit of Estatos is also set in Variavel.
        /// </summary>
        private bool TestFlag(e_EstatosBotoesMouse Variavel, e_EstatosBotoesMouse Estatos)
        {
            return (Variavel & Estatos) == Estatos;
        }
        #endregion

        #region Propriedades

        /// <summary>
        /// Cor do traçado do sinal
        /// </summary>
        public Color CorTracado
        {
            get
            {
                return _CorTracado;
            }
            set
            {
                // The assignment only changes the stored colour. The new value takes effect the
                // next time Rendering loads it into the shader.
                if (_CorTracado != value)
                {
                    _CorTracado = value;
                }
            }
        }

        public bool CameraMovedApenasTrecho
        {
            get
            {
                return _CameraMovedApenasTrecho;
            }
            set
            {
                _CameraMovedApenasTrecho = value;
            }
        }

        /// <summary>
        /// indica se deve plotar as bordas
        /// </summary>
        public bool PlotarBordas
        {
            get
            {
                return _PlotarBordas;
            }
            set
            {
                _PlotarBordas = value;
            }
        }
        /// <summary>
        /// indica se deve plotar as grades
        /// </summary>
        public bool PlotarGrades
        {
            get
            {
                return _PlotarGrades;
            }
            set
            {
                _PlotarGrades = value;
            }
        }
        /// <summary>
        /// indica se deve plotar o texto da grade vertical
        /// </summary>
        public bool PlotarTextoVertical
        {
            get
            {
                return _PlotarTextoVertical;
            }
            set
            {
                _PlotarTextoVertical = value;
            }
        }
        /// <summary>
        /// indica se deve plotar o texto da grade horizontal
        /// </summary>
        public bool PlotarTextoHorizontal
        {
            get
            {
                return _PlotarTextoHorizontal;
            }
            set
            {
                _PlotarTextoHorizontal = value;
            }
        }
        /// <summary>
        /// indica se deve plotar os sprites
        /// </summary>
        public bool PlotarSprites
        {
            get
            {
                return _PlotarSprites;
            }
            set
            {
                _PlotarSprites = value;
            }
        }
        /// <summary>
        /// indica se deve atualizar os sinais referenciados
        /// </summary>
        public bool AtualizarReferenciados
        {
            get
            {
                return _AtualizarReferenciados;
            }
            set
            {
                _AtualizarReferenciados = value;
            }
        }
        /// <summary>
        /// retorna o array com os dados do deslocamento dos trechos
        /// </summary>
        public List<float> DeslocamentoDempo
        {
            // Returns the live list that AjustarPausas clears and refills, so holders see it
            // change after each reset.
            get
            {
                return _DeslocamentoTempo;
            }
        }
        /// <summary>
        /// indica o canal do arquivo a ser usado para retornar os textos da unidade de medida
        /// </summary>
        public CanaisArquivo CanalArquivo
        {
            get
            {
                return _CanalArquivo;
            }
            set
            {
                // Assigning a different channel rebuilds _MarcacoesOriginais from that channel's
                // markers, which drops any edits not yet saved. Assigning the same instance does
                // nothing.
                if (_CanalArquivo != value)
                {
                    _CanalArquivo = value;
                    GerarMarcacoesOriginais();
                }
            }
        }

        /// <summary>
        /// indica se os pontos devem ser plotados em linha
        /// </summary>
        public bool PlotarEmLinha
        {
            get
            {
                return _PlotarEmLinha;
            }
            set
            {
                _PlotarEmLinha = value;
            }
        }

        public List<pltFaixa> Marcacoes
        {
            get
            {
                return _Marcacoes;
            }
        }

        public PointF PosicaoCamera
        {
            get
            {
                // Holds the camera LookAt from the last full CameraMoving pass, or the position
                // loaded by Carregar. It is in world units.
                return _PosicaoCamera;
            }
        }

        public bool PlotarUnidadeMedida
        {
            get
            {
                return _PlotarUnidadeMedida;
            }
            set
            {
                _PlotarUnidadeMedida = value;
            }
        }

        public bool PlotarLinhaZero
        {
            get
            {
                return _PlotarLinhaZero;
            }
            set
            {
                _PlotarLinhaZero = value;
            }
        }

        public bool PlotarMarcacoes
        {
            get
            {
                return _PlotarMarcacoes;
            }
            set
            {
                _PlotarMarcacoes = value;
            }
        }

        public bool PlotarPausas
        {
            get
            {
                return _PlotarPausas;
            }
            set
            {
                _PlotarPausas = value;
            }
        }

        public bool PlotarOutros
        {
            get
            {
                return _PlotarOutros;
            }
            set
            {
                _PlotarOutros = value;
            }
        }

        /// <summary>
        /// Trecho no qual a plotagem deve começar a ser executada
        /// </summary>
        public int TrechoInicial
        {
            get
            {
                return _TrechoInicial;
            }
            set
            {
                _TrechoInicial = value;
            }
        }

        /// <summary>
        /// Trecho no qual a plotagem deve terminar de ser executada
        /// </summary>
        public int TrechoFinal
        {
            get
            {
                return _TrechoFinal;
            }
            set
            {
                _TrechoFinal = value;
            }
        }

        /// <summary>
        /// Indica se está no modo de configuração
        /// </summary>
        public override bool Configurando
        {
            get
            {
                return base.Configurando;
            }
            set
            {
                // Entering configuration mode hides the edit button and clears its selected state.
                // This relies on _MenuLateral having been created.
                if (_Configurando != value)
                {
                    base.Configurando = value;
                    _MenuLateral.BotaoEdicao.Visible = !value;
                    if (value)
                    {
                        _MenuLateral.BotaoEdicao.Estatus = clBotoesAuxiliares.e_Estatus.Nenhum;
                    }
                }
            }
        }

        /// <summary>
        /// Retorna a cor de fundo da plotagem
        /// </summary>
        public override Color CorFundo
        {
            get
            {
                // A Honeydew background shows that marker edit mode is active.
                if (!_MenuLateral.ModoEdicao)
                {
                    return base.CorFundo;
                }
                return Color.Honeydew;
            }
        }

        public ColecaoDeMarcacoes MarcacoesOriginais
        {
            get
            {
                return _MarcacoesOriginais;
            }
        }
		
		public bool HabilitarEdicao
		{
		    get
		    {
		        return _MenuLateral.BotaoEdicao.Habilitar;
		    }
		    set
		    {
		        _MenuLateral.BotaoEdicao.Habilitar = value;
		    }
		}
		#endregion

        #region Métodos Publicos

        /// <summary>
        /// Loads the shader "Content\\MeuEfeito" and its parameters, creates the fonts and builds
        /// the side menu from the current Bordas and ViewPort. Any exception is swallowed, so a
        /// failure can leave the later members unset.
        /// </summary>
        internal override void SetControleGrafico(ctrlXNAControl Controle)
        {
            base.SetControleGrafico(Controle);
            try
            {
                if (_ControleGrafico != null)
                {
                    _UsarHDSL = true;
                    CarregarHDSL("Content\\MeuEfeito");
                    _ParamFator = _HDSL.Parameters["Fator"];
                    _ParamCor = _HDSL.Parameters["Cor"];
                    _ParamDeslocar = _HDSL.Parameters["Deslocar"];

                    _TextosGradeHorizontal.CriarFonte(_ControleGrafico);
                    _TextosGradeVertical.CriarFonte(_ControleGrafico);
                    _TextoClick.CriarFonte(_ControleGrafico);
                    _TextoClick.Cor = Color.Blue;
                    _TextoUnidadeMedida.CriarFonte(_ControleGrafico);
                    _TextoUnidadeMedida.Cor = Color.Red;
                    _MenuLateral = new clMenuLateral(_ControleGrafico, Bordas, ViewPort);
                    // Menu clicks, the markers button, undo and vertical fit are all routed to
                    // handlers that queue their work on the experiment form.
                    _MenuLateral.onMenuClicado += new clMenuLateral.MenuClicadoHandler(_MenuLateral_onMenuClicado);
                    _MenuLateral.onBotaoMarcacoes += new clMenuLateral.ModoEdicaoHandler(_MenuLateral_onBotaoMarcacoes);
                    _MenuLateral.onUndo += new clMenuLateral.MenuClicadoHandler(_MenuLateral_onUndo);
                    _MenuLateral.onFitVertical += new clMenuLateral.MenuClicadoHandler(_MenuLateral_onFitVertical);
                    _TextoMouse.CriarFonte(_ControleGrafico);
                    _TextoMouse.Cor = Color.Blue;
                    // The pause font is created only once, because SetControleGrafico can run
                    // again for the same instance.
                    if (!_TextosPausa.FonteCriada)
                    {
                        _TextosPausa.CriarFonte(ControleGrafico);
                    }
                }
            }
            catch (Exception) { }
        }
        

        /// <summary>
        /// Toggles the marker list window. Any pending marker placement is aborted, any open window
        /// is closed and disposed, and a new one is shown when Valor is true.
        /// </summary>
        private void _MenuLateral_onBotaoMarcacoes(object sernder, bool Valor)
        {
            // Must run before the window is disposed, because CancelarAdicaoMarcacao writes to
            // _frmDadosMarcacoes.
            CancelarAdicaoMarcacao();
            if (_frmDadosMarcacoes != null)
            {
                try
                {
                    _frmDadosMarcacoes.Close();
                }
                catch
                {
                }
                _frmDadosMarcacoes.Dispose();
                _frmDadosMarcacoes = null;
            }
            if (Valor)
            {
                _frmDadosMarcacoes = new frmMarcacoes(_MarcacoesOriginais);
                _frmDadosMarcacoes.FormClosed += _frmDadosMarcacoes_FormClosed;
                _frmDadosMarcacoes.onAtualizarMarcacoes += _frmDadosMarcacoes_onAtualizarMarcacoes;
                _frmDadosMarcacoes.onAdicionarMarcacao += _frmDadosMarcacoes_onAdicionarMarcacao;
                _frmDadosMarcacoes.Show();
            }
        }

        /// <summary>
        /// Queues the placement on the form's synchronous action list instead of running it on the
        /// window's event thread.
        /// </summary>
        void _frmDadosMarcacoes_onAdicionarMarcacao()
        {
            _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(AdicionandoNovaMarcacao);
        }

        /// <summary>
        /// Appends a temporary vertical marker that waits for the user's click (SetandoXI with
        /// SetarNoClique) and shows the cancel sprite. _MouseCancelar must already exist, and
        /// Resetando creates it. When the click fixes the time, FaixaSetada leads to
        /// CriandoNovaMarcacao.
        /// </summary>
        void AdicionandoNovaMarcacao()
        {
            pltFaixa l_pltFaixa;
            l_pltFaixa = new pltFaixa(_ControleBase);
            l_pltFaixa.FaixaUnica = new clFaixa.s_Faixa();
            l_pltFaixa.FaixaUnica.Formato = e_FormatoCalculoFaixa.Vertical;
            l_pltFaixa.FaixaUnica.SetColor(Color.Blue);
            // Carregando is held true while the properties are set and released before Resetar.
            l_pltFaixa.Carregando = true;
            l_pltFaixa.SetReferencia(this);
            l_pltFaixa.SetControleGrafico(_ControleGrafico);
            if (_UsarViewPortExterno)
            {
                l_pltFaixa.ViewPortExterno = ViewPort;
                l_pltFaixa.UsarViewPortExterno = true;
            }
            l_pltFaixa.PlotarTexto = true;
            l_pltFaixa.FaixaUnica.Estatus = e_EstatusCalculoFaixa.SetandoXI;
            // The marker is tied to this signal's index within the owning node, so it follows this
            // plot's time mapping.
            l_pltFaixa.IndexCanalReferencia = ((ISinal)_ControleBase).RetornarIndexSinal(this);
            l_pltFaixa.SetarNoClique = true;
            l_pltFaixa.Carregando = false;
            l_pltFaixa.Resetar();
            _ControleBase.FormularioExperimento.RemoverPlotagemResetar(l_pltFaixa);
            // Appended last, so CancelarAdicaoMarcacao can remove it with RemoveAt(Count - 1).
            _Marcacoes.Add(l_pltFaixa);
            _MouseCancelar.Plotar = true;
            l_pltFaixa.FaixaSetada += xiFaixa_FaixaSetada;
        }

        void xiFaixa_FaixaSetada(object sender)
        {
            _ControleBase.FormularioExperimento.AdicionarAcaoSincronaParametros(new frmExperimento.ParametrosObjectGeralHandler(CriandoNovaMarcacao), sender);
        }

        /// <summary>
        /// Turns the clicked temporary marker into stored data. The time is read before
        /// CancelarAdicaoMarcacao removes the temporary marker, then inserted so
        /// _MarcacoesOriginais stays sorted, the plotted markers are rebuilt and the new row is
        /// selected in the window.
        /// </summary>
        void CriandoNovaMarcacao(object sender)
        {
            pltFaixa l_Sender = sender as pltFaixa;
            float l_Tempo = l_Sender.FaixaUnica.TempoI;
            CancelarAdicaoMarcacao();
            int l_IndexSelecionar = 0;
            // Inserts before the first entry with a larger time, or appends. With times [10, 20,
            // 30], 25 goes in at index 2 and 40 is appended at index 3. An empty list takes the
            // else branch at i = 0 because Count - 1 is -1.
            for (int i = 0; i <= _MarcacoesOriginais.Count; i++)
            {
                if (i < _MarcacoesOriginais.Count && _MarcacoesOriginais[i].Tempo > l_Tempo)
                {
                    DadosMarcacao l_DadosMarcacao;
                    l_DadosMarcacao = new DadosMarcacao();
                    l_DadosMarcacao.Tempo = l_Tempo;
                    _MarcacoesOriginais.Insert(i, l_DadosMarcacao);
                    l_IndexSelecionar = i;
                    break;
                }
                else
                    if (i >= _MarcacoesOriginais.Count - 1)
                    {
                        DadosMarcacao l_DadosMarcacao;
                        l_DadosMarcacao = new DadosMarcacao();
                        l_DadosMarcacao.Tempo = l_Tempo;
                        _MarcacoesOriginais.Add(l_DadosMarcacao);
                        l_IndexSelecionar = _MarcacoesOriginais.Count - 1;
                        break;
                    }
            }
            CriarMarcacoes();
            _frmDadosMarcacoes.FaixaAdicionada(l_IndexSelecionar);
        }

        /// <summary>
        /// Queued so the plotted markers are rebuilt from _MarcacoesOriginais after the window
        /// edits it.
        /// </summary>
        void _frmDadosMarcacoes_onAtualizarMarcacoes()
        {
            _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(CriarMarcacoes);
        }

        void _frmDadosMarcacoes_FormClosed(object sender, FormClosedEventArgs e)
        {
            (sender as frmMarcacoes).FormClosed -= _frmDadosMarcacoes_FormClosed;
            (sender as frmMarcacoes).onAtualizarMarcacoes -= _frmDadosMarcacoes_onAtualizarMarcacoes;
            // Releases the markers button so the menu no longer shows the window as open.
            if (_MenuLateral.BotaoMarcacoes.Estatus == clBotoesAuxiliares.e_Estatus.Selecionado)
            {
                _MenuLateral.BotaoMarcacoes.Estatus = clBotoesAuxiliares.e_Estatus.Nenhum;
            }
        }

        void _MenuLateral_onMenuClicado(object sender)
        {
            _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(MudarCursor);
        }

        /// <summary>
        /// Only acts while a placement is pending. It drops the temporary marker, which is last in
        /// _Marcacoes, hides the cancel sprite and makes the marker window visible again.
        /// </summary>
        private void CancelarAdicaoMarcacao()
        {
            if (_MouseCancelar.Plotar)
            {
                _Marcacoes.RemoveAt(_Marcacoes.Count - 1);
                _MouseCancelar.Plotar = false;
                _frmDadosMarcacoes.Visible = true;
            }
        }

        void _MenuLateral_onUndo(object sender)
        {
            _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(ExecutarUndo);
        }

        void _MenuLateral_onFitVertical(object sender)
        {
            _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(AcomodarVerticalmente);
        }

        /// <summary>
        /// Ajusta a escala vertical aos pontos visiveis na tela
        /// </summary>
        private void AcomodarVerticalmente()
        {
            // Fits the vertical scale to the data between the left and right borders. It pushes an
            // undo entry, scans the visible segments for the minimum and maximum value, picks a
            // value-per-division that makes that span fill the usable height, then centres the
            // camera on the span.
            if (TrechoMemoria != null)
            {
                CriarUndo();
                float l_PosicaoTela = 0;
                float l_TempoInicial = 0;
                float l_TempoFinal = 0;
                float l_Maior = 0;
                float l_Menor = 0;
                // The usable height leaves 10 extra pixels so the extremes do not touch the
                // borders.
                float l_AlturaUtil = ViewPort._Viewport.Height - Bordas.Superior - Bordas.Inferior - 10;
                TrechoMemoria l_Trecho = null;
                VertexPositionColor l_Ponto;
                bool l_Sair = false;
                bool l_Primeiro = true;

                l_PosicaoTela = ViewPort._Viewport.X + Bordas.Esquerda;
                // Screen X at the left and right borders is turned into real time, because point
                // positions are stored in raw time and value. The shader applies the offset and
                // scale.
                l_TempoInicial = RetornarTempo(_ControleGrafico.GetPickedPosition(ViewPort, new Vector2(l_PosicaoTela, 0)).X);
                l_PosicaoTela = ViewPort._Viewport.X + ViewPort._Viewport.Width - Bordas.Direita;
                l_TempoFinal = RetornarTempo(_ControleGrafico.GetPickedPosition(ViewPort, new Vector2(l_PosicaoTela, 0)).X);
                for (int i = TrechoInicial; i <= TrechoFinal; i++)
                {
                    l_Trecho = TrechoMemoria[i];
                    for (int j = 0; j < l_Trecho.TotalPontos; j++)
                    {
                        l_Ponto = l_Trecho.RetornaPonto(j);
                        // Points are ordered by time, so the first point past the right edge ends
                        // the whole scan.
                        if (l_Ponto.Position.X > l_TempoFinal)
                        {
                            l_Sair = true;
                            break;
                        }
                        if (l_Ponto.Position.X >= l_TempoInicial)
                        {
                            if (l_Ponto.Position.Y > l_Maior || l_Primeiro)
                            {
                                l_Maior = l_Ponto.Position.Y;
                            }
                            if (l_Ponto.Position.Y < l_Menor || l_Primeiro)
                            {
                                l_Menor = l_Ponto.Position.Y;
                            }
                            l_Primeiro = false;
                        }
                    }
                    if (l_Sair)
                    {
                        break;
                    }
                }
                // Skipped when no point was visible or the signal is flat, since a zero span would
                // give a zero division value.
                if (!l_Primeiro && l_Menor != l_Maior)
                {
                    // For example, 50 px between horizontal lines, a span from -2 to 10 and 300 px
                    // usable height give 50 * 12 / 300 = 2 value units per division.
                    Grades.ValorDivisao = Grades._EspacoEntreLinhasHorizontais * (l_Maior - l_Menor) / l_AlturaUtil;
                    Resetar();
                    // The extremes are converted to world Y with the multiplier read after
                    // Resetar, then the camera is centred on their midpoint.
                    l_Maior *= Grades.MultiplicadorDivisaoHorizontalWorld;
                    l_Menor *= Grades.MultiplicadorDivisaoHorizontalWorld;
                    ViewPort._Camera.PosicionarCamera(ViewPort._Camera.Position.X, (l_Maior + l_Menor) / 2);
                    CameraMoved();
                    // Queues a reset of the owning node's plot as well, so it redraws with the new
                    // scale.
                    _ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(_ControleBase._Plotagem, true));
                }
            }
        }

        /// <summary>
        /// redefine os parâmetros da camera após o redimensionamento da tela
        /// </summary>
        internal override void Resize()
        {
            // Grids, border textures, the visible range and the menu layout all depend on the
            // viewport size, so each is rebuilt after the base resize.
            base.Resize();
            CriarGrades();
            Bordas.GerarTexturas(_ControleGrafico, ViewPort);
            CameraMoved();
            _MenuLateral.AtualizarPosicoes(ViewPort);
        }

        /// <summary>
        /// Chamado enquanto a câmera anda
        /// </summary>
        protected override void CameraMoving()
        {
            // The grid has not been generated yet, so a full reset of this plot is queued instead
            // of updating the texts.
            if (Grades._LinhasHorizontais == null && Grades._LinhasVerticais == null)
            {
                ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(this, true));
                return;
            }

            
            //Atualziar linha zero
            AtualizarLinhaZero();

            // Axis texts are rebuilt when any of the vertical-grid, horizontal-grid or unit
            // texts is shown.
            if (!_CameraMovedApenasTrecho)
            {
                if (_PlotarTextoVertical || _PlotarTextoHorizontal || _PlotarUnidadeMedida)
                {
                    //Textos na grade vertical
                    CriarTextoGradeVertical();
                    //Textos na grade horizontal
                    CriarTextoGradeHorizontal();
                    //Cria textos da unidade de medida
                    CriarTextoUnidadeMedida();
                }
            }

            //Ajustar o trecho da plotagem
            if (TrechoMemoria != null && ControleGrafico != null)
            {
                // Recomputes which segments and blocks are visible so Rendering draws only those.
                AjustarCameraMovedTrecho();
            }

            //Atualiza variaveis da posicao da camear
            if (_ControleGrafico != null && !_CameraMovedApenasTrecho)
            {
                // The stored camera position is in world units. CriarUndo and Salvar read it.
                _PosicaoCamera.X = ViewPort._Camera.LookAt.X;
                _PosicaoCamera.Y = ViewPort._Camera.LookAt.Y;
            }

            //Manter viewport Interno com a mesma posição do externo
            if (UsarViewPortExterno)
            {
                CopyCameraPositionViewPortExtToViewPortInt();
            }

            //Ajusta posicao das marcacoes
            for (int i = 0; i < _Marcacoes.Count; i++)
            {
                // Markers keep their own screen positions, so they are told about every camera
                // move.
                _Marcacoes[i].CameraMoved();
            }

        }

        /// <summary>
        /// Finds the visible range. The world corners of the viewport give a time window [xi, xf]
        /// and a value window [yi, yf]. It sets _TrechoInicial and _ArrayPontosInicial at the first
        /// block whose last point reaches xi, and _TrechoFinal and _ArrayPontosFinal at the block
        /// reaching xf. While pauses are shown it also stretches each pause line over [yi, yf] and
        /// rebuilds the pause time labels.
        /// </summary>
        private void AjustarCameraMovedTrecho()
        {
            if (TrechoMemoria == null || TrechoMemoria.Count == 0)
                return;
            
            bool l_Primeira;
            bool l_Break;
            Vector2 l_Posicao;
            String l_Texto;

            l_Primeira = true;
            l_Break = false;
            l_Posicao = new Vector2();

            l_Texto = "";

            Vector3 l_ESQBaixo = ControleGrafico.GetPickedPosition(ViewPort, new Vector2(ViewPort._Viewport.X, ViewPort._Viewport.Y));
            Vector3 l_DIRCima = ControleGrafico.GetPickedPosition(ViewPort, new Vector2(ViewPort._Viewport.Width + ViewPort._Viewport.X, ViewPort._Viewport.Height + ViewPort._Viewport.Y));

            float xi = RetornarTempo(l_ESQBaixo.X);
            float xf = RetornarTempo(l_DIRCima.X);
            // Values are world Y divided by the value multiplier, because pause vertices are drawn
            // with the same Fator scaling as the data.
            float yi = l_ESQBaixo.Y / Grades.MultiplicadorDivisaoHorizontalWorld;
            float yf = l_DIRCima.Y / Grades.MultiplicadorDivisaoHorizontalWorld;

            _TextosPausa.Resetar();

            //percorre o array de ponteiros dos trechos da classe para achar o upper bound do xi e o lower bound do xf na camera
            for (int i = 0; i < TrechoMemoria.Count; i++)
            {
                TrechoMemoria l_Trecho;

                l_Trecho = TrechoMemoria[i];

                //Ajustar a pausa
                if (!_TracadoExpandido)
                {
                    // _Pausa must hold one pair per segment. Resetando builds it that way before
                    // any camera move.
                    _Pausa[i][0].Position.Y = yi;
                    _Pausa[i][1].Position.Y = yf;

                    if (i > 0)
                    {
                        // The label shows the real start time of segment i, centred on the pause
                        // line's screen X and placed 5 px below the bottom border.
                        l_Texto = ConverterTempoEmString(l_Trecho._Pontos[0][0].Position.X);
                        l_Posicao.X = _Pausa[i][0].Position.X * Grades.MultiplicadorDivisaoVerticalWorld;
                        l_Posicao.X = ControleGrafico.GetPickedPositionScreen(ViewPort, l_Posicao).X;
                        float l_X = l_Posicao.X;
                        l_Posicao.X -= _TextosPausa.Fonte.MeasureString(l_Texto).X / 2;
                        l_Posicao.Y = ViewPort._Viewport.Height - Bordas.Inferior + 5;
                        _TextosPausa.Add(l_Texto, l_Posicao);
                        // One label is added per segment after index 0, so segment i uses entry
                        // i - 1. The unshifted centre X is stored for later use by
                        // the text renderer.
                        if (i - 1 < _TextosPausa._Textos.Length)
                        {
                            _TextosPausa._Textos[i - 1].PosicaoOriginal.X = l_X;
                        }
                    }
                }

                if (!l_Break)
                {
                    if (l_Primeira)
                    {
                        // Segments that end before the left edge are skipped until the first one
                        // reaching xi is found.
                        if (l_Trecho.TempoFinal < xi)
                        {
                            continue;
                        }
                        else
                        {
                            _TrechoInicial = i;
                            for (int j = 0; j < l_Trecho._Pontos.Count; j++)
                            {
                                if (l_Trecho._Pontos[j][l_Trecho._Pontos[j].Length - 1].Position.X >= xi)
                                {
                                    _ArrayPontosInicial = j;
                                    l_Primeira = false;
                                    break;
                                }
                            }
                        }
                    }

                    if (!l_Primeira)
                    {
                        // The last segment also closes the range, so a view extending past the
                        // data still gets an end index.
                        if (l_Trecho.TempoFinal >= xf || i == TrechoMemoria.Count - 1)
                        {
                            _TrechoFinal = i;
                            for (int j = 0; j < l_Trecho._Pontos.Count; j++)
                            {
                                if (l_Trecho._Pontos[j][l_Trecho._Pontos[j].Length - 1].Position.X >= xf)
                                {
                                    _ArrayPontosFinal = j;
                                    // With pause entries present only the block search stops. The
                                    // outer loop keeps running so every segment's pause line and
                                    // label are updated.
                                    if (_Pausa.Count != 0)
                                    {
                                        break;
                                    }
                                    l_Break = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }

            //Levar em consideração o ponto anterior e o posterior para que haja a junção entre eles
            _ArrayPontosInicial--;
            _ArrayPontosFinal++;

            // For example, a start at block 0 of segment 2 becomes -1 and moves to the last block
            // of segment 1. In segment 0 it is held at 0.
            if (_ArrayPontosInicial < 0)
            {
                if (_TrechoInicial > 0)
                {
                    _TrechoInicial--;
                    _ArrayPontosInicial = TrechoMemoria[_TrechoInicial]._Pontos.Count - 1;
                }
                else
                {
                    _ArrayPontosInicial = 0;
                }
            }

            // Going one block past the end of the final segment moves to block 0 of the next
            // segment. The last segment has no next segment, so the index is stepped back.
            if (_ArrayPontosFinal == TrechoMemoria[_TrechoFinal]._Pontos.Count)
            {
                if (_TrechoFinal < TrechoMemoria.Count - 1)
                {
                    _TrechoFinal++;
                    _ArrayPontosFinal = 0;
                }
                else
                {
                    _ArrayPontosFinal--;
                }
            }
        }

        /// <summary>
        /// Ajusta as posicoes das pausas nos trechos
        /// </summary>
        public void AjustarPausas()
        {
            // Builds _DeslocamentoTempo, the amount added to each segment's real time so that it
            // begins one gap after the previous plotted segment. The pause line X for each segment
            // is set at the same time. In expanded mode every offset is 0.
            if (_TracadoExpandido)
            {
                _DeslocamentoTempo.Clear();
                for (int i = 0; i < TrechoMemoria.Count; i++)
                {
                    _DeslocamentoTempo.Add(0);
                }
            }
            else
            {
                Vector2 l_Offset;
                Vector3 l_Pos1, l_Pos2;

                l_Offset = new Vector2(_EspacoEntrePausa, 0);
                // The pixel gap is turned into time units by picking world X at screen x = gap and
                // x = 0 and dividing by the time multiplier. The result therefore depends on the
                // current zoom.
                l_Pos2 = ControleGrafico.GetPickedPosition(ViewPort, l_Offset);
                l_Pos1 = ControleGrafico.GetPickedPosition(ViewPort, new Vector2(0));
                l_Offset.X = l_Pos2.X - l_Pos1.X;
                l_Offset.X /= Grades.MultiplicadorDivisaoVerticalWorld;

                float l_DeslocamentoInterno = 0;

                _TextosPausa.Resetar();

                _DeslocamentoTempo.Clear();
		    	_DeslocamentoTempo.Add(0);
		    	for (int i = 1; i < TrechoMemoria.Count; i++)
		    	{
                    // The pause sits at the previous segment's plotted end plus the gap. The
                    // offset is then that pause X minus the segment's first time. For example,
                    // segment 0 ending at 1000 with a gap of 50 puts pause 1 at 1050. If segment 1
                    // starts at 5000, its offset is -3950, so 5000 is plotted at 1050.
                    _DeslocamentoTempo.Add(TrechoMemoria[i - 1].TempoFinal + l_DeslocamentoInterno + l_Offset.X);
                    _Pausa[i][0].Position.X = _Pausa[i][1].Position.X = _DeslocamentoTempo[_DeslocamentoTempo.Count - 1];
                    _DeslocamentoTempo[_DeslocamentoTempo.Count - 1] = (TrechoMemoria[i]._Pontos[0][0].Position.X - _DeslocamentoTempo[_DeslocamentoTempo.Count - 1]) * -1;
                    // Carried forward as the previous offset, so segment 1 ending at 6000 (plotted
                    // at 2050) puts pause 2 at 6000 - 3950 + 50 = 2100.
                    l_DeslocamentoInterno = _DeslocamentoTempo[_DeslocamentoTempo.Count - 1];
                    
		    	}
            }
        }

        /// <summary>
        /// Real time to world X. It picks the first segment ending at or after Tempo (or the last
        /// segment) and applies that segment's offset times the time multiplier. With the offsets
        /// [0, -3950] above, time 5500 maps to 1550 times the multiplier. Returns 0 for an empty
        /// collection.
        /// </summary>
        public float RetornarPosicaoWorldX(float Tempo)
        {
            float l_RetX = 0;
            TrechoMemoria l_TrechoMemoria = null;

            for (int i = 0; i < TrechoMemoria.Count; i++)
            {
                l_TrechoMemoria = TrechoMemoria[i];
                if (Tempo <= l_TrechoMemoria.TempoFinal || i == TrechoMemoria.Count - 1)
                {
                    if (i > 0)
                    {
                        // A time falling in the gap between two recordings uses the previous
                        // segment's offset. Time 3000 in the example above keeps offset 0.
                        if (l_TrechoMemoria.TempoInicial > Tempo)
                        {
                            l_RetX = (Tempo + _DeslocamentoTempo[i - 1]) * Grades.MultiplicadorDivisaoVerticalWorld;
                            break;
                        }
                    }

                    l_RetX = (Tempo + _DeslocamentoTempo[i]) * Grades.MultiplicadorDivisaoVerticalWorld;
                    break;
                }
            }

            return l_RetX;
        }

        /// <summary>
        /// Ajusta a linha zero a camera
        /// </summary>
        private void AtualizarLinhaZero()
        {
            if (_ControleGrafico == null || LinhaZero == null || LinhaZero.Length != 2)
                return;

            // Only X is updated, so the line stays at value 0 and spans from the left border to
            // the right border. Rendering draws it with Fator (1,1) because these X values are
            // already world units.
            LinhaZero[0].Position.X = _ControleGrafico.GetPickedPosition(ViewPort,
                new Vector2(ViewPort._Viewport.X + Bordas.Esquerda, 0)).X;
            LinhaZero[1].Position.X = _ControleGrafico.GetPickedPosition(ViewPort,
                new Vector2(ViewPort._Viewport.X + ViewPort._Viewport.Width - Bordas.Direita, 0)).X;
        }

        /// <summary>
        /// Cria as grades na plotagem
        /// </summary>
        private void CriarGrades()
        {
            if (_ControleGrafico == null)
                return;

            // The device is handed to the grid only once. The grid is generated only when a device
            // exists.
            if (Grades == null || !Grades.DeviceSetado)
            {
                Grades.SetDevice(_ControleGrafico.Device);
            }
            if (_ControleGrafico.Device != null)
            {
                Grades.GerarGrade(ViewPort, Bordas);
            }
        }

        /// <summary>
        /// Cria os textos na grade vertical apenas das linhas que estão sendo mostradas na tela
        /// </summary>
        private void CriarTextoGradeVertical()
        {
            // Builds hh:mm:ss labels for the vertical grid lines. Each line's screen X is picked
            // into world, then converted to real time, and the label sits on the bottom edge of
            // the viewport.
            _TextosGradeVertical.Resetar();
            if (TrechoMemoria == null)
                return;
            //indica se deve sair do for anterior, pois gerou todas as linhas possiveis para o tamanho da janela da plotagem
            bool l_Stop;
            l_Stop = false;
            int l_FirstSearch;
            int k;
            double l_Tempo;
            Vector2 l_Posicao = new Vector2();
            Vector2 l_PosicaoTexto;
            Vector2 l_MeasureString;
            String l_Texto;


            l_PosicaoTexto = new Vector2(0);
            l_FirstSearch = 0;
            // The bottom edge minus the height of a sample time string.
            l_PosicaoTexto.Y = ViewPort._Viewport.Y + ViewPort._Viewport.Height - _TextosGradeVertical.Fonte.MeasureString(ConverterTempoEmString(0)).Y;
            for (int i = 0; i < TrechoMemoria.Count; i++)
            {
                // Every fourth vertex is taken as one line's X. l_FirstSearch carries the inner
                // index across the outer loop, so each line is labelled once.
                for (k = l_FirstSearch; k < Grades._LinhasVerticais.Vertices.Count; k += 4)
                {
                    l_Posicao.X = Grades._LinhasVerticais.Vertices[k].X;
                    l_Tempo = RetornarTempo(_ControleGrafico.GetPickedPosition(ViewPort, l_Posicao).X);
                    l_Texto = ConverterTempoEmString(l_Tempo);
                    l_MeasureString = _TextosGradeVertical.Fonte.MeasureString(l_Texto);
                    // The first label is left-aligned on its line, the label at index Count - 2 is
                    // right-aligned, and the rest are centred so none spill past the ends.
                    if (k == 0)
                    {
                        l_PosicaoTexto.X = l_Posicao.X;
                    }
                    else
                        if (k == Grades._LinhasVerticais.Vertices.Count - 2)
                        {
                            l_PosicaoTexto.X = l_Posicao.X - l_MeasureString.X;
                        }
                        else
                        {
                            l_PosicaoTexto.X = l_Posicao.X - l_MeasureString.X / 2;
                        }

                    _TextosGradeVertical.Add(ConverterTempoEmString(l_Tempo), l_PosicaoTexto);
                }
                l_FirstSearch = k;
                if (l_Stop)
                {
                    break;
                }
            }
        }
        
        /// <summary>
        /// Cria os textos na grade horizontal apenas das linhas que estão sendo mostradas na tela
        /// </summary>
        private void CriarTextoGradeHorizontal()
        {
            // Builds value labels for the horizontal grid lines. The top line's value is read
            // once, then each line below is one ValorDivisao lower and
            // _EspacoEntreLinhasHorizontais pixels further down. Any exception leaves the labels
            // built so far.
            try
            {
                _TextosGradeHorizontal.Resetar();
                float l_Posicao = Grades._LinhasHorizontais.Vertices[0].Y;
                float l_Valor = _ControleGrafico.GetPickedPosition(ViewPort, new Vector2(Bordas.Esquerda, l_Posicao)).Y;
                Vector2 l_RetornoAdd;
                Vector2 l_PosicaoTexto = new Vector2(0);
                l_Valor /= Grades.MultiplicadorDivisaoHorizontalWorld;
                // Floored to two decimals. A top value of 12.347 with ValorDivisao 2 gives 12.34,
                // 10.34, 8.34 and so on.
                l_Valor = (float)Math.Floor(l_Valor * 100) / 100;
                for (int i = 0; i < Grades._LinhasHorizontais.Vertices.Count; i += 2)
                {
                    l_RetornoAdd = _TextosGradeHorizontal.Add(l_Valor.ToString("#,##0.00"), l_PosicaoTexto);
                    // Right-aligned 5 px to the left of the left border and centred vertically on
                    // its line.
                    _TextosGradeHorizontal._Textos[_TextosGradeHorizontal.PosicaoArray - 1].Posicao.X = Bordas.Esquerda - 5 - l_RetornoAdd.X + ViewPort._Viewport.X;
                    _TextosGradeHorizontal._Textos[_TextosGradeHorizontal.PosicaoArray - 1].Posicao.Y = l_Posicao - l_RetornoAdd.Y / 2;
                    l_Valor -= Grades.ValorDivisao;
                    l_Posicao += Grades._EspacoEntreLinhasHorizontais;
                }
            }
            catch { }
        }

        /// <summary>
        /// cria os textos na unidade de medidas do primeiro trecho do canal associado a este sinal
        /// </summary>
        private void CriarTextoUnidadeMedida()
        {
            // Shows the channel's unit as a single label on the viewport's left edge at
            // mid-height, rotated by 3π/2 radians so it runs vertically. Nothing is shown without
            // a channel, a unit or segments.
            _TextoUnidadeMedida.Resetar();
            if (_CanalArquivo == null || _CanalArquivo.UnidadeMedida == null)
                return;

            if (TrechoMemoria == null || TrechoMemoria.Count == 0)
                return;

            _TextoUnidadeMedida.Add(_CanalArquivo.UnidadeMedida, new Vector2(0, ViewPort._Viewport.Height / 2));
            _TextoUnidadeMedida._Textos[0].Posicao.X = ViewPort._Viewport.X;
            _TextoUnidadeMedida._Textos[0].Posicao.Y = ViewPort._Viewport.Y + ViewPort._Viewport.Height / 2;
            _TextoUnidadeMedida._Textos[0].Rotacao = (float)(Math.PI + Math.PI / 2);
        }

        /// <summary>
        /// Markers draw first. The device viewport and camera matrices are then set for this plot,
        /// Rendering runs, and RetornarViewPort restores the control's viewport. All exceptions are
        /// swallowed.
        /// </summary>
        internal override void Render(GraphicsDevice Device, byte Nivel)
        {
            try
            {                
                if (ViewPort != null && _ControleGrafico != null && _HDSL != null)
                {
                    if (_PlotarMarcacoes)
                    {
                        for (int i = 0; i < _Marcacoes.Count; i++)
                        {
                            _Marcacoes[i].Render(Device, Nivel);
                        }
                    }
                    Device.Viewport = ViewPort._Viewport;
                    Device.VertexDeclaration = ViewPort._basicEffectVertexDeclaration;
                    _ParamProjectionMatrix.SetValue(ViewPort._Camera.ProjectionMatrix);
                    _ParamViewMatrix.SetValue(ViewPort._Camera.ViewMatrix);
                    _ParamWorldMatrix.SetValue(Matrix.Identity);
                    Rendering(Device, Nivel);
                    _ControleGrafico.RetornarViewPort();
                }
            }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// Level 0 draws the pause lines and level 1 draws the zero line and the signal. Pause and
        /// signal vertices are stored in raw time and value units, and the shader scales them with
        /// Fator after adding Deslocar.
        /// </summary>
        protected override void Rendering(GraphicsDevice Device, byte Nivel)
        { 
            try
            {
                if (Nivel == 0)
                {
                    _ParamFator.SetValue(new Vector4(Grades.MultiplicadorDivisaoVerticalWorld, Grades.MultiplicadorDivisaoHorizontalWorld, 0, 1));
                    _ParamCor.SetValue(_CorPausa.ToVector4());
                    // Pause X values already include the offsets, so no per-segment shift is
                    // applied to them.
                    _ParamDeslocar.SetValue(0);
                    _HDSL.Begin();
                    if (TrechoMemoria != null && _PlotarPausas)
                    {
                        foreach (EffectPass pass in _HDSL.CurrentTechnique.Passes)
                        {
                            pass.Begin();
                            for (int i = _TrechoInicial; i <= _TrechoFinal; i++)
                            {
                                if (!_TracadoExpandido)
                                {
                                    // Segment 0 has no pause in front of it.
                                    if (i != 0)
                                    {
                                        Device.DrawUserPrimitives(PrimitiveType.LineStrip, _Pausa[i], 0, 1);
                                    }
                                }
                            }
                            pass.End();
                        }
                    }
                    _HDSL.End();
                }
                else
                    if (Nivel == 1)
                    {
                        _ParamFator.SetValue(new Vector4(1f, 1f, 0, 1));
                        _ParamCor.SetValue(Color.Red.ToVector4());
                        // If Begin throws, the effect is ended and begun again so the level can
                        // still draw.
                        try
                        {
                            _HDSL.Begin();
                        }
                        catch
                        {
                            _HDSL.End();
                            _HDSL.Begin();
                        }
                        if (_PlotarLinhaZero)
                        {
                            foreach (EffectPass pass in _HDSL.CurrentTechnique.Passes)
                            {
                                try
                                {
                                    pass.Begin();
                                }
                                catch
                                {
                                    pass.End();
                                    pass.Begin();
                                }
                                Device.DrawUserPrimitives(PrimitiveType.LineStrip, LinhaZero, 0, 1);
                                pass.End();

                            }
                        }
                        _ParamFator.SetValue(new Vector4(Grades.MultiplicadorDivisaoVerticalWorld, Grades.MultiplicadorDivisaoHorizontalWorld, 0, 1));
                        _ParamCor.SetValue(_CorTracado.ToVector4());
                        if (TrechoMemoria != null)
                        {
                            int l_FirstIterar;
                            int l_LastIterar;

                            l_FirstIterar = 0;
                            l_LastIterar = 0;

                            foreach (EffectPass pass in _HDSL.CurrentTechnique.Passes)
                            {
                                for (int i = _TrechoInicial; i <= _TrechoFinal; i++)
                                {
                                    TrechoMemoria l_TrechoMemoria;

                                    l_TrechoMemoria = TrechoMemoria[i];

                                    // Each segment is shifted by its own offset. Deslocar is
                                    // cleared again after the segment.
                                    _HDSL.Parameters["Deslocar"].SetValue(new Vector4(_DeslocamentoTempo[i], 0, 0, 0));
                                    // Only the first and last visible segments are clipped to the
                                    // computed block range. Segments between them draw all their
                                    // blocks.
                                    if (i == _TrechoInicial)
                                    {
                                        l_FirstIterar = _ArrayPontosInicial;
                                    }
                                    else
                                    {
                                        l_FirstIterar = 0;
                                    }
                                    if (i == _TrechoFinal)
                                    {
                                        l_LastIterar = _ArrayPontosFinal;
                                    }
                                    else
                                    {
                                        l_LastIterar = l_TrechoMemoria._Pontos.Count - 1;
                                    }


                                    pass.Begin();
                                    for (int j = l_FirstIterar; j <= l_LastIterar; j++)
                                    {
                                        if (_PlotarEmLinha && l_TrechoMemoria.TotalPontos > 1)
                                        {
                                            // Each block after the first is preceded by its
                                            // junction strip, which joins it to the previous
                                            // block. Block 0 of a segment is not joined to the
                                            // prior segment, so the pause gap stays open.
                                            if (j > 0)
                                            {
                                                Device.DrawUserPrimitives(PrimitiveType.LineStrip,
                                                    l_TrechoMemoria._Juncao[j - 1], 0, l_TrechoMemoria._Juncao[j - 1].Length - 1);
                                            }
                                            // A LineStrip of n vertices has n - 1 segments. Point
                                            // mode draws all n vertices, and is also used for a
                                            // segment with a single point.
                                            Device.DrawUserPrimitives(PrimitiveType.LineStrip,
                                                l_TrechoMemoria._Pontos[j], 0, l_TrechoMemoria._Pontos[j].Length - 1);
                                        }
                                        else
                                            if (l_TrechoMemoria.TotalPontos > 0)
                                            {
                                                Device.DrawUserPrimitives(PrimitiveType.PointList,
                                                    l_TrechoMemoria._Pontos[j], 0, l_TrechoMemoria._Pontos[j].Length);
                                            }
                                    }
                                    pass.End();
                                    _HDSL.Parameters["Deslocar"].SetValue(Vector4.Zero);
                                }
                            }
                        }
                        _HDSL.End();
                    }
            }
            catch (Exception)
            { 
            }
        }

        /// <summary>
        /// Level 0 draws the grid background, level 1 draws nothing from this group, and any other
        /// level draws borders, grid, texts, pause labels, mouse text, menu and unit. Markers and
        /// the cancel sprite are drawn at every level.
        /// </summary>
        internal override void Render(SpriteBatch spriteBatch, byte Nivel)
        {
            if (!_PlotarSprites)
                return;

            try
            {
                if (Nivel == 0)
                {
                    if (Grades != null)
                    {
                        Grades.Render(spriteBatch, Nivel);
                    }
                }
                else
                    if (Nivel != 1)
                    {
                        if (_PlotarBordas)
                        {
                            Bordas.Render(spriteBatch);
                        }
                        if (_PlotarGrades)
                        {
                            if (Grades != null)
                            {
                                Grades.Render(spriteBatch, Nivel);
                            }
                        }

                        if (_PlotarTextoVertical)
                        {
                            if (_TextosGradeVertical != null)
                            {
                                _TextosGradeVertical.Render(spriteBatch);
                            }
                        }
                        if (_PlotarTextoHorizontal)
                        {
                            if (_TextosGradeHorizontal != null)
                            {
                                _TextosGradeHorizontal.Render(spriteBatch);
                            }
                        }

                        if (TrechoMemoria != null && _PlotarPausas)
                        {
                            for (int i = _TrechoInicial; i <= _TrechoFinal; i++)
                            {
                                if (i > 0)
                                {
                                    _TextosPausa.Render(spriteBatch, Bordas);
                                }
                            }
                        }

                        _TextoMouse.Render(spriteBatch);

                        if (_PlotarOutros)
                        {
                            _MenuLateral.Render(spriteBatch);
                        }
                        if (_PlotarUnidadeMedida)
                        {
                            _TextoUnidadeMedida.Render(spriteBatch);
                        }
                    }
                if (_PlotarMarcacoes)
                {
                    for (int i = 0; i < _Marcacoes.Count; i++)
                    {
                        _Marcacoes[i].Render(spriteBatch, Nivel);
                    }
                }
                if (_MouseCancelar != null)
                {
                    _MouseCancelar.Render(spriteBatch);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Full rebuild of the plot under lock(this). It rebuilds the pause pairs, grid, offsets,
        /// border textures, camera limits and camera position, the cancel sprite, markers, texts
        /// and zero line, then updates the visible range through CameraMoved. Errors are recorded
        /// on the owning node instead of being rethrown.
        /// </summary>
        protected override void Resetando()
        {
            Vector2 l_Posicao = new Vector2(-1, -1);
            try
            {
                lock (this)
                {
                    if (TrechoMemoria == null || TrechoMemoria.Count == 0)
                        return;

                    // One pause pair per segment, including segment 0 whose pair is never drawn,
                    // so _Pausa indices match TrechoMemoria.
                    _Pausa.Clear();

                    for (int i = 0; i < TrechoMemoria.Count; i++)
                    {
                        _Pausa.Add(new VertexPositionColor[2]);
                    }
                    //Recria as grades
                    CriarGrades();

                    //Ajustar as pausas para nao compactar os graficos
                    AjustarPausas();

                    //Gera bordas com textura
                    Bordas.GerarTexturas(_ControleGrafico, ViewPort);
                    //Ajustar os limites da camera;
                    if (_AjustarLimiteCameraNoReset)
                    {
                        _LimiteCamera.LimitarEixoX = true;
                        _LimiteCamera.LimitarEixoY = true;
                        // The left limit is the first segment's start and the highest value. The
                        // right limit is the last segment's shifted end and the lowest value, all
                        // in world units.
                        _LimiteCamera.LimiteCameraEsquerda.X = TrechoMemoria[0].TempoInicial * Grades.MultiplicadorDivisaoVerticalWorld;
                        _LimiteCamera.LimiteCameraEsquerda.Y = TrechoMemoria.MaiorY * Grades.MultiplicadorDivisaoHorizontalWorld;
                        TrechoMemoria l_TrechoMemoria = TrechoMemoria[TrechoMemoria.Count - 1];
                        _LimiteCamera.LimiteCameraDireita.X = (l_TrechoMemoria.TempoFinal + _DeslocamentoTempo[_DeslocamentoTempo.Count - 1]) * Grades.MultiplicadorDivisaoVerticalWorld;
                        _LimiteCamera.LimiteCameraDireita.Y = TrechoMemoria.MenorY * Grades.MultiplicadorDivisaoHorizontalWorld;
                        ViewPort._Camera.SetLimiteCamera(_LimiteCamera);
                    }
                    _AjustarLimiteCameraNoReset = true;
                    //Adiciona pontos na rotina anterior
                    if (_PosicionarPrimeiroPonto)
                    {
                        _PosicionarPrimeiroPonto = false;
                        // Starts at the left limit and the first point's value.
                        ViewPort._Camera.PosicionarCamera(_LimiteCamera.LimiteCameraEsquerda.X,
                            TrechoMemoria[0]._Pontos[0][0].Position.Y * Grades.MultiplicadorDivisaoHorizontalWorld);
                    }
                    else
                        if (_PosicaoAntigaCamera.X != -1)
                        {
                            // The saved position is kept in real time and value, so it lands on
                            // the same data after the scale changed. The sentinel is then set back
                            // to -1.
                            ViewPort._Camera.PosicionarCamera(RetornarPosicaoWorldX(_PosicaoAntigaCamera.X), _PosicaoAntigaCamera.Y * Grades.MultiplicadorDivisaoHorizontalWorld);
                            _PosicaoAntigaCamera.X = -1;
                        }

                    l_Posicao.X = ViewPort._Viewport.X + Bordas.Esquerda;
                    l_Posicao.Y = ViewPort._Viewport.Y + Bordas.Superior;
                    if (_MouseCancelar != null)
                    {
                        _MouseCancelar.Dispose();
                        _MouseCancelar = null;
                    }

                    // A new cancel sprite starts hidden. Together with CriarMarcacoes clearing
                    // _Marcacoes, this drops any marker placement that was in progress.
                    _MouseCancelar = new clSprite(_ControleGrafico, "Texturas/MouseBEC", l_Posicao, clSprite.e_TransparenciaPlotagem.Solida);
                    _MouseCancelar.Plotar = false;

                    CriarMarcacoes();
                    CriarTextoGradeVertical();
                    CriarTextoGradeHorizontal();
                    CriarTextoUnidadeMedida();
                    AtualizarLinhaZero();
                    // Run again after the camera is repositioned, because the pause gap depends on
                    // the current projection.
                    AjustarPausas();

                    CameraMoved();
                }
            }
            catch (Exception ex)
            {
                DadosErro l_DadosErro;
                l_DadosErro = new DadosErro(_ControleBase.Nome, "HxA00011");
                l_DadosErro.OutrasInformacoes = ex.ToString();
                // The "<a>" placeholder in the description is filled with the name of this kind of
                // plot.
                l_DadosErro.Descricao = l_DadosErro.Descricao.Replace("<a>", "Plotagem Experimento");
                _ControleBase.AdicionarErro(l_DadosErro);
            }
        }

        /// <summary>
        /// Configura os eventos do mouse para este sinal
        /// </summary>
        internal override void VincularEventosMouse()   
        {
            // Subscribes this plot to every mouse event the manager dispatches. Nothing happens
            // without a manager.
            if (_GerenciaEventos != null)
            {
                _GerenciaEventos.AdicionarMouseDown(this);
                _GerenciaEventos.AdicionarMouseUP(this);
                _GerenciaEventos.AdicionarMouseMove(this);
                _GerenciaEventos.AdicionarMouseShaked(this);
                _GerenciaEventos.AdicionarMouseWheel(this);
                _EventosMouseVinculados = true;
            }
        }

        #region Eventos do Mouse
        /// <summary>
        /// Executa a rotina quando o botao do mouse é clicado
        /// </summary>
        /// <param name="sender">Contole que chamou esta rotina</param>
        /// <param name="e">Dados do evento</param>
        /// <returns>Indica se os pontos do mouse podem ser usados por outros eventos protegidos</returns>
        public bool MouseDown(object sender, MouseEventArgs e)
        {
            // Returns true when the press was consumed, either by this plot or a marker, or when a
            // non-default cursor is active.
            try
            {
                // The middle button starts central pan. The current tool is remembered for MouseUp
                // to restore, and the dead-zone square is centred on the press point.
                if (e.Button == MouseButtons.Middle)
                {
                    _EstatosBotoesMouse |= e_EstatosBotoesMouse.Middle;
                    _MenuLateral.AcaoMouseAnterior = _MenuLateral.AcaoMouse;
                    _MenuLateral.AcaoMouse = clMenuLateral.e_EstatosMouse.PanCentral;
                    _Cursor = Cursors.NoMove2D;
                    _RetanguloPan.SetarValores(e.X, e.Y);
                    _ControleBase.FormularioExperimento.Shake.ResetarShake();
                    return true;
                }
                else
                if (e.Button == MouseButtons.Right)
                {
                    _EstatosBotoesMouse |= e_EstatosBotoesMouse.Right;
                    // The right button alone prepares the context menu. Pressed while Left is
                    // held, it becomes part of a chord.
                    if (!TestFlag(_EstatosBotoesMouse, e_EstatosBotoesMouse.Left))
                    {
                        _MenuLateral.AcaoMouseAnterior = _MenuLateral.AcaoMouse;
                        _MenuLateral.AcaoMouse = clMenuLateral.e_EstatosMouse.MenuContext;
                    }
                }
                else
                    if (e.Button == MouseButtons.Left)
                    {
                        _ControleBase.FormularioExperimento.Shake.ResetarShake();
                        if (_MouseDentroAreaUtil)
                        {

                            _EstatosBotoesMouse |= e_EstatosBotoesMouse.Left;
                            // Left pressed while Right is held cycles to the next side-menu tool
                            // instead of starting a drag.
                            if (TestFlag(_EstatosBotoesMouse, e_EstatosBotoesMouse.Right))
                            {
                                _MenuLateral.EscolherProximoBotao();
                                _MenuLateral._PontoCliqueInicial.X = e.X;
                                _MenuLateral._PontoCliqueInicial.Y = e.Y;
                                _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(MudarCursor);
                                return true;
                            }
                            else
                            {
                                // An "Iniciar" zoom tool becomes the active drag and records its
                                // start point. Pan only records the start point.
                                switch (_MenuLateral.AcaoMouse)
                                {
                                    case clMenuLateral.e_EstatosMouse.IniciarZoomArea:
                                        _MenuLateral.AcaoMouse = clMenuLateral.e_EstatosMouse.ZoomArea;
                                        _MenuLateral._PontoCliqueInicial.X = e.X;
                                        _MenuLateral._PontoCliqueInicial.Y = e.Y;
                                        break;
                                    case clMenuLateral.e_EstatosMouse.IniciarZoomVertical:
                                        _MenuLateral.AcaoMouse = clMenuLateral.e_EstatosMouse.ZoomVertical;
                                        _MenuLateral._PontoCliqueInicial.X = e.X;
                                        _MenuLateral._PontoCliqueInicial.Y = e.Y;
                                        break;
                                    case clMenuLateral.e_EstatosMouse.IniciarZoomHorizontal :
                                        _MenuLateral.AcaoMouse = clMenuLateral.e_EstatosMouse.ZoomHorizontal;
                                        _MenuLateral._PontoCliqueInicial.X = e.X;
                                        _MenuLateral._PontoCliqueInicial.Y = e.Y;
                                        break;
                                    case clMenuLateral.e_EstatosMouse.Pan:
                                        _MenuLateral._PontoCliqueInicial.X = e.X;
                                        _MenuLateral._PontoCliqueInicial.Y = e.Y;
                                        break;
                                }
                            }

                        }
                        Vector3 l_Posicao = ControleGrafico.GetPickedPosition(ViewPort, new Vector2(e.X, e.Y));
                        // Builds a debug string with the screen point, world point and real time
                        // and value, then queues the label update.
                        _TextoPlotarClick = "(" + e.X.ToString() + ";" + e.Y.ToString() + ") (" + l_Posicao.X.ToString() + ";" + l_Posicao.Y.ToString() + ")" + 
                            "(" + RetornarTempo(_ControleGrafico.GetPickedPosition(ViewPort, new Vector2(e.X, 0)).X) +";" + ((l_Posicao.Y) * Grades.MultiplicadorDivisaoHorizontalWorld)+ ")";
                        _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(MontarTextoClick);
                    }
                _MenuLateral.MouseDown(sender, e);
                // In edit mode the first marker that accepts the press takes over the cursor and
                // ends processing.
                if (_MenuLateral.ModoEdicao)
                {
                    for (int i = 0; i < _Marcacoes.Count; i++)
                    {
                        if (_Marcacoes[i].MouseDown(sender, e))
                        {
                            _Cursor = _Marcacoes[i].Cursor;
                            return true;
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            if (_Cursor != Cursors.Default)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Executa a rotina quando o botao do mouse é liberado
        /// </summary>
        /// <param name="sender">Contole que chamou esta rotina</param>
        /// <param name="e">Dados do evento</param>
        /// <returns>Indica se os pontos do mouse podem ser usados por outros eventos protegidos</returns>
        public bool MouseUp(object sender, MouseEventArgs e)
        {
            try
            {
                // Releasing the middle button restores the tool that was active before central pan
                // and stops the camera's drift velocity.
                if (e.Button == MouseButtons.Middle)
                {
                    _EstatosBotoesMouse &= ~e_EstatosBotoesMouse.Middle;
                    _MenuLateral.AcaoMouse = _MenuLateral.AcaoMouseAnterior;
                    _MenuLateral.AcaoMouseAnterior = clMenuLateral.e_EstatosMouse.Acao;
                    MudarCursor();
                    ViewPort._Camera.Velocidade.X = 0;
                    ViewPort._Camera.Velocidade.Y = 0;
                    _ControleBase.FormularioExperimento.Shake.ResetarShake();
                    return true;
                }
                else
                if (e.Button == MouseButtons.Right)
                {
                    _ControleBase.FormularioExperimento.Shake.ResetarShake();
                    _EstatosBotoesMouse &= ~e_EstatosBotoesMouse.Right;
                    // With no marker placement pending, a right click on its own opens the
                    // configuration dialog at the pointer. Right released while Left is held
                    // cancels the current action. When a placement is pending, the right click
                    // cancels it.
                    if (_MouseCancelar == null || !_MouseCancelar.Plotar)
                    {
                        if (!TestFlag(_EstatosBotoesMouse, e_EstatosBotoesMouse.Left))
                        {
                            if (_MenuLateral.AcaoMouse == clMenuLateral.e_EstatosMouse.MenuContext)
                            {
                                _MenuLateral.AcaoMouse = _MenuLateral.AcaoMouseAnterior;
                                frmConfigExperimento frmConfig;
                                frmConfig = new frmConfigExperimento(this);
                                System.Drawing.Point l_Posicao;
                                l_Posicao = new System.Drawing.Point(e.X, e.Y);
                                frmConfig.Location = (sender as ctrlXNAControl).PointToScreen(l_Posicao);


                                if (frmConfig.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                                {
                                    //caso tenha modificado os dados do grafico, salva-os no undo
                                    if ((Grades.ValorDivisao != frmConfig.ValorDivisao) ||
                                        (Grades.TempoDivisao != frmConfig.TempoPorDivisao))
                                    {
                                        // An undo entry is pushed only when the time or value
                                        // scale actually changed.
                                        CriarUndo();
                                    }
                                    // The camera is saved in real time and value so Resetando can
                                    // find the same spot under the new scale.
                                    _PosicaoAntigaCamera.X = RetornarTempo(ViewPort._Camera.Position.X);
                                    _PosicaoAntigaCamera.Y = ViewPort._Camera.Position.Y / Grades.MultiplicadorDivisaoHorizontalWorld;

                                    Grades.TempoDivisao = frmConfig.TempoPorDivisao;
                                    Grades.ValorDivisao = frmConfig.ValorDivisao;
                                    Grades.PlotarGradeVertical = frmConfig.PlotarGridVertical;
                                    Grades.PlotarGradeHorizontal = frmConfig.PlotarGridHorizontal;
                                    // The vertical scale labels are the ones drawn on horizontal
                                    // grid lines, so PlotarEscalaVertical drives
                                    // _PlotarTextoHorizontal and the reverse for the horizontal
                                    // scale.
                                    _PlotarTextoHorizontal = frmConfig.PlotarEscalaVertical;
                                    _PlotarTextoVertical = frmConfig.PlotarEscalaHorizontal;
                                    _PlotarUnidadeMedida = frmConfig.PlotarUnidadeVertical;
                                    Grades.PlotarBordas = frmConfig.PlotarBordas;
                                    _PlotarEmLinha = frmConfig.Tracado;
                                    _PlotarLinhaZero = frmConfig.PlotarLinhaZero;
                                    _PlotarMarcacoes = frmConfig.PlotarMarcacoes;
                                    _PlotarPausas = frmConfig.PlotarPausas;
                                    _PlotarOutros = frmConfig.PlotarOutros;
                                    // A plot with its own viewport queues a reset of the owning
                                    // node's plot. With an external viewport the owner is notified
                                    // through ConfiguracoesAlteradas.
                                    if (!UsarViewPortExterno)
                                    {
                                        _ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(ControleBase._Plotagem));
                                    }
                                    else
                                    {
                                        _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(InvokeConfiguracoesAlteradas);
                                    }
                                }
                                return true;
                            }
                        }
                        else
                        {
                            _MenuLateral.CancelarAcaoAtual();
                        }
                    }
                    else
                    {
                        CancelarAdicaoMarcacao();
                    }
                }
                else
                if (e.Button == MouseButtons.Left)
                {
                    _ControleBase.FormularioExperimento.Shake.ResetarShake();
                    _EstatosBotoesMouse &= ~e_EstatosBotoesMouse.Left;
                    // Releasing left after a zoom drag queues the zoom with the release point.
                    // Without a zoom rectangle the action is cancelled.
                    if (_MenuLateral.TexturaZoom != null)
                    {
                        switch (_MenuLateral.AcaoMouse)
                        {
                            case clMenuLateral.e_EstatosMouse.ZoomArea:
                            case clMenuLateral.e_EstatosMouse.ZoomHorizontal:
                            case clMenuLateral.e_EstatosMouse.ZoomVertical:
                                _ControleBase.FormularioExperimento.AdicionarAcaoSincronaParametros(new frmExperimento.ParametrosFloatFloatGeralHandler(EfetuarZoomAreas), e.X, e.Y);
                                return true;
                        }
                    }
                    else
                    {
                        _MenuLateral.CancelarAcaoAtual();
                    }
                }
                _MenuLateral.MouseUp(sender, e);
                if (_MenuLateral.ModoEdicao)
                {
                    for (int i = 0; i < _Marcacoes.Count; i++)
                    {
                        if (_Marcacoes[i].MouseUp(sender, e))
                        {
                            _Cursor = _Marcacoes[i].Cursor;
                            return true;
                        }
                    }

                }
            }
            catch (Exception)
            {
            }
            if (_Cursor != Cursors.Default)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Executa a rotina quando o mouse é movido por cima do controle
        /// </summary>
        /// <param name="sender">Contole que chamou esta rotina</param>
        /// <param name="e">Dados do evento</param>
        /// <returns>Indica se os pontos do mouse podem ser usados por outros eventos protegidos</returns>
        public bool MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Border flags and the coordinate text are refreshed on every move, before any
                // tool logic.
                MouseDentroAreaUtil(e.X, e.Y);
                Vector3 l_Posicao = _ControleGrafico.GetPickedPosition(ViewPort, new Vector2(e.X, e.Y));
                _TextoPosicaoMouse = " X: " + UsoGeral.FormatarTempo(RetornarTempo(l_Posicao.X), true);
                _TextoPosicaoMouse +=  " Y: " + (l_Posicao.Y / Grades.MultiplicadorDivisaoHorizontalWorld).ToString("#,##0.000");
                _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(MontarTextoMouse);

                switch(_MenuLateral.AcaoMouse)
                {
                    // Central pan sets camera drift instead of moving directly. Outside the dead
                    // zone each axis speed is the distance from the centre divided by 5. For
                    // example, pressing at (100, 100) and moving to (160, 100) gives X speed 12
                    // and Y speed 0. Y is reversed because screen Y grows downward.
                    case clMenuLateral.e_EstatosMouse.PanCentral:
                        {
                            Vector3 l_PontoPan = new Vector3();
                            bool l_DentroSuperior;
                            bool l_DentroInferior;
                            l_DentroSuperior = e.X < _RetanguloPan.SuperiorDireito.X && e.X > _RetanguloPan.SuperiorEsquerdo.X;
                            l_DentroInferior = e.Y > _RetanguloPan.SuperiorEsquerdo.Y && e.Y < _RetanguloPan.InferiorDireito.Y;
                            if (!l_DentroSuperior)
                            {
                                l_PontoPan.X = e.X - _RetanguloPan.Centro.X;
                            }
                            if (!l_DentroInferior)
                            {
                                l_PontoPan.Y = _RetanguloPan.Centro.Y - e.Y;
                            }
                            if (l_PontoPan.X != ViewPort._Camera.Velocidade.X ||
                                l_PontoPan.Y != ViewPort._Camera.Velocidade.Y)
                            {
                                ViewPort._Camera.Velocidade.X = l_PontoPan.X / 5;
                                ViewPort._Camera.Velocidade.Y = l_PontoPan.Y / 5;
                            }
                            return true;
                        }
                    case clMenuLateral.e_EstatosMouse.ZoomHorizontal:
                        {
                            if (!TestFlag(_EstatosBotoesMouse, e_EstatosBotoesMouse.Right))
                            {
                                if (TestFlag(_EstatosBotoesMouse, e_EstatosBotoesMouse.Left))
                                {
                                    // The drag point is clamped to the inner edge of the left or
                                    // right border, so the zoom rectangle stays inside the plot
                                    // area.
                                    if (_MouseDentroBordaEsquerda)
                                    {
                                        _MenuLateral._PontoCliqueCorrente.X = ViewPort._Viewport.X + Bordas.Esquerda;
                                    }
                                    else
                                        if (_MouseDentroBordaDireita)
                                        {
                                            _MenuLateral._PontoCliqueCorrente.X = ViewPort._Viewport.X + ViewPort._Viewport.Width - Bordas.Direita;
                                        }
                                        else
                                        {
                                            _MenuLateral._PontoCliqueCorrente.X = e.X;
                                        }
                                    _MenuLateral._PontoCliqueCorrente.Y = e.Y;
                                    _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(_MenuLateral.GerarTexturaZoomHorizontal);
                                    return true;
                                }
                            }
                            break;
                        }
                    case clMenuLateral.e_EstatosMouse.ZoomVertical:
                        {
                            if (!TestFlag(_EstatosBotoesMouse, e_EstatosBotoesMouse.Right))
                            {
                                if (TestFlag(_EstatosBotoesMouse, e_EstatosBotoesMouse.Left))
                                {
                                    _MenuLateral._PontoCliqueCorrente.X = e.X;
                                    if (_MouseDentroBordaSuperior)
                                    {
                                        _MenuLateral._PontoCliqueCorrente.Y = ViewPort._Viewport.Y + Bordas.Superior;
                                    }
                                    else
                                        if (_MouseDentroBordaInferior)
                                        {
                                            _MenuLateral._PontoCliqueCorrente.Y = ViewPort._Viewport.Y + ViewPort._Viewport.Height - Bordas.Inferior;
                                        }
                                        else
                                        {
                                            _MenuLateral._PontoCliqueCorrente.Y = e.Y;
                                        }
                                    _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(_MenuLateral.GerarTexturaZoomVertical);
                                    return true;
                                }
                            }
                            break;
                        }
                    case clMenuLateral.e_EstatosMouse.ZoomArea:
                        {
                            if (!TestFlag(_EstatosBotoesMouse, e_EstatosBotoesMouse.Right))
                            {
                                if (TestFlag(_EstatosBotoesMouse, e_EstatosBotoesMouse.Left))
                                {
                                    if (_MouseDentroBordaEsquerda)
                                    {
                                        _MenuLateral._PontoCliqueCorrente.X = ViewPort._Viewport.X + Bordas.Esquerda;
                                    }
                                    else
                                        if (_MouseDentroBordaDireita)
                                        {
                                            _MenuLateral._PontoCliqueCorrente.X = ViewPort._Viewport.X + ViewPort._Viewport.Width - Bordas.Direita;
                                        }
                                        else
                                        {
                                            _MenuLateral._PontoCliqueCorrente.X = e.X;
                                        }
                                    if (_MouseDentroBordaSuperior)
                                    {
                                        _MenuLateral._PontoCliqueCorrente.Y = ViewPort._Viewport.Y + Bordas.Superior;
                                    }
                                    else
                                        if (_MouseDentroBordaInferior)
                                        {
                                            _MenuLateral._PontoCliqueCorrente.Y = ViewPort._Viewport.Y + ViewPort._Viewport.Height - Bordas.Inferior;
                                        }
                                        else
                                        {
                                            _MenuLateral._PontoCliqueCorrente.Y = e.Y;
                                        }
                                    _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(_MenuLateral.GerarTexturaZoomArea);
                                    return true;
                                }
                            }
                            break;
                        }
                    case clMenuLateral.e_EstatosMouse.Pan:
                        {
                            if (!TestFlag(_EstatosBotoesMouse, e_EstatosBotoesMouse.Right))
                            {
                                if (TestFlag(_EstatosBotoesMouse, e_EstatosBotoesMouse.Left))
                                {
                                    // Moves the camera by the world distance between the last and
                                    // current pointer positions. The start point is then replaced
                                    // with the current one, so each move applies only its own
                                    // delta.
                                    Vector3 l_PontoInicial = _ControleGrafico.GetPickedPosition(ViewPort,
                                        new Vector2(_MenuLateral._PontoCliqueInicial.X, _MenuLateral._PontoCliqueInicial.Y));
                                    Vector3 l_PontoMover = _ControleGrafico.GetPickedPosition(ViewPort,
                                        new Vector2(e.X, e.Y));
                                    float l_X = l_PontoInicial.X - l_PontoMover.X;
                                    float l_Y = l_PontoInicial.Y - l_PontoMover.Y;
                                    l_X += ViewPort._Camera.Position.X;
                                    l_Y += ViewPort._Camera.Position.Y;
                                    lock (ViewPort._Camera)
                                    {
                                        ViewPort._Camera.PosicionarCamera(l_X, l_Y, true);
                                    }
                                    _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(CameraMoved);
                                    // Referenced signals are queued for reset so they follow this
                                    // pan.
                                    AtualizandoReferenciados();
                                    ForcarCameraMoved = true;
                                    _MenuLateral._PontoCliqueInicial.X = e.X;
                                    _MenuLateral._PontoCliqueInicial.Y = e.Y;
                                    return true;
                                }
                            }
                            break;
                        }
                }
                // Leaving the usable area restores the default cursor. Back inside with an active
                // tool, the tool cursor is recreated.
                if (!_MouseDentroAreaUtil && _Cursor != Cursors.Default)
                {
                    _Cursor = Cursors.Default;
                }
                else if (_Cursor == Cursors.Default)
                {
                    if (_MenuLateral.AcaoMouse != clMenuLateral.e_EstatosMouse.Acao)
                    {
                        _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(MudarCursor);
                    }
                }
                _MenuLateral.MouseMove(sender, e);
                if (_MenuLateral.ModoEdicao)
                {
                    for (int i = 0; i < _Marcacoes.Count; i++)
                    {
                        if (_Marcacoes[i].MouseMove(sender, e))
                        {
                            _Cursor = _Marcacoes[i].Cursor;
                            return true;
                        }
                    }
                    // A resize cursor left over from a marker hover is cleared when no marker
                    // claimed the move.
                    if (_Cursor == Cursors.SizeWE)
                    {
                        _Cursor = Cursors.Default;
                    }

                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
            if (_Cursor != Cursors.Default)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Executa a rotina quando o controle é shakado
        /// </summary>
        /// <param name="sender">Contole que chamou esta rotina</param>
        /// <returns>Indica se os pontos do mouse podem ser usados por outros eventos protegidos</returns>
        public bool MouseShaked(object sender)
        {
            // A shake cancels any active tool, returns to the plain Acao state and removes the
            // zoom rectangle.
            if (_MenuLateral.AcaoMouse != clMenuLateral.e_EstatosMouse.Acao)
            {
                _MenuLateral.AcaoMouse = clMenuLateral.e_EstatosMouse.Acao;
                _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(MudarCursor);
                _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(_MenuLateral.RemoverTexturaZoom);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Executa a rotina quando roda a aroda do mouse
        /// </summary>
        /// <param name="sender">Contole que chamou esta rotina</param>
        /// <param name="e">Dados do evento</param>
        /// <returns>Indica se os pontos do mouse podem ser usados por outros eventos protegidos</returns>
        public bool MouseWheel(object sender, MouseEventArgs e)
        {
            // The zoom runs later on the form's queue, carrying the wheel delta.
            _ControleBase.FormularioExperimento.AdicionarAcaoSincronaParametros(new frmExperimento.ParametrosIntGeralHandler(EfetuarZoomWheel), e.Delta);
            return true;
        }
        #endregion

        /// <summary>
        /// Cria as marcações no gráfico
        /// </summary>
        public void CriarMarcacoes()
        {
            // Rebuilds _Marcacoes one to one and in the same order as _MarcacoesOriginais, each at
            // its stored time. The old markers are disposed first. Without a channel the list
            // stays empty. An exception stops the loop and leaves the markers built so far.
            LimparMarcacoes();
            if (_CanalArquivo != null)
            {
                try
                {
                    for (int i = 0; i < _MarcacoesOriginais.Count; i++)
                    {
                        pltFaixa l_pltFaixa;
                        l_pltFaixa = new pltFaixa(_ControleBase);
                        l_pltFaixa.FaixaUnica = new clFaixa.s_Faixa();
                        l_pltFaixa.FaixaUnica.Formato = e_FormatoCalculoFaixa.Vertical;
                        l_pltFaixa.FaixaUnica.SetColor(Color.Blue);
                        l_pltFaixa.FaixaUnica.Texto = _MarcacoesOriginais[i].Texto;
                        l_pltFaixa.Carregando = true;
                        l_pltFaixa.SetReferencia(this);
                        l_pltFaixa.SetControleGrafico(_ControleGrafico);
                        if (_UsarViewPortExterno)
                        {
                            l_pltFaixa.ViewPortExterno = ViewPort;
                            l_pltFaixa.UsarViewPortExterno = true;
                        }
                        l_pltFaixa.PlotarTexto = true;
                        l_pltFaixa.FaixaUnica.Estatus = e_EstatusCalculoFaixa.Setado;
                        l_pltFaixa.IndexCanalReferencia = ((ISinal)_ControleBase).RetornarIndexSinal(this);
                        l_pltFaixa.Carregando = false;
                        l_pltFaixa.SetValue(_MarcacoesOriginais[i].Tempo);
                        l_pltFaixa.Resetar();
                        _ControleBase.FormularioExperimento.RemoverPlotagemResetar(l_pltFaixa);
                        _Marcacoes.Add(l_pltFaixa);
                        l_pltFaixa.FaixaSetada += Faixas_FaixaSetada;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Called when an existing marker is dragged to a new time. The data at the same index is
        /// removed, its time updated and reinserted in sorted order using the rule in
        /// CriandoNovaMarcacao. A rebuild of the plotted markers is then queued.
        /// </summary>
        void Faixas_FaixaSetada(object sender)
        {
            for (int i = 0; i < _Marcacoes.Count; i++)
            {
                if (_Marcacoes[i] == sender as pltFaixa)
                {
                    float l_Tempo = _Marcacoes[i].FaixaUnica.TempoI;
                    DadosMarcacao l_DadosMarcacao = _MarcacoesOriginais[i];
                    _MarcacoesOriginais.RemoveAt(i);
                    l_DadosMarcacao.Tempo = l_Tempo;
                    for (int j = 0; j <= _MarcacoesOriginais.Count; j++)
                    {
                        if (j < _MarcacoesOriginais.Count && _MarcacoesOriginais[j].Tempo > l_DadosMarcacao.Tempo)
                        {
                            _MarcacoesOriginais.Insert(j, l_DadosMarcacao);
                            break;
                        }
                        else
                            if (j >= _MarcacoesOriginais.Count - 1)
                            {
                                _MarcacoesOriginais.Add(l_DadosMarcacao);
                                break;
                            }
                    }
                    _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(CriarMarcacoes);
                    return;
                }
            }
        }

        /// <summary>
        /// Efetua o zoom de área
        /// </summary>
        /// <param name="X">Posicao X de parada</param>
        /// <param name="Y">Posicao Y de parada</param>
        private void EfetuarZoomAreas(float X, float Y)
        {
            // Zooms to the dragged rectangle. The new camera centre is the midpoint of the press
            // and release points. Scales change only on the axes the tool affects, according to
            // how the usable area compares with the rectangle's size. Afterwards the plot is
            // reset, the camera is re-centred and the action is cancelled.
            if (_MenuLateral.TexturaZoom != null)
            {
                Vector3 l_CentroCamera;
                CriarUndo();
                l_CentroCamera = _ControleGrafico.GetPickedPosition(ViewPort, new Vector2(_MenuLateral._PontoCliqueInicial.X + (X - _MenuLateral._PontoCliqueInicial.X) / 2,
                    _MenuLateral._PontoCliqueInicial.Y + (Y - _MenuLateral._PontoCliqueInicial.Y) / 2));
                
                // The centre is converted to real time and value so it can be placed again after
                // the scale changes.
                l_CentroCamera.X = RetornarTempo(l_CentroCamera.X);
                l_CentroCamera.Y = l_CentroCamera.Y / Grades.MultiplicadorDivisaoHorizontalWorld;
                float l_XInicio = ViewPort._Viewport.X;
                float l_YInicio = ViewPort._Viewport.Y;
                float l_XFim = l_XInicio + ViewPort._Viewport.Width;
                float l_YFim = l_YInicio + ViewPort._Viewport.Height;

                //menor x possivel da plotagem
                if (_PlotarBordas)
                {
                    if (Bordas.PlotarBordaEsquerda)
                    {
                        l_XInicio += Bordas.Esquerda;
                    }
                    if (Bordas.PlotarBordaSuperior)
                    {
                        l_YInicio += Bordas.Superior;
                    }
                    if (Bordas.PlotarBordaDireita)
                    {
                        l_XFim -= Bordas.Direita;
                    }
                    if (Bordas.PlotarBordaInferior)
                    {
                        l_YFim -= Bordas.Inferior;
                    }
                }
                Vector3 l_Maior = _ControleGrafico.GetPickedPosition(ViewPort, new Vector2(l_XInicio, l_YInicio));
                Vector3 l_Menor = _ControleGrafico.GetPickedPosition(ViewPort, new Vector2(l_XFim, l_YFim));

                //area de demarcacao do zoom (unidades do world)

                //pontoEsqBaixo
                Vector3 l_Maior2 = _ControleGrafico.GetPickedPosition(ViewPort, _MenuLateral.PosicaoTextura);
                //pontoDirCima
                Vector3 l_Menor2 = _ControleGrafico.GetPickedPosition(ViewPort, new Vector2(_MenuLateral.PosicaoTextura.X +
                    _MenuLateral.TexturaZoom.Width, _MenuLateral.PosicaoTextura.Y + _MenuLateral.TexturaZoom.Height));

                // The rectangle's world size. Y is taken as top minus bottom because world Y grows
                // upward while screen Y grows downward.
                SizeF l_AreaPlotagem = new SizeF(l_Menor2.X - l_Maior2.X, l_Maior2.Y - l_Menor2.Y);
                SizeF l_AreaDemarcacaoWorld = new SizeF(l_Menor.X - l_Maior.X, l_Maior.Y - l_Menor.Y);


                //area depois de resizada
                float l_NovaQtdePorDivisaoX = l_AreaDemarcacaoWorld.Width * Grades.MultiplicadorDivisaoVerticalWorld / l_AreaPlotagem.Width;
                float l_NovaQtdePorDivisaoY = l_AreaDemarcacaoWorld.Height * Grades.MultiplicadorDivisaoHorizontalWorld / l_AreaPlotagem.Height;

                //ajustes ao zoom
                if (_MenuLateral.AcaoMouse == clMenuLateral.e_EstatosMouse.ZoomArea ||
                    _MenuLateral.AcaoMouse == clMenuLateral.e_EstatosMouse.ZoomHorizontal)
                {
                    Grades.TempoDivisao = Grades._EspacoEntreLinhasVerticais / l_NovaQtdePorDivisaoX;
                }

                if (_MenuLateral.AcaoMouse == clMenuLateral.e_EstatosMouse.ZoomArea ||
                    _MenuLateral.AcaoMouse == clMenuLateral.e_EstatosMouse.ZoomVertical)
                {
                    Grades.ValorDivisao = Grades._EspacoEntreLinhasHorizontais / l_NovaQtdePorDivisaoY;
                }
                
                AtualizandoReferenciados();

                Resetar();

                //atualiza a posicao da camera
                if (_MenuLateral.AcaoMouse == clMenuLateral.e_EstatosMouse.ZoomArea ||
                    _MenuLateral.AcaoMouse == clMenuLateral.e_EstatosMouse.ZoomHorizontal)
                {
                    PosicionarTempo(l_CentroCamera.X);
                }

                if (_MenuLateral.AcaoMouse == clMenuLateral.e_EstatosMouse.ZoomArea ||
                    _MenuLateral.AcaoMouse == clMenuLateral.e_EstatosMouse.ZoomVertical)
                {
                    PosicionarValor(l_CentroCamera.Y);
                }

                
                CameraMoved();
            }
            _MenuLateral.CancelarAcaoAtual();
            // Runs even when no rectangle existed, so the owner always redraws or is notified.
            if (!UsarViewPortExterno)
            {
                _ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(ControleBase._Plotagem));
            }
            else
            {
                _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(InvokeConfiguracoesAlteradas);
            }
        }

        /// <summary>
        /// Efetua o zoom atraves da rodela do mouse
        /// </summary>
        /// <param name="Delta">Direção que a rodela rodou</param>
        private void EfetuarZoomWheel(int Delta)
        {
           // Wheel zoom that keeps the camera on the same real time and value. Delta is negated,
           // so a positive delta lowers both the value and time per division.
           float l_Tempo = RetornarTempo(ViewPort._Camera.Position.X);
           float l_Valor = RetornarValor(ViewPort._Camera.Position.Y);
           
           float l_DivValor = Grades.ValorDivisao;
           float l_DiviVal = 100;
           float l_Del = Delta * -1;
           // The value step shrinks as ValorDivisao gets smaller. With delta 120 (l_Del -120), 5
           // falls by 1.2 to 3.8, 1.5 falls by 0.12 to 1.38 because 1.5 - 1.2 would drop below 1,
           // and 0.5 falls by 0.12 to 0.38.
           if (l_Del < 0)
           { 
               if (l_DivValor > 1)
               {
                   if ((l_DivValor + (float)l_Del / 100) < 1)
                   {
                       l_DiviVal = 1000;
                   }
               }
               else if (l_DivValor > 0.1f)
               {
                   l_DiviVal = 1000;
                   if ((l_DivValor + (float)l_Del / 1000) < 0.1f)
                   {
                       l_DiviVal = 10000;
                   }
               }
               else if (l_DivValor > 0.01f)
               {
                   l_DiviVal = 10000;
                   if ((l_DivValor + (float)l_Del / 10000) < 0.01f)
                   {
                       l_DiviVal = 100000;
                   }
               }
           }
           else
           {
               // On the way out, the finest step that would still leave the value below a
               // threshold is used. For example, 0.005 + 120/100000 stays under 0.01, so it rises
               // by 0.0012.
               if ((l_DivValor + (float)l_Del / 100000) < 0.01f)
               {
                   l_DiviVal = 100000;
               }
               else if ((l_DivValor + (float)l_Del / 10000) < 0.1f)
               {
                   l_DiviVal = 10000;
               }
               else if ((l_DivValor + (float)l_Del / 1000) < 1f)
               {
                   l_DiviVal = 1000;
               }
           }
           Grades.ValorDivisao += (float)l_Del / l_DiviVal;
           // Time per division moves by 1.2 per 120-unit notch and is held at a minimum of 1. The
           // value per division has a floor of 0.001.
           Grades.TempoDivisao += (float)l_Del / 100;
           if (Grades.TempoDivisao < 1)
               Grades.TempoDivisao = 1;
           if (Grades.ValorDivisao < 0.001f)
               Grades.ValorDivisao = 0.001f;
           Resetar();
           PosicionarTempo(l_Tempo);
           PosicionarValor(l_Valor);
           CameraMoved();
           
            if (!UsarViewPortExterno)
            {
                _ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(ControleBase._Plotagem));
            }
            else
            {
               _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(InvokeConfiguracoesAlteradas);
            }
        }

        /// <summary>
        /// Converte um valor do tempo para string
        /// </summary>
        /// <param name="Tempo">Tempo a ser convertido</param>
        /// <returns>Retorna o tempo no formato hh:mm:ss medidas de tempo</returns>
        public static String ConverterTempoEmString(double Tempo)
        {
            // Tempo is split using 3600000, 60000 and 1000 per hour, minute and second. For
            // example, 3723500 gives "01:02:03". Fractions of a second are truncated, and negative
            // inputs give negative fields such as "-01".
            long l_Horas;
            long l_Minutos;
            long l_Segundos;

            l_Horas = (long)(Tempo / 3600000);
            Tempo = Tempo % 3600000;
            l_Minutos = (long)(Tempo / 60000);
            Tempo = Tempo % 60000;
            l_Segundos = (long)(Tempo / 1000);

            return l_Horas.ToString("00") + ":" + l_Minutos.ToString("00") + ":" + (l_Segundos).ToString("00");
        }

        /// <summary>
        /// Retorna os dados de configuração deste sinal de plotagem do experimento
        /// </summary>
        /// <returns>retorna a string do schema</returns>
        public String Salvar()
        {
            //cria dataset
            DataSet l_Dados;
            // Stores one row in the embedded schema: time per division, value per division times
            // 1000 truncated, line mode, camera X and Y times 100 rounded, and the markers string.
            // The XML is turned into bytes by Encode() and then into a string. Carregar reverses
            // the scaling, so values finer than 0.001 and camera positions finer than 0.01 are
            // lost.
            String l_RetornarString;

            l_Dados = new DataSet();
            //carrega os dados do schema
            l_Dados.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schPltExperimento.xsd"));

            //seleciona a tabela da variavel
            DataRowCollection dr = l_Dados.Tables[0].Rows;
            //adiciona dados na tabela
            dr.Add(new object[]{Grades.TempoDivisao.ToString("0"),
                                ((int)(Grades.ValorDivisao * 1000)).ToString("0"),
                                _PlotarEmLinha,
                                Convert.ToInt32(_PosicaoCamera.X * 100).ToString(),
                                Convert.ToInt32(_PosicaoCamera.Y * 100).ToString(),
                                _MarcacoesOriginais.Salvar()});

            
            l_RetornarString = Criptografia.Criptografia.ConverterByteEmString(Criptografia.Criptografia.Encode().GetBytes(l_Dados.GetXml()));
            l_Dados.Dispose();
            l_Dados = null;
            return l_RetornarString;
        }

        /// <summary>
        /// carrega as configurações do sinal do experimento
        /// </summary>
        /// <param name="Dados">string com os dados de carregamento</param>
        public void Carregar(String Dados)
        {
            // Reads the string written by Salvar. Each column is applied only if present, and the
            // camera is placed at the loaded world position. Any failure is swallowed, possibly
            // after some settings have already been applied.
            if (Dados == null || Dados == "")
                return;

            try
            {
                //Descriptograda a string
                byte[] l_byte = Criptografia.Criptografia.ConverterStringEmBytes(Dados);
                MemoryStream l_Stream = new MemoryStream(l_byte);
                DataSet l_Dados = new DataSet();
                l_Dados.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schPltExperimento.xsd"));
                l_Dados.ReadXml(l_Stream);

                if (l_Dados.Tables[0].Rows.Count > 0)
                {
         
                    if (clTreeNode.ExisteColuna(l_Dados,"tempo"))
                    {
                        Grades.TempoDivisao = float.Parse(l_Dados.Tables[0].Rows[0]["tempo"].ToString());
                    }

                   if (clTreeNode.ExisteColuna(l_Dados,"valor"))
                    {
                        Grades.ValorDivisao = float.Parse(l_Dados.Tables[0].Rows[0]["valor"].ToString()) / 1000;
                    }

                   if (clTreeNode.ExisteColuna(l_Dados,"tracado"))
                    {
                        _PlotarEmLinha = bool.Parse(l_Dados.Tables[0].Rows[0]["tracado"].ToString());
                    }

                   if (clTreeNode.ExisteColuna(l_Dados,"camerax"))
                    {
                        _PosicaoCamera.X = float.Parse(l_Dados.Tables[0].Rows[0]["camerax"].ToString()) / 100;
                    }

                   if (clTreeNode.ExisteColuna(l_Dados,"cameray"))
                    {
                        _PosicaoCamera.Y = float.Parse(l_Dados.Tables[0].Rows[0]["cameray"].ToString()) / 100;
                    }

                   if (clTreeNode.ExisteColuna(l_Dados, "marcacoes"))
                   {
                       _MarcacoesOriginais.Carregar(l_Dados.Tables[0].Rows[0]["marcacoes"].ToString());
                   }

                        ViewPort._Camera.PosicionarCamera(_PosicaoCamera.X, _PosicaoCamera.Y);

                        // Cleared so the next reset keeps the loaded camera instead of jumping to
                        // the first point.
                        _PosicionarPrimeiroPonto = false;
                }
                l_Dados.Dispose();
                l_Dados = null;
                l_Stream.Close();
                l_Stream.Dispose();
                l_Stream = null;
            }
            catch
            {
            }
        }

        private void CriarUndo()
        {
            // The camera snapshot comes from PosicaoCamera, which is the position recorded by the
            // last full CameraMoving pass.
            _UndoZoom.Add(new clUndoZoom(Grades.TempoDivisao, Grades.ValorDivisao, new float[]{PosicaoCamera.X, PosicaoCamera.Y, 0}));
            _MenuLateral.BotaoUndo.Enable = true;
        }

        /// <summary>
        /// Pops the latest snapshot, restores both scales and the camera, then resets this plot or
        /// notifies the owner when an external viewport is used. The undo button stays enabled only
        /// while entries remain.
        /// </summary>
        private void ExecutarUndo()
        {
            if (_UndoZoom.Count > 0)
            {
                clUndoZoom l_Undo;

                l_Undo = _UndoZoom[_UndoZoom.Count - 1];
                _UndoZoom.RemoveAt(_UndoZoom.Count - 1);

                Grades.TempoDivisao = l_Undo.EscalaHorizontal;
                Grades.ValorDivisao = l_Undo.EscalaVertical;
                ViewPort._Camera.PosicionarCamera(l_Undo.CentroCamera[0], l_Undo.CentroCamera[1]);

                if (!UsarViewPortExterno)
                {
                    Resetar();
                }
                else
                {
                    InvokeConfiguracoesAlteradas();
                }

                _MenuLateral.BotaoUndo.Enable = _UndoZoom.Count > 0;
            }
        }

        /// <summary>
        /// Replaces _MarcacoesOriginais with a Clone of each marker in the current channel, or
        /// leaves it empty when there is no channel.
        /// </summary>
        public void GerarMarcacoesOriginais()
        {
            _MarcacoesOriginais.Clear();
            if (_CanalArquivo != null)
            {
                foreach (DadosMarcacao l_Marcacao in _CanalArquivo.Marcacoes)
                {
                    _MarcacoesOriginais.Add(l_Marcacao.Clone());
                }
            }
        }

        public void SetLimiteCamera()
        {
            ViewPort._Camera.SetLimiteCamera(_LimiteCamera);
        }

        /// <summary>
        /// Converts real time to world X through the segment offsets and moves the camera there,
        /// keeping its current Y.
        /// </summary>
        public void PosicionarTempo(float Tempo)
        {
            float l_Posicao;

            l_Posicao = RetornarPosicaoWorld(Tempo);
            ViewPort._Camera.PosicionarCamera(l_Posicao, ViewPort._Camera.Position.Y);
        }

        public void PosicionarValor(float Valor)
        {
            // Value to world Y. The camera's X is kept.
            ViewPort._Camera.PosicionarCamera(ViewPort._Camera.Position.X, Valor * Grades.MultiplicadorDivisaoHorizontalWorld);
        }

        /// <summary>
        /// Limpa a variavel de marcacao desta plotagem
        /// </summary>
        private void LimparMarcacoes()
        {
            // Each removed marker is disposed as it leaves the list.
            if (_Marcacoes != null)
            {
                while (_Marcacoes.Count > 0)
                {
                    pltFaixa l_Faixa;
                    l_Faixa = _Marcacoes[0];
                    _Marcacoes.RemoveAt(0);
                    l_Faixa.Dispose();
                    l_Faixa = null;
                }
            }
        }

        /// <summary>
        /// Releases markers, texts, grid, side menu and marker data, then forces a garbage
        /// collection. _MenuLateral must exist, because its handler is removed without a null
        /// check.
        /// </summary>
        internal override void Dispose()
        {
            LimparMarcacoes();
            _Marcacoes = null;
            if (_Pausa != null)
            {
                _Pausa.Clear();
                _Pausa = null;
            }
            if (_DeslocamentoTempo != null)
            {
                _DeslocamentoTempo.Clear();
                _DeslocamentoTempo = null;
            }
            ConfiguracoesAlteradas = null;
            if (Grades != null)
            {
                Grades.Dispose();
            }
            Grades = null;
            LinhaZero = null;
            if (_TextosGradeVertical != null)
            {
                _TextosGradeVertical.Dispose();
            }
            _TextosGradeVertical = null;
            if (_TextosGradeHorizontal != null)
            {
                _TextosGradeHorizontal.Dispose();
            }
            _TextosGradeHorizontal = null;
            if (_TextoClick != null)
            {
                _TextoClick.Dispose();
                _TextoClick = null;
            }
            _Teste = null;
            _ParamFator = null;
            _ParamCor = null;
            _ParamDeslocar = null;
            _MenuLateral.onMenuClicado -= _MenuLateral_onMenuClicado;
            _MenuLateral.Dispose();
            _MenuLateral = null;
            TrechoMemoria = null;
            _CanalArquivo = null;
            _MarcacoesOriginais.Clear();
            _MarcacoesOriginais = null;
            while(_UndoZoom.Count > 0)
            {
                clUndoZoom l_Undo;
                l_Undo = _UndoZoom[0];
                _UndoZoom.RemoveAt(0);
            }
            AtualizarScroll = null;
            base.Dispose();
            System.GC.Collect();
        }

        private void MontarTextoMouse()
        {
            // The coordinate text is placed at the top of the viewport.
            _TextoMouse.Resetar();
            try
            {
                _TextoMouse.Add(_TextoPosicaoMouse, new Vector2(0, 0));
                _TextoMouse._Textos[0].Posicao.Y = ViewPort._Viewport.Y;
            }
            catch { }
        }

        private void MontarTextoClick()
        {
            _TextoClick.Resetar();
            try
            {
                // The click text is placed just above the top border: viewport Y plus top border
                // minus the text's height.
                float l_Posicao = ViewPort._Viewport.Y + Bordas.Superior - _TextoClick.Add(_TextoPlotarClick, new Vector2(0, 0)).Y;
                _TextoClick._Textos[0].Posicao.Y = l_Posicao;
            }
            catch { }
        }
        /// <summary>
        /// indica os sinais que deverão indicar o cursor em seu grafico 
        /// </summary>
        private void AtualizandoReferenciados()
        {
            // Queues a reset for every tree node that the form lists as referencing this node's
            // text, so their cursors follow this plot. Errors are swallowed.
            if (_AtualizarReferenciados)
            {
                try
                {
                    List<clTreeNode> l_Sinais;

                    l_Sinais = _ControleBase.FormularioExperimento.ListarNodeReferenciado(_ControleBase.TreeView.Nodes, _ControleBase.Text);
                    while (l_Sinais.Count > 0)
                    {
                        _ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(l_Sinais[0]._Plotagem));
                        l_Sinais.RemoveAt(0);
                    }
                    l_Sinais = null;
                }
                catch { }
            }
        }

        /// <summary>
        /// Each flag marks the pointer as inside one border band. The usable area is the rectangle
        /// where none of them is set.
        /// </summary>
        private void MouseDentroAreaUtil(int X, int Y)
        {
            _MouseDentroBordaSuperior = Y < ViewPort._Viewport.Y + Bordas.Superior;
            _MouseDentroBordaDireita = X > ViewPort._Viewport.X + ViewPort._Viewport.Width - Bordas.Direita;
            _MouseDentroBordaInferior = Y > ViewPort._Viewport.Y + ViewPort._Viewport.Height - Bordas.Inferior;
            _MouseDentroBordaEsquerda = X < ViewPort._Viewport.X + Bordas.Esquerda;
            _MouseDentroAreaUtil = 
                   !(_MouseDentroBordaEsquerda) 
                && !(_MouseDentroBordaSuperior)
                && !(_MouseDentroBordaDireita)
                && !(_MouseDentroBordaInferior);
        }

        protected override void ViewportAlterado()
        {
            if (_MenuLateral != null)
            {
                if (_ControleGrafico != null)
                {
                    if (ViewPort != null)
                    {
                        _MenuLateral.AtualizarPosicoes(ViewPort);
                    }
                }
            }
        }

        /// <summary>
        /// Picks the cursor for the current tool. Choosing any zoom or pan tool also cancels a
        /// pending marker placement. Any other state resets the cursor and cancels the menu's
        /// action and zoom rectangle.
        /// </summary>
        private void MudarCursor()
        {
            try
            {
                switch (_MenuLateral.AcaoMouse)
                {
                    case clMenuLateral.e_EstatosMouse.ZoomArea:
                    case clMenuLateral.e_EstatosMouse.IniciarZoomArea:
                        _Cursor = UsoGeral.AdvancedCursors.Create("Cursors/ZoomArea.ani");
                        CancelarAdicaoMarcacao();
                        break;
                    case clMenuLateral.e_EstatosMouse.ZoomHorizontal:
                    case clMenuLateral.e_EstatosMouse.IniciarZoomHorizontal:
                        _Cursor = UsoGeral.AdvancedCursors.Create("Cursors/ZoomH.ani");
                        CancelarAdicaoMarcacao();
                        break;
                    case clMenuLateral.e_EstatosMouse.ZoomVertical:
                    case clMenuLateral.e_EstatosMouse.IniciarZoomVertical:
                        _Cursor = UsoGeral.AdvancedCursors.Create("Cursors/ZoomV.ani");
                        CancelarAdicaoMarcacao();
                        break;
                    case clMenuLateral.e_EstatosMouse.Pan:
                        _Cursor = UsoGeral.AdvancedCursors.Create("Cursors/Pan.cur");
                        CancelarAdicaoMarcacao();
                        break;
                    default:
                        _Cursor = Cursors.Default;
                        _MenuLateral.CancelarAcaoAtual();
                        _MenuLateral.RemoverZoom();
                        break;
                }
            }
            catch { }
        }

        /// <summary>
        /// Treats IndexPonto as a running index across all segments and subtracts each segment's
        /// point count until the index falls inside one. With counts [100, 50], index 120 is point
        /// 20 of segment 1. An index beyond the total moves nothing.
        /// </summary>
        public void PosicionarCamera(uint IndexPonto)
        {
            for (int i = 0; i < TrechoMemoria.Count; i++)
            {
                if (IndexPonto < TrechoMemoria[i].TotalPontos)
                {
                    PosicionarTempo(TrechoMemoria[i].RetornaPonto((int)IndexPonto).Position.X);
                    CameraMoved();
                    InvokeScrolled();
                    break;
                }
                else
                {
                    IndexPonto -= (uint)TrechoMemoria[i].TotalPontos;
                }
            }

        }

        #endregion


        /// <summary>
        /// Returns this instance. Assignments are ignored.
        /// </summary>
        public pltSinal PlotagemExperimento
        {
            get
            {
                return this;
            }
            set
            {
            }
        }

        /// <summary>
        /// Returns 0 when there is no grid.
        /// </summary>
        public float MultiplicadorDivisaoHorizontal()
        {
            if (Grades != null)
            {
                return Grades.MultiplicadorDivisaoHorizontalWorld;
            }
            return 0;
        }

        public float MultiplicadorDivisaoVertical()
        {
            if (Grades != null)
            {
                return Grades.MultiplicadorDivisaoVerticalWorld;
            }
            return 0;
        }

        /// <summary>
        /// World X to real time, the inverse of RetornarPosicaoWorldX. It divides by the time
        /// multiplier, then subtracts the offset of the first segment whose next pause lies beyond
        /// that point, or of the last segment. With the pauses at 1050 and 2100 above, 1550 falls
        /// before 2100 and gives 1550 + 3950 = 5500.
        /// </summary>
        public float RetornarTempo(float PosicaoWorld)
        {
            if (Grades != null && TrechoMemoria != null)
            {
                float l_RetT = PosicaoWorld / Grades.MultiplicadorDivisaoVerticalWorld;
                float result = 0;
                for (int i = 0; i < TrechoMemoria.Count; i++)
                {
                    TrechoMemoria l_Trecho = TrechoMemoria[i];
                    if (i < TrechoMemoria.Count - 1)
                    {
                        if (l_RetT >= _Pausa[i + 1][0].Position.X)
                        {
                            continue;
                        }
                        result = l_RetT - _DeslocamentoTempo[i];
                        break;
                    }
                    // If offsets have not been built yet, the last segment uses the unshifted
                    // value.
                    if (_DeslocamentoTempo.Count > i)
                    {
                        result = (l_RetT - _DeslocamentoTempo[i]);
                    }
                    else
                    {
                        result = l_RetT;
                    }
                }
                return result;
            }
            return 0;
        }

        public float RetornarPosicaoWorld(float Tempo)
        {
            if (Grades != null && TrechoMemoria != null)
            {
                return RetornarPosicaoWorldX(Tempo);
            }
            return 0;
        }

        public float CalcularValor(float Tempo)
        {
            if (TrechoMemoria != null)
            {
                return TrechoMemoria.CalcularValor(Tempo);
            }
            return 0;
        }

        public bool MouseDentroAreaUtil()
        {
            return _MouseDentroAreaUtil;
        }

        /// <summary>
        /// World Y to value. It assumes Grades is set.
        /// </summary>
        public float RetornarValor(float PosicaoWorld)
        {
            return (PosicaoWorld / Grades.MultiplicadorDivisaoHorizontalWorld);
        }

        public float RetornarValorWorld(float Valor)
        {
            return Valor * Grades.MultiplicadorDivisaoHorizontalWorld;
        }

        /// <summary>
        /// The camera X is converted to real time only when the first segment reports Calculado.
        /// Otherwise the world X is passed on unchanged, together with the pause and offset lists,
        /// for the collection to search.
        /// </summary>
        public UInt32 RetornarIndexPontoMaisProximoCamera()
        {
            if (Grades != null && TrechoMemoria != null)
            {
                float l_PosX = PosicaoCamera.X;
                if (TrechoMemoria.Count > 0)
                {
                    if (TrechoMemoria[0].Calculado)
                    {
                        l_PosX = RetornarTempo(l_PosX);
                    }
                }
                return TrechoMemoria.RetornarIndexPontoMaisProximoCamera(_Pausa, _DeslocamentoTempo, l_PosX, Grades.MultiplicadorDivisaoVerticalWorld);
            }
            return 0;
        }
    }
}
