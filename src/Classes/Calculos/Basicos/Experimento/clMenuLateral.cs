/*
 * Runs a column of toolbar buttons at the right edge of an XNA plot viewport that switch the
 * plot's mouse mode among area, horizontal and vertical zoom and pan, alongside edit-mode,
 * markings, undo and fit-vertical buttons. Outside code forwards WinForms mouse events to
 * MouseMove, MouseDown and MouseUp, which pass them to every button. The buttons' click events
 * come back into handlers here that set _AcaoMouse and raise this class's own events. The drag
 * start and current points are public fields this class only reads; one of the GerarTextura
 * methods turns them into a dashed rubber-band texture that Render draws beneath the buttons.
 * _AcaoMouse and _AcaoMouseAnterior hold the shared mode state, and AtualizarPosicoes restacks the
 * visible buttons after visibility or viewport changes.
 */
using System;
using System.Drawing;
using System.Xml.Serialization;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using CALTETEC.Controles.Grafico;

namespace CALTETEC.Classes.Calculos.Basicos.Experimento
{
    /// <summary>
    /// Owns eight clBotoesAuxiliares buttons, a cursor sprite and the zoom-selection texture, and
    /// disposes them through Dispose.
    /// </summary>
    class clMenuLateral : IDisposable
    {
        #region Declaracoes de Eventos

        public delegate void MenuClicadoHandler(object sender);
        public event MenuClicadoHandler onMenuClicado;

        /// <summary>
        /// Any exception from a subscriber is swallowed here. Because a multicast delegate stops at
        /// the first throw, subscribers later in the invocation list are then not called.
        /// </summary>
        void InvokeOnMenuClicado()
        {
            try
            {
                if (onMenuClicado != null)
                    onMenuClicado((Object)this);
            }
            catch { }
        }

        /// <summary>
        /// Carries a Boolean with the sender. It is reused for the edit-mode event and for the
        /// markings event, each reporting whether its button ended Selecionado.
        /// </summary>
        public delegate void ModoEdicaoHandler(Object sernder, Boolean Valor);
        //Declaração do evento
        public event ModoEdicaoHandler onModoEdicao;
        //Disparador do evento
        void InvokeOnModoEdicao()
        {
            //Testa se o evento foi registrado
            try
            {
                // The flag is read after the edit button's click has updated its status, so
                // subscribers get the new state.
                if (onModoEdicao != null)
                    onModoEdicao((Object)this, _BotaoEdicao.Estatus == clBotoesAuxiliares.e_Estatus.Selecionado);
            }
            catch { }
        }

        //Declaração do evento
        public event ModoEdicaoHandler onBotaoMarcacoes;
        //Disparador do evento
        void InvokeOnBotaoMarcacoes(object sender)
        {
            //Testa se o evento foi registrado
            try
            {
                // Also called with a null sender after the markings button is forcibly set to
                // Nenhum, in which case subscribers receive false.
                if (onBotaoMarcacoes != null)
                    onBotaoMarcacoes((Object)this, _BotaoMarcacoes.Estatus == clBotoesAuxiliares.e_Estatus.Selecionado);
            }
            catch { }
        }

        /// <summary>
        /// Unlike onMenuClicado, onUndo and onFitVertical pass on the button that was clicked as
        /// sender, not this menu.
        /// </summary>
        public event MenuClicadoHandler onUndo;
        //Disparador do evento
        void InvokeOnUndo(object sender)
        {
            //Testa se o evento foi registrado
            try
            {
                if (onUndo != null)
                    onUndo(sender);
            }
            catch { }
        }

        public event MenuClicadoHandler onFitVertical;
        //Disparador do evento
        void InvokeOnFitVertical(object sender)
        {
            //Testa se o evento foi registrado
            try
            {
                if (onFitVertical != null)
                    onFitVertical(sender);
            }
            catch { }
        }

        #endregion

        #region Declaracoes Variaveis

        /// <summary>
        /// Values are plain sequential numbers, not bit flags. CancelarAcaoAtual steps
        /// ZoomArea/Horizontal/Vertical back to their Iniciar* partner, so a Zoom* value marks a
        /// selection in progress and Iniciar* marks an armed mode waiting for one.
        /// </summary>
        internal enum e_EstatosMouse
        {
            Acao = 0,
            PanCentral = 1,
            ZoomArea = 2,
            MenuContext = 3,

            ZoomHorizontal = 4,
            ZoomVertical = 5,
            IniciarZoomArea = 6,
            IniciarZoomHorizontal = 7,
            IniciarZoomVertical = 8,

            /// <summary>
            /// Pan has no Iniciar* counterpart; choosing it goes straight to this value.
            /// </summary>
            Pan = 9,
           
        }

        clBotoesAuxiliares _BotaoZoomArea;
        clBotoesAuxiliares _BotaoZoomHorizontal;
        clBotoesAuxiliares _BotaoZoomVertical;
        clBotoesAuxiliares _BotaoPan;
        clBotoesAuxiliares _BotaoEdicao;
        clBotoesAuxiliares _BotaoMarcacoes;
        clBotoesAuxiliares _BotaoUndoZoom;
        clBotoesAuxiliares _BotaoFitVertical;       

        /// <summary>
        /// Current mouse mode. Click handlers write this field directly, while most other code goes
        /// through the AcaoMouse property, which also updates button highlights and the sprite.
        /// </summary>
        e_EstatosMouse _AcaoMouse = e_EstatosMouse.Acao;
        /// <summary>
        /// Mode to return to. EscolherProximoBotao restores it when it is anything but Acao, and
        /// click handlers reset it to Acao.
        /// </summary>
        e_EstatosMouse _AcaoMouseAnterior = e_EstatosMouse.Acao;
        /// <summary>
        /// Top-left corner where Render draws _TexturaZoom. The GerarTextura methods compute it as
        /// the lesser of the two click coordinates, or pin it to a plot margin.
        /// </summary>
        Microsoft.Xna.Framework.Vector2 _PosicaoTextura = new Vector2();
        /// <summary>
        /// Rubber-band texture. It is rebuilt by each GerarTextura call and read by Render under a
        /// lock on the instance.
        /// </summary>
        Texture2D _TexturaZoom = null;
        /// <summary>
        /// Drag anchor and current point. Only their difference and their minimum are used, so
        /// either may be the larger.
        /// </summary>
        public System.Drawing.Point _PontoCliqueInicial = new System.Drawing.Point();
        public System.Drawing.Point _PontoCliqueCorrente = new System.Drawing.Point();

        //Para plotar os botões e a posição do mouse
        ctrlXNAControl _ControleGrafico = null;
        /// <summary>
        /// Plot margins. The right margin places the button column, and the margins also fix the
        /// full-height or full-width extent of the horizontal and vertical zoom textures.
        /// </summary>
        Classes.Plotagem.ClasseBase.s_Bordas _Bordas = new Classes.Plotagem.ClasseBase.s_Bordas();
        /// <summary>
        /// Replaced by each AtualizarPosicoes call. The zoom-texture methods use the latest one
        /// stored.
        /// </summary>
        ctrlXNAControl.Viewports _Viewport;
        /// <summary>
        /// Cursor-indicator sprite at the plot's top-left margin. The AcaoMouse setter turns it on
        /// only for the three Zoom* drag modes.
        /// </summary>
        Classes.Plotagem.clSprite _Sprite = null;
        #endregion

        #region Declaracoes Propriedades

        /// <summary>
        /// Assigning a mode keeps button highlights in step with it. For example, AcaoMouse =
        /// ZoomHorizontal hides the sprite, sets all four mode buttons to Nenhum, selects the
        /// horizontal button, then shows the sprite because a drag is under way.
        /// </summary>
        public e_EstatosMouse AcaoMouse
        {
            get
            {
                return _AcaoMouse;
            }
            set
            {
                _AcaoMouse = value;
                _Sprite.Plotar = false;

                // PanCentral and MenuContext leave the buttons, sprite texture and zoom texture as
                // they were, apart from hiding the sprite.
                if (_AcaoMouse != e_EstatosMouse.PanCentral &&
                    _AcaoMouse != e_EstatosMouse.Acao &&
                    _AcaoMouse != e_EstatosMouse.MenuContext)
                {
                    // Clearing all four first means at most the button matching the new mode stays
                    // selected.
                    RemoverZoom();

                    switch (value)
                    {
                        case e_EstatosMouse.ZoomArea:
                        case e_EstatosMouse.IniciarZoomArea:
                            _BotaoZoomArea.Estatus = clBotoesAuxiliares.e_Estatus.Selecionado;
                            break;
                        case e_EstatosMouse.ZoomHorizontal:
                        case e_EstatosMouse.IniciarZoomHorizontal:
                            _BotaoZoomHorizontal.Estatus = clBotoesAuxiliares.e_Estatus.Selecionado;
                            break;
                        case e_EstatosMouse.ZoomVertical:
                        case e_EstatosMouse.IniciarZoomVertical:
                            _BotaoZoomVertical.Estatus = clBotoesAuxiliares.e_Estatus.Selecionado;
                            break;
                        case e_EstatosMouse.Pan:
                            _BotaoPan.Estatus = clBotoesAuxiliares.e_Estatus.Selecionado;
                            break;
                    }

                    // Only the active drag modes show the sprite. The Iniciar* modes and Pan
                    // highlight their button without it.
                    if(value == e_EstatosMouse.ZoomArea ||
                        value == e_EstatosMouse.ZoomHorizontal ||
                        value == e_EstatosMouse.ZoomVertical)
                        _Sprite.Plotar = true;
                }
                else if (_AcaoMouse == e_EstatosMouse.Acao)
                    RemoverTexturaZoom();
            }
        }


        public e_EstatosMouse AcaoMouseAnterior
        {
            get
            {
                return _AcaoMouseAnterior;
            }
            set
            {
                _AcaoMouseAnterior = value;
            }
        }

        public Vector2 PosicaoTextura
        {
            get
            {
                return _PosicaoTextura;
            }
        }

        public Texture2D TexturaZoom
        {
            get
            {
                return _TexturaZoom;
            }
        }

        /// <summary>
        /// Derived from the edit button's status each time rather than stored, so it cannot drift
        /// from what the button shows.
        /// </summary>
        public bool ModoEdicao
        {
            get
            {
                return _BotaoEdicao.Estatus == clBotoesAuxiliares.e_Estatus.Selecionado;
            }
        }

        public clBotoesAuxiliares BotaoEdicao
        {
            get
            {
                return _BotaoEdicao;
            }
        }

        public clBotoesAuxiliares BotaoMarcacoes
        {
            get
            {
                return _BotaoMarcacoes;
            }
        }

        public clBotoesAuxiliares BotaoUndo
        {
            get
            {
                return _BotaoUndoZoom;
            }
        }
        #endregion

        #region Construtor
        /// <summary>
        /// The starting positions given to the buttons are replaced by AtualizarPosicoes at the end
        /// of this constructor, which stacks only the visible ones.
        /// </summary>
        public clMenuLateral(ctrlXNAControl ControleGrafico, Classes.Plotagem.ClasseBase.s_Bordas Bordas, ctrlXNAControl.Viewports Viewport)
        {
            _Viewport = Viewport;
            // Right edge of the viewport minus the right margin. This column X is shared by every
            // button.
            float X = _Viewport._Viewport.X + _Viewport._Viewport.Width - Bordas.Direita;
            float Y = _Viewport._Viewport.Y + Bordas.Superior;

            _BotaoZoomArea = new clBotoesAuxiliares(
                ControleGrafico,
                "Texturas/FundoBotoesZoom",
                "Texturas/FundoBotoesZoomSelecionado",
                "Texturas/FundoBotoesZoomPressionado",
                "Texturas/ImagemZoomArea",
                new Vector2(X, Y + 40),
                "Content/Arial",
                Constantes.Idiomas.Idiomas.RetornaMensagem("zoomarea", typeof(Constantes.Gerais)));

            _BotaoZoomHorizontal = new clBotoesAuxiliares(
                ControleGrafico,
                "Texturas/FundoBotoesZoom",
                "Texturas/FundoBotoesZoomSelecionado",
                "Texturas/FundoBotoesZoomPressionado",
                "Texturas/ImagemZoomHorizontal",
                new Vector2(X, Y + 20),
                "Content/Arial",
                Constantes.Idiomas.Idiomas.RetornaMensagem("zoomhorizontal", typeof(Constantes.Gerais)));

            _BotaoZoomVertical = new clBotoesAuxiliares(
                ControleGrafico,
                "Texturas/FundoBotoesZoom",
                "Texturas/FundoBotoesZoomSelecionado",
                "Texturas/FundoBotoesZoomPressionado",
                "Texturas/ImagemZoomVertical",
                new Vector2(X, Y + 40),
                "Content/Arial",
                Constantes.Idiomas.Idiomas.RetornaMensagem("zoomvertical", typeof(Constantes.Gerais)));

            _BotaoPan = new clBotoesAuxiliares(
                ControleGrafico,
                "Texturas/FundoBotoesZoom",
                "Texturas/FundoBotoesZoomSelecionado",
                "Texturas/FundoBotoesZoomPressionado",
                "Texturas/ImagemPan",
                new Vector2(X, Y + 60),
                "Content/Arial",
                Constantes.Idiomas.Idiomas.RetornaMensagem("pan", typeof(Constantes.Gerais)));

            _BotaoUndoZoom = new clBotoesAuxiliares(
                ControleGrafico,
                "Texturas/FundoBotoesZoom",
                "Texturas/FundoBotoesZoomSelecionado",
                "Texturas/FundoBotoesZoomPressionado",
                "Texturas/Undo",
                new Vector2(X, Y + 80),
                "Content/Arial",
                Constantes.Idiomas.Idiomas.RetornaMensagem("undozoom", typeof(Constantes.Gerais)));

            _BotaoFitVertical = new clBotoesAuxiliares(
                ControleGrafico,
                "Texturas/FundoBotoesZoom",
                "Texturas/FundoBotoesZoomSelecionado",
                "Texturas/FundoBotoesZoomPressionado",
                "Texturas/FitVertical",
                new Vector2(X, Y + 100),
                "Content/Arial",
                Constantes.Idiomas.Idiomas.RetornaMensagem("fitvertical", typeof(Constantes.Gerais)));


            _BotaoEdicao = new clBotoesAuxiliares(
                ControleGrafico,
                "Texturas/FundoBotoesZoom",
                "Texturas/FundoBotoesZoomSelecionado",
                "Texturas/FundoBotoesZoomPressionado",
                "Texturas/EdicaoGraficos",
                new Vector2(X, Y),
                "Content/Arial",
                Constantes.Idiomas.Idiomas.RetornaMensagem("modoedicao", typeof(Constantes.Gerais)));

            // Starts at the same spot as the edit button but is hidden below until edit mode is
            // switched on.
            _BotaoMarcacoes = new clBotoesAuxiliares(
                ControleGrafico,
                "Texturas/FundoBotoesZoom",
                "Texturas/FundoBotoesZoomSelecionado",
                "Texturas/FundoBotoesZoomPressionado",
                "Texturas/Marcacoes",
                new Vector2(X, Y),
                "Content/Arial",
                Constantes.Idiomas.Idiomas.RetornaMensagem("marcacoes", typeof(Constantes.Gerais)));

            // Only the four mode buttons report onClicando. Clearing them there is what makes the
            // mode buttons act as a group.
            _BotaoZoomArea.onClicando += new clBotoesAuxiliares.UsoGeralHandler(_Botoes_onClicando);
            _BotaoZoomHorizontal.onClicando += new clBotoesAuxiliares.UsoGeralHandler(_Botoes_onClicando);
            _BotaoZoomVertical.onClicando += new clBotoesAuxiliares.UsoGeralHandler(_Botoes_onClicando);
            _BotaoPan.onClicando += new clBotoesAuxiliares.UsoGeralHandler(_Botoes_onClicando);

            _BotaoZoomArea.onClicado += new clBotoesAuxiliares.UsoGeralHandler(_Botao_onClicado);
            _BotaoZoomHorizontal.onClicado += new clBotoesAuxiliares.UsoGeralHandler(_Botao_onClicado);
            _BotaoZoomVertical.onClicado += new clBotoesAuxiliares.UsoGeralHandler(_Botao_onClicado);
            _BotaoPan.onClicado += new clBotoesAuxiliares.UsoGeralHandler(_Botao_onClicado);
            // The edit button has its own handler because it also toggles markings visibility and
            // raises onModoEdicao instead of changing the mouse mode.
            _BotaoEdicao.onClicado += new clBotoesAuxiliares.UsoGeralHandler(_BotaoEdicao_onClicado);
            // These three buttons feed straight into the public events without touching the mouse
            // mode.
            _BotaoMarcacoes.onClicado += new clBotoesAuxiliares.UsoGeralHandler(InvokeOnBotaoMarcacoes);
            _BotaoUndoZoom.onClicado += new clBotoesAuxiliares.UsoGeralHandler(InvokeOnUndo);
            _BotaoFitVertical.onClicado += new clBotoesAuxiliares.UsoGeralHandler(InvokeOnFitVertical);

            // The markings button gets no onVisibleChanged subscription. Its visibility is changed
            // only inside handlers that call AtualizarPosicoes themselves.
            _BotaoZoomArea.onVisibleChanged += new clBotoesAuxiliares.UsoGeralHandler(_Botao_onVisibleChanged);
            _BotaoZoomHorizontal.onVisibleChanged += new clBotoesAuxiliares.UsoGeralHandler(_Botao_onVisibleChanged);
            _BotaoZoomVertical.onVisibleChanged += new clBotoesAuxiliares.UsoGeralHandler(_Botao_onVisibleChanged);
            _BotaoPan.onVisibleChanged += new clBotoesAuxiliares.UsoGeralHandler(_Botao_onVisibleChanged);
            _BotaoEdicao.onVisibleChanged += new clBotoesAuxiliares.UsoGeralHandler(_Botao_onVisibleChanged);
            _BotaoUndoZoom.onVisibleChanged += new clBotoesAuxiliares.UsoGeralHandler(_Botao_onVisibleChanged);
            _BotaoFitVertical.onVisibleChanged += new clBotoesAuxiliares.UsoGeralHandler(_Botao_onVisibleChanged);

            _BotaoZoomArea.QuandoPlotarTexto = clBotoesAuxiliares.e_QuandoPlotarTexto.MouseSobre;
            _BotaoZoomHorizontal.QuandoPlotarTexto = clBotoesAuxiliares.e_QuandoPlotarTexto.MouseSobre;
            _BotaoZoomVertical.QuandoPlotarTexto = clBotoesAuxiliares.e_QuandoPlotarTexto.MouseSobre;
            _BotaoPan.QuandoPlotarTexto = clBotoesAuxiliares.e_QuandoPlotarTexto.MouseSobre;
            _BotaoEdicao.QuandoPlotarTexto = clBotoesAuxiliares.e_QuandoPlotarTexto.MouseSobre;
            _BotaoMarcacoes.QuandoPlotarTexto = clBotoesAuxiliares.e_QuandoPlotarTexto.MouseSobre;
            _BotaoUndoZoom.QuandoPlotarTexto = clBotoesAuxiliares.e_QuandoPlotarTexto.MouseSobre;
            _BotaoFitVertical.QuandoPlotarTexto = clBotoesAuxiliares.e_QuandoPlotarTexto.MouseSobre;

            // Both modes start neutral, so the first EscolherProximoBotao call lands on
            // IniciarZoomArea.
            _AcaoMouseAnterior = _AcaoMouse = e_EstatosMouse.Acao; 
            _ControleGrafico = ControleGrafico;
            _Bordas = Bordas;
            _BotaoMarcacoes.Visible = false;
            // The sprite sits at the plot's left margin, level with the top of the button column.
            _Sprite = new Classes.Plotagem.clSprite(_ControleGrafico, "Texturas/MouseBEC", new Vector2(_Viewport._Viewport.X + Bordas.Esquerda, Y),
                Classes.Plotagem.clSprite.e_TransparenciaPlotagem.Transparente);
            _Sprite.Plotar = false;
            // Must run after _Bordas and _Sprite are assigned, since it reads both.
            AtualizarPosicoes(_Viewport);

            _BotaoEdicao.Habilitar = false;
           
            _BotaoUndoZoom.CheckOnClick = false;
            // Undo starts disabled with its own disabled image. BotaoUndo exposes the button so
            // outside code can enable it.
            _BotaoUndoZoom.ImagemDisable = "Texturas/UndoDisable";
            _BotaoUndoZoom.Enable = false;

            _BotaoFitVertical.CheckOnClick = false;
        }
        #endregion

        #region Eventos de Clique dos Botões

        /// <summary>
        /// Both modes are reset to Acao, then the sender and its resulting status pick the new
        /// mode. For example, a click that leaves the horizontal button Selecionado gives
        /// IniciarZoomHorizontal, while a click that deselects it leaves Acao. The field is written
        /// directly, so no other button status changes here.
        /// </summary>
        void _Botao_onClicado(object sender)
        {
            _AcaoMouse = _AcaoMouseAnterior = e_EstatosMouse.Acao;

            if (sender == _BotaoZoomArea && _BotaoZoomArea.Estatus == clBotoesAuxiliares.e_Estatus.Selecionado)
                _AcaoMouse = e_EstatosMouse.IniciarZoomArea;
            else if (sender == _BotaoZoomHorizontal && _BotaoZoomHorizontal.Estatus == clBotoesAuxiliares.e_Estatus.Selecionado)
                _AcaoMouse = e_EstatosMouse.IniciarZoomHorizontal;
            else if (sender == _BotaoZoomVertical && _BotaoZoomVertical.Estatus == clBotoesAuxiliares.e_Estatus.Selecionado)
                _AcaoMouse = e_EstatosMouse.IniciarZoomVertical;
            else if (sender == _BotaoPan && _BotaoPan.Estatus == clBotoesAuxiliares.e_Estatus.Selecionado)
                _AcaoMouse = e_EstatosMouse.Pan;

            // Raised for every click of a mode button, including one that leaves the mode at Acao.
            InvokeOnMenuClicado();
        }

        /// <summary>
        /// Any visibility change of the subscribed buttons restacks the column so no gaps remain
        /// where hidden buttons were.
        /// </summary>
        void _Botao_onVisibleChanged(object sender)
        {
            if (sender == _BotaoEdicao)
            {
                //Se o botão edição estiver visível, todos os outros deverão estar visível.
                //Caso contrário todos os outros, inclusive o botão marcação deverão ficar invisível.
                if (!_BotaoEdicao.Visible)
                    _BotaoMarcacoes.Visible = false;
                // A hidden markings button must not stay selected. Subscribers are told with a
                // false flag.
                if (!_BotaoMarcacoes.Visible && _BotaoMarcacoes.Estatus == clBotoesAuxiliares.e_Estatus.Selecionado)
                {
                    _BotaoMarcacoes.Estatus = clBotoesAuxiliares.e_Estatus.Nenhum;
                    InvokeOnBotaoMarcacoes(null);
                }
            }
            AtualizarPosicoes(_Viewport);
        }

        /// <summary>
        /// Fires for the four mode buttons only.
        /// </summary>
        void _Botoes_onClicando(object sender)
        {
            RemoverZoom();
        }

        /// <summary>
        /// Markings visibility follows the edit button's new status. A forced deselect of markings
        /// is announced before the layout is redone and before onModoEdicao is raised.
        /// </summary>
        void _BotaoEdicao_onClicado(object sender)
        {
            _BotaoMarcacoes.Visible = _BotaoEdicao.Estatus == clBotoesAuxiliares.e_Estatus.Selecionado;
            if (!_BotaoMarcacoes.Visible && _BotaoMarcacoes.Estatus == clBotoesAuxiliares.e_Estatus.Selecionado)
            {
                _BotaoMarcacoes.Estatus = clBotoesAuxiliares.e_Estatus.Nenhum;
                InvokeOnBotaoMarcacoes(null);
            }
            AtualizarPosicoes(_Viewport);
            InvokeOnModoEdicao();
        }
        #endregion

        #region Metodos Internos

        /// <summary>
        /// True when every bit of Estatos is also set in Variavel. With these sequential values,
        /// Variavel ZoomVertical (5) and Estatos PanCentral (1) give 5 &amp; 1 = 1, so true;
        /// Estatos Acao (0) gives true for any Variavel.
        /// </summary>
        internal Boolean TestFlag(e_EstatosMouse Variavel, e_EstatosMouse Estatos)
        {
            return ((Variavel & Estatos) == Estatos);
        }
        #endregion

        #region Métodos de Renderização/Atualização

        /// <summary>
        /// The texture is drawn first so the buttons and sprite appear on top of it. The lock pairs
        /// with RemoverTexturaZoom so the reference is not cleared mid-draw.
        /// </summary>
        public void Render(SpriteBatch spriteBatch)
        {
            if (_TexturaZoom != null)
                lock (_TexturaZoom)
                    spriteBatch.Draw(_TexturaZoom, _PosicaoTextura, Microsoft.Xna.Framework.Graphics.Color.LightSkyBlue);

            _BotaoEdicao.Render(spriteBatch);
            _BotaoMarcacoes.Render(spriteBatch);
            _BotaoZoomArea.Render(spriteBatch);
            _BotaoZoomHorizontal.Render(spriteBatch);
            _BotaoZoomVertical.Render(spriteBatch);
            _BotaoPan.Render(spriteBatch);
            _BotaoUndoZoom.Render(spriteBatch);
            _BotaoFitVertical.Render(spriteBatch);

            _Sprite.Render(spriteBatch);
        }

        /// <summary>
        /// Builds a dashed rectangle the size of the drag. Example: start (100,50) and current
        /// (40,80) give Cx = -60, turned to 60, and Cy = 30; the 60x30 bitmap gets lines to (59,29)
        /// with the default 1-pixel pen, and is placed at (40,50).
        /// </summary>
        public void GerarTexturaZoomArea()
        {
            if (_TexturaZoom != null)
            {
                _TexturaZoom.Dispose();
                _TexturaZoom = null;
            }

            int Cx = _PontoCliqueCorrente.X - _PontoCliqueInicial.X;
            int Cy = _PontoCliqueCorrente.Y - _PontoCliqueInicial.Y;

            // A zero-width or zero-height drag returns after the old texture is disposed, so
            // nothing is drawn until the drag grows.
            if (Cx == 0 || Cy == 0)
                return;

            if (Cx < 0)
                Cx *= -1;

            if (Cy < 0)
                Cy *= -1;

            System.Drawing.Bitmap Mapa = new System.Drawing.Bitmap(Cx, Cy);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(Mapa);
            System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Brushes.LightSkyBlue);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            // Pulling the far edges in by the pen width keeps the right and bottom lines inside
            // the bitmap.
            Cx = (int)(Cx - pen.Width);
            Cy = (int)(Cy - pen.Width);

            g.DrawLine(pen, 0, 0, Cx, 0);
            g.DrawLine(pen, Cx, 0, Cx, Cy);
            g.DrawLine(pen, Cx, Cy, 0, Cy);
            g.DrawLine(pen, 0, Cy, 0, 0);

            if (_PontoCliqueCorrente.X < _PontoCliqueInicial.X)
                _PosicaoTextura.X = _PontoCliqueCorrente.X;
            else
                _PosicaoTextura.X = _PontoCliqueInicial.X;

            if (_PontoCliqueCorrente.Y < _PontoCliqueInicial.Y)
                _PosicaoTextura.Y = _PontoCliqueCorrente.Y;
            else
                _PosicaoTextura.Y = _PontoCliqueInicial.Y;

            // Conversion runs before the GDI+ objects are disposed, since it reads the bitmap.
            _TexturaZoom = CALTETEC.Classes.UsoGeral.BitmapToTexture2D(_ControleGrafico.Device, Mapa);

            pen.Dispose();
            pen = null;
            g.Dispose();
            g = null;
            Mapa.Dispose();
            Mapa = null; 
        }

        /// <summary>
        /// Marks a horizontal zoom band that spans the full plot height. Example: viewport height
        /// 400 with margins 20 on top and 30 at the bottom gives Cy = 350.
        /// </summary>
        public void GerarTexturaZoomHorizontal()
        {
            if (_TexturaZoom != null)
            {
                _TexturaZoom.Dispose();
                _TexturaZoom = null;
            }

            int Cx = _PontoCliqueCorrente.X - _PontoCliqueInicial.X;
            int Cy = _Viewport._Viewport.Height - _Bordas.Superior - _Bordas.Inferior;

            if (Cx == 0 || Cy == 0)
                return;

            if (Cx < 0)
                Cx *= -1;

            if (Cy < 0)
                Cy *= -1;

            System.Drawing.Bitmap Mapa = new System.Drawing.Bitmap(Cx, Cy);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(Mapa);
            System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Brushes.LightSkyBlue);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            Cx = (int)(Cx - pen.Width);
            Cy = (int)(Cy - pen.Width);

            // Only the two vertical sides are drawn, showing the chosen X range across the whole
            // plot height.
            g.DrawLine(pen, Cx, 0, Cx, Cy);
            g.DrawLine(pen, 0, Cy, 0, 0);

            if (_PontoCliqueCorrente.X < _PontoCliqueInicial.X)
                _PosicaoTextura.X = _PontoCliqueCorrente.X;
            else
                _PosicaoTextura.X = _PontoCliqueInicial.X;

            // Pinned to the top margin regardless of where the mouse is vertically.
            _PosicaoTextura.Y = _Viewport._Viewport.Y + _Bordas.Superior;
         
            _TexturaZoom = CALTETEC.Classes.UsoGeral.BitmapToTexture2D(_ControleGrafico.Device, Mapa);

            pen.Dispose();
            pen = null;
            g.Dispose();
            g = null;
            Mapa.Dispose();
            Mapa = null;
        }

        /// <summary>
        /// Marks a vertical zoom band that spans the full plot width between the left and right
        /// margins.
        /// </summary>
        public void GerarTexturaZoomVertical()
        {
            if (_TexturaZoom != null)
            {
                _TexturaZoom.Dispose();
                _TexturaZoom = null;
            }

            int Cx = _Viewport._Viewport.Width - _Bordas.Esquerda - _Bordas.Direita;
            int Cy = _PontoCliqueCorrente.Y - _PontoCliqueInicial.Y;

            if (Cx == 0 || Cy == 0)
                return;

            if (Cx < 0)
                Cx *= -1;

            if (Cy < 0)
                Cy *= -1;

            System.Drawing.Bitmap Mapa = new System.Drawing.Bitmap(Cx, Cy);
            System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(Mapa);
            System.Drawing.Pen pen = new System.Drawing.Pen(System.Drawing.Brushes.LightSkyBlue);
            pen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;

            Cx = (int)(Cx - pen.Width);
            Cy = (int)(Cy - pen.Width);

            // Only the top and bottom edges are drawn, showing the chosen Y range.
            g.DrawLine(pen, 0, 0, Cx, 0);
            g.DrawLine(pen, Cx, Cy, 0, Cy);

            // Pinned to the left margin so the band lines up with the plot area.
            _PosicaoTextura.X = _Viewport._Viewport.X + _Bordas.Esquerda;
            if (_PontoCliqueCorrente.Y < _PontoCliqueInicial.Y)
                _PosicaoTextura.Y = _PontoCliqueCorrente.Y;
            else
                _PosicaoTextura.Y = _PontoCliqueInicial.Y;

            _TexturaZoom = CALTETEC.Classes.UsoGeral.BitmapToTexture2D(_ControleGrafico.Device, Mapa);

            pen.Dispose();
            pen = null;
            g.Dispose();
            g = null;
            Mapa.Dispose();
            Mapa = null;
        }

        /// <summary>
        /// Locks on the current instance so a Render already drawing it finishes before the
        /// reference is cleared.
        /// </summary>
        public void RemoverTexturaZoom()
        {
            if (_TexturaZoom != null)
                lock (_TexturaZoom)
                    _TexturaZoom = null;
        }

        #endregion

        #region Controles do Mouse

        /// <summary>
        /// Every button sees the event because `|=` on bool always evaluates its right side. The
        /// result is true when at least one button returned true.
        /// </summary>
        public Boolean MouseMove(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Boolean Ret = false;
            Ret |= _BotaoZoomArea.MouseMove(sender, e);
            Ret |= _BotaoZoomHorizontal.MouseMove(sender, e);
            Ret |= _BotaoZoomVertical.MouseMove(sender, e);
            Ret |= _BotaoPan.MouseMove(sender, e);
            Ret |= _BotaoEdicao.MouseMove(sender, e);
            Ret |= _BotaoMarcacoes.MouseMove(sender, e);
            Ret |= _BotaoUndoZoom.MouseMove(sender, e);
            Ret |= _BotaoFitVertical.MouseMove(sender, e);

            return Ret;
        }

        /// <summary>
        /// Same fan-out as MouseMove: all eight buttons are called and their results are ORed.
        /// </summary>
        public Boolean MouseDown(Object sender, System.Windows.Forms.MouseEventArgs e)
        {   
            Boolean Ret = false;
            Ret |= _BotaoZoomArea.MouseDown(sender, e);
            Ret |= _BotaoZoomHorizontal.MouseDown(sender, e);
            Ret |= _BotaoZoomVertical.MouseDown(sender, e);
            Ret |= _BotaoPan.MouseDown(sender, e);
            Ret |= _BotaoEdicao.MouseDown(sender, e);
            Ret |= _BotaoMarcacoes.MouseDown(sender, e);
            Ret |= _BotaoUndoZoom.MouseDown(sender, e);
            Ret |= _BotaoFitVertical.MouseDown(sender, e);

            return Ret;              
        }

        public Boolean MouseUp(Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Boolean Ret = false;
            Ret |= _BotaoZoomArea.MouseUp(sender, e);
            Ret |= _BotaoZoomHorizontal.MouseUp(sender, e);
            Ret |= _BotaoZoomVertical.MouseUp(sender, e);
            Ret |= _BotaoPan.MouseUp(sender, e);
            Ret |= _BotaoEdicao.MouseUp(sender, e);
            Ret |= _BotaoMarcacoes.MouseUp(sender, e);
            Ret |= _BotaoUndoZoom.MouseUp(sender, e);
            Ret |= _BotaoFitVertical.MouseUp(sender, e);

            return Ret; 
        }
        #endregion

        #region Metodos Publicos

        /// <summary>
        /// Only the four mode buttons are cleared. Edit, markings, undo and fit-vertical keep their
        /// state, and _AcaoMouse is not changed here.
        /// </summary>
        public void RemoverZoom()
        {
            _BotaoZoomArea.Estatus = clBotoesAuxiliares.e_Estatus.Nenhum;
            _BotaoZoomHorizontal.Estatus = clBotoesAuxiliares.e_Estatus.Nenhum;
            _BotaoZoomVertical.Estatus = clBotoesAuxiliares.e_Estatus.Nenhum;
            _BotaoPan.Estatus = clBotoesAuxiliares.e_Estatus.Nenhum;
        }

        /// <summary>
        /// Steps an in-progress drag back to its armed mode. For example, ZoomVertical becomes
        /// IniciarZoomVertical with _AcaoMouseAnterior set to Acao; the vertical button is
        /// reselected, the sprite is hidden and the texture is removed. Other modes are left alone.
        /// </summary>
        public void CancelarAcaoAtual()
        {
            switch (_AcaoMouse)
            {
                case e_EstatosMouse.ZoomArea:
                    _AcaoMouseAnterior = e_EstatosMouse.Acao;
                    // Going through the property rather than the field reselects the button and
                    // hides the sprite.
                    AcaoMouse = e_EstatosMouse.IniciarZoomArea;
                    RemoverTexturaZoom();
                    break;
                case e_EstatosMouse.ZoomHorizontal:
                    _AcaoMouseAnterior = e_EstatosMouse.Acao;
                    AcaoMouse = e_EstatosMouse.IniciarZoomHorizontal;
                    RemoverTexturaZoom();
                    break;
                case e_EstatosMouse.ZoomVertical:
                    _AcaoMouseAnterior = e_EstatosMouse.Acao;
                    AcaoMouse = e_EstatosMouse.IniciarZoomVertical;
                    RemoverTexturaZoom();
                    break;
            }
        }

        /// <summary>
        /// Stacks the visible buttons downward from the top margin, 20 pixels apart. Trace with top
        /// T: edit at T, then Y = T+40; markings steps back to T+20, then Y = T+60; zoom area at
        /// T+60. Without markings visible, zoom area sits at T+40. Hidden buttons keep their old
        /// position.
        /// </summary>
        public void AtualizarPosicoes(ctrlXNAControl.Viewports Viewport)
        {
            float X = Viewport._Viewport.X + Viewport._Viewport.Width - _Bordas.Direita;
            float Ytopo = Viewport._Viewport.Y + _Bordas.Superior;
            float Y = Ytopo;

            if (_BotaoEdicao.Visible)
            {
                _BotaoEdicao.SetPosicao(X, Y);
                Y += 40;
            }

            if (_BotaoMarcacoes.Visible)
            {
                Y -= 20;
                _BotaoMarcacoes.SetPosicao(X, Y);
                Y += 40;
            }

            if (_BotaoZoomArea.Visible)
            {
                _BotaoZoomArea.SetPosicao(X, Y);
                Y += 20;
            }

            if (_BotaoZoomHorizontal.Visible)
            {
                _BotaoZoomHorizontal.SetPosicao(X, Y);
                Y += 20;
            }

            if (_BotaoZoomVertical.Visible)
            {
                _BotaoZoomVertical.SetPosicao(X, Y);
                Y += 20;
            }

            if (_BotaoPan.Visible)
            {
                _BotaoPan.SetPosicao(X, Y);
                Y += 20;
            }

            // Fit-vertical is placed above undo here, although the constructor gave undo the
            // higher slot.
            if (_BotaoFitVertical.Visible)
            {
                _BotaoFitVertical.SetPosicao(X, Y);
                Y += 20;
            }

            if (_BotaoUndoZoom.Visible)
            {
                _BotaoUndoZoom.SetPosicao(X, Y);
                Y += 20;
            }

            _Sprite.Posicao = new Vector2(Viewport._Viewport.X + _Bordas.Esquerda, Ytopo);

            // Stored last, so later GerarTextura calls use the new viewport and margins.
            _Viewport = Viewport;
        }

        /// <summary>
        /// Cycles the armed mode area, then horizontal, then vertical, then pan, then back to area.
        /// A pending _AcaoMouseAnterior is restored first so the cycle continues from it. For
        /// example, Pan or Acao falls to the default case and gives IniciarZoomArea. Each
        /// assignment uses the property, so button highlights follow.
        /// </summary>
        public void EscolherProximoBotao()
        {
            if (_AcaoMouseAnterior != e_EstatosMouse.Acao)
            {
                AcaoMouse = _AcaoMouseAnterior;
                AcaoMouseAnterior = e_EstatosMouse.Acao;
            }

            // PanCentral and MenuContext also fall to the default case and start the cycle at zoom
            // area.
            switch (_AcaoMouse)
            {
                case e_EstatosMouse.ZoomArea:
                case e_EstatosMouse.IniciarZoomArea:
                    AcaoMouse = e_EstatosMouse.IniciarZoomHorizontal;
                    break;
                case e_EstatosMouse.ZoomHorizontal:
                case e_EstatosMouse.IniciarZoomHorizontal:
                    AcaoMouse = e_EstatosMouse.IniciarZoomVertical;
                    break;
                case e_EstatosMouse.ZoomVertical:
                case e_EstatosMouse.IniciarZoomVertical:
                    AcaoMouse = e_EstatosMouse.Pan;
                    break;
                default:
                    AcaoMouse = e_EstatosMouse.IniciarZoomArea;
                    break;
            }
        }
        #endregion

        #region IDisposable Members

        /// <summary>
        /// Clears subscribers of these events, detaches this class's handlers from the mode
        /// buttons, then disposes the buttons and sprite and drops the references.
        /// </summary>
        public void Dispose()
        {
            onMenuClicado = null;
            onModoEdicao = null;
            onBotaoMarcacoes = null;
            onFitVertical = null;

            if (_TexturaZoom != null)
                _TexturaZoom = null;

            _ControleGrafico = null;

            // Removing with a new delegate instance works because delegates compare equal by
            // target and method.
            if (_BotaoZoomArea != null)
            {
                _BotaoZoomArea.onClicando -= new clBotoesAuxiliares.UsoGeralHandler(_Botoes_onClicando);
                _BotaoZoomArea.onClicado -= new clBotoesAuxiliares.UsoGeralHandler(_Botao_onClicado);
                _BotaoZoomArea.Dispose();
                _BotaoZoomArea = null;
            }
            if (_BotaoZoomHorizontal != null)
            {
                _BotaoZoomHorizontal.onClicando -= new clBotoesAuxiliares.UsoGeralHandler(_Botoes_onClicando);
                _BotaoZoomHorizontal.onClicado -= new clBotoesAuxiliares.UsoGeralHandler(_Botao_onClicado);
                _BotaoZoomHorizontal.Dispose();
                _BotaoZoomHorizontal = null;
            }
            if (_BotaoZoomVertical != null)
            {
                _BotaoZoomVertical.onClicando -= new clBotoesAuxiliares.UsoGeralHandler(_Botoes_onClicando);
                _BotaoZoomVertical.onClicado -= new clBotoesAuxiliares.UsoGeralHandler(_Botao_onClicado);
                _BotaoZoomVertical.Dispose();
                _BotaoZoomVertical = null;
            }

            if (_BotaoPan != null)
            {
                _BotaoPan.onClicando -= new clBotoesAuxiliares.UsoGeralHandler(_Botoes_onClicando);
                _BotaoPan.onClicado -= new clBotoesAuxiliares.UsoGeralHandler(_Botao_onClicado);
                _BotaoPan.Dispose();
                _BotaoPan = null;
            }

            if (_BotaoUndoZoom != null)
            {
                _BotaoUndoZoom.Dispose();
                _BotaoUndoZoom = null;
            }

            if (_BotaoFitVertical != null)
            {
                _BotaoFitVertical.Dispose();
                _BotaoFitVertical = null;
            }

            _Viewport = null;

            if (_TexturaZoom != null)
            {
                _TexturaZoom.Dispose();
                _TexturaZoom = null;
            }

            // The sprite is disposed after the buttons. The null check keeps a second Dispose call
            // from failing here.
            if (_Sprite != null)
            {
                _Sprite.Dispose();
                _Sprite = null;
            }
        }

        #endregion
    }
}
