/*
 * Stacks analysis item controls in a column inside a user control, with an optional gradient
 * background and a vertical scrollbar that appears when items lie outside the visible area. Items
 * added to the Items collection raise ItemAdded, which places each one below the previous, sizes
 * it to the control's width and hooks its key and click events. Scrolling and resizing both end in
 * AjustarControles, which recomputes scrollbar visibility, scrollbar range and item widths. Click
 * selection uses Ctrl and Shift state recorded from the items' key events, plus an anchor item for
 * Shift ranges.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CALTETEC.Controles.Itens_Analise
{
    internal partial class ctrlContainerItemAnalise : UserControl
    {
        public enum e_Preenchimento
        {
            Sólido = 0,
            Gradiente = 1
        }

        /// <summary>
        /// Second gradient colour; BackColor is the first.
        /// </summary>
        Color _BackColor2;

        e_Preenchimento _Preenchimento;

        LinearGradientMode _TipoGradiente;


        ColecaoItens _Items;

        /// <summary>
        /// Modifier states as of the last KeyDown or KeyUp on any item, not read from the keyboard
        /// at click time.
        /// </summary>
        bool _CTRLPressed;
        bool _SHIFTPressed;

        /// <summary>
        /// Anchor for Shift range selection: the last item clicked with no modifier.
        /// </summary>
        ctrlItemAnalise _Item1;

        /// <summary>
        /// Detaches from the collection, then disposes it and the anchor item before the
        /// designer-managed components.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _Items.ItemAdded -= new ColecaoItens.ItemAddedHandler(_Items_ItemAdded);
            if (disposing)
            {
                if (_Items != null)
                    _Items.Dispose();
                _Items = null;

                if (_Item1 != null)
                    _Item1.Dispose();
                _Item1 = null;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public ctrlContainerItemAnalise()
        {
            InitializeComponent();
            _Preenchimento = e_Preenchimento.Sólido;
            _BackColor2 = Color.Blue;

            _Items = new ColecaoItens();
            _Items.ItemAdded += new ColecaoItens.ItemAddedHandler(_Items_ItemAdded);

            _CTRLPressed = false;
            _SHIFTPressed = false;
            _Item1 = null;
        }

        [Category("ContainerItemAnalise")]
        [Browsable(true)]
        public Color BackColor2
        {
            get { return _BackColor2; }
            set { _BackColor2 = value; this.Invalidate(); }
        }

        [Category("ContainerItemAnalise")]
        [Browsable(true)]
        public e_Preenchimento Preenchimento
        {
            get { return _Preenchimento; }
            set { _Preenchimento = value; this.Invalidate(); }
        }

        [Category("ContainerItemAnalise")]
        [Browsable(true)]
        public LinearGradientMode TipoGradiente
        {
            get { return _TipoGradiente; }
            set { _TipoGradiente = value; this.Invalidate(); }
        }

        [Category("ContainerItemAnalise")]
        [Browsable(true)]
        public ColecaoItens Items
        {
            get { return _Items; }
        }

        private void ContainerItemAnalise_Paint(object sender, PaintEventArgs e)
        {
            // Only the gradient fill is painted here; in solid mode the normal BackColor
            // background is what shows. The brush covers the whole control and is disposed after
            // each paint.
            if (_Preenchimento == e_Preenchimento.Gradiente)
            {
                LinearGradientBrush br = new LinearGradientBrush(new Rectangle(0, 0, Width, Height), this.BackColor, _BackColor2, _TipoGradiente);
                e.Graphics.FillRectangle(br, 0, 0, Width, Height);
                br.Dispose();
                br = null;
            }
        }

        private void ContainerItemAnalise_Resize(object sender, EventArgs e)
        {
            AjustarControles();
        }

        /// <summary>
        /// Item positions are recomputed from the scroll value in whole steps of the first item's
        /// height, with the rest stacked below. Example: items 50 high and NewValue 2 put the first
        /// at -100 and the second at -50.
        /// </summary>
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            if (_Items.Count > 0)
            {
                int C = 0;
                C = _Items[0].Height * e.NewValue;
                if (e.NewValue == 0)
                    C = 0;

                for (int i = 0; i < _Items.Count; i++)
                {
                    if (i == 0)
                        _Items[i].Top = -C;
                    else
                        _Items[i].Top = _Items[i - 1].Top + _Items[i - 1].Height;
                }
            }

            AjustarControles();
        }

        #region itens
        private void _Items_ItemAdded(ColecaoItens sender, ColecaoItens.EventoBasico e)
        {
            // The collection already holds the new item, so the previous last item is at Count -
            // 2. The new item goes directly below it, or at the top when it is the only one.
            e.Item.Top = 0;

            if (_Items.Count > 1)
                e.Item.Top = _Items[_Items.Count - 2].Top + _Items[_Items.Count - 2].Height;

            e.Item.Left = 0;
            e.Item.Width = Width;

            Controls.Add(e.Item);

            e.Item.KeyDown += new KeyEventHandler(Item_KeyDown);
            e.Item.KeyUp += new KeyEventHandler(Item_KeyUp);
            e.Item.Click += new EventHandler(Item_Click);

            AjustarControles();
        }

        void Item_KeyUp(object sender, KeyEventArgs e)
        {
            _CTRLPressed = e.Control;
            _SHIFTPressed = e.Shift;
        }

        void Item_Click(object sender, EventArgs e)
        {
            // With no modifier, every other item is deselected and the clicked item becomes the
            // anchor; the clicked item's own selection is not touched here.
            if (!_CTRLPressed && !_SHIFTPressed)
            {
                for (int i = 0; i < _Items.Count; i++)
                {
                    if (_Items[i] != (CALTETEC.Controles.Itens_Analise.ctrlItemAnalise)sender)
                    {
                        _Items[i].RemoverSelecao();
                    }
                }
                _Item1 = (CALTETEC.Controles.Itens_Analise.ctrlItemAnalise)sender;
                return;
            }
            // Shift with an anchor selects every item whose index lies between the anchor's and
            // the clicked item's, in either order, and deselects the rest; the anchor stays. Ctrl
            // alone, or Shift before any plain click, changes nothing here.
            if (_SHIFTPressed)
            {
                if (_Item1 != null)
                {
                    int i1 = _Item1.index;
                    int i2 = ((CALTETEC.Controles.Itens_Analise.ctrlItemAnalise)sender).index;
                    if (i1 > i2)
                    {
                        i1 = i2;
                        i2 = _Item1.index;
                    }

                    for (int i = 0; i < _Items.Count; i++)
                    {
                        if (_Items[i].index >= i1 && _Items[i].index <= i2)
                        {
                            _Items[i].Selecionar();
                        }
                        else
                            _Items[i].RemoverSelecao();
                    }
                }

            }
        }


        void Item_KeyDown(object sender, KeyEventArgs e)
        {
            _SHIFTPressed = e.Shift;
            _CTRLPressed = e.Control;
        }
        #endregion
        #region metódos internos

        /// <summary>
        /// Item width is the control's width less 4, less the scrollbar when shown. The scrollbar
        /// shows when the first item starts above the top or the last ends below the bottom, and
        /// its Maximum is the number of items outside. Example: 10 items 50 high in a 479-high
        /// control sit at 0 to 450; only the last ends past 479, so Maximum is 1.
        /// </summary>
        private void AjustarControles()
        {
            int w = Width - 4;
            if (_Items.Count > 0)
            {
                vScrollBar1.Visible = (_Items[0].Top < 0) || (_Items[_Items.Count - 1].Top + _Items[_Items.Count - 1].Height > Height);
            }
            else
                vScrollBar1.Visible = false;

            if (vScrollBar1.Visible)
            {
                vScrollBar1.Maximum = ContarItensFora();
            }

            if (vScrollBar1.Visible)
                w -= vScrollBar1.Width;

            for (int i = 0; i < _Items.Count; i++)
            {
                _Items[i].Width = w;
            }
            // Refresh repaints at once, so the gradient and the moved items show without waiting
            // for the next paint.
            Refresh();
        }

        int ContarItensFora()
        {
            int C = 0;
            foreach (CALTETEC.Controles.Itens_Analise.ctrlItemAnalise C1 in _Items)
            {
                // Counts items that are even partly outside the client height, above or below.
                if (C1.Top + C1.Height > Height || C1.Top < 0)
                    C++;
            }
            return C;
        }


        #endregion


    }
}
