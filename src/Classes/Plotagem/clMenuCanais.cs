using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using CALTETEC.Controles.Grafico;

namespace CALTETEC.Classes.Plotagem
{
    /// <summary>
    /// Classe que atua como o coditionbox dentro do plotador. Essa classe separa o plotador em canais de N1 até N7
    /// e estado permite o usuario se transitar entre os canais.
    /// </summary>
    internal class clMenuCanais : CollectionBase,
                                        IDisposable
    {
        #region Delegates
        /// <summary>
        /// Delegate para reportar algum evento de mudança de indexador no menu
        /// </summary>
        /// <param name="sender">Menu de canais</param>
        /// <param name="e">Indexador antigo e outro novo</param>
        public delegate void IndexChangedHandler(object sender, IndexChangedEventArgs e);
        public class IndexChangedEventArgs : EventArgs
        {
            #region Variáveis Internas
            private int _OldIndex;
            private int _NewIndex;
            #endregion

            /// <summary>
            /// Contrutor da classe
            /// </summary>
            /// <param name="OldIndex">Indexador antigo</param>
            /// <param name="NewIndex">Novo indexador</param>
            public IndexChangedEventArgs(int OldIndex, int NewIndex)
            {
                _OldIndex = OldIndex;
                _NewIndex = NewIndex;
            }
            /// <summary>
            /// Indexador antigo
            /// </summary>
            public int OldIndex
            {
                get { return _OldIndex; }
            }
            /// <summary>
            /// Novo indexador
            /// </summary>
            public int NewIndex
            {
                get { return _NewIndex; }
            }
        }

        /// <summary>
        /// Evento que é chamado toda vez que um novo indexador é setado
        /// </summary>
        public event IndexChangedHandler IndexChanged;
        /// <summary>
        /// Método que invoca o delegate
        /// </summary>
        /// <param name="OldIndex">Último indexador</param>
        private void InvokeIndexChanged(int OldIndex)
        {
            // Exceptions thrown by any handler are swallowed, so a failing subscriber cannot break
            // the mouse handling that raised the event.
            try
            {
                if (IndexChanged != null)
                    IndexChanged(this, new IndexChangedEventArgs(OldIndex, _SelectedIndex));
            }
            catch { }
        }
        #endregion

        #region Variáveis Internas
        private clSprite _Centro, _SetaEsquerda, _SetaDireita;
        private clSprite _FundoCombo, _SombraFundoCombo, _FundoSelecao, _MouseSobreItem;
        private clSprite _BarraScroll, _FundoScrollCanal;
        private clSprite _BotaoScrollSup, _BotaoScrollInf;

        private SpriteFont _Fonte;
        private int _SelectedIndex = -1;
        private Vector2 _PosicaoFonte;
        private bool _Expandir;

        private int _IndexInicialPlotagem;
        private int _IndexFinalPlotagem;
        #endregion

        /// <summary>
        /// Contrutor da classe de menus de canais. Carrega a fonte e as texturas do menu
        /// </summary>
        /// <param name="ControleGrafico">Necessário para carregar as texturas e a fonte</param>
        /// <param name="Viewport">Viewport vai ser onde irá ser renderizado</param>
        public clMenuCanais(ctrlXNAControl ControleGrafico, ctrlXNAControl.Viewports Viewport)
        {
            #region Carregando o Background do Menu
            Vector2 tVector = new Vector2(0, 0);
            // Carregando a fonte pero do menu
            _Fonte = ControleGrafico._ContentManager.Load<SpriteFont>("Content/Arial");
            // Carregando os sprites do nosso menu
            _Centro = new clSprite(ControleGrafico,
                                    "Texturas/FundoTituloCanais",
                                    tVector,
                                    clSprite.e_TransparenciaPlotagem.Solida);
            _SetaEsquerda = new clSprite(ControleGrafico,
                                        "Texturas/SetaLateralTituloCanaisE",
                                        tVector,
                                        clSprite.e_TransparenciaPlotagem.Solida);
            // The right arrow reuses the left-arrow texture and is mirrored below with
            // FlipHorizontally. The lower scroll button is likewise the upper one flipped
            // vertically.
            _SetaDireita = new clSprite(ControleGrafico,
                                        "Texturas/SetaLateralTituloCanaisE",
                                        tVector,
                                        clSprite.e_TransparenciaPlotagem.Solida);
            _FundoCombo = new clSprite(ControleGrafico,
                                        "Texturas/FundoCombo",
                                        tVector,
                                        clSprite.e_TransparenciaPlotagem.Solida);
            _SombraFundoCombo = new clSprite(ControleGrafico,
                                             "Texturas/SombraFundoCombo",
                                             tVector,
                                             clSprite.e_TransparenciaPlotagem.Solida);
            _FundoSelecao = new clSprite(ControleGrafico,
                                         "Texturas/FundoSelecaoCombo",
                                         tVector,
                                         clSprite.e_TransparenciaPlotagem.Solida);
            _MouseSobreItem = new clSprite(ControleGrafico,
                                         "Texturas/FundoSelecaoCombo",
                                         tVector,
                                         clSprite.e_TransparenciaPlotagem.Solida);
            _BarraScroll = new clSprite(ControleGrafico,
                                        "Texturas/BarraScrollCanal",
                                        tVector,
                                        clSprite.e_TransparenciaPlotagem.Solida);
            _FundoScrollCanal = new clSprite(ControleGrafico,
                                        "Texturas/FundoScrollCanais",
                                        tVector,
                                        clSprite.e_TransparenciaPlotagem.Solida);
            _BotaoScrollSup = new clSprite(ControleGrafico,
                                        "Texturas/BotaoScrollCanais",
                                        tVector,
                                        clSprite.e_TransparenciaPlotagem.Solida);
            _BotaoScrollInf = new clSprite(ControleGrafico,
                                        "Texturas/BotaoScrollCanais",
                                        tVector,
                                        clSprite.e_TransparenciaPlotagem.Solida);
            
         
            // Carregando cada Sprite suas texturas
            _Centro.LoadImagemMouseDown("Texturas/FundoTituloCanaisC", ControleGrafico);
            _Centro.LoadImagemMouseSobre("Texturas/FundoTituloCanaisO", ControleGrafico);

            _SetaEsquerda.LoadImagemDisable("Texturas/SetaLateralTituloCanaisD", ControleGrafico);
            _SetaEsquerda.LoadImagemMouseDown("Texturas/SetaLateralTituloCanaisC", ControleGrafico);
            _SetaEsquerda.LoadImagemMouseSobre("Texturas/SetaLateralTituloCanaisO", ControleGrafico);
            _SetaDireita.LoadImagemDisable("Texturas/SetaLateralTituloCanaisD", ControleGrafico);
            _SetaDireita.LoadImagemMouseDown("Texturas/SetaLateralTituloCanaisC", ControleGrafico);
            _SetaDireita.LoadImagemMouseSobre("Texturas/SetaLateralTituloCanaisO", ControleGrafico);
            _BarraScroll.LoadImagemMouseDown("Texturas/BarraScrollCanalC", ControleGrafico);
            _BarraScroll.LoadImagemMouseSobre("Texturas/BarraScrollCanalO", ControleGrafico);

            _BotaoScrollSup.LoadImagemMouseSobre("Texturas/BotaoScrollCanaisO", ControleGrafico);
            _BotaoScrollSup.LoadImagemMouseDown("Texturas/BotaoScrollCanaisC", ControleGrafico);
            _BotaoScrollInf.LoadImagemMouseSobre("Texturas/BotaoScrollCanaisO", ControleGrafico);
            _BotaoScrollInf.LoadImagemMouseDown("Texturas/BotaoScrollCanaisC", ControleGrafico);
            
            // Ajustando os pontos de referências das nossas texturas
            _Centro.Alinhamento = clSprite.e_Alinhamento.Centro;
            _SetaEsquerda.Alinhamento = clSprite.e_Alinhamento.Direita;
            _SetaDireita.Alinhamento = clSprite.e_Alinhamento.Esquerda;
            _SetaDireita.Efeito = SpriteEffects.FlipHorizontally;
            _FundoCombo.Alinhamento = clSprite.e_Alinhamento.Centro;
            _SombraFundoCombo.Alinhamento = clSprite.e_Alinhamento.Centro;
            _FundoSelecao.Alinhamento = clSprite.e_Alinhamento.Centro;
            _MouseSobreItem.Alinhamento = clSprite.e_Alinhamento.Centro;
            _BarraScroll.Alinhamento = clSprite.e_Alinhamento.Direita;
            _FundoScrollCanal.Alinhamento = clSprite.e_Alinhamento.Direita;
            _BotaoScrollSup.Alinhamento = clSprite.e_Alinhamento.Direita;
            _BotaoScrollInf.Alinhamento = clSprite.e_Alinhamento.Direita;
            _BotaoScrollInf.Efeito = SpriteEffects.FlipVertically;

            // Lista é carregada mas o FundoCombo não pode ser plotado
            _FundoCombo.Plotar = false;
            #endregion
        }

        public string this[int index]
        {
            get { return (string)List[index]; }
            set { List[index] = value; }
        }
 

        #region Definições das medidas do Menu de Canais
        /// <summary>
        /// Método que ajusta as medidas do nosso menu e suas texturas
        /// </summary>
        public void AjustarMedidas(ctrlXNAControl.Viewports Viewport, ClasseBase.s_Bordas Bordas)
        {
            // Vetor auxiliar para fazer medidas e que contém a largura máxima
            float tLargura = Viewport._Viewport.Width - Bordas.Esquerda - Bordas.Direita;
            // X starts at half the usable width and then adds the left border and viewport X,
            // giving the centre of the usable area. The centre sprite is aligned to that point.
            Vector2 Medidas = new Vector2(tLargura / 2, Viewport._Viewport.Y);
            Medidas.X += (Bordas.Esquerda + Viewport._Viewport.X);
            _Centro.Posicao = Medidas;
            
            // Deslocar para baixo a posição da Setas
            Medidas.Y += (_Centro.Imagem.Height);
            _FundoCombo.Posicao = Medidas;
            // Passa a vez para a Sombra
            Medidas.X = Medidas.X + 15;
            Medidas.Y = Medidas.Y + 6;
            _SombraFundoCombo.Posicao = Medidas;

            // Ajuste as escalas
            Medidas.X = tLargura / _Centro.Imagem.Width;
            // The centre, list and shadow take 60% of the usable width. The remaining 40% is split
            // between the two arrows, which are placed 20% in from each border, plus 2 pixels.
            Medidas.X *= 0.6f;
            Medidas.Y = 1;
            _Centro.Escala = Medidas;
            _FundoCombo.Escala = Medidas;
            _SombraFundoCombo.Escala = Medidas;

            Medidas.X = Medidas.Y = 1;
            _SetaEsquerda.Escala = Medidas;

            // Posicionar as setas
            Medidas.X = Viewport._Viewport.X + Bordas.Esquerda + ((tLargura*0.4f) / 2) + 2;
            Medidas.Y = Viewport._Viewport.Y;
            _SetaEsquerda.Posicao = Medidas;
            Medidas.X = Viewport._Viewport.X +
                        Viewport._Viewport.Width -
                        (Bordas.Direita + ((tLargura * 0.4f) / 2) + 2);
            _SetaDireita.Posicao = Medidas;

            // Moveparar a posição do FundoD da barra de scroll e ajustar a escala dele
            Medidas.X = _SetaDireita.Posicao.X;
            Medidas.Y = _FundoCombo.Posicao.Y;
            _FundoScrollCanal.Posicao = Medidas;
            _BotaoScrollSup.Posicao = Medidas;

            Medidas.X = 1;
            // The scroll track is stretched vertically to the list height, so scroll coordinates
            // share the list's top and bottom.
            Medidas.Y = (float)_FundoCombo.Imagem.Height / _FundoScrollCanal.Imagem.Height;
            _FundoScrollCanal.Escala = Medidas;

            // Ajustar a posição do botão inferior do scroll
            Medidas.X = _BotaoScrollSup.Posicao.X;
            // The lower scroll button sits flush with the bottom of the stretched track.
            Medidas.Y = _FundoScrollCanal.Escala.Y * _FundoScrollCanal.Imagem.Height +
                         _FundoScrollCanal.Posicao.Y -
                         _BotaoScrollInf.Imagem.Height;
            _BotaoScrollInf.Posicao = Medidas;

            // Mover a posição da barra de scroll
            Medidas.X = _BotaoScrollSup.Posicao.X;
            Medidas.Y = _BotaoScrollSup.Posicao.Y + _BotaoScrollSup.Imagem.Height;
            _BarraScroll.Posicao = Medidas;

            // Reajusta as posicões
            AjustarText();

            // Layout must come first. MontarTextosPlotagem reads the list position and size set
            // above.
            MontarTextosPlotagem();
        }

        /// <summary>
        /// Ajusta a posição do texto para aparecer no centro e valor default
        /// </summary>
        private void AjustarText()
        {
            // With no selection, the previous text position is kept and Render draws no title.
            if (_SelectedIndex >= 0)
            {
                // Vetor que guarda a dimensao do texto que será escrito
                Vector2 tTextDimension = _Fonte.MeasureString((string)List[_SelectedIndex]);

                // Posicionar esses textos na sua nova posição
                _PosicaoFonte.X = _Centro.Posicao.X - (tTextDimension.X / 2);
                _PosicaoFonte.Y = _Centro.Posicao.Y + (_Centro.Imagem.Height / 2) - (tTextDimension.Y / 2);
            }
        }
        #endregion

        #region Gerenciamento das Propriedade do Indexador
        /// <summary>
        /// Recebe ou passa para a aclasse posterior um novo indexador
        /// </summary>
        public int SelectedIndex
        {
            get { return _SelectedIndex; }
            set
            {
                if (_SelectedIndex != value)
                {
                    // Only values at or above Count are rejected, with IndexOutOfRangeException.
                    // Setting the current value does nothing. This setter never raises
                    // IndexChanged; only user clicks do.
                    if (value < List.Count)
                    {
                        _SelectedIndex = value;
                        AjustarText();
                        MontarTextosPlotagem();
                        AtivarDesativarBotoes();
                    }
                    else
                        throw new IndexOutOfRangeException();
                }
            }
        }
        #endregion

        #region Gerenciamento da lista de canais
        /// <summary>
        /// Método para adicionar mais elementos na no nosso menu
        /// </summary>
        /// <param name="Item"></param>
        public void Add(string Item)
        {
            List.Add(Item);
            // The right arrow becomes usable as soon as a second item exists. The selection itself
            // is not set here, so it stays -1 until assigned.
            if (List.Count > 1) _SetaDireita.Enabled = true;
            MontarTextosPlotagem();
        }

        /// <summary>
        /// Método sobrescrito para remover elementos na no nosso menu
        /// </summary>
        protected override void OnRemove(int index, object value)
        {
            // Primeiro é identificar se o indexador de for a ultima variavel da lista,
            // então vamos utilizar o index anterior a esse
            if (_SelectedIndex >= 0)
            {
                if ((index < _SelectedIndex) || (_SelectedIndex == List.Count - 1)) _SelectedIndex--;

                // Caso o indexador principal tenha ficado -1 e ainda existam elementos na lista,
                // então vamos colocar 0 como index principal
                if ( (_SelectedIndex == -1) && (List.Count > 1) ) _SelectedIndex = 0;                
            }

            base.OnRemove(index, value);
        }

        /// <summary>
        /// Método sobrescrito para limpar todos os elementos
        /// </summary>
        protected override void OnClear()
        {
            // Clearing drops the selection. MontarTextosPlotagem, called from OnClearComplete,
            // then skips its layout because the index is negative.
            _SelectedIndex = -1;
            base.OnClear();
        }
        #endregion

        #region Métodos de interação com o usuario (Ex: Render, Atualizar...)
        /// <summary>
        /// Método que plota as texturas do combo
        /// </summary>
        /// <param name="spriteBatch"></param>
        public void Render(SpriteBatch spriteBatch)
        {
            // Measures
            Vector2 Medidas = new Vector2();
            Vector2 rPosicao = new Vector2();

            // Em todo caso, plotar o menu e os botões
            _Centro.Render(spriteBatch);
            _SetaEsquerda.Render(spriteBatch);
            _SetaDireita.Render(spriteBatch);

            // Se o indexador for visivel, então devemos plotar isso.
            if (_SelectedIndex >= 0)
            {
                spriteBatch.DrawString(_Fonte,
                    (string)List[_SelectedIndex],
                    _PosicaoFonte,
                    Color.Black);
            }

            // Se tiver expandido então devemos colocar tambem as outras texturas
            if (_Expandir)
            {
                // Primeiro a sombra
                _SombraFundoCombo.Render(spriteBatch);
                _FundoCombo.Render(spriteBatch);
                // Quer dizer, que a fonte do texto já foi caregada.
                if ((_SelectedIndex != -1) && (_Fonte != null))
                {
                    _FundoSelecao.Render(spriteBatch);
                    _MouseSobreItem.Render(spriteBatch);
                    // Primeiro é preciso ajustar os pontos da fonte
                    Medidas = _Fonte.MeasureString((string)List[_SelectedIndex]);
                    rPosicao.Y = _FundoCombo.Posicao.Y + 3;
                    rPosicao.X = _SetaEsquerda.Posicao.X + 3;
                    // Agora vamos escrever os canais visíveis na nossa tela
                    for (int j = _IndexInicialPlotagem; j < _IndexFinalPlotagem; j++)
                    {
                        spriteBatch.DrawString(_Fonte, (string)List[j], rPosicao, Color.Black);
                        // Row spacing is text height plus 1 pixel, the same step used in
                        // MontarTextosPlotagem, AjustarFundoSelecao and DetectarMouseSobreItem.
                        rPosicao.Y += (Medidas.Y + 1);
                    }
                    // Por último a barra de scroll
                    _FundoScrollCanal.Render(spriteBatch);
                    _BotaoScrollSup.Render(spriteBatch);
                    _BotaoScrollInf.Render(spriteBatch);
                    _BarraScroll.Render(spriteBatch);
                }
            }
        }

        /// <summary>
        /// Método que atualiza o menu de canais que deve tornar a textura do botãoO(Otimo) visivel
        /// e a textura de Botao Root invisivel da textura
        /// </summary>
        public bool MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The hover band is hidden on every move and is shown again only if the pointer is
            // over a visible row.
            _MouseSobreItem.Plotar = false;
            _Centro.MouseMove(sender, e);
            _SetaEsquerda.MouseMove(sender, e);
            _SetaDireita.MouseMove(sender, e);

            // Devemos primeiro descobrir o estado da nossa FundoScroll e descobrir que área nos estamos
            // pressionando
            bool tResultado = false;
            tResultado |= _BotaoScrollSup.MouseMove(sender, e);
            tResultado |= _BotaoScrollInf.MouseMove(sender, e);
            if (_BarraScroll.MouseMove(sender, e))
            {
                if (_BarraScroll.MousePressionado)
                {
                    // Calcular a nova posição da barra do scroll
                    int NovaPosicao = (int)_BarraScroll.Posicao.Y
                                      + (e.Y - _BarraScroll.PosicaoMousePressionado.Y);
                    
                    // Mover a barra de scroll baseado na nova posição
                    MoverBarraScroll(true, NovaPosicao);

                    // Mover o fundo da seleção para acompanhar o movimento
                    AjustarFundoSelecao(_SelectedIndex, _FundoSelecao);

                    // Atualizar a nova posição do ponto chave
                    _BarraScroll.PosicaoMousePressionado = new Point(e.X, e.Y);
                }
                tResultado = true;
            }
            tResultado |= _FundoScrollCanal.MouseMove(sender, e);
            // Hover on the list is only evaluated when no scroll part claimed the mouse and the
            // list has items. DetectarMouseSobreItem reads List[0], so the list must not be empty.
            if ((!tResultado)
                && (_FundoCombo.MouseMove(sender, e))
                && (List.Count > 0))
            {
                // Verificar em qual área do menu estou plotado
                AjustarFundoSelecao( DetectarMouseSobreItem(e.X, e.Y), _MouseSobreItem);
            }
            // Every mouse handler returns false regardless of what was hit.
            return false;
        }

        /// <summary>
        /// Método que atualiza o menu de canais que deve tornar a textura do botãoC(Clicado) visivel
        /// e a textura de Botao Root invisivel da textura
        /// </summary>
        public bool MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            _Centro.MouseDown(sender, e);
            _SetaEsquerda.MouseDown(sender, e);
            _SetaDireita.MouseDown(sender, e);
            // The short-circuit stops at the first scroll part that takes the press. The list only
            // gets the press when none of them did, so a click on the scroll bar does not also
            // start a list pick.
            if (!_BotaoScrollInf.MouseDown(sender, e)
                && !_BotaoScrollSup.MouseDown(sender, e)
                && !_BarraScroll.MouseDown(sender, e))
            {
                _FundoCombo.MouseDown(sender, e);
            }
            return false;
        }

        /// <summary>
        /// Método que atualiza o menu de canais que deve tornar a textura do botão Root visisvel / invisivel
        /// conforme o click.
        /// </summary>
        /// <returns> Sempre retorna false </returns>
        public bool MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Por segurança, utiliza uma variável para identificar se foi alterado
            // o trigger.
            bool tEventoRetorno = _Centro.MouseUp(sender, e);
            // A click on the centre toggles the drop-down. The other controls are tested only when
            // the centre did not take the click, and only the first match in the chain is handled.
            if (tEventoRetorno)
            {
                _Expandir = !_Expandir;           
            }
            else
	        {
                if (_BotaoScrollInf.MouseUp(sender, e))
                {
                    tEventoRetorno = true;
                    // The lower button scrolls one row down only while rows remain below the
                    // window. The upper button mirrors this with the first row at 0.
                    if (_IndexFinalPlotagem < List.Count)
                    {
                        _IndexInicialPlotagem++;
                        _IndexFinalPlotagem++;
                        AjustarFundoSelecao(_SelectedIndex, _FundoSelecao);
                        MoverBarraScroll(false, 0);
                    }
                }
                else if (_BotaoScrollSup.MouseUp(sender, e))
                {
                    tEventoRetorno = true;
                    if (_IndexInicialPlotagem > 0)
                    {
                        _IndexInicialPlotagem--;
                        _IndexFinalPlotagem--;
                        AjustarFundoSelecao(_SelectedIndex, _FundoSelecao);
                        MoverBarraScroll(false, 0);
                    }
                }
                else if (_BarraScroll.MouseUp(sender, e))
                {
                    tEventoRetorno = true;
                }
                else if (_FundoCombo.MouseUp(sender, e))
                {
                    // Antes de alterar o pointer, eu devo guardar o antigo indexador para chamar os eventos
                    int tOldIndex = _SelectedIndex;
                    _MouseSobreItem.Plotar = false;
                    // A release over the list picks the row under the pointer. A release between
                    // or past the rows returns -1, and the previous selection is then kept.
                    _SelectedIndex = DetectarMouseSobreItem(e.X, e.Y);
                    // Se caso tiver clicado em um lugar invalido, vou manter a seleção antiga
                    if ((_SelectedIndex == -1) || (_SelectedIndex >= List.Count)) _SelectedIndex = tOldIndex;

                    MontarTextosPlotagem();
                    // IndexChanged is raised after a list pick even when the same item is picked
                    // again, so handlers may receive OldIndex equal to NewIndex.
                    InvokeIndexChanged(tOldIndex);
                }
                else if (_SetaEsquerda.MouseUp(sender, e))
                {
                    // Lógica para fazer o botão do menu de "ZOOM" subir um canal
                    _SelectedIndex--;
                    MontarTextosPlotagem();
                    InvokeIndexChanged(_SelectedIndex + 1);
                }
                else if (_SetaDireita.MouseUp(sender, e))
                {
                    // Lógica para fazer o botão do menu de "ZOOM" decender um canal
                    _SelectedIndex++;
                    MontarTextosPlotagem();
                    InvokeIndexChanged(_SelectedIndex - 1);
                }
	        }

            // Se não clicou então feche o combo, senão abra em caso .
            if (!tEventoRetorno) _Expandir = false;
	    
	        // Ajusta a posição dos textos no centro
            if (!_Expandir)MontarTextosPlotagem();
            AjustarText();

            // The list background is drawn only while expanded, matching the Plotar = false set in
            // the constructor.
            _FundoCombo.Plotar = _Expandir;
            AtivarDesativarBotoes();
            return false;
        }

        /// <summary>
        /// Monta os textos que o usuario seleciona comoso textos de plotagem dentro do menu do combo
        /// Caso o expandir = false ele irá montar o texto somente do selecionado em si
        /// </summary>
        private void MontarTextosPlotagem()
        {
            if (_SelectedIndex >= 0)
            {
                // Measures
                Vector2 Medidas = new Vector2();
                Vector2 rPosicao = new Vector2();
                // The visible window is built around the selection. Rows are added downwards from
                // the selected item while another row still fits above the bottom margin of 3
                // pixels. Any leftover height is then filled upwards. For example, with a
                // 100-pixel list and 14-pixel text, the downward pass accepts rows while 14 +
                // tAltura <= 97. tAltura steps through 3, 18, 33, 48, 63 and 78, so 6 rows fit and
                // tAltura ends at 93.
                float tAltura = 2 + 1; // Primeiro plota 1 deslocando da posição antiga para a nova

                // Definindo as posições das strings e revalidando os indices de plotagem
                int tIndexAuxiliarInicial = _SelectedIndex;
                int tIndexAuxiliarFinal = _SelectedIndex;
                Medidas = _Fonte.MeasureString((string)List[_SelectedIndex]);
                rPosicao.Y = _FundoCombo.Posicao.Y + 3;
                rPosicao.X = _SetaEsquerda.Posicao.X + 3;
                int i;
                for (i = _SelectedIndex; i < List.Count; i++)
                {
                    if ((Medidas.Y + tAltura) > (_FundoCombo.Imagem.Height - 3))
                        break;
                    else
                    {
                        tAltura += Medidas.Y + 1;
                        tIndexAuxiliarFinal++;
                    }
                }
                // The upward pass only runs when the downward pass stopped at the end of the list
                // with room left over. This keeps a selection near the bottom showing a full page
                // of earlier items.
                if (tAltura < _FundoCombo.Imagem.Height - 3)
                {
                    for (i = _SelectedIndex - 1; i >= 0; i--)
                    {
                        if ((Medidas.Y + tAltura) > (_FundoCombo.Imagem.Height - 3))
                            break;
                        else
                        {
                            tAltura += Medidas.Y + 1;
                            tIndexAuxiliarInicial--;
                        }
                    }
                }

                // Invalidar as posições antigas e alterar pelas novas
                _IndexFinalPlotagem = tIndexAuxiliarFinal;
                _IndexInicialPlotagem = tIndexAuxiliarInicial;

                int tQtdeLinhasMostradas = _IndexFinalPlotagem - _IndexInicialPlotagem;
                if (tQtdeLinhasMostradas == List.Count)
                {
                    Vector2 tEscalaBarra = new Vector2();
                    tEscalaBarra.X = _BarraScroll.Escala.X;
                    // When every item fits, the scroll bar is stretched to fill the whole track
                    // between the two scroll buttons, and the scroll parts are hidden.
                    tEscalaBarra.Y = (float)(_FundoCombo.Imagem.Height - _BotaoScrollInf.Imagem.Height - _BotaoScrollSup.Imagem.Height) / _BarraScroll.Imagem.Height;
                    _BarraScroll.Escala = tEscalaBarra;
                    AtivarDesativarScroll(false);
                }
                else
                {
                    AtivarDesativarScroll(true);
                    // The bar shrinks by one pixel for each hidden row and never goes below 20
                    // pixels. For example, an 80-pixel track with 25 items and 6 visible leaves 19
                    // hidden rows, so the bar is 80 - 19 = 61 pixels tall.
                    float tEscala = _FundoCombo.Imagem.Height - _BotaoScrollInf.Imagem.Height - _BotaoScrollSup.Imagem.Height;
                    int tDiferenca = List.Count - tQtdeLinhasMostradas;

                    tEscala -= tDiferenca;
                    if (tEscala < 20) tEscala = 20;

                    Vector2 tEscalaBarra = new Vector2();
                    tEscalaBarra.X = _BarraScroll.Escala.X;
                    tEscalaBarra.Y = tEscala / _BarraScroll.Imagem.Height;
                    _BarraScroll.Escala = tEscalaBarra;
                }

                AjustarFundoSelecao(_SelectedIndex, _FundoSelecao);
            }

            MoverBarraScroll(false, 0);
        }       

        /// <summary>
        /// Ajusta as coordenadas do fundo de seleção da lista
        /// </summary>
        /// <param name="IndexSelecao"> Indexador a ser ajustado</param>
        private void AjustarFundoSelecao(int IndexSelecao, clSprite Textura)
        {
            // The texture is hidden unless its index lies inside the visible window. This covers
            // -1 and rows that have scrolled out of view.
            Textura.Plotar = false;
            if ((IndexSelecao >= 0) && (IndexSelecao < List.Count) && (_SelectedIndex >= 0))
            {
                // Measures
                Vector2 Medidas = new Vector2();
                Vector2 rPosicao = new Vector2(_FundoCombo.Posicao.X, _FundoCombo.Posicao.Y + 3);
                // The row height comes from the selected item's text, so _SelectedIndex must be
                // valid even when another texture is being placed.
                Medidas = _Fonte.MeasureString((string)List[_SelectedIndex]);
                for (int j = _IndexInicialPlotagem; j < _IndexFinalPlotagem; j++)
                {
                    if (j == IndexSelecao)
                    {
                        Textura.Posicao = rPosicao;
                        // The band is 6 pixels narrower than the scaled list, expressed as a scale
                        // of the texture width. Its height scale makes the texture exactly one
                        // text row tall.
                        rPosicao.X = _FundoCombo.Escala.X * _FundoCombo.Imagem.Width - 6;
                        rPosicao.X = rPosicao.X / _FundoCombo.Imagem.Width;
                        rPosicao.Y = Medidas.Y / _FundoSelecao.Imagem.Height;
                        Textura.Escala = rPosicao;
                        Textura.Plotar = true;

                        break;
                    }
                    rPosicao.Y += (Medidas.Y + 1);
                }
            }
        }
        
        /// <summary>
        /// Ativa ou desatica os botões do nosso menu conforme indexador interno dos canais
        /// </summary>
        private void AtivarDesativarBotoes()
        {
            // Left is enabled only above the first item, and right only below the last one. With
            // -1 and an empty list, both are disabled.
            _SetaEsquerda.Enabled = _SelectedIndex > 0;
            _SetaDireita.Enabled = _SelectedIndex < (List.Count - 1);
        }

        /// <summary>
        /// Detecta o indexador de mouse atraves das pesquisas das coordenadas
        /// </summary>
        /// <param name="X">Coordenada X</param>
        /// <param name="Y">Coordenada Y</param>
        /// <returns>Indexador referente as coordenadas, se tiver fora do ambiente retorna -1</returns>
        private int DetectarMouseSobreItem(int X, int Y)
        {
            // Measures
            Vector2 Medidas = _Fonte.MeasureString((string)List[0]);
            Vector2 rPosicao = new Vector2(_FundoCombo.Posicao.X, _FundoCombo.Posicao.Y + 3);
            int tResultado = -1;
            for (int j = _IndexInicialPlotagem; j < _IndexFinalPlotagem; j++)
            {
                if ((Y >= rPosicao.Y) && (Y < (rPosicao.Y + Medidas.Y + 1)))
                {
                    tResultado = j;
                    break;
                }
                rPosicao.Y += (Medidas.Y + 1);
            }
            return tResultado;
        }

        /// <summary>
        /// Movimenta a barra de scroll do menu
        /// </summary>
        /// <param name="MouseMove">Se for true, indica que a chamada foi inicialmente pelo mouseMove.
        /// Sendo assim, se o ponto de referência da barra #deve alterar a posição e entrar em conformidade
        /// com a nova posição antiga</param>
        /// <param name="NovaPosicao">Nova posição do mouse em caso de ter sido chamda por MouseMove</param>
        private void MoverBarraScroll(bool MouseMove, int NovaPosicao)
        {
            // Indicar os comprimentos maximo e minimos em que a posição da barra de scroll pode estar
            float tVarMax = _FundoScrollCanal.Height - _BotaoScrollInf.Height - _BotaoScrollSup.Height;
            // tVarMin is the travel left for the bar inside the track. Each hidden row moves the
            // bar by tVarMin / tQtdeVariants pixels. For example, 19 pixels of travel and 19
            // hidden rows give 1 pixel per row.
            float tVarMin = tVarMax - _BarraScroll.Height;
            float tQtdeVariants = List.Count - (_IndexFinalPlotagem - _IndexInicialPlotagem);
            
            if (MouseMove)
            {
                // The mouse Y is made relative to the top of the track, just below the upper
                // scroll button, before it is converted into a first visible row.
                NovaPosicao -= (int)(_BotaoScrollSup.Posicao.Y + _BotaoScrollSup.Height);

                // Recalcular os intervalos de plotagem
                float tAux = NovaPosicao / (tVarMin / tQtdeVariants);

                // Fazer os testes para avaliar os intervalos de plotagem
                int tDiferenca = _IndexFinalPlotagem - _IndexInicialPlotagem;
                // The first row is clamped to 0 .. Count - visible rows. The window keeps its size
                // while sliding, so it can never run past the end of the list.
                if (tAux < 0) tAux = 0;
                else if (tAux > (List.Count - tDiferenca)) tAux = (List.Count - tDiferenca);

                // Mover a barra de scroll
                _IndexInicialPlotagem = (int)tAux;
                _IndexFinalPlotagem = (int)tAux + tDiferenca;
            }
            // The bar position is always derived from _IndexInicialPlotagem, so after a drag it
            // snaps to the nearest whole row rather than following the mouse exactly.
            float tPosicaoBarra = (tVarMin / tQtdeVariants) * _IndexInicialPlotagem;
            tPosicaoBarra += _BotaoScrollSup.Posicao.Y + _BotaoScrollSup.Height;
            _BarraScroll.Posicao = new Vector2(_BarraScroll.Posicao.X, tPosicaoBarra);
        }

        /// <summary>
        /// Ativa / Desativa as texturas do scroll
        /// </summary>
        /// <param name="Ativar">Se verdadeiro ativa as texturas do scroll, se falso desativa as texturas</param>
        private void AtivarDesativarScroll(bool Ativar)
        {
            _FundoScrollCanal.Plotar = Ativar;
            _BotaoScrollInf.Plotar = Ativar;
            _BotaoScrollSup.Plotar = Ativar;
            _BarraScroll.Plotar = Ativar;
        }
        #endregion

        #region Métodos de Eventos Acionados
        /// <summary>
        /// Método que é acionado quando a coleção é limpa
        /// </summary>
        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            MontarTextosPlotagem();
            AtivarDesativarBotoes();
        }

        /// <summary>
        /// Método que é chamado toda vez que um elemento é removido
        /// </summary>
        /// <param name="index">Indexador que foi  removido</param>
        /// <param name="value">Atributo que foi removido</param>
        protected override void OnRemoveComplete(int index, object value)
        {
            base.OnRemoveComplete(index, value);
            MontarTextosPlotagem();
        }
        #endregion

        #region Método do Garbage Collector
        public void Dispose()
        {
            _Centro.Dispose(); _Centro = null;
            _SetaDireita.Dispose(); _SetaDireita = null;
            _SetaEsquerda.Dispose(); _SetaEsquerda = null;
        } 
        #endregion
    }
}
