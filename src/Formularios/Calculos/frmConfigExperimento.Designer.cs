namespace CALTETEC.Formularios.Calculos
{
    partial class frmConfigExperimento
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.bCancelar = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cTracado = new System.Windows.Forms.ComboBox();
            this.nudValorDivisao = new System.Windows.Forms.NumericUpDown();
            this.bPlotagem = new System.Windows.Forms.Button();
            this.gbDadosPlotar = new System.Windows.Forms.GroupBox();
            this.chbEscalaHorizontal = new System.Windows.Forms.CheckBox();
            this.chbBordas = new System.Windows.Forms.CheckBox();
            this.chbMarcacoes = new System.Windows.Forms.CheckBox();
            this.chbOutros = new System.Windows.Forms.CheckBox();
            this.chbPausas = new System.Windows.Forms.CheckBox();
            this.chbLinhaZero = new System.Windows.Forms.CheckBox();
            this.chbUnidadeMedida = new System.Windows.Forms.CheckBox();
            this.chbEscalaVertical = new System.Windows.Forms.CheckBox();
            this.chbGridHorizontal = new System.Windows.Forms.CheckBox();
            this.chbGridVertical = new System.Windows.Forms.CheckBox();
            this.tbTempo = new CALTETEC.Controles.ctrlTempo();
            ((System.ComponentModel.ISupportInitialize)(this.nudValorDivisao)).BeginInit();
            this.gbDadosPlotar.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(43, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Tempo:";
            // 
            // bCancelar
            // 
            this.bCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancelar.Location = new System.Drawing.Point(165, 237);
            this.bCancelar.Name = "bCancelar";
            this.bCancelar.Size = new System.Drawing.Size(75, 23);
            this.bCancelar.TabIndex = 4;
            this.bCancelar.Text = "Cancelar";
            this.bCancelar.UseVisualStyleBackColor = true;
            this.bCancelar.Click += new System.EventHandler(this.bCancelar_Click);
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bOK.Location = new System.Drawing.Point(84, 237);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 3;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(160, 15);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(48, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "/ divisão";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 41);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(34, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Valor:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(160, 41);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "{0} / divisão";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 67);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(50, 13);
            this.label5.TabIndex = 4;
            this.label5.Text = "Traçado:";
            // 
            // cTracado
            // 
            this.cTracado.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cTracado.FormattingEnabled = true;
            this.cTracado.Location = new System.Drawing.Point(68, 64);
            this.cTracado.Name = "cTracado";
            this.cTracado.Size = new System.Drawing.Size(121, 21);
            this.cTracado.TabIndex = 2;
            // 
            // nudValorDivisao
            // 
            this.nudValorDivisao.DecimalPlaces = 3;
            this.nudValorDivisao.Location = new System.Drawing.Point(61, 38);
            this.nudValorDivisao.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.nudValorDivisao.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            196608});
            this.nudValorDivisao.Name = "nudValorDivisao";
            this.nudValorDivisao.Size = new System.Drawing.Size(93, 20);
            this.nudValorDivisao.TabIndex = 1;
            this.nudValorDivisao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudValorDivisao.Value = new decimal(new int[] {
            1,
            0,
            0,
            65536});
            // 
            // bPlotagem
            // 
            this.bPlotagem.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bPlotagem.Location = new System.Drawing.Point(12, 237);
            this.bPlotagem.Name = "bPlotagem";
            this.bPlotagem.Size = new System.Drawing.Size(52, 23);
            this.bPlotagem.TabIndex = 5;
            this.bPlotagem.Text = "Menos";
            this.bPlotagem.UseVisualStyleBackColor = true;
            this.bPlotagem.Click += new System.EventHandler(this.bPlotagem_Click);
            // 
            // gbDadosPlotar
            // 
            this.gbDadosPlotar.Controls.Add(this.chbEscalaHorizontal);
            this.gbDadosPlotar.Controls.Add(this.chbBordas);
            this.gbDadosPlotar.Controls.Add(this.chbMarcacoes);
            this.gbDadosPlotar.Controls.Add(this.chbOutros);
            this.gbDadosPlotar.Controls.Add(this.chbPausas);
            this.gbDadosPlotar.Controls.Add(this.chbLinhaZero);
            this.gbDadosPlotar.Controls.Add(this.chbUnidadeMedida);
            this.gbDadosPlotar.Controls.Add(this.chbEscalaVertical);
            this.gbDadosPlotar.Controls.Add(this.chbGridHorizontal);
            this.gbDadosPlotar.Controls.Add(this.chbGridVertical);
            this.gbDadosPlotar.Location = new System.Drawing.Point(12, 91);
            this.gbDadosPlotar.Name = "gbDadosPlotar";
            this.gbDadosPlotar.Size = new System.Drawing.Size(228, 138);
            this.gbDadosPlotar.TabIndex = 6;
            this.gbDadosPlotar.TabStop = false;
            this.gbDadosPlotar.Text = "Plotar";
            // 
            // chbEscalaHorizontal
            // 
            this.chbEscalaHorizontal.AutoSize = true;
            this.chbEscalaHorizontal.Location = new System.Drawing.Point(115, 42);
            this.chbEscalaHorizontal.Name = "chbEscalaHorizontal";
            this.chbEscalaHorizontal.Size = new System.Drawing.Size(106, 17);
            this.chbEscalaHorizontal.TabIndex = 0;
            this.chbEscalaHorizontal.Text = "Escala horizontal";
            this.chbEscalaHorizontal.UseVisualStyleBackColor = true;
            // 
            // chbBordas
            // 
            this.chbBordas.AutoSize = true;
            this.chbBordas.Location = new System.Drawing.Point(115, 65);
            this.chbBordas.Name = "chbBordas";
            this.chbBordas.Size = new System.Drawing.Size(59, 17);
            this.chbBordas.TabIndex = 0;
            this.chbBordas.Text = "Bordas";
            this.chbBordas.UseVisualStyleBackColor = true;
            // 
            // chbMarcacoes
            // 
            this.chbMarcacoes.AutoSize = true;
            this.chbMarcacoes.Location = new System.Drawing.Point(115, 88);
            this.chbMarcacoes.Name = "chbMarcacoes";
            this.chbMarcacoes.Size = new System.Drawing.Size(79, 17);
            this.chbMarcacoes.TabIndex = 0;
            this.chbMarcacoes.Text = "Marcações";
            this.chbMarcacoes.UseVisualStyleBackColor = true;
            // 
            // chbOutros
            // 
            this.chbOutros.AutoSize = true;
            this.chbOutros.Location = new System.Drawing.Point(115, 111);
            this.chbOutros.Name = "chbOutros";
            this.chbOutros.Size = new System.Drawing.Size(57, 17);
            this.chbOutros.TabIndex = 0;
            this.chbOutros.Text = "Outros";
            this.chbOutros.UseVisualStyleBackColor = true;
            // 
            // chbPausas
            // 
            this.chbPausas.AutoSize = true;
            this.chbPausas.Location = new System.Drawing.Point(6, 111);
            this.chbPausas.Name = "chbPausas";
            this.chbPausas.Size = new System.Drawing.Size(61, 17);
            this.chbPausas.TabIndex = 0;
            this.chbPausas.Text = "Pausas";
            this.chbPausas.UseVisualStyleBackColor = true;
            // 
            // chbLinhaZero
            // 
            this.chbLinhaZero.AutoSize = true;
            this.chbLinhaZero.Location = new System.Drawing.Point(6, 88);
            this.chbLinhaZero.Name = "chbLinhaZero";
            this.chbLinhaZero.Size = new System.Drawing.Size(75, 17);
            this.chbLinhaZero.TabIndex = 0;
            this.chbLinhaZero.Text = "Linha zero";
            this.chbLinhaZero.UseVisualStyleBackColor = true;
            // 
            // chbUnidadeMedida
            // 
            this.chbUnidadeMedida.AutoSize = true;
            this.chbUnidadeMedida.Location = new System.Drawing.Point(6, 65);
            this.chbUnidadeMedida.Name = "chbUnidadeMedida";
            this.chbUnidadeMedida.Size = new System.Drawing.Size(103, 17);
            this.chbUnidadeMedida.TabIndex = 0;
            this.chbUnidadeMedida.Text = "Unidade medida";
            this.chbUnidadeMedida.UseVisualStyleBackColor = true;
            // 
            // chbEscalaVertical
            // 
            this.chbEscalaVertical.AutoSize = true;
            this.chbEscalaVertical.Location = new System.Drawing.Point(6, 42);
            this.chbEscalaVertical.Name = "chbEscalaVertical";
            this.chbEscalaVertical.Size = new System.Drawing.Size(95, 17);
            this.chbEscalaVertical.TabIndex = 0;
            this.chbEscalaVertical.Text = "Escala vertical";
            this.chbEscalaVertical.UseVisualStyleBackColor = true;
            // 
            // chbGridHorizontal
            // 
            this.chbGridHorizontal.AutoSize = true;
            this.chbGridHorizontal.Location = new System.Drawing.Point(115, 19);
            this.chbGridHorizontal.Name = "chbGridHorizontal";
            this.chbGridHorizontal.Size = new System.Drawing.Size(93, 17);
            this.chbGridHorizontal.TabIndex = 0;
            this.chbGridHorizontal.Text = "Grid horizontal";
            this.chbGridHorizontal.UseVisualStyleBackColor = true;
            // 
            // chbGridVertical
            // 
            this.chbGridVertical.AutoSize = true;
            this.chbGridVertical.Location = new System.Drawing.Point(6, 19);
            this.chbGridVertical.Name = "chbGridVertical";
            this.chbGridVertical.Size = new System.Drawing.Size(82, 17);
            this.chbGridVertical.TabIndex = 0;
            this.chbGridVertical.Text = "Grid vertical";
            this.chbGridVertical.UseVisualStyleBackColor = true;
            // 
            // tbTempo
            // 
            this.tbTempo.Location = new System.Drawing.Point(61, 12);
            this.tbTempo.Name = "tbTempo";
            this.tbTempo.Size = new System.Drawing.Size(93, 20);
            this.tbTempo.TabIndex = 7;
            this.tbTempo.Tempo = 0F;
            // 
            // frmConfigExperimento
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancelar;
            this.ClientSize = new System.Drawing.Size(252, 272);
            this.Controls.Add(this.tbTempo);
            this.Controls.Add(this.bPlotagem);
            this.Controls.Add(this.nudValorDivisao);
            this.Controls.Add(this.cTracado);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bCancelar);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.gbDadosPlotar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximumSize = new System.Drawing.Size(258, 296);
            this.MinimumSize = new System.Drawing.Size(258, 157);
            this.Name = "frmConfigExperimento";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Experimento";
            this.Load += new System.EventHandler(this.frmConfigExperimento_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudValorDivisao)).EndInit();
            this.gbDadosPlotar.ResumeLayout(false);
            this.gbDadosPlotar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button bCancelar;
        private System.Windows.Forms.Button bOK;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cTracado;
        private System.Windows.Forms.NumericUpDown nudValorDivisao;
        private System.Windows.Forms.Button bPlotagem;
        private System.Windows.Forms.GroupBox gbDadosPlotar;
        private System.Windows.Forms.CheckBox chbGridHorizontal;
        private System.Windows.Forms.CheckBox chbGridVertical;
        private System.Windows.Forms.CheckBox chbEscalaVertical;
        private System.Windows.Forms.CheckBox chbEscalaHorizontal;
        private System.Windows.Forms.CheckBox chbUnidadeMedida;
        private System.Windows.Forms.CheckBox chbBordas;
        private System.Windows.Forms.CheckBox chbLinhaZero;
        private System.Windows.Forms.CheckBox chbMarcacoes;
        private System.Windows.Forms.CheckBox chbPausas;
        private System.Windows.Forms.CheckBox chbOutros;
        private CALTETEC.Controles.ctrlTempo tbTempo;
    }
}
