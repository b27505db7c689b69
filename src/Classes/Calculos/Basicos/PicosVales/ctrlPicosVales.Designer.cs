namespace CALTETEC.Classes.Calculos.Basicos.PicosVales
{
    partial class ctrlPicosVales
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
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
            this.mPicos = new CALTETEC.Controles.MenuLateral.ctrlMenuLateral();
            this.cBCalcFreqPico = new System.Windows.Forms.CheckBox();
            this.cRefFaixaPicos = new System.Windows.Forms.ComboBox();
            this.label3 = new System.Windows.Forms.Label();
            this.cUnidadeFrequenciaPicos = new System.Windows.Forms.ComboBox();
            this.mVales = new CALTETEC.Controles.MenuLateral.ctrlMenuLateral();
            this.cBCalcFreqVale = new System.Windows.Forms.CheckBox();
            this.cRefFaixaVales = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.mMedia = new CALTETEC.Controles.MenuLateral.ctrlMenuLateral();
            this.cTipoMedia = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.cReferencia = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cCanal = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.chkbFaixaAutomatica = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.nudMenorFreqFaixa = new System.Windows.Forms.NumericUpDown();
            this.cmbUnidade = new System.Windows.Forms.ComboBox();
            this.panel2.SuspendLayout();
            this.mGeral.Painel.SuspendLayout();
            this.mGeral.SuspendLayout();
            this.mPicos.Painel.SuspendLayout();
            this.mPicos.SuspendLayout();
            this.mVales.Painel.SuspendLayout();
            this.mVales.SuspendLayout();
            this.mMedia.Painel.SuspendLayout();
            this.mMedia.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMenorFreqFaixa)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.mMedia);
            this.panel2.Controls.Add(this.mVales);
            this.panel2.Controls.Add(this.mPicos);
            this.panel2.Controls.SetChildIndex(this.mGeral, 0);
            this.panel2.Controls.SetChildIndex(this.mPicos, 0);
            this.panel2.Controls.SetChildIndex(this.mVales, 0);
            this.panel2.Controls.SetChildIndex(this.mMedia, 0);
            // 
            // mGeral
            // 
            this.mGeral.MaiorLargura = 205;
            // 
            // mGeral.Painel
            // 
            this.mGeral.Painel.AutoScroll = false;
            this.mGeral.Painel.Controls.Add(this.cReferencia);
            this.mGeral.Painel.Controls.Add(this.label7);
            this.mGeral.Painel.Controls.Add(this.cmbUnidade);
            this.mGeral.Painel.Controls.Add(this.nudMenorFreqFaixa);
            this.mGeral.Painel.Controls.Add(this.label8);
            this.mGeral.Painel.Controls.Add(this.chkbFaixaAutomatica);
            this.mGeral.Painel.Controls.Add(this.cCanal);
            this.mGeral.Painel.Controls.Add(this.label1);
            this.mGeral.Painel.Controls.Add(this.label6);
            this.mGeral.Painel.Controls.Add(this.cUnidadeFrequenciaPicos);
            this.mGeral.Painel.Size = new System.Drawing.Size(202, 205);
            this.mGeral.Size = new System.Drawing.Size(202, 235);
            this.tgNome.Size = new System.Drawing.Size(152, 22);
            // 
            // mPicos
            // 
            this.mPicos.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mPicos.BackColor2 = System.Drawing.Color.White;
            this.mPicos.Checked = true;
            this.mPicos.CorBordaDragOver = System.Drawing.Color.Gold;
            this.mPicos.CorBordaMouseCima = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.mPicos.CorDragOver = System.Drawing.Color.Khaki;
            this.mPicos.CorDragOver2 = System.Drawing.Color.White;
            this.mPicos.CorMouseCima = System.Drawing.Color.LightSteelBlue;
            this.mPicos.CorMouseCima2 = System.Drawing.Color.White;
            this.mPicos.Dock = System.Windows.Forms.DockStyle.Top;
            this.mPicos.Expandido = true;
            this.mPicos.Location = new System.Drawing.Point(0, 235);
            this.mPicos.MaiorLargura = 83;
            this.mPicos.Margin = new System.Windows.Forms.Padding(4);
            this.mPicos.MenorLargura = 27;
            this.mPicos.MostrarCheckBox = true;
            this.mPicos.MostrarSinal = true;
            this.mPicos.Name = "mPicos";
            // 
            // mPicos.Painel
            // 
            this.mPicos.Painel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mPicos.Painel.Controls.Add(this.cBCalcFreqPico);
            this.mPicos.Painel.Controls.Add(this.cRefFaixaPicos);
            this.mPicos.Painel.Controls.Add(this.label3);
            this.mPicos.Painel.Location = new System.Drawing.Point(0, 30);
            this.mPicos.Painel.Margin = new System.Windows.Forms.Padding(4);
            this.mPicos.Painel.Name = "panel1";
            this.mPicos.Painel.Size = new System.Drawing.Size(202, 83);
            this.mPicos.Painel.TabIndex = 0;
            this.mPicos.Painel.Visible = false;
            this.mPicos.SelecaoSimples = false;
            this.mPicos.Size = new System.Drawing.Size(202, 113);
            this.mPicos.TabIndex = 2;
            this.mPicos.Text = "Picos";
            this.mPicos.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.mPicos.CheckChanged += new CALTETEC.Controles.MenuLateral.ctrlMenuLateral.CheckChangedHandler(this.mPicos_CheckChanged);
            // 
            // cBCalcFreqPico
            // 
            this.cBCalcFreqPico.AutoSize = true;
            this.cBCalcFreqPico.ForeColor = System.Drawing.Color.LemonChiffon;
            this.cBCalcFreqPico.Location = new System.Drawing.Point(5, 53);
            this.cBCalcFreqPico.Name = "cBCalcFreqPico";
            this.cBCalcFreqPico.Size = new System.Drawing.Size(156, 21);
            this.cBCalcFreqPico.TabIndex = 3;
            this.cBCalcFreqPico.Text = "Calcular Frequência";
            this.cBCalcFreqPico.UseVisualStyleBackColor = true;
            this.cBCalcFreqPico.CheckedChanged += new System.EventHandler(this.cBCalcFreqPico_CheckedChanged);
            // 
            // cRefFaixaPicos
            // 
            this.cRefFaixaPicos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.cRefFaixaPicos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cRefFaixaPicos.FormattingEnabled = true;
            this.cRefFaixaPicos.Location = new System.Drawing.Point(5, 24);
            this.cRefFaixaPicos.Name = "cRefFaixaPicos";
            this.cRefFaixaPicos.Size = new System.Drawing.Size(191, 24);
            this.cRefFaixaPicos.TabIndex = 1;
            this.cRefFaixaPicos.SelectedIndexChanged += new System.EventHandler(this.cReferenciaFaixaPico_SelectedIndexChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label3.Location = new System.Drawing.Point(5, 8);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(138, 17);
            this.label3.TabIndex = 0;
            this.label3.Text = "Faixa de Referência:";
            // 
            // cUnidadeFrequenciaPicos
            // 
            this.cUnidadeFrequenciaPicos.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.cUnidadeFrequenciaPicos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cUnidadeFrequenciaPicos.FormattingEnabled = true;
            this.cUnidadeFrequenciaPicos.Location = new System.Drawing.Point(119, 88);
            this.cUnidadeFrequenciaPicos.Name = "cUnidadeFrequenciaPicos";
            this.cUnidadeFrequenciaPicos.Size = new System.Drawing.Size(79, 24);
            this.cUnidadeFrequenciaPicos.TabIndex = 4;
            this.cUnidadeFrequenciaPicos.SelectedIndexChanged += new System.EventHandler(this.cUnidadeFrequenciaPicos_SelectedIndexChanged);
            // 
            // mVales
            // 
            this.mVales.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mVales.BackColor2 = System.Drawing.Color.White;
            this.mVales.Checked = true;
            this.mVales.CorBordaDragOver = System.Drawing.Color.Gold;
            this.mVales.CorBordaMouseCima = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.mVales.CorDragOver = System.Drawing.Color.Khaki;
            this.mVales.CorDragOver2 = System.Drawing.Color.White;
            this.mVales.CorMouseCima = System.Drawing.Color.LightSteelBlue;
            this.mVales.CorMouseCima2 = System.Drawing.Color.White;
            this.mVales.Dock = System.Windows.Forms.DockStyle.Top;
            this.mVales.Expandido = false;
            this.mVales.Location = new System.Drawing.Point(0, 348);
            this.mVales.MaiorLargura = 82;
            this.mVales.Margin = new System.Windows.Forms.Padding(4);
            this.mVales.MenorLargura = 27;
            this.mVales.MostrarCheckBox = true;
            this.mVales.MostrarSinal = true;
            this.mVales.Name = "mVales";
            // 
            // mVales.Painel
            // 
            this.mVales.Painel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mVales.Painel.Controls.Add(this.cBCalcFreqVale);
            this.mVales.Painel.Controls.Add(this.cRefFaixaVales);
            this.mVales.Painel.Controls.Add(this.label4);
            this.mVales.Painel.Location = new System.Drawing.Point(0, 30);
            this.mVales.Painel.Margin = new System.Windows.Forms.Padding(4);
            this.mVales.Painel.Name = "panel1";
            this.mVales.Painel.Size = new System.Drawing.Size(202, 82);
            this.mVales.Painel.TabIndex = 0;
            this.mVales.Painel.Visible = false;
            this.mVales.SelecaoSimples = false;
            this.mVales.Size = new System.Drawing.Size(202, 27);
            this.mVales.TabIndex = 3;
            this.mVales.Text = "Vales";
            this.mVales.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.mVales.CheckChanged += new CALTETEC.Controles.MenuLateral.ctrlMenuLateral.CheckChangedHandler(this.mVales_CheckChanged);
            // 
            // cBCalcFreqVale
            // 
            this.cBCalcFreqVale.AutoSize = true;
            this.cBCalcFreqVale.ForeColor = System.Drawing.Color.LemonChiffon;
            this.cBCalcFreqVale.Location = new System.Drawing.Point(5, 51);
            this.cBCalcFreqVale.Name = "cBCalcFreqVale";
            this.cBCalcFreqVale.Size = new System.Drawing.Size(156, 21);
            this.cBCalcFreqVale.TabIndex = 4;
            this.cBCalcFreqVale.Text = "Calcular Frequência";
            this.cBCalcFreqVale.UseVisualStyleBackColor = true;
            this.cBCalcFreqVale.CheckedChanged += new System.EventHandler(this.cBCalcFreqVale_CheckedChanged);
            // 
            // cRefFaixaVales
            // 
            this.cRefFaixaVales.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.cRefFaixaVales.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cRefFaixaVales.FormattingEnabled = true;
            this.cRefFaixaVales.Location = new System.Drawing.Point(5, 22);
            this.cRefFaixaVales.Name = "cRefFaixaVales";
            this.cRefFaixaVales.Size = new System.Drawing.Size(191, 24);
            this.cRefFaixaVales.TabIndex = 1;
            this.cRefFaixaVales.SelectedIndexChanged += new System.EventHandler(this.cRefFaixaVales_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label4.Location = new System.Drawing.Point(5, 6);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(138, 17);
            this.label4.TabIndex = 0;
            this.label4.Text = "Faixa de Referência:";
            // 
            // mMedia
            // 
            this.mMedia.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mMedia.BackColor2 = System.Drawing.Color.White;
            this.mMedia.Checked = false;
            this.mMedia.CorBordaDragOver = System.Drawing.Color.Gold;
            this.mMedia.CorBordaMouseCima = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.mMedia.CorDragOver = System.Drawing.Color.Khaki;
            this.mMedia.CorDragOver2 = System.Drawing.Color.White;
            this.mMedia.CorMouseCima = System.Drawing.Color.LightSteelBlue;
            this.mMedia.CorMouseCima2 = System.Drawing.Color.White;
            this.mMedia.Dock = System.Windows.Forms.DockStyle.Top;
            this.mMedia.Expandido = false;
            this.mMedia.Location = new System.Drawing.Point(0, 375);
            this.mMedia.MaiorLargura = 40;
            this.mMedia.Margin = new System.Windows.Forms.Padding(4);
            this.mMedia.MenorLargura = 27;
            this.mMedia.MostrarCheckBox = true;
            this.mMedia.MostrarSinal = true;
            this.mMedia.Name = "mMedia";
            // 
            // mMedia.Painel
            // 
            this.mMedia.Painel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mMedia.Painel.Controls.Add(this.cTipoMedia);
            this.mMedia.Painel.Controls.Add(this.label5);
            this.mMedia.Painel.Location = new System.Drawing.Point(0, 30);
            this.mMedia.Painel.Margin = new System.Windows.Forms.Padding(4);
            this.mMedia.Painel.Name = "panel1";
            this.mMedia.Painel.Size = new System.Drawing.Size(202, 40);
            this.mMedia.Painel.TabIndex = 0;
            this.mMedia.Painel.Visible = false;
            this.mMedia.SelecaoSimples = false;
            this.mMedia.Size = new System.Drawing.Size(202, 27);
            this.mMedia.TabIndex = 4;
            this.mMedia.Text = "Média";
            this.mMedia.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.mMedia.CheckChanged += new CALTETEC.Controles.MenuLateral.ctrlMenuLateral.CheckChangedHandler(this.mMedia_CheckChanged);
            // 
            // cTipoMedia
            // 
            this.cTipoMedia.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.cTipoMedia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cTipoMedia.FormattingEnabled = true;
            this.cTipoMedia.Location = new System.Drawing.Point(46, 7);
            this.cTipoMedia.Name = "cTipoMedia";
            this.cTipoMedia.Size = new System.Drawing.Size(150, 24);
            this.cTipoMedia.TabIndex = 1;
            this.cTipoMedia.SelectedIndexChanged += new System.EventHandler(this.cTipoMedia_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label5.Location = new System.Drawing.Point(2, 10);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(40, 17);
            this.label5.TabIndex = 0;
            this.label5.Text = "Tipo:";
            // 
            // cReferencia
            // 
            this.cReferencia.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.cReferencia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cReferencia.FormattingEnabled = true;
            this.cReferencia.Location = new System.Drawing.Point(72, 34);
            this.cReferencia.Name = "cReferencia";
            this.cReferencia.Size = new System.Drawing.Size(126, 24);
            this.cReferencia.TabIndex = 10;
            this.cReferencia.SelectedIndexChanged += new System.EventHandler(this.cReferencia_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label7.Location = new System.Drawing.Point(4, 37);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(81, 17);
            this.label7.TabIndex = 8;
            this.label7.Text = "Referência:";
            // 
            // cCanal
            // 
            this.cCanal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.cCanal.FormattingEnabled = true;
            this.cCanal.Location = new System.Drawing.Point(72, 61);
            this.cCanal.Name = "cCanal";
            this.cCanal.Size = new System.Drawing.Size(126, 24);
            this.cCanal.TabIndex = 9;
            this.cCanal.SelectedIndexChanged += new System.EventHandler(this.cCanal_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label1.Location = new System.Drawing.Point(5, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 17);
            this.label1.TabIndex = 11;
            this.label1.Text = "Canal:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label6.Location = new System.Drawing.Point(5, 91);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(143, 17);
            this.label6.TabIndex = 11;
            this.label6.Text = "Unidade frequências:";
            // 
            // chkbFaixaAutomatica
            // 
            this.chkbFaixaAutomatica.AutoSize = true;
            this.chkbFaixaAutomatica.ForeColor = System.Drawing.Color.LemonChiffon;
            this.chkbFaixaAutomatica.Location = new System.Drawing.Point(5, 124);
            this.chkbFaixaAutomatica.Name = "chkbFaixaAutomatica";
            this.chkbFaixaAutomatica.Size = new System.Drawing.Size(140, 21);
            this.chkbFaixaAutomatica.TabIndex = 5;
            this.chkbFaixaAutomatica.Text = "Faixa automática.";
            this.chkbFaixaAutomatica.UseVisualStyleBackColor = true;
            this.chkbFaixaAutomatica.CheckedChanged += new System.EventHandler(this.chkbFaixaAutomatica_CheckedChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label8.Location = new System.Drawing.Point(5, 148);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(123, 17);
            this.label8.TabIndex = 5;
            this.label8.Text = "Menor frequência:";
            // 
            // nudMenorFreqFaixa
            // 
            this.nudMenorFreqFaixa.DecimalPlaces = 2;
            this.nudMenorFreqFaixa.Location = new System.Drawing.Point(8, 168);
            this.nudMenorFreqFaixa.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            131072});
            this.nudMenorFreqFaixa.Name = "nudMenorFreqFaixa";
            this.nudMenorFreqFaixa.Size = new System.Drawing.Size(77, 22);
            this.nudMenorFreqFaixa.TabIndex = 12;
            this.nudMenorFreqFaixa.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudMenorFreqFaixa.Value = new decimal(new int[] {
            2,
            0,
            0,
            65536});
            this.nudMenorFreqFaixa.ValueChanged += new System.EventHandler(this.nudMenorFreqFaixa_ValueChanged);
            // 
            // cmbUnidade
            // 
            this.cmbUnidade.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUnidade.FormattingEnabled = true;
            this.cmbUnidade.Location = new System.Drawing.Point(91, 167);
            this.cmbUnidade.Name = "cmbUnidade";
            this.cmbUnidade.Size = new System.Drawing.Size(70, 24);
            this.cmbUnidade.TabIndex = 13;
            this.cmbUnidade.SelectedIndexChanged += new System.EventHandler(this.cmbUnidade_SelectedIndexChanged);
            // 
            // ctrlPicosVales
            // 
            this.Name = "ctrlPicosVales";
            this.panel2.ResumeLayout(false);
            this.mGeral.Painel.ResumeLayout(false);
            this.mGeral.Painel.PerformLayout();
            this.mGeral.ResumeLayout(false);
            this.mGeral.PerformLayout();
            this.mPicos.Painel.ResumeLayout(false);
            this.mPicos.Painel.PerformLayout();
            this.mPicos.ResumeLayout(false);
            this.mPicos.PerformLayout();
            this.mVales.Painel.ResumeLayout(false);
            this.mVales.Painel.PerformLayout();
            this.mVales.ResumeLayout(false);
            this.mVales.PerformLayout();
            this.mMedia.Painel.ResumeLayout(false);
            this.mMedia.Painel.PerformLayout();
            this.mMedia.ResumeLayout(false);
            this.mMedia.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudMenorFreqFaixa)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private CALTETEC.Controles.MenuLateral.ctrlMenuLateral mPicos;
        private CALTETEC.Controles.MenuLateral.ctrlMenuLateral mVales;
        private CALTETEC.Controles.MenuLateral.ctrlMenuLateral mMedia;
        private System.Windows.Forms.ComboBox cRefFaixaPicos;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cRefFaixaVales;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.CheckBox cBCalcFreqPico;
        private System.Windows.Forms.CheckBox cBCalcFreqVale;
        private System.Windows.Forms.ComboBox cTipoMedia;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cReferencia;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cCanal;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cUnidadeFrequenciaPicos;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox chkbFaixaAutomatica;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.NumericUpDown nudMenorFreqFaixa;
        private System.Windows.Forms.ComboBox cmbUnidade;
    }
}
