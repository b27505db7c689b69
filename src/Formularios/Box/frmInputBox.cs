/*
 * Modal prompt that shows a question and returns the typed text through Texto; it can also limit
 * which keys the text box accepts. The caller sets FaixaTeclas and Teclas before showing it, and
 * with both empty every key is accepted.
 */
using System;
using System.Windows.Forms;

namespace CALTETEC.Formularios.Box
{
    public partial class frmInputBox : Form
    {
        public frmInputBox(string Pergunta, string Titulo)
        {
            InitializeComponent();
            this.label2.Text = Pergunta;
            this.Text = Titulo;
            _FaixaTeclas = new int[0, 0];
            _Teclas = new Keys[0];
        }

        public frmInputBox(string Pergunta, string Titulo, string ValorDefault)
            : this(Pergunta, Titulo)
        {
            this.textBox1.Text = ValorDefault;
        }

        public string Texto
        {
            get
            {
                return this.textBox1.Text;
            }
        }

        /// <summary>
        /// Each row is an inclusive KeyValue range {low, high}; e.g. a row {65, 90} accepts any key
        /// whose KeyValue lies from 65 to 90.
        /// </summary>
        int[,] _FaixaTeclas;
        public int[,] FaixaTeclas
        {
            get { return _FaixaTeclas; }
            set { _FaixaTeclas = value; }
        }

        Keys[] _Teclas;
        public Keys[] Teclas
        {
            get { return _Teclas; }
            set { _Teclas = value; }
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal form, and ShowDialog returns OK.
            this.DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void bCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        }

        private void textBox1_KeyDown(object sender, KeyEventArgs e)
        {
            bool chk = false;

            // Length counts every element, so Length / 2 is the row count of the two-column array.
            for (int i = 0; i < (_FaixaTeclas.Length / 2); i++)
            {
                chk = (e.KeyValue >= _FaixaTeclas[i, 0]) & (e.KeyValue <= _FaixaTeclas[i, 1]);
                if (chk) break;
            }

            if (!chk)
            {
                for (int i = 0; i < _Teclas.Length; i++)
                {
                    chk = chk | (_Teclas[i] == e.KeyCode);
                    if (chk) break;
                }
            }

            // Once any filter is set, Back, Delete, Enter, Home, End and the arrow keys stay
            // allowed, so the text can still be edited and the dialog confirmed with Enter.
            // SuppressKeyPress then drops any other unmatched key.
            if ((_FaixaTeclas.Length > 0) | (_Teclas.Length > 0))
            {
                if (!chk)
                {
                    chk = (e.KeyCode == Keys.Back) |
                    (e.KeyCode == Keys.Delete) |
                    (e.KeyCode == Keys.Enter) |
                    (e.KeyCode == Keys.Home) |
                    (e.KeyCode == Keys.End) |
                    (e.KeyCode == Keys.Up) |
                    (e.KeyCode == Keys.Down) |
                    (e.KeyCode == Keys.Left) |
                    (e.KeyCode == Keys.Right);
                }
            }
            else
                chk = true;
            e.SuppressKeyPress = !chk;
        }
    }
}
