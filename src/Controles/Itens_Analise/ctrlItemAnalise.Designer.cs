using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace CALTETEC.Controles.Itens_Analise
{
    partial class ctrlItemAnalise
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            RemoverEventosConfig();
            if (_Imagem != null)
            {
                _Imagem.Dispose();
            }
            _Imagem = null;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 50;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // ItemAnalise
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.DoubleBuffered = true;
            this.Name = "ItemAnalise";
            this.Size = new System.Drawing.Size(463, 23);
            this.DoubleClick += new System.EventHandler(this.ItemAnalise_DoubleClick);
            this.MouseLeave += new System.EventHandler(this.ItemAnalise_MouseLeave);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ItemAnalise_Paint);
            this.Click += new System.EventHandler(this.ItemAnalise_Click);
            this.MouseEnter += new System.EventHandler(this.ItemAnalise_MouseEnter);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Timer timer1;
        private Image _Imagem;
        private Color _BackColor2;
        private Color _BackColor3;
        private Color _BackColor4;
        private Color _Borda;
        private Color _Borda2;
        private const int _Incremento = 90;
        private int _FatorFundo = 1;
        private int _Alpha;
        private bool _Selecionado;
        private int _Index;
        private Classes.Calculos.ctrlBase _Configuracoes;
    }
}
