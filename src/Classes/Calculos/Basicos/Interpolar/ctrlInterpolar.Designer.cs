namespace CALTETEC.Classes.Calculos.Basicos.Interpolar
{
    partial class ctrlInterpolar
    {
        /// <summary> 
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary> 
        /// Método necessário para suporte do Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.mInterpolacao = new CALTETEC.Controles.MenuLateral.ctrlMenuLateral();
            this.nudTaxa = new System.Windows.Forms.NumericUpDown();
            this.lLimiteInferior = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cReferencia = new System.Windows.Forms.ComboBox();
            this.cCanal = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lTaxaAquisicao = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.mGeral.Painel.SuspendLayout();
            this.mGeral.SuspendLayout();
            this.mInterpolacao.Painel.SuspendLayout();
            this.mInterpolacao.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTaxa)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.mInterpolacao);
            this.panel2.Controls.SetChildIndex(this.mGeral, 0);
            this.panel2.Controls.SetChildIndex(this.mInterpolacao, 0);
            // 
            // mGeral
            // 
            this.mGeral.MaiorLargura = 114;
            // 
            // mGeral.Painel
            // 
            this.mGeral.Painel.AutoScroll = false;
            this.mGeral.Painel.Controls.Add(this.cCanal);
            this.mGeral.Painel.Controls.Add(this.label1);
            this.mGeral.Painel.Controls.Add(this.cReferencia);
            this.mGeral.Painel.Controls.Add(this.label7);
            this.mGeral.Painel.Controls.Add(this.lTaxaAquisicao);
            this.mGeral.Painel.Size = new System.Drawing.Size(202, 114);
            this.mGeral.Size = new System.Drawing.Size(202, 144);
            // 
            // mInterpolacao
            // 
            this.mInterpolacao.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mInterpolacao.BackColor2 = System.Drawing.Color.White;
            this.mInterpolacao.Checked = false;
            this.mInterpolacao.CorBordaDragOver = System.Drawing.Color.Gold;
            this.mInterpolacao.CorBordaMouseCima = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.mInterpolacao.CorDragOver = System.Drawing.Color.Khaki;
            this.mInterpolacao.CorDragOver2 = System.Drawing.Color.White;
            this.mInterpolacao.CorMouseCima = System.Drawing.Color.LightSteelBlue;
            this.mInterpolacao.CorMouseCima2 = System.Drawing.Color.White;
            this.mInterpolacao.Dock = System.Windows.Forms.DockStyle.Top;
            this.mInterpolacao.Expandido = true;
            this.mInterpolacao.Location = new System.Drawing.Point(0, 144);
            this.mInterpolacao.MaiorLargura = 53;
            this.mInterpolacao.MenorLargura = 27;
            this.mInterpolacao.MostrarCheckBox = false;
            this.mInterpolacao.MostrarSinal = true;
            this.mInterpolacao.Name = "mInterpolacao";
            // 
            // mInterpolacao.Painel
            // 
            this.mInterpolacao.Painel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mInterpolacao.Painel.Controls.Add(this.nudTaxa);
            this.mInterpolacao.Painel.Controls.Add(this.lLimiteInferior);
            this.mInterpolacao.Painel.Location = new System.Drawing.Point(0, 30);
            this.mInterpolacao.Painel.Name = "panel1";
            this.mInterpolacao.Painel.Size = new System.Drawing.Size(202, 53);
            this.mInterpolacao.Painel.TabIndex = 0;
            this.mInterpolacao.Painel.Visible = false;
            this.mInterpolacao.SelecaoSimples = false;
            this.mInterpolacao.Size = new System.Drawing.Size(202, 83);
            this.mInterpolacao.TabIndex = 2;
            this.mInterpolacao.Text = "Interpolação";
            this.mInterpolacao.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // nudTaxa
            // 
            this.nudTaxa.DecimalPlaces = 2;
            this.nudTaxa.Location = new System.Drawing.Point(6, 24);
            this.nudTaxa.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
            this.nudTaxa.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.nudTaxa.Name = "nudTaxa";
            this.nudTaxa.Size = new System.Drawing.Size(91, 20);
            this.nudTaxa.TabIndex = 2;
            this.nudTaxa.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudTaxa.Value = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this.nudTaxa.ValueChanged += new System.EventHandler(this.nudTaxa_ValueChanged);
            // 
            // lLimiteInferior
            // 
            this.lLimiteInferior.AutoSize = true;
            this.lLimiteInferior.ForeColor = System.Drawing.Color.LemonChiffon;
            this.lLimiteInferior.Location = new System.Drawing.Point(3, 8);
            this.lLimiteInferior.Name = "lLimiteInferior";
            this.lLimiteInferior.Size = new System.Drawing.Size(156, 13);
            this.lLimiteInferior.TabIndex = 1;
            this.lLimiteInferior.Text = "Nova taxa de amostragem (Hz):";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label7.Location = new System.Drawing.Point(2, 37);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(62, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Referência:";
            // 
            // cReferencia
            // 
            this.cReferencia.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cReferencia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cReferencia.FormattingEnabled = true;
            this.cReferencia.Location = new System.Drawing.Point(70, 34);
            this.cReferencia.Name = "cReferencia";
            this.cReferencia.Size = new System.Drawing.Size(126, 21);
            this.cReferencia.TabIndex = 5;
            this.cReferencia.SelectedIndexChanged += new System.EventHandler(this.cReferencia_SelectedIndexChanged);
            // 
            // cCanal
            // 
            this.cCanal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cCanal.FormattingEnabled = true;
            this.cCanal.Location = new System.Drawing.Point(70, 61);
            this.cCanal.Name = "cCanal";
            this.cCanal.Size = new System.Drawing.Size(126, 21);
            this.cCanal.TabIndex = 12;
            this.cCanal.SelectedIndexChanged += new System.EventHandler(this.cCanal_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label1.Location = new System.Drawing.Point(3, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 13;
            this.label1.Text = "Canal:";
            // 
            // lTaxaAquisicao
            // 
            this.lTaxaAquisicao.AutoSize = true;
            this.lTaxaAquisicao.ForeColor = System.Drawing.Color.LemonChiffon;
            this.lTaxaAquisicao.Location = new System.Drawing.Point(2, 90);
            this.lTaxaAquisicao.Name = "lTaxaAquisicao";
            this.lTaxaAquisicao.Size = new System.Drawing.Size(126, 13);
            this.lTaxaAquisicao.TabIndex = 13;
            this.lTaxaAquisicao.Text = "Taxa de amostragem: {0}";
            // 
            // ctrlInterpolar
            // 
            this.Name = "ctrlInterpolar";
            this.panel2.ResumeLayout(false);
            this.mGeral.Painel.ResumeLayout(false);
            this.mGeral.Painel.PerformLayout();
            this.mGeral.ResumeLayout(false);
            this.mGeral.PerformLayout();
            this.mInterpolacao.Painel.ResumeLayout(false);
            this.mInterpolacao.Painel.PerformLayout();
            this.mInterpolacao.ResumeLayout(false);
            this.mInterpolacao.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudTaxa)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private CALTETEC.Controles.MenuLateral.ctrlMenuLateral mInterpolacao;
        private System.Windows.Forms.ComboBox cReferencia;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label lLimiteInferior;
        private System.Windows.Forms.NumericUpDown nudTaxa;
        private System.Windows.Forms.ComboBox cCanal;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lTaxaAquisicao;
    }
}
