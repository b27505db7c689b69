using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using CALTETEC.Classes.Calculos;
namespace CALTETEC.Controles.Itens_Analise
{
    partial class ctrlItemAnalise : UserControl
    {
        /// <summary>
        /// Inicia uma nova instancia de controle
        /// </summary>
        public ctrlItemAnalise()
        {
            InitializeComponent();
            _Imagem = null;
            Text = "";
            BackColor = Color.Transparent;
            _BackColor2 = Color.SteelBlue;
            _Borda = Color.CornflowerBlue;
            // The border starts fully transparent and only appears once the timer raises the
            // alpha.
            _Borda2 = Color.FromArgb(0, _Borda);
            _Configuracoes = null;
        }
        /// <summary>
        /// Inicia uma nova instancia de controle.
        /// </summary>
        /// <param name="Text">Texto a ser exibido no controle.</param>
        /// <param name="Configuracoes">Configurações do cálculo. Neste Objeto deve ser carregado 
        /// todas as configurações e especificações do cálculo. Não deve existir duas instâncias 
        /// simultâneas do um mesmo Objeto de configuração.</param>
        public ctrlItemAnalise(string Text, ctrlBase Configuracoes) : this()
        {
            this.Text = Text;
            _Configuracoes = Configuracoes;
            // Handlers are attached only when a settings object is given; Dispose detaches them so
            // the settings object holds no reference to a disposed item.
            AdicionarEventosConfig();
        }
        /// <summary>
        /// Inicia uma nova instancia de controle.
        /// </summary>
        /// <param name="Text">Texto a ser exibido no controle.</param>
        /// <param name="Configuracoes">Configurações do cálculo. Neste Objeto deve ser carregado 
        /// todas as configurações e especificações do cálculo. Não deve existir duas instâncias 
        /// simultâneas do um mesmo Objeto de configuração.</param>
        /// <param name="Imagem">Imagem a ser exibida no lado esquerdo do texto. para cancelar a 
        /// exibição da imagem passe o valor null para este parâmetro.</param>
        public ctrlItemAnalise(string Text, ctrlBase Configuracoes, Image Imagem) : this(Text, Configuracoes)
        {
            this._Imagem = Imagem;
        }
        /// <summary>
        /// Inicia uma nova instancia de controle.
        /// </summary>
        /// <param name="Text">Texto a ser exibido no controle.</param>
        /// <param name="Configuracoes">Configurações do cálculo. Neste Objeto deve ser carregado 
        /// todas as configurações e especificações do cálculo. Não deve existir duas instâncias 
        /// simultâneas do um mesmo Objeto de configuração.</param>
        /// <param name="Imagem">Imagem a ser exibida no lado esquerdo do texto. para cancelar a 
        /// exibição da imagem passe o valor null para este parâmetro.</param>
        /// <param name="index">Indentifica exclusiva do controle.</param>
        public ctrlItemAnalise(string Text, ctrlBase Configuracoes, Image Imagem, int index)
            : this(Text, Configuracoes, Imagem)
        {
            this._Index = index;
        }
        #region Metodos Privados
        /// <summary>
        /// Invoca o método responsável por remover as configurações.
        /// </summary>
        private void InvokeRemoverConfiguracao()
        {
            try
            {
                // Invoke runs the removal on the thread that owns this control, so a panel event
                // raised from another thread still edits the control tree on the UI thread.
                // Exceptions are swallowed, so a failure here leaves the panel on screen and the
                // list hidden.
                this.Invoke(new RemoverConfiguracaoHandler(RemovendoConfiguracao));
            }
            catch { }
        }
        /// <summary>
        /// Remove as configurações da tela e volta a exibir a lista de itens.
        /// </summary>
        private void RemovendoConfiguracao()
        {
            // The settings panel is added to the grandparent by the double-click handler and is
            // taken out of that same collection here; showing the parent again brings the list
            // back in its place.
            this.Parent.Parent.Controls.Remove(this._Configuracoes);
            this.Parent.Visible = true;
        }
        #endregion
        #region Propriedades

        /// <summary>
        /// Pega ou altera o texto a ser exibido no lado direito da imagem do item
        /// </summary>
        [
            DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
            Category("ItemAnalise"),
            Browsable(true)
        ]
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                base.Text = value;
                this.Invalidate();
            }
        }

        /// <summary>
        /// Pega ou altera a imagem a ser exibida no canto esquerdo do item
        /// </summary>
        [
            Category("ItemAnalise"),
            Browsable(true)
        ]
        public Image Imagem
        {
            get
            {
                return _Imagem;
            }
            set
            {
                _Imagem = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Pega ou Altera a cor da imagem quando o item estiver selecionado
        /// </summary>
        [
            Category("ItemAnalise"),
            Browsable(true)
        ]
        public Color BackColor2
        {
            get
            {
                return _BackColor2;
            }
            set
            {
                _BackColor2 = value;
            }
        }
        /// <summary>
        /// Pega ou Altera a cor da Borda do item.
        /// </summary>
        [
            Category("ItemAnalise"),
            Browsable(true)
        ]
        public Color Borda
        {
            get
            {
                return _Borda;
            }
            set
            {
                _Borda = value;
            }
        }

        /// <summary>
        /// Pega se o item está ou não selecionado.
        /// </summary>
        [
            Browsable(false)
        ]
        public bool Selecionado
        {
            get
            {
                return _Selecionado;
            }
        }
        /// <summary>
        /// Pega a identifição exclusiva do item.
        /// </summary>
        [
            Browsable(false)
        ]
        public int index
        {
            get
            {
                return _Index;
            }
        }
        /// <summary>
        /// Pega os dados de configuração e especificação do cálculo do item
        /// </summary>
        [
            Browsable(false)
        ]
        public ctrlBase Configuracoes
        {
            get
            {
                return _Configuracoes;
            }
        }
        #endregion
        /// <summary>
        /// Responsável por pintar e redesenhar a imagem na tela.
        /// </summary>
        private void ItemAnalise_Paint(object sender, PaintEventArgs e)
        {
            // The background and icon are drawn into an off-screen bitmap first and copied in one
            // step. The text is drawn straight onto the control afterwards.
            Bitmap Unitario = new Bitmap(this.ClientRectangle.Width, this.ClientRectangle.Height);
            float size = 0;
            {
                Graphics G = Graphics.FromImage(Unitario);
                {
                    G.SmoothingMode = SmoothingMode.AntiAlias;
                    Pen PenBorda = new Pen(_Borda2);
                    LinearGradientBrush Br;
                    // Selection reverses the gradient, moving the stronger colour to the other
                    // corner.
                    if (!_Selecionado)
                    {
                        Br = new LinearGradientBrush(new Rectangle(0, 0, Width, Height), _BackColor4, _BackColor3, LinearGradientMode.ForwardDiagonal);
                    }
                    else
                    {
                        Br = new LinearGradientBrush(new Rectangle(0, 0, Width, Height), _BackColor3, _BackColor4, LinearGradientMode.ForwardDiagonal);
                    }
                    G.FillRectangle(Br, 0, 0, Width, Height);
                    // The rectangle is shrunk by the pen width so the right and bottom edges stay
                    // inside the client area.
                    G.DrawRectangle(PenBorda, 0, 0, Width - PenBorda.Width, Height - PenBorda.Width);
                    if (_Imagem != null)
                    {
                        // The icon is scaled into a 16x16 box at (3,3), and the text starts at x =
                        // 22 to clear it.
                        G.DrawImage(this._Imagem, 3, 3, 16, 16);
                    }
                }
                e.Graphics.DrawImage(Unitario, 0, 0);
                G.Dispose();
            }
            Unitario.Dispose();
            // Blank or whitespace-only text is not drawn.
            if (Text.Trim().Length > 0)
            {
                SizeF TextSize = e.Graphics.MeasureString(Text, Font);
                // This centres the text vertically. For example, with Height 23 and a text height
                // of 13, Height / 2 uses integer division to give 11, and 11 - 6.5 = 4.5.
                size = Height / 2 - TextSize.Height / 2;
                e.Graphics.DrawString(Text, Font, new SolidBrush(ForeColor), 22, size);
            }
        }
        /// <summary>
        /// Ocorre ao entrar na área do controle, seleciona o mesmo visualmente.
        /// </summary>
        private void ItemAnalise_MouseEnter(object sender, EventArgs e)
        {
            _FatorFundo = _Incremento;
            timer1.Enabled = true;
        }
        /// <summary>
        /// Ocorre ao sair da área do controle, desseleciona o mesmo visualmente se o controle
        /// não estiver selecionado.
        /// </summary>
        private void ItemAnalise_MouseLeave(object sender, EventArgs e)
        {
            if (!_Selecionado)
            {
                // Only unselected items fade out when the mouse leaves, so a selected item keeps
                // its highlight.
                _FatorFundo = -90;
                timer1.Enabled = true;
            }
        }
        /// <summary>
        /// Ocorre ao clicar em qualquer parte do controle, seleciona/desseleciona o mesmo conforme
        /// o estado do controle.
        /// </summary>
        private void ItemAnalise_Click(object sender, EventArgs e)
        {
            // A click flips the selection without starting the fade, so the paint swaps the
            // gradient direction at the current alpha.
            _Selecionado = !_Selecionado;
            this.Invalidate();
        }
        private void timer1_Tick(object sender, EventArgs e)
        {
            // _FatorFundo is +90 when fading in and -90 when fading out, with the alpha clamped to
            // 0..255. From 0 the steps are 90, 180, 255, so a full fade takes three ticks of 50
            // ms, and the timer stops once either end is reached.
            _Alpha += _FatorFundo;
            if (_Alpha > 255)
            {
                _Alpha = 255;
            }
            if (_Alpha < 0)
            {
                _Alpha = 0;
            }
            // The fill, border and background colours all share the same alpha, so the gradient,
            // the outline and the base fade together.
            _BackColor3 = Color.FromArgb(_Alpha, _BackColor2);
            _Borda2 = Color.FromArgb(_Alpha, _Borda);
            _BackColor4 = Color.FromArgb(_Alpha, this.BackColor);
            if ((_Alpha == 255) || (_Alpha == 0))
            {
                timer1.Enabled = false;
            }
            this.Invalidate();
        }

        private void _Configuracoes_onAceitar(ctrlBase Configuracao)
        {
            InvokeRemoverConfiguracao();
        }

        private void _Configuracoes_onCancelar(ctrlBase Configuracao)
        {
            InvokeRemoverConfiguracao();
        }

        private void _Configuracoes_onRecuar(ctrlBase Configuracao)
        {
            InvokeRemoverConfiguracao();
        }

        private void _Configuracoes_onAvancar(ctrlBase Configuracao)
        {
            InvokeRemoverConfiguracao();
        }

        /// <summary>
        /// Remove a seleção do controle.
        /// </summary>
        public void RemoverSelecao()
        {
            // The A check also covers an item that is no longer selected but is still partly lit
            // from a hover, so it fades out as well.
            if (_Selecionado || (this._BackColor3.A != 0))
            {
                _Selecionado = false;
                _FatorFundo = -90;
                timer1.Enabled = true;
            }
        }
        /// <summary>
        /// Seleciona o controle.
        /// </summary>
        public void Selecionar()
        {
            // This still fades in when the item is already selected but its highlight has not
            // reached full opacity.
            if (!_Selecionado || (this._BackColor3.A != 255))
            {
                this._Selecionado = true;
                this._FatorFundo = _Incremento;
                this.timer1.Enabled = true;
            }
        }

        private delegate void RemoverConfiguracaoHandler();

        private void AdicionarEventosConfig()
        {
            if (_Configuracoes != null)
            {
                _Configuracoes.onAvancar += _Configuracoes_onAvancar;
                _Configuracoes.onRecuar += _Configuracoes_onRecuar;
                _Configuracoes.onCancelar += _Configuracoes_onCancelar;
                _Configuracoes.onAceitar += _Configuracoes_onAceitar;
            }
        }

        private void RemoverEventosConfig()
        {
            if (_Configuracoes != null)
            {
                _Configuracoes.onAvancar -= _Configuracoes_onAvancar;
                _Configuracoes.onRecuar -= _Configuracoes_onRecuar;
                _Configuracoes.onCancelar -= _Configuracoes_onCancelar;
                _Configuracoes.onAceitar -= _Configuracoes_onAceitar;
            }
        }

        private void ItemAnalise_DoubleClick(object sender, EventArgs e)
        {
            // The item is marked selected without a fade and the whole list is hidden; the panel
            // then fills the grandparent.
            this._Selecionado = true;
            this.Parent.Visible = false;
            this._Configuracoes.Dock = DockStyle.Fill;
            this._Configuracoes.RecuarEnabled = this.index > 0;
            // The last index enabled for forward is Count - 2, so Avancar is off for the item at
            // index Count - 2 and beyond; this rests on the parent holding one more control than
            // there are items, and on _Index matching the item's position.
            this._Configuracoes.AvancarEnabled = this.index < this.Parent.Controls.Count - 2;
            this._Configuracoes.CancelarEnabled = true;
            this.Parent.Parent.Controls.Add(this._Configuracoes);
        }
        /// <summary>
        /// Indica se existe outro item com este mesmo nome.
        /// </summary>
        public bool ExisteMesmoNome(string Nome)
        {
            // This assumes the parent is a ctrlContainerItemAnalise; under any other parent the
            // cast throws.
            ctrlContainerItemAnalise controlePai = ((ctrlContainerItemAnalise)this.Parent);
            foreach (ctrlItemAnalise Item in controlePai.Items)
            {
                // The comparison ignores case and surrounding spaces, and an item is skipped by
                // its index rather than by reference. Two items sharing an index would therefore
                // never be counted as duplicates.
                if (Item.Text.ToLower().Trim() == Nome.ToLower().Trim() && Item.index != _Index)
                {
                    return true;
                }
            }
            return false;
        }
    }
}
