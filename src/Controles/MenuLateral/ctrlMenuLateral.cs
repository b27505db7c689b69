/*
 * Collapsible menu for WinForms: a strip _MenorLargura thick is always drawn, and expanding grows
 * the control along its docking axis to _MaiorLargura and shows the inner Panel for user content.
 * Expansion changes through a click on the strip, the optional checkbox, the Expandido property,
 * or a drag held over the collapsed control for one second. Expandir and Recolher resize the
 * control, and VerificarTamanho lays out the panel on every paint. Paint fills a gradient strip,
 * then PintarSinal draws the +/- sign and returns where PintarTexto starts the text, which is
 * rotated for Left and Right docking. Checking a menu whose SelecaoSimples is set unchecks the
 * sibling menus that also have it set.
 */
using System;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using Microsoft.CSharp;

namespace CALTETEC.Controles.MenuLateral
{
    /// <summary>
    ///  Representa um controle de Menu Lateral, aonde possui duas partes uma que aparece e outra que fica escondida.
    /// </summary>
    [Designer(typeof(MenuLateralDesigner))]
    class ctrlMenuLateral : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Gap in pixels between the strip and the inner panel. It also serves as the sign's X
        /// offset and is counted inside the stored _MaiorLargura.
        /// </summary>
        private const int c_PosicaoSinal = 3;

        

        #region Declarações
        /// <summary>
        /// Delegate para o evento de Check.
        /// </summary>
        /// <param name="MenuLateral">Menu aonde deram check.</param>
        /// <param name="Checked">Se foi selecionado ou não.</param>
        internal delegate void CheckChangedHandler(ctrlMenuLateral MenuLateral, bool Checked);
        #endregion

        #region Eventos
        /// <summary>
        /// Ocorre quando a propriedade Checked muda.
        /// </summary>
        public event CheckChangedHandler CheckChanged;
        /// <summary>
        /// Chama o evento de Check.
        /// </summary>
        private void InvokeCheckChanged(bool Checado)
        {
            // Any exception thrown by a subscriber is caught and discarded, so
            // checkBox1_CheckedChanged always finishes and the checkbox keeps its new state.
            try
            {
                if (CheckChanged != null)
                    CheckChanged(this, Checado);
            }
            catch 
            {
                
            }
        }
        #endregion

        #region Construtores
        /// <summary>
        /// Cria um novo controle de Menu Lateral.
        /// </summary>
        public ctrlMenuLateral()
        {
            InitializeComponent();
            _MouseCima = false;

            this.Width = this.MinimumSize.Width;
            
            this.BackColor = Color.FromName("ControlDark");
            _BackColor2 = Color.White;
            _CorMouseCima  = Color.LightSteelBlue;
            _CorMouseCima2 = Color.White;
            _CorBordaMouseCima = Color.FromArgb(128, 128, 255);
            _CorBordaDragOver = Color.Gold;
            _CorDragOver = Color.Khaki;
            _CorDragOver2 = Color.White;
            // Default strip of 27 and stored expanded size of 280, so MaiorLargura reports 280 − 3
            // − 27 = 250 pixels for the panel.
            _MenorLargura = 27;
            _MaiorLargura = 280;
            _MostrarSinal = false;
            // Every mouse enter, mouse leave and size change repaints the whole strip, so each
            // frame is drawn off-screen first.
            this.DoubleBuffered = true;
            _Expandido = false;
            _MostrarCheckBox = false;
            _Checked = false;
            _SelecaoSimples = false;
        }
        #endregion

        #region Propriedades
        /// <summary>
        /// Cor de quando o mouse passa por cima do objeto.
        /// </summary>
        [System.ComponentModel.Category("MenuLateral")]
        public Color CorMouseCima
        {
            get
            {
                return _CorMouseCima;
            }
            set
            {
                // None of the colour setters call Invalidate, so a new colour shows only on the
                // next repaint, such as the next hover.
                _CorMouseCima = value;
            }
        }
        /// <summary>
        /// Cor2 de quando o mouse passa por cima do objeto.
        /// </summary>
        [System.ComponentModel.Category("MenuLateral")]
        public Color CorMouseCima2
        {
            get
            {
                return _CorMouseCima2;
            }
            set
            {
                _CorMouseCima2 = value;
            }
        }
        /// <summary>
        /// Segunda cor do menu lateral.
        /// </summary>
        [System.ComponentModel.Category("MenuLateral")]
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
        /// Cor da borda de quando o mouse passar por cima do objeto.
        /// </summary>
        [System.ComponentModel.Category("MenuLateral")]
        public Color CorBordaMouseCima
        {
            get
            {
                return _CorBordaMouseCima;
            }
            set
            {
                _CorBordaMouseCima = value;
            }
        }


        /// <summary>
        /// Cor da borda de quando o mouse passar por cima do controle enquanto o usuario esta arrastando os itens.
        /// </summary>
        [System.ComponentModel.Category("MenuLateral")]
        public Color CorBordaDragOver
        {
            get
            {
                return _CorBordaDragOver;
            }
            set
            {
                _CorBordaDragOver = value;
            }
        }


        /// <summary>
        /// Cor do Menu Lateral enquanto o usuario esta arrastando itens.
        /// </summary>
        [System.ComponentModel.Category("MenuLateral")]
        public Color CorDragOver
        {
            get
            {
                return _CorDragOver;
            }
            set
            {
                _CorDragOver = value;
            }
        }


        /// <summary>
        /// Segunda Cor do Menu Lateral enquanto o usuario esta arrastando itens.
        /// </summary>
        [System.ComponentModel.Category("MenuLateral")]
        public Color CorDragOver2
        {
            get
            {
                return _CorDragOver2;
            }
            set
            {
                _CorDragOver2 = value;
            }
        }
        /// <summary>
        /// Largura do quando esta recolhido.
        /// </summary>
        [System.ComponentModel.Category("MenuLateral")]
        public int MenorLargura
        {
            get
            {
                return _MenorLargura;
            }
            set
            {
                // Moves _MaiorLargura by the same amount as the strip so the panel space stays the
                // same: changing 27 to 40 turns 280 into 293, and MaiorLargura still reports 250.
                // The control is not resized or repainted here.
                _MaiorLargura -= _MenorLargura;
                _MenorLargura = value;
                _MaiorLargura += _MenorLargura;
            }
        }
        /// <summary>
        ///  Largura quando esta expandido. O valor que pode ser utilizado pelo Painel interno 
        ///  e maior pois e descontado de seu tamanho 3 ( que separa a parte de cima e de baixo) e MenorLargura.
        /// </summary>
        [System.ComponentModel.Category("MenuLateral")]
        public int MaiorLargura
        {
            get
            {
                // Reports only the panel's share of the stored size: a stored 280 with a strip of
                // 27 gives 280 − 3 − 27 = 250.
                return _MaiorLargura - c_PosicaoSinal - _MenorLargura;
            }
            set
            {
                // Adds the gap and the strip back, so setting 250 with a strip of 27 stores 280.
                // Because MenorLargura's setter shifts _MaiorLargura as well, the panel space set
                // here survives later strip changes.
                _MaiorLargura = value +  c_PosicaoSinal + _MenorLargura;
            }
        }
        /// <summary>
        /// Se desenha ou nao o simbolo que indica se o controle esta expandido ou recolhido.
        /// </summary>
        [System.ComponentModel.Category("MenuLateral")]
        public bool MostrarSinal
        {
            get
            {
                return _MostrarSinal;
            }
            set
            {
                _MostrarSinal = value;
                // Repaints at once so the sign appears or disappears without waiting for another
                // event.
                this.Invalidate();
            }
        }
        /// <summary>
        /// Texto que aparece no controle.
        /// </summary>
        [System.ComponentModel.Category("MenuLateral")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return _Text;
            }
            set
            {
                // The text is kept in a field of this control, not in the base control's text.
                // PintarTexto measures and draws this value.
                _Text = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Localizacao do texto.
        /// </summary>
        [System.ComponentModel.Category("MenuLateral")]
        public HorizontalAlignment TextAlign
        {
            get
            {
                // The constructor never sets _TextAlign, so it starts at the enum's zero value,
                // Left, and the text then follows the sign.
                return _TextAlign;
            }
            set
            {
                _TextAlign = value;
                this.Invalidate();
            }
        }
        /// <summary>
        /// Painel que representa o espaco que pode ser utilizado pelo usuario.
        /// </summary>
        [System.ComponentModel.Category("MenuLateral")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Panel Painel
        {
            // The Content serialization attribute makes the designer write out the panel's
            // properties and child controls.
            get
            {
                return panel1;
            }
            set
            {
                panel1 = value;
            }
        }
        /// <summary>
        /// Retorna o tamanho que o controle vai possuir quando estiver expandido.
        /// </summary>
        [System.ComponentModel.Category("MenuLateral")]
        public int LarguraTotal
        {
            get
            {
                // Sums the stored _MaiorLargura, the strip and the gap: with the defaults this is
                // 280 + 27 + 3 = 310.
                return _MaiorLargura + _MenorLargura + c_PosicaoSinal;
            }
        }
        /// <summary>
        /// Se o menu está expandido ou colapsado.
        /// </summary>
        [System.ComponentModel.Category("MenuLateral")]
        public bool Expandido
        {
            get
            {
                return _Expandido;
            }
            set
            {
                // Stores the flag first, then Expandir or Recolher resizes, and each of them sets
                // _Expandido again. Setting true when the menu is already expanded still reapplies
                // the expanded size.
                _Expandido = value;
                if (value)
                {
                    Expandir();

                }
                else
                {
                    Recolher();

                }
                this.Invalidate();
            }
        }
        /// <summary>
        /// Se o controle vai expandir/recolher ao acionar o evento indicado pelo EventoCheckBox.
        /// </summary>
        [System.ComponentModel.Category("MenuLateral")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool MostrarCheckBox
        {
            get
            {
                return _MostrarCheckBox;
            }
            set
            {
                // Shows or hides the checkbox immediately and moves it for Top or Right docking.
                // Paint also re-syncs its visibility with _MostrarCheckBox.
                _MostrarCheckBox = value;
                checkBox1.Visible = value;
                AjustarCheckBox();
                this.Invalidate();
            }
        }
        /// <summary>
        /// Se foi checado ou nao.
        /// </summary>
        public bool Checked
        {
            get
            {
                return _Checked;
            }
            set
            {
                _Checked = value;
                // If the value differs from the checkbox state, this assignment raises
                // CheckedChanged. checkBox1_CheckedChanged then expands or collapses the menu,
                // unchecks single-selection siblings and raises CheckChanged. An equal value
                // raises nothing.
                checkBox1.Checked = value;
            }
        }
        /// <summary>
        /// Indica se a seleção neste menuLateral é simples.
        /// SelecaoSimples Permite que selecione apenas um menuLateral em todo o conjunto.
        /// </summary>
        public bool SelecaoSimples
        {
            get
            {
                return _SelecaoSimples;
            }
            set
            {
                // Read only when a checkbox becomes checked. A sibling is unchecked only if both
                // it and the menu being checked have this set.
                _SelecaoSimples = value;
            }
        }
        #endregion

        #region Declarações
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.CheckBox checkBox1;

        /// <summary>
        /// Hover flag kept by MouseEnter and MouseLeave. Only Paint reads it, to draw the
        /// highlighted strip.
        /// </summary>
        private bool _MouseCima;

        private Color _CorMouseCima;
        private Color _CorMouseCima2;
        private Color _CorBordaMouseCima;
        private System.Drawing.Color _BackColor2;
        private System.Drawing.Color _CorBordaDragOver;
        private System.Drawing.Color _CorDragOver;
        private System.Drawing.Color _CorDragOver2;
        /// <summary>
        /// Thickness of the strip along the docking axis. It is also the collapsed width
        /// (Left/Right) or collapsed height (other docks).
        /// </summary>
        private int _MenorLargura;
        /// <summary>
        /// Full expanded size along the docking axis, including the strip and the gap; the
        /// MaiorLargura property exposes only the panel part.
        /// </summary>
        private int _MaiorLargura;
        private string _Text;
        private HorizontalAlignment _TextAlign;
        /// <summary>
        /// Set by Expandir and Recolher. Click and PintarSinal compare the actual size instead of
        /// reading this flag.
        /// </summary>
        private bool _Expandido;
        private bool _MostrarSinal;
        private bool _MostrarCheckBox; 

        /// <summary>
        /// Mirror of checkBox1.Checked, kept in step from both the property and the checkbox
        /// handler.
        /// </summary>
        private bool _Checked;
        private bool _SelecaoSimples;
        #endregion

        #region Eventos
        /// <summary>
        /// Each repaint first re-syncs the checkbox and the panel. It then picks one of three
        /// fills: the highlighted strip for Left/Right, the highlighted strip for other docks, or
        /// the plain BackColor/BackColor2 strip. Finally it draws the sign and the text.
        /// </summary>
        private void MenuLateral_Paint( object sender, System.Windows.Forms.PaintEventArgs e )
        {
            if ( checkBox1.Visible != _MostrarCheckBox )
            {
                checkBox1.Visible = _MostrarCheckBox;
            }

            // The panel gets a border only in the designer, so its bounds show while controls are
            // placed in it.
            if ( this.DesignMode )
            {
                panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            }
            else
            {
                panel1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            }
            // Layout runs inside painting. At runtime a size that is neither collapsed nor
            // expanded snaps back, and the panel is repositioned for the current Dock.
            VerificarTamanho();
            Pen P = new Pen( _CorBordaMouseCima );
            float X = 0;
            // A new Pen is 1 pixel wide. Subtracting its width keeps DrawRectangle's right and
            // bottom edges inside the strip, since that call covers Width + 1 pixels.
            float Width = this._MenorLargura - P.Width;

            float Y = 0;
            float Height = this.Height - P.Width;
            
#region Pintar as cores e as bordas.
            System.Drawing.Drawing2D.LinearGradientMode LinearGradientMode 
                = System.Drawing.Drawing2D.LinearGradientMode.Horizontal;

            // Strips that run along the height (Left, Right, Fill) use a horizontal gradient; Top,
            // Bottom and None use a vertical one.
            if ( this.Dock == DockStyle.Bottom 
                || this.Dock == DockStyle.Top 
                || this.Dock == DockStyle.None )
            {
                LinearGradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            }


            // The strip is highlighted when the mouse is over the control or the menu is expanded;
            // this branch handles Left and Right docking.
            if ( ( _MouseCima || _Expandido ) & ( this.Dock == DockStyle.Left || this.Dock == DockStyle.Right ) )
            {
                //Lateral
                System.Drawing.Drawing2D.LinearGradientBrush LinearGradientBrush;
                if ( this.Dock == DockStyle.Left )
                {
                    // Docked Left, the strip is the right-most _MenorLargura pixels because the
                    // panel takes the left side; a width of 280 with a strip of 27 puts it at X =
                    // 253.
                    X = this.Width - this._MenorLargura;
                    Width = this._MenorLargura - P.Width;

                    Y = 0; Height = this.Height - P.Width;
                    LinearGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush( new RectangleF( X, Y
                    , Width, Height ),
                        this._CorMouseCima, this._CorMouseCima2, LinearGradientMode );




                }
                else
                {
                    // Docked Right, the strip sits at X = 0 with the panel to its right, and the
                    // two colours are swapped against the Left case.
                    X = 0;
                    Width = this._MenorLargura - P.Width; 

                    Y = 0; Height = this.Height - P.Width;

                    LinearGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush( new RectangleF( X, Y
                    , Width, Height ),
                        this._CorMouseCima2, this._CorMouseCima, LinearGradientMode );




                }

                e.Graphics.FillRectangle( LinearGradientBrush, X, Y
                    , Width, Height );

                e.Graphics.DrawRectangle( P, X, Y
                    , Width, Height );

                LinearGradientBrush.Dispose();
                LinearGradientBrush = null;


            }
                
            else if ( ( _MouseCima || _Expandido ) 
                & !( this.Dock == DockStyle.Left ) 
                & !(this.Dock == DockStyle.Right) )
            {
                System.Drawing.Drawing2D.LinearGradientBrush LinearGradientBrush;
                if ( this.Dock != DockStyle.Bottom )
                {
                    // Top, None and Fill draw the strip across the top _MenorLargura pixels of the
                    // control.
                    X = 0; Y = 0; Width = this.Width - P.Width; Height = this._MenorLargura - P.Width;

                    LinearGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush( new RectangleF( X, Y
                        , Width, Height ),
                            this._CorMouseCima, this._CorMouseCima2, LinearGradientMode );


                }
                else
                {
                    // Bottom uses the same top rectangle but swaps the two colours.
                    X = 0; Y = 0; Width = this.Width - P.Width; Height = this._MenorLargura - P.Width;
                    //Baixo.
                    LinearGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush( new RectangleF( X, Y
                            , Width, Height ),
                                this._CorMouseCima2, this._CorMouseCima, LinearGradientMode );



                }

                e.Graphics.FillRectangle( LinearGradientBrush, X, Y
                    , Width, Height );

                e.Graphics.DrawRectangle( P, X, Y
                            , Width, Height );

                LinearGradientBrush.Dispose();
                LinearGradientBrush = null;

            }
            else
            {
                // Idle strip. This first brush, BackColor to BackColor2, is the one Right and
                // Bottom use. Left and the remaining docks replace it with the reversed colours,
                // and for those other docks the gradient spans the whole width. No border is drawn
                // in this state.
                System.Drawing.Drawing2D.LinearGradientBrush LinearGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush( new RectangleF( 0, 0, this._MenorLargura - P.Width, this.Height - P.Width ),
                            this.BackColor, this._BackColor2, LinearGradientMode );
                switch (this.Dock)
                {
                    case DockStyle.Left:
                    case DockStyle.Right:
                        if (this.Dock == DockStyle.Left)
                        {
                            LinearGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(new RectangleF(0, 0, this._MenorLargura - P.Width, this.Height - P.Width),
                            this._BackColor2, this.BackColor, LinearGradientMode);
                        }
                        // Filled from X = 0 for both sides. When collapsed, the width equals
                        // _MenorLargura, so this covers the whole control.
                        e.Graphics.FillRectangle(LinearGradientBrush, 0, 0, this._MenorLargura, this.Height);
                        
                        break;
                    default:
                        if (this.Dock != DockStyle.Bottom)
                        {
                            LinearGradientBrush = new System.Drawing.Drawing2D.LinearGradientBrush(new RectangleF(0, 0, this.Width - P.Width, this.Height - P.Width),
                            this._BackColor2, this.BackColor, LinearGradientMode);
                        }
                        e.Graphics.FillRectangle(LinearGradientBrush, 0, 0, this.Width - P.Width, this._MenorLargura - P.Width);
                        break;
                }

                LinearGradientBrush.Dispose();
                LinearGradientBrush = null;
            }
          #endregion
            
            // The sign returns the offset along the strip where text may start, so the text
            // follows the sign and the checkbox.
            float PontoX = PintarSinal( e );
           
            PintarTexto( e, PontoX
                    );
            P.Dispose();
            P = null;




        }

        private void MenuLateral_MouseEnter( object sender, System.EventArgs e )
        {
            // Hover only changes the strip's colours; Invalidate makes Paint use the new state.
            _MouseCima = true;
            this.Invalidate();
        }

        private void MenuLateral_MouseLeave( object sender, System.EventArgs e )
        {
            _MouseCima = false;
            this.Invalidate();
        }
        private void MenuLateral_Click( object sender, System.EventArgs e )
        {
            // While the checkbox is shown and unchecked, a click on the strip does nothing, and
            // expansion goes through the checkbox instead.
            if (checkBox1.Checked==false && checkBox1.Visible)
            {
                return;
            }
            switch ( this.Dock )
            {
                case DockStyle.Left:
                case DockStyle.Right:
                   
                    Size Tamanho = this.Size;
                    // Toggles by the actual size rather than by _Expandido. Docked Left with a
                    // strip of 27, a width of 27 expands to 280, and any other width collapses.
                    if (Tamanho.Width == this._MenorLargura)
                    {
                        Expandir();
                    }
                    else
                    {
                        Recolher();
                    }
                    break;

                default:
                    if ( this.Size.Height == this._MenorLargura )
                    {
                        Expandir();
                    }
                    else
                    {
                        Recolher();
                    }

                    break;
            }
            this.Invalidate();

           
        }
        private void MenuLateral_SizeChanged( object sender, System.EventArgs e )
        {
            // Only in the designer: resizing an expanded control records its new size as the
            // expanded size.
            if ( this.DesignMode && this._Expandido )
            {
                this.VerificarTamanho();

                switch ( this.Dock )
                {
                    case DockStyle.Left:
                    case DockStyle.Right:
                        // VerificarTamanho has just set the panel width from MaiorLargura, so this
                        // keeps the stored size in step with the panel.
                        this.MaiorLargura = Painel.Width ;
                        break;

                    case DockStyle.Top:
                    case DockStyle.Bottom:
                    case DockStyle.None:
                        // Stores the whole height: a height of 200 with a strip of 27 gives
                        // MaiorLargura 170 and _MaiorLargura 200.
                        this.MaiorLargura = this.Height - c_PosicaoSinal - this.MenorLargura;
                        break;
                    default:
                        break;
                }
            }
            else if ( this.DesignMode )
            {
                //Fechado, ainda em processo de criacao.
                switch ( this.Dock )
                {
                    case DockStyle.Left:
                    case DockStyle.Right:
                        // Setting Width here raises SizeChanged again. On that pass the width
                        // already matches, so nothing further changes.
                        this.Width = this.MenorLargura;

                        break;
                    case DockStyle.Top:
                    case DockStyle.Bottom:
                    case DockStyle.None:
                        this.Height = this.MenorLargura;
                        break;
                    default:
                        break;
                }
            }

            // Runs in every mode, so the checkbox also follows size changes at runtime.
            AjustarCheckBox();
            this.Invalidate();
        }

        /// <summary>
        /// Expande ou recolhe o controle baseado no estado atual.
        /// </summary>
        private void checkBox1_CheckedChanged( object sender, System.EventArgs e )
        {
            // The mirror is updated first, so Checked already returns the new value inside any
            // CheckChanged subscriber.
            _Checked = checkBox1.Checked;
            // Expands or collapses only when the state disagrees with the checkbox, so repeating
            // the same state changes nothing.
            if ( checkBox1.Checked && !this._Expandido )
            {
                Expandir();
            }
            else if ( !checkBox1.Checked && this._Expandido )
            {
                Recolher();
            }
            if (
                this._SelecaoSimples
                && checkBox1.Checked
                && this.Parent != null )
            {
                for ( int i = 0; i < this.Parent.Controls.Count; i++ )
                {
                    // The exact type is compared, so controls derived from ctrlMenuLateral are not
                    // unchecked.
                    if ( this.Parent.Controls[ i ].GetType() == typeof( ctrlMenuLateral ) )
                    {
                        ctrlMenuLateral MenuLateral = ( ctrlMenuLateral )this.Parent.Controls[ i ];
                        if ( MenuLateral != this && MenuLateral._SelecaoSimples )
                        {
                            // Unchecking a sibling raises that sibling's own CheckedChanged, which
                            // collapses it and fires its CheckChanged(false) before this control's
                            // event below.
                            MenuLateral.checkBox1.Checked = false;
                        }
                    }
                }
            }
            // Raised last, after the resize and any sibling updates.
            this.InvokeCheckChanged( checkBox1.Checked );
        }
        #endregion

        #region Funcoes

        /// <summary>
        /// Desenha o sinal indica se o objeto vai Expandir/Recolher.
        /// </summary>
        private float PintarSinal( System.Windows.Forms.PaintEventArgs e )
        {
            // Stays 0 when no sign is drawn or the control is docked Fill, so the text offset then
            // starts at the edge.
            float Ponto = 0;
            if ( _MostrarSinal && !( this.Dock == DockStyle.Fill ) )
            {
                int X = c_PosicaoSinal; int Y = 3;
                // The sign is '+' when the size along the docking axis equals the collapsed size,
                // and '-' otherwise.
                string S = "+";
                System.Drawing.SizeF Tamanho;
                switch ( this.Dock )
                {
                    case DockStyle.Left:
                    case DockStyle.Right:
                        if (this.Width != this._MenorLargura)
                        {
                            S = "-";
                        }
                        break;
                    default:
                        if ( this.Height != this.MenorLargura )
                        {
                            S = "-";
                        }
                        break;
                }
                Tamanho = e.Graphics.MeasureString( S, this.Font );
                // Text offset is 3 pixels, then the sign's height, then 3 more. Along a vertical
                // strip the text runs downward, so height is what the sign occupies.
                Ponto = 3 + Tamanho.Height + 3;
                switch ( this.Dock )
                {
                    case DockStyle.Right:
                        // _MenorLargura / 2 is integer division: a strip of 27 and a sign 10 wide
                        // give X = (int)(13 − 5) = 8.
                        X = ( int )( _MenorLargura / 2 - Tamanho.Width / 2f );
                        if ( _MostrarCheckBox )
                        {
                            // Docked Right, the checkbox sits at the top of the strip, so both the
                            // sign and the text move down below it.
                            Y += 3 + checkBox1.Height;
                            Ponto += 3 + checkBox1.Height;
                            
                        }
                        break;
                    case DockStyle.Left:
                        X = ( int )( _MenorLargura / 2 - Tamanho.Width / 2f );
                        if ( this.Width != _MenorLargura )
                        {
                            // Expanded and docked Left, the strip is at the right edge, so the
                            // sign moves past the panel and the gap.
                            X += Painel.Width + 3;
                        }
                        if ( _MostrarCheckBox )
                        {
                            // Only the text offset grows here; the sign keeps Y = 3.
                            Ponto += 3 + checkBox1.Height;
                        }

                        
                        break;
                    default:
                        // Horizontal strips centre the sign vertically, and the text offset uses
                        // the sign's width instead of its height.
                        Y = ( int )( _MenorLargura / 2 - Tamanho.Height / 2f );
                        Ponto = 3 + Tamanho.Width + 3;
                        if (_MostrarCheckBox)
                        {
                            // The checkbox sits at the left end of the strip, so the sign and the
                            // text move right by its width plus 3.
                            X += 3 + checkBox1.Width;
                            Ponto += 3 + checkBox1.Width;
                        }
                        break;
                }
                e.Graphics.DrawString( S, this.Font, new SolidBrush( this.ForeColor ), X, Y );
            }
            
            return Ponto;
        }

        /// <summary>
        /// Pinta a String do Controle.
        /// </summary>
        private void PintarTexto( System.Windows.Forms.PaintEventArgs e, float X )
        {
            System.Drawing.SizeF Tamanho;

            PointF Ponto = new PointF( 0, 0 );
            Tamanho = e.Graphics.MeasureString( Text, this.Font );

            switch ( this.Dock )
            {
                case DockStyle.Left:
                case DockStyle.Right:
                    //Rotacionar 90 graus
                    e.Graphics.RotateTransform( 90.0f, System.Drawing.Drawing2D.MatrixOrder.Append );
                    Ponto = Localizacao( Tamanho, X ); 
                    break;
                default:
                    Ponto = Localizacao( Tamanho, X );
                    break;
            }
            e.Graphics.DrawString( Text, this.Font, new SolidBrush( this.ForeColor ), Ponto );
            // Clears the rotation so nothing drawn afterwards on this Graphics is rotated.
            e.Graphics.ResetTransform();
        }

        /// <summary>
        /// Retorna o Ponto de onde tem que ser localizado o nome do controle baseado na orientacao.
        /// </summary>
        private PointF Localizacao( System.Drawing.SizeF Tamanho, float X )
        {
            float Y = 0;
            float K = 0;

            if ( ( this.Dock == DockStyle.Right | this.Dock == DockStyle.Left ) )
            {
                // Docked Right, drawing at y = −1.5 × text height puts the rotated text between
                // 0.5 and 1.5 text heights from the left edge.
                Y = -Tamanho.Height - Tamanho.Height / 2;

                if ( this.Dock == DockStyle.Left )
                {
                    // Docked Left, this centres the text on Width − _MenorLargura/2, the middle of
                    // the right-edge strip. With width 280, strip 27 and text height 14, the
                    // screen x is 280 − (13 − 7) = 274, and the text spans 260 to 274.
                    Y = -( this.Width - ( _MenorLargura / 2 - Tamanho.Height / 2 ) );
                }

                // Left alignment keeps the offset returned by PintarSinal. Center and Right are
                // measured along the control's height.
                K = X;
                switch ( _TextAlign )
                {
                    case HorizontalAlignment.Center:
                        K = this.Height / 2 - Tamanho.Width / 2;
                        break;
                    case HorizontalAlignment.Left:
                        break;
                    case HorizontalAlignment.Right:
                        // Right alignment keeps a 3-pixel margin from the far end of the strip.
                        K = this.Height - Tamanho.Width - 3;
                        break;
                }
                return new PointF( K, Y );
            }
            else
            {
                // Horizontal strips centre the text vertically in the strip: a strip of 27 and
                // text height 14 give Y = 13 − 7 = 6.
                Y = _MenorLargura / 2 - Tamanho.Height / 2;
                switch ( _TextAlign )
                {
                    case HorizontalAlignment.Center:
                        return new PointF( this.Width / 2 - Tamanho.Width / 2, Y );
                    case HorizontalAlignment.Left:
                        return new PointF( X, Y );
                    case HorizontalAlignment.Right:
                    // Any other alignment value falls through to right alignment with a 3-pixel
                    // margin.
                    default:
                        return new PointF( this.Width - Tamanho.Width - 3, Y );
                }

            }
        }

        /// <summary>
        /// Verifica os tamanhos.
        /// </summary>
        private void VerificarTamanho()
        {

            // Runs at runtime only. Any size other than the collapsed size or the stored expanded
            // size snaps to collapsed. With a strip of 27 and a stored 280, a Left menu 100 wide
            // becomes 27 wide. Fill is excluded from the height check.
            if ( !this.DesignMode )
            {
                if ( this.Dock == DockStyle.Left || this.Dock == DockStyle.Right )
                {


                    if ( this.Width != this._MenorLargura & this.Width != this._MaiorLargura )
                    {
                        this.Width = this._MenorLargura;
                        this.Invalidate();
                    }
                }
                else
                {
                    if ( this.Dock != DockStyle.Fill 
                        & this.Height != this._MenorLargura & this.Height != this._MaiorLargura )
                    {
                        this.Height = this._MenorLargura;
                        this.Invalidate();
                    }
                }
            }

            // The panel is laid out for the current Dock in every mode, including the designer.
            switch ( this.Dock )
            {
                case DockStyle.Right:
                    // Docked Right, the panel starts after the strip and the gap (27 + 3 = 30) and
                    // is MaiorLargura (250) wide, so it ends at 280.
                    this.Painel.Left = this._MenorLargura + c_PosicaoSinal;
                    this.Painel.Width = this.MaiorLargura;
                    break;
                case DockStyle.Left:
                    // Docked Left, the panel starts at 0 and is 250 wide, leaving the gap and the
                    // strip at 250–280 on the right, where Paint draws the strip.
                    this.Painel.Left = 0;
                    this.Painel.Width = this.MaiorLargura;
                    break;
                case DockStyle.Fill:
                    // Docked Fill, the panel is always made visible and takes everything below the
                    // strip and the gap.
                    if ( !this.Painel.Visible )
                    {
                        this.Painel.Visible = true;
                    }

                    this.Painel.Left = 0;
                    this.Painel.Width = this.Width;

                    this.Painel.Top = this._MenorLargura + c_PosicaoSinal;
                    this.Painel.Height = this.Height - this.Painel.Top;
                    break;
                default:
                    this.Painel.Left = 0;
                    this.Painel.Width = this.Width;


                    this.Painel.Top = this._MenorLargura + c_PosicaoSinal;
                    // Other docks put the panel below the strip and the gap (Top 30) and give it
                    // the rest of the stored size: 280 − 30 = 250.
                    this.Painel.Height = this._MaiorLargura - this.Painel.Top;
                    break;
            }





        }

        /// <summary>
        /// Expande o menu.
        /// </summary>
        private void Expandir()
        {
            this._Expandido = true;
            switch ( this.Dock )
            {
                case DockStyle.Left:
                case DockStyle.Right:
                    // Setting Size raises SizeChanged, which repositions the checkbox and
                    // repaints.
                    this.Size = new Size( this._MaiorLargura, this.Height );

                    // This equals the MaiorLargura property, for example 280 − 27 − 3 = 250.
                    this.Painel.Size = new Size( this._MaiorLargura - this._MenorLargura - c_PosicaoSinal, this.Height );
                    this.Painel.Visible = true;
                    break;
                default:
                    this.Height = this._MaiorLargura;

                    // Uses Painel.Top, which VerificarTamanho sets during paint.
                    this.Painel.Size = new Size( this.Width, this.Height - this.Painel.Top );
                    this.Painel.Visible = true;
                    break;
            }
        }
        /// <summary>
        /// Recolhe o controle.
        /// </summary>
        private void Recolher()
        {
            // The checkbox state is not touched here, so setting Expandido or clicking the strip
            // does not check or uncheck it.
            this._Expandido = false;
            switch ( this.Dock )
            {
                case DockStyle.Left:
                case DockStyle.Right:
                    this.Size = new Size( this._MenorLargura, this.Height );
                    this.Painel.Visible = false;
                    break;
                default:
                    this.Height = this._MenorLargura;
                    this.Painel.Visible = false;
                    break;
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child controls: the panel starts hidden and the checkbox starts at (12, 4).
        /// Every event handler of this control is wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Location = new System.Drawing.Point(40, 0);
            this.panel1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(333, 462);
            this.panel1.TabIndex = 0;
            this.panel1.Visible = false;
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.BackColor = System.Drawing.Color.Transparent;
            this.checkBox1.Location = new System.Drawing.Point(12, 4);
            this.checkBox1.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(18, 17);
            this.checkBox1.TabIndex = 0;
            this.checkBox1.UseVisualStyleBackColor = false;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // ctrlMenuLateral
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.checkBox1);
            this.Controls.Add(this.panel1);
            this.Margin = new System.Windows.Forms.Padding(4, 4, 4, 4);
            this.Name = "ctrlMenuLateral";
            this.Size = new System.Drawing.Size(373, 462);
            this.MouseLeave += new System.EventHandler(this.MenuLateral_MouseLeave);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.MenuLateral_Paint);
            this.Click += new System.EventHandler(this.MenuLateral_Click);
            this.DockChanged += new System.EventHandler(this.ctrlMenuLateral_DockChanged);
            this.SizeChanged += new System.EventHandler(this.MenuLateral_SizeChanged);
            this.MouseEnter += new System.EventHandler(this.MenuLateral_MouseEnter);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region Metodos passados para private.
        private void ctrlMenuLateral_DockChanged(object sender, EventArgs e)
        {

            // A Dock change only moves the checkbox; the panel layout waits for the next Paint
            // through VerificarTamanho.
            AjustarCheckBox();
        }
        #endregion
        #region Expandir e Recolher baseado no tempo
        protected override void OnDragOver(DragEventArgs drgevent)
        {
            base.OnDragOver(drgevent);

            // DragOver fires repeatedly while a drag moves over the control. The null check lets
            // only one 1-second timer run at a time, and only for a collapsed menu.
            if ( !_Expandido && _Timer1 == null )
            {
                _CancelarExpansao = false;
                _Timer1 = new Timer();
                _Timer1.Tick += new EventHandler( _Timer1_Tick );
                _Timer1.Interval = 1000;
                _Timer1.Start();
            }
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);

            // This only sets the cancel flag; the timer still ticks and then clears itself.
            _CancelarExpansao = true;

        }
        private void _Timer1_Tick( object sender, EventArgs e )
        {
            // The timer fires once: it is stopped and dropped first, so the next drag over a
            // collapsed menu can start a new one.
            _Timer1.Stop();
            _Timer1.Dispose();
            _Timer1 = null;
            // A leave before the tick cancels the expansion even if the drag comes back before it,
            // because a running timer skips the flag reset in OnDragOver.
            if ( !_CancelarExpansao )
            {
                // Goes through the Expandido property, so the control also repaints.
                this.Expandido = true;

            }
            _CancelarExpansao = false;

        }
        private void AjustarCheckBox()
        {
            // Only Top and Right reposition the checkbox; other docks leave it where it is,
            // initially (12, 4).
            if (_MostrarCheckBox)
            {
                if (this.Dock == DockStyle.Top)
                {
                    checkBox1.Left = 3;
                    // Centred in the strip: with a strip of 27 and the checkbox's initial height
                    // of 17, Top = 13 − 8 = 5.
                    checkBox1.Top = this._MenorLargura / 2 - checkBox1.Height / 2;
                }
                else if (this.Dock == DockStyle.Right)
                {
                    // Centred across the strip: with a strip of 27 and the initial width of 18,
                    // Left = 13 − 9 = 4.
                    checkBox1.Left = this._MenorLargura / 2 - checkBox1.Width / 2;
                    checkBox1.Top = 3;
                }
            }
        }
        /// <summary>
        /// Exists only between the first drag over a collapsed menu and the timer's tick.
        /// </summary>
        private Timer _Timer1;
        private bool _CancelarExpansao;
        #endregion
    }
}
