/*
 * Custom-drawn list control. Each paint fills a cached border path and a two-tone header, has
 * ColecaoItems draw the items stacked downward from the scroll position, has ColecaoColunas draw
 * the columns, then strokes the border. CalcularValores recomputes column layout from the width on
 * load, on resize, when a column is added and when TamanhoCanto changes. The paths are built
 * lazily in Paint and rebuilt on resize, and resize work waits until Load has run. Paint sets the
 * scrollbar maximum to the count of items not fully shown, and the scrollbar value picks the first
 * item drawn.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace CALTETEC.Controles.ControleErro
{
    internal partial class ctrlItemErro : UserControl
    {
        public delegate void GeralHandler();

        private Color _CorBorda;
        private GraphicsPath _Borda;
        private GraphicsPath _PreenchimentoSupCabecalho, _PreenchimentoInfCabecalho;
        private int _TamanhoCanto, _LarguraBorda, _LarguraCabecalho;
        private ColecaoColunas _Colunas;
        private ColecaoItems _Items;
        /// <summary>
        /// Callbacks bound to CalcularValores and Invalidate, handed to the column collection when
        /// it is built.
        /// </summary>
        private GeralHandler h_Recalcular, h_Invalidate;
        private Color _CorSuperiorCabecalho, _CorInferiorCabecalho;
        /// <summary>
        /// True from construction until Load finishes, so Resize does nothing before Load has run.
        /// </summary>
        private bool _Carregando;
        private int _IndexInicioItemPlotagem;

        public ctrlItemErro()
        {
            InitializeComponent();

            h_Recalcular = new GeralHandler(CalcularValores);
            h_Invalidate = new GeralHandler(Invalidate);

            _CorBorda = Color.Black;
            _TamanhoCanto = 2;
            _LarguraBorda = 50;
            _Colunas = new ColecaoColunas(h_Recalcular, h_Invalidate);
            _Colunas.ColunaAdicionada += new ColecaoColunas.ColunaAdicionadaHandler(_Colunas_ColunaAdicionada);
            _Items = new ColecaoItems(this);
            _LarguraCabecalho = 20;
            _CorSuperiorCabecalho = Color.Khaki;
            _CorInferiorCabecalho = Color.Gold;
            _IndexInicioItemPlotagem = 0;
            _Carregando = true;
        }

        #region properties

        [Category("Borda")]
        public Color CorBorda
        {
            get { return _CorBorda; }
            set
            {
                _CorBorda = value;
                Invalidate();
            }
        }
        
        [Category("Borda")]
        public int TamanhoCanto
        {
            get { return _TamanhoCanto; }
            set
            {
                _TamanhoCanto = value;
                // Columns start at x = TamanhoCanto, and their width is reduced by twice this
                // value, so they must be recalculated.
                CalcularValores();
                Invalidate();
            }
        }
        
        [Category("Borda")]
        public int LarguraBorda
        {
            get { return _LarguraBorda; }
            set
            {
                _LarguraBorda = value;
                Invalidate();
            }
        }

        public ColecaoColunas Colunas
        {
            get { return _Colunas; }
        }

        public ColecaoItems Items
        {
            get { return _Items; }
        }

        public int LarguraCabecalho
        {
            get { return _LarguraCabecalho; }
            set
            {
                _LarguraCabecalho = value;
                Invalidate();
            }
        }

        public Color CorSuperiorCabecalho
        {
            get { return _CorSuperiorCabecalho; }
            set
            {
                _CorSuperiorCabecalho = value;
                Invalidate();
            }
        }

        public Color CorInferiorCabecalho
        {
            get { return _CorInferiorCabecalho; }
            set
            {
                _CorInferiorCabecalho = value;
                Invalidate();
            }
        }

        #endregion

        private void _Colunas_ColunaAdicionada(DadosColuna Coluna)
        {
            CalcularValores();
        }

        #region calcular
        private void CalcularValores()
        {
            // Columns start at the corner offset and span the width left after both corners and
            // the border. With the designer width 566 and the defaults 2 and 50, that is 566 - 4 -
            // 50 = 512.
            _Colunas.CalcularColunas(new PointF(_TamanhoCanto, 0), Width - 2 * _TamanhoCanto - _LarguraBorda);
            Invalidate();
        }
        #endregion

        #region paint
        /// <summary>
        /// Builds an outline with rounded corners of diameter TamanhoCanto: the top and left edges
        /// sit at half the border width, the right edge at Width - LarguraBorda and the bottom edge
        /// at Height - LarguraBorda. Each AddLine and AddArc joins the previous point, so the call
        /// order sets the outline.
        /// </summary>
        private GraphicsPath CriarBorda(int Width, int Height)
        {
            GraphicsPath Resultado = new GraphicsPath();

            // Truncated to int, so an odd border width loses the half: 5 gives 2, and the default
            // 50 gives 25.
            int _MetadeLarguraBorda = (int)(_LarguraBorda / 2F);

            Resultado.AddArc(new Rectangle(0, 0, _TamanhoCanto, _TamanhoCanto), -180, 90);

            Resultado.AddLine(_TamanhoCanto, _MetadeLarguraBorda, Width - _TamanhoCanto - _LarguraBorda, _MetadeLarguraBorda);
            Resultado.AddArc(new Rectangle(Width - _TamanhoCanto - _LarguraBorda, 0, _TamanhoCanto, _TamanhoCanto), -90, 90);

            Resultado.AddLine(Width - _LarguraBorda, (int)(_TamanhoCanto / 2F), Width - _LarguraBorda, Height - _LarguraBorda - _TamanhoCanto);
            Resultado.AddArc(new Rectangle(Width - _TamanhoCanto - _LarguraBorda, Height - _LarguraBorda - _TamanhoCanto, _TamanhoCanto, _TamanhoCanto), 0F, 90F);

            Resultado.AddLine(Width - _TamanhoCanto - _LarguraBorda, Height - _LarguraBorda, _TamanhoCanto, Height - _LarguraBorda);
            Resultado.AddArc(new Rectangle(0, Height - _LarguraBorda - _TamanhoCanto, _TamanhoCanto, _TamanhoCanto), 90F, 90F);

            Resultado.AddLine(_MetadeLarguraBorda, Height - _LarguraBorda - _TamanhoCanto, _MetadeLarguraBorda, (int)(_TamanhoCanto / 2F));

            return Resultado;
        }

        /// <summary>
        /// Splits the header band into an upper path down to half of LarguraCabecalho and a lower
        /// path from there down to LarguraCabecalho, each filled with its own header colour. With
        /// the default 20, the split is at y = 10.
        /// </summary>
        private void CriarPreenchimentoCabecalho()
        {
            int _MetadeLarguraBorda = (int)(_LarguraBorda / 2F);
            _PreenchimentoSupCabecalho = new GraphicsPath();
            _PreenchimentoSupCabecalho.AddArc(new Rectangle(0, 0, _TamanhoCanto, _TamanhoCanto), -180, 90);

            _PreenchimentoSupCabecalho.AddLine(_TamanhoCanto, _MetadeLarguraBorda, Width - _TamanhoCanto - _LarguraBorda, _MetadeLarguraBorda);
            _PreenchimentoSupCabecalho.AddArc(new Rectangle(Width - _TamanhoCanto - _LarguraBorda, 0, _TamanhoCanto, _TamanhoCanto), -90, 90);

            _PreenchimentoSupCabecalho.AddLine(Width - _LarguraBorda, (int)(_TamanhoCanto / 2F), Width - _LarguraBorda, (int)(_LarguraCabecalho / 2F));
            
            _PreenchimentoSupCabecalho.AddLine(Width - _LarguraBorda, (int)(_LarguraCabecalho / 2F), _TamanhoCanto, (int)(_LarguraCabecalho / 2F));
            _PreenchimentoSupCabecalho.AddLine(_MetadeLarguraBorda, (int)(_LarguraCabecalho / 2F), _MetadeLarguraBorda, (int)(_TamanhoCanto / 2F));

            _PreenchimentoInfCabecalho = new GraphicsPath();
            _PreenchimentoInfCabecalho.AddLine(_MetadeLarguraBorda, (int)(_LarguraCabecalho / 2F), Width - _LarguraBorda, (int)(_LarguraCabecalho / 2F));
            _PreenchimentoInfCabecalho.AddLine(Width - _LarguraBorda, (int)(_LarguraCabecalho / 2F), Width - _LarguraBorda, _LarguraCabecalho);
            _PreenchimentoInfCabecalho.AddLine(Width - _LarguraBorda, _LarguraCabecalho, _MetadeLarguraBorda, _LarguraCabecalho);
            _PreenchimentoInfCabecalho.AddLine(_MetadeLarguraBorda, _LarguraCabecalho, _MetadeLarguraBorda, (int)(_LarguraCabecalho / 2F));
        }

        private void ctrlItemErro_Paint(object sender, PaintEventArgs e)
        {
            int _Top = _LarguraCabecalho, _Restantes = 0;

            if (_Borda == null)
                _Borda = CriarBorda(Width, Height);

            e.Graphics.FillPath(Brushes.White, _Borda);

            if (_PreenchimentoSupCabecalho == null || _PreenchimentoInfCabecalho == null)
                CriarPreenchimentoCabecalho();

            e.Graphics.FillPath(new SolidBrush(_CorSuperiorCabecalho), _PreenchimentoSupCabecalho);
            e.Graphics.FillPath(new SolidBrush(_CorInferiorCabecalho), _PreenchimentoInfCabecalho);

            // While the start index is positive and at or past the last item, each paint steps it
            // back by one: with 5 items, an index of 4 becomes 3.
            if (_IndexInicioItemPlotagem > 0 && _IndexInicioItemPlotagem >= _Items.Count - 1)
                _IndexInicioItemPlotagem--;

            for (int i = _IndexInicioItemPlotagem; i < _Items.Count; i++)
            {
                // Only items whose top lies between the border width and the bottom are drawn.
                // Skipped items, and items that overrun the bottom, count as remaining. With the
                // defaults, the first top is 20, which is below 50, so that item is counted rather
                // than drawn. With Altura 30, the next top is 20 + 30 + 10 = 60 and is drawn.
                if (_Top >= _LarguraBorda && _Top < Height)
                {
                    _Items.Draw(e.Graphics, i, _Top);
                    if (_Top + _Items[i].Altura > Height)
                        _Restantes++;
                }
                else
                    _Restantes++;

                _Top += _Items[i].Altura + 10;
            }

            // Items above the start index also count as remaining, so the scrollbar maximum covers
            // every item not fully visible.
            _Restantes += _IndexInicioItemPlotagem;

            Pen p = new Pen(_CorBorda);
            // The pen is as wide as the border and centred on the path, so half its width falls
            // outside the outline. The same pen draws the line under the header.
            p.Width = _LarguraBorda;
            e.Graphics.DrawPath(p, _Borda);

            e.Graphics.DrawLine(p, 0, _LarguraCabecalho, Width - p.Width, _LarguraCabecalho);

            _Colunas.Draw(e.Graphics);

            if (vScrollBar1.Maximum != _Restantes)
                vScrollBar1.Maximum = _Restantes;
        }
        #endregion

        #region carregar
        /// <summary>
        /// Column layout needs the final Width, so it is computed here. Clearing the flag
        /// afterwards lets later resizes rebuild the layout and the paths.
        /// </summary>
        private void ctrlItemErro_Load(object sender, EventArgs e)
        {
            CalcularValores();
            _Carregando = false;
            AjustarScroll();
        }
        #endregion

        #region redimensionar
        private void ctrlItemErro_Resize(object sender, EventArgs e)
        {
            if (_Carregando)
                return;

            CalcularValores();
            AjustarScroll();

            // The cached paths hold the old Width and Height, so both are rebuilt after every
            // resize.
            _Borda = CriarBorda(Width, Height);
            CriarPreenchimentoCabecalho();
        }

        /// <summary>
        /// Places the scrollbar from the header down to half a corner above the bottom, with its
        /// right edge at the inner border. With Width 566, border 50 and a bar width of 17, Left is
        /// 499.
        /// </summary>
        private void AjustarScroll()
        {
            vScrollBar1.Top = _LarguraCabecalho;
            vScrollBar1.Height = Height - _LarguraCabecalho - (int)(_TamanhoCanto / 2F);
            vScrollBar1.Left = Width - _LarguraBorda - vScrollBar1.Width;
        }
        #endregion

        #region scroll
        private void vScrollBar1_Scroll(object sender, ScrollEventArgs e)
        {
            // The scroll value is used directly as the first item index. The designer sets
            // LargeChange to 1, and Paint keeps Maximum equal to the remaining count.
            _IndexInicioItemPlotagem = vScrollBar1.Value;
            Invalidate();
        }
        #endregion
    }
}
