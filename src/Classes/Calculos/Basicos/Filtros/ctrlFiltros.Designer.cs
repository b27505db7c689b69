namespace CALTETEC.Classes.Calculos.Basicos.Filtros
{
    partial class ctrlFiltros
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.mFiltros = new CALTETEC.Controles.MenuLateral.ctrlMenuLateral();
            this.chbRemoverTransiente = new System.Windows.Forms.CheckBox();
            this.nudLimiteSuperior = new System.Windows.Forms.NumericUpDown();
            this.lLimiteSuperior = new System.Windows.Forms.Label();
            this.nudLimiteInferior = new System.Windows.Forms.NumericUpDown();
            this.lMFLS = new System.Windows.Forms.Label();
            this.lMFLI = new System.Windows.Forms.Label();
            this.lLimiteInferior = new System.Windows.Forms.Label();
            this.cTipoFiltro = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cReferencia = new System.Windows.Forms.ComboBox();
            this.cCanal = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.lTaxaAquisicao = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.mGeral.Painel.SuspendLayout();
            this.mGeral.SuspendLayout();
            this.mFiltros.Painel.SuspendLayout();
            this.mFiltros.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLimiteSuperior)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLimiteInferior)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.mFiltros);
            this.panel2.Controls.SetChildIndex(this.mGeral, 0);
            this.panel2.Controls.SetChildIndex(this.mFiltros, 0);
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
            // mFiltros
            // 
            this.mFiltros.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mFiltros.BackColor2 = System.Drawing.Color.White;
            this.mFiltros.Checked = false;
            this.mFiltros.CorBordaDragOver = System.Drawing.Color.Gold;
            this.mFiltros.CorBordaMouseCima = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.mFiltros.CorDragOver = System.Drawing.Color.Khaki;
            this.mFiltros.CorDragOver2 = System.Drawing.Color.White;
            this.mFiltros.CorMouseCima = System.Drawing.Color.LightSteelBlue;
            this.mFiltros.CorMouseCima2 = System.Drawing.Color.White;
            this.mFiltros.Dock = System.Windows.Forms.DockStyle.Top;
            this.mFiltros.Expandido = true;
            this.mFiltros.Location = new System.Drawing.Point(0, 144);
            this.mFiltros.MaiorLargura = 137;
            this.mFiltros.Margin = new System.Windows.Forms.Padding(4);
            this.mFiltros.MenorLargura = 27;
            this.mFiltros.MostrarCheckBox = false;
            this.mFiltros.MostrarSinal = true;
            this.mFiltros.Name = "mFiltros";
            // 
            // mFiltros.Painel
            // 
            this.mFiltros.Painel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mFiltros.Painel.Controls.Add(this.chbRemoverTransiente);
            this.mFiltros.Painel.Controls.Add(this.nudLimiteSuperior);
            this.mFiltros.Painel.Controls.Add(this.lLimiteSuperior);
            this.mFiltros.Painel.Controls.Add(this.nudLimiteInferior);
            this.mFiltros.Painel.Controls.Add(this.lMFLS);
            this.mFiltros.Painel.Controls.Add(this.lMFLI);
            this.mFiltros.Painel.Controls.Add(this.lLimiteInferior);
            this.mFiltros.Painel.Controls.Add(this.cTipoFiltro);
            this.mFiltros.Painel.Location = new System.Drawing.Point(0, 30);
            this.mFiltros.Painel.Margin = new System.Windows.Forms.Padding(4);
            this.mFiltros.Painel.Name = "panel1";
            this.mFiltros.Painel.Size = new System.Drawing.Size(202, 137);
            this.mFiltros.Painel.TabIndex = 0;
            this.mFiltros.Painel.Visible = false;
            this.mFiltros.SelecaoSimples = false;
            this.mFiltros.Size = new System.Drawing.Size(202, 167);
            this.mFiltros.TabIndex = 2;
            this.mFiltros.Text = "Filtros";
            this.mFiltros.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // chbRemoverTransiente
            // 
            this.chbRemoverTransiente.AutoSize = true;
            this.chbRemoverTransiente.Enabled = false;
            this.chbRemoverTransiente.ForeColor = System.Drawing.Color.LemonChiffon;
            this.chbRemoverTransiente.Location = new System.Drawing.Point(6, 110);
            this.chbRemoverTransiente.Name = "chbRemoverTransiente";
            this.chbRemoverTransiente.Size = new System.Drawing.Size(154, 21);
            this.chbRemoverTransiente.TabIndex = 3;
            this.chbRemoverTransiente.Text = "Remover transiente";
            this.chbRemoverTransiente.UseVisualStyleBackColor = true;
            this.chbRemoverTransiente.CheckedChanged += new System.EventHandler(this.chbRemoverTransiente_CheckedChanged);
            // 
            // nudLimiteSuperior
            // 
            this.nudLimiteSuperior.DecimalPlaces = 2;
            this.nudLimiteSuperior.Location = new System.Drawing.Point(5, 84);
            this.nudLimiteSuperior.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.nudLimiteSuperior.Name = "nudLimiteSuperior";
            this.nudLimiteSuperior.Size = new System.Drawing.Size(91, 22);
            this.nudLimiteSuperior.TabIndex = 2;
            this.nudLimiteSuperior.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudLimiteSuperior.Value = new decimal(new int[] {
            70,
            0,
            0,
            0});
            this.nudLimiteSuperior.ValueChanged += new System.EventHandler(this.nudLimites_ValueChanged);
            // 
            // lLimiteSuperior
            // 
            this.lLimiteSuperior.AutoSize = true;
            this.lLimiteSuperior.ForeColor = System.Drawing.Color.LemonChiffon;
            this.lLimiteSuperior.Location = new System.Drawing.Point(2, 68);
            this.lLimiteSuperior.Name = "lLimiteSuperior";
            this.lLimiteSuperior.Size = new System.Drawing.Size(107, 17);
            this.lLimiteSuperior.TabIndex = 1;
            this.lLimiteSuperior.Text = "Limite Superior:";
            // 
            // nudLimiteInferior
            // 
            this.nudLimiteInferior.DecimalPlaces = 2;
            this.nudLimiteInferior.Location = new System.Drawing.Point(5, 45);
            this.nudLimiteInferior.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.nudLimiteInferior.Name = "nudLimiteInferior";
            this.nudLimiteInferior.Size = new System.Drawing.Size(91, 22);
            this.nudLimiteInferior.TabIndex = 2;
            this.nudLimiteInferior.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudLimiteInferior.Value = new decimal(new int[] {
            40,
            0,
            0,
            0});
            this.nudLimiteInferior.ValueChanged += new System.EventHandler(this.nudLimites_ValueChanged);
            // 
            // lMFLS
            // 
            this.lMFLS.AutoSize = true;
            this.lMFLS.ForeColor = System.Drawing.Color.LemonChiffon;
            this.lMFLS.Location = new System.Drawing.Point(102, 86);
            this.lMFLS.Name = "lMFLS";
            this.lMFLS.Size = new System.Drawing.Size(59, 17);
            this.lMFLS.TabIndex = 1;
            this.lMFLS.Text = "< {0} Hz";
            // 
            // lMFLI
            // 
            this.lMFLI.AutoSize = true;
            this.lMFLI.ForeColor = System.Drawing.Color.LemonChiffon;
            this.lMFLI.Location = new System.Drawing.Point(103, 47);
            this.lMFLI.Name = "lMFLI";
            this.lMFLI.Size = new System.Drawing.Size(59, 17);
            this.lMFLI.TabIndex = 1;
            this.lMFLI.Tag = "";
            this.lMFLI.Text = "< {0} Hz";
            // 
            // lLimiteInferior
            // 
            this.lLimiteInferior.AutoSize = true;
            this.lLimiteInferior.ForeColor = System.Drawing.Color.LemonChiffon;
            this.lLimiteInferior.Location = new System.Drawing.Point(2, 29);
            this.lLimiteInferior.Name = "lLimiteInferior";
            this.lLimiteInferior.Size = new System.Drawing.Size(97, 17);
            this.lLimiteInferior.TabIndex = 1;
            this.lLimiteInferior.Text = "Limite Inferior:";
            // 
            // cTipoFiltro
            // 
            this.cTipoFiltro.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cTipoFiltro.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cTipoFiltro.FormattingEnabled = true;
            this.cTipoFiltro.Location = new System.Drawing.Point(5, 5);
            this.cTipoFiltro.Name = "cTipoFiltro";
            this.cTipoFiltro.Size = new System.Drawing.Size(191, 24);
            this.cTipoFiltro.Sorted = true;
            this.cTipoFiltro.TabIndex = 0;
            this.cTipoFiltro.SelectedIndexChanged += new System.EventHandler(this.cTipoFiltro_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label7.Location = new System.Drawing.Point(2, 37);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(81, 17);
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
            this.cReferencia.Size = new System.Drawing.Size(126, 24);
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
            this.cCanal.Size = new System.Drawing.Size(126, 24);
            this.cCanal.TabIndex = 12;
            this.cCanal.SelectedIndexChanged += new System.EventHandler(this.cCanal_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label1.Location = new System.Drawing.Point(3, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 17);
            this.label1.TabIndex = 13;
            this.label1.Text = "Canal:";
            // 
            // lTaxaAquisicao
            // 
            this.lTaxaAquisicao.AutoSize = true;
            this.lTaxaAquisicao.ForeColor = System.Drawing.Color.LemonChiffon;
            this.lTaxaAquisicao.Location = new System.Drawing.Point(2, 90);
            this.lTaxaAquisicao.Name = "lTaxaAquisicao";
            this.lTaxaAquisicao.Size = new System.Drawing.Size(167, 17);
            this.lTaxaAquisicao.TabIndex = 13;
            this.lTaxaAquisicao.Text = "Taxa de amostragem: {0}";
            // 
            // ctrlFiltros
            // 
            this.Name = "ctrlFiltros";
            this.panel2.ResumeLayout(false);
            this.mGeral.Painel.ResumeLayout(false);
            this.mGeral.Painel.PerformLayout();
            this.mGeral.ResumeLayout(false);
            this.mGeral.PerformLayout();
            this.mFiltros.Painel.ResumeLayout(false);
            this.mFiltros.Painel.PerformLayout();
            this.mFiltros.ResumeLayout(false);
            this.mFiltros.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudLimiteSuperior)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudLimiteInferior)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private CALTETEC.Controles.MenuLateral.ctrlMenuLateral mFiltros;
        private System.Windows.Forms.ComboBox cReferencia;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cTipoFiltro;
        private System.Windows.Forms.Label lLimiteInferior;
        private System.Windows.Forms.NumericUpDown nudLimiteInferior;
        private System.Windows.Forms.NumericUpDown nudLimiteSuperior;
        private System.Windows.Forms.Label lLimiteSuperior;
        private System.Windows.Forms.ComboBox cCanal;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label lTaxaAquisicao;
        internal System.Windows.Forms.CheckBox chbRemoverTransiente;
        private System.Windows.Forms.Label lMFLS;
        private System.Windows.Forms.Label lMFLI;
    }
}
