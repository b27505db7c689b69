/*
 * A small fixed tool window, centred on screen, with a "Carregando" label and a progress bar. The
 * caller shows the window and pushes progress through SetValue.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CALTETEC.Formularios.Excel
{
    /// <summary>
    /// Formulário para mostrar que está carregando algo.
    /// </summary>
    public class frmCarregandoExcel : Form
    {
        private IContainer components;
        private Label label1;
        private ProgressBar progressBar1;
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Carregando ";
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)); 
            this.progressBar1.Location = new System.Drawing.Point(12, 28);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(445, 23);
            this.progressBar1.TabIndex = 1;
            // 
            // frmCarregandoExcel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(469, 63);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmCarregandoExcel";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Carregando Excel";
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        /// <summary>
        /// Inicia a tela que mostra que está carregando o arquivo.
        /// </summary>
        public frmCarregandoExcel()
        {
            InitializeComponent();
            
        }
        /// <summary>
        /// Define o valor da barra de progresso.
        /// </summary>
        /// <param name="Valor">Valor da barra de progresso.</param>
        public void SetValue(float Valor)
        {
            // The float is truncated toward zero, so 42.9 becomes 42. The bar's default range is 0
            // to 100, and a value outside Minimum–Maximum throws ArgumentOutOfRangeException.
            progressBar1.Value = (int)Valor;
        }
    }
}
