using System;
using System.Drawing;
using System.Windows.Forms;

namespace CALTETEC.Controles.ControleErro
{
    /// <summary>
    /// Classe utilizada para guardar os dados de uma coluna
    /// </summary>
    internal class DadosColuna
    {
        private string _Titulo;
        private Color _CorTitulo;
        private Font _Fonte;
        private Point _Posicao;
        private float _Tamanho;
        private bool _TamanhoMudou;
        private ctrlItemErro.GeralHandler _Recalcular;
        private PointF _PosicaoInicial;
        private ctrlItemErro.GeralHandler _Invalidate;
        private Rectangle _Dimensoes;
        private int _Index;
        private ColecaoColunas.TamanhoChangedHandler _TamanhoChanged;


        /// <summary>
        /// Invoca o evento _Recalcular
        /// </summary>
        private void InvokeRecalcular()
        {
            // Any exception thrown by the handler is swallowed, so a failing recalculation never
            // stops a property assignment.
            try
            {
                if (_Recalcular != null)
                {
                    _Recalcular();
                }
            }
            catch { }
        }

        private void InvokeInvalidate()
        {
            try
            {
                if (_Invalidate != null)
                {
                    _Invalidate();
                }
            }
            catch { }
        }

        /// <summary>
        /// Cria uma nova coluna
        /// </summary>
        public DadosColuna()
        {
            this._Titulo = "";
            this._CorTitulo = Color.Black;
            // The font is built by family name; if that name is not installed, the system
            // substitutes another family and no error is raised.
            this._Fonte = new Font("Times New Romam", 10, FontStyle.Regular);
            this._Posicao = new Point();
            this._PosicaoInicial = new PointF();
            // Tamanho is a percentage of the total width, so the default of 100 makes a single
            // column span the whole control.
            this._Tamanho = 100;
            this._TamanhoMudou = false;
        }

        #region Propriedades
        /// <summary>
        /// Obtém/define o título desta coluna
        /// </summary>
        public string Titulo
        {
            get
            {
                return _Titulo;
            }
            set
            {
                _Titulo = value;
                // Title and font change the measured text size, so they trigger a full
                // recalculation, while a colour change only needs a repaint.
                InvokeRecalcular();
            }
        }

        /// <summary>
        /// Obtém/define a cor do título desta coluna
        /// </summary>
        public Color CorTitulo
        {
            get
            {
                return _CorTitulo;
            }
            set
            {
                _CorTitulo = value;
                InvokeInvalidate();
            }
        }

        /// <summary>
        /// Obtém/define a fonte do título desta coluna
        /// </summary>
        public Font Fonte
        {
            get
            {
                return _Fonte;
            }
            set
            {
                _Fonte = value;
                InvokeRecalcular();
            }
        }

        /// <summary>
        /// Obtém/define o tamanho relativo desta coluna (em porcentagem)
        /// </summary>
        public float Tamanho
        {
            get
            {
                return _Tamanho;
            }
            set
            {
                _Tamanho = value;
                InvokeRecalcular();
            }
        }

        /// <summary>
        /// Obteém o retângulo que contém as dimensões estão definidas.
        /// </summary>
        public Rectangle Dimensoes
        {
            get
            {
                return _Dimensoes;
            }
        }

        /// <summary>
        /// Obtém o indice desta coluna
        /// </summary>
        public int Index
        {
            get
            {
                return _Index;
            }
        }

        /// <summary>
        /// Obtém um valor informandao se o tamanho mudou
        /// </summary>
        public bool TamanhoMudou
        {
            get
            {
                // Reading this property clears the flag, so only the first reader after a Calcular
                // call sees true.
                bool Retorno = this._TamanhoMudou;
                this._TamanhoMudou = false;
                return Retorno;
            }
        }
        #endregion

        /// <summary>
        /// Define o método que deverá ser invocado quando for necessário recalcular.
        /// </summary>
        /// <param name="Recalcular">Método que deverá ser invocado quando for necessário recalcular.</param>
        public void SetRecalcular(ctrlItemErro.GeralHandler Recalcular)
        {
            _Recalcular = Recalcular;
        }

        /// <summary>
        /// Define o indice desta coluna
        /// </summary>
        public void SetIndex(int Index)
        {
            _Index = Index;
        }

        /// <summary>
        /// Define o método que deverá ser invocado quando for necessário atualizar.
        /// </summary>
        /// <param name="Invalidate">Método que deverá ser invocado quando for necessário atualizar. </param>
        public void SetInvalidate(ctrlItemErro.GeralHandler Invalidate)
        {
            _Invalidate = Invalidate;
        }

        /// <summary>
        /// Define o método que deverá ser invocado quando o tamanho for alterado
        /// </summary>
        public void SetTamanhoChanged(ColecaoColunas.TamanhoChangedHandler Metodo)
        {
            _TamanhoChanged = Metodo;
        }

        /// <summary>
        /// Desenha o título deste item
        /// </summary>
        /// <param name="e">Objeto Grafico onde deverá ser desenhado o objeto</param>
        public void Draw(Graphics e)
        {
            // The title is always drawn 2 pixels from the top, whatever Y Calcular worked out.
            _Posicao.Y = 2;
            TextRenderer.DrawText(e, _Titulo, this._Fonte, this._Posicao, this._CorTitulo);
        }

        /// <summary>
        /// Calcula a área desta coluna
        /// </summary>
        /// <param name="Inicial">Ponto de referênica para o desenho deste elemento</param>
        /// <returns>Dimensões deste elemento</returns>
        public SizeF Calcular(PointF Inicial, int TamanhoTotal)
        {
            _PosicaoInicial = new PointF(Inicial.X, Inicial.Y);
            // Example: a total of 400 pixels with Tamanho 25 gives a column 100 pixels wide.
            float Tam = (float)TamanhoTotal * (_Tamanho / 100);
            // The new width is compared with the one stored by the previous call before _Dimensoes
            // is overwritten below, so this order must be kept.
            _TamanhoMudou = _Dimensoes.Width != Tam;
            float PosX;
            Size Tamanho = TextRenderer.MeasureText(this._Titulo, _Fonte);
            // This centres the title inside the column: for a 100-pixel column at X 0 with text 40
            // pixels wide, the title starts at X 30.
            PosX = Inicial.X + Tam / 2 - Tamanho.Width / 2;
            _Posicao = new Point((int)PosX, (int)Inicial.Y);
            // The rectangle starts just below the title text and has zero height; only its X and
            // width are set here.
            _Dimensoes = new Rectangle((int) Inicial.X, (int)Inicial.Y + Tamanho.Height, (int)Tam, 0);

            return new SizeF(Tam, Tamanho.Height);
        }
    }
}
