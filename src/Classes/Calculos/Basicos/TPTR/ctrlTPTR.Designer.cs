namespace CALTETEC.Classes.Calculos.Basicos.TPTR
{
    partial class ctrlTPTR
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
            if (disposing && (_ExperimentoReferencia != null))
            {
                _ExperimentoReferencia.GraficoChanged -= new CALTETEC.Formularios.Experimento.frmExperimento.ParametrosIntGeralHandler(this._ExperimentoReferencia_GraficoChanged);
            }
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
            this.cbLimiteInferior = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.cReferencia = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cCanal = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.mValores = new CALTETEC.Controles.MenuLateral.ctrlMenuLateral();
            this.lvValores = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.bAdicionar = new System.Windows.Forms.Button();
            this.bRemover = new System.Windows.Forms.Button();
            this.cbReferenciaPorcentagem = new System.Windows.Forms.ComboBox();
            this.nudPorcentagem = new System.Windows.Forms.NumericUpDown();
            this.label6 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.nudFator = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.cbUnidadeConversao = new System.Windows.Forms.ComboBox();
            this.panel2.SuspendLayout();
            this.mGeral.Painel.SuspendLayout();
            this.mGeral.SuspendLayout();
            this.mValores.Painel.SuspendLayout();
            this.mValores.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPorcentagem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFator)).BeginInit();
            this.SuspendLayout();
            // 
            // panel2
            panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.mValores);
            this.panel2.Controls.SetChildIndex(this.mGeral, 0);
            this.panel2.Controls.SetChildIndex(this.mValores, 0);
            // 
            // mGeral
            // 
            this.mGeral.MaiorLargura = 182;
            // 
            // mGeral.Painel
            // 
            this.mGeral.Painel.AutoScroll = false;
            this.mGeral.Painel.Controls.Add(this.cbLimiteInferior);
            this.mGeral.Painel.Controls.Add(this.cReferencia);
            this.mGeral.Painel.Controls.Add(this.cbUnidadeConversao);
            this.mGeral.Painel.Controls.Add(this.label4);
            this.mGeral.Painel.Controls.Add(this.label7);
            this.mGeral.Painel.Controls.Add(this.cCanal);
            this.mGeral.Painel.Controls.Add(this.label1);
            this.mGeral.Painel.Controls.Add(this.label3);
            this.mGeral.Painel.Controls.Add(this.nudFator);
            this.mGeral.Painel.Size = new System.Drawing.Size(202, 182);
            this.mGeral.Size = new System.Drawing.Size(202, 212);
            // 
            // cbLimiteInferior
            // 
            this.cbLimiteInferior.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbLimiteInferior.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbLimiteInferior.FormattingEnabled = true;
            this.cbLimiteInferior.Location = new System.Drawing.Point(8, 106);
            this.cbLimiteInferior.Name = "cbLimiteInferior";
            this.cbLimiteInferior.Size = new System.Drawing.Size(188, 21);
            this.cbLimiteInferior.TabIndex = 12;
            this.cbLimiteInferior.SelectedIndexChanged += new System.EventHandler(this.cbLimiteInferior_SelectedIndexChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label4.Location = new System.Drawing.Point(5, 90);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(71, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Limite inferior:";
            // 
            // cReferencia
            // 
            this.cReferencia.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cReferencia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cReferencia.FormattingEnabled = true;
            this.cReferencia.Location = new System.Drawing.Point(72, 34);
            this.cReferencia.Name = "cReferencia";
            this.cReferencia.Size = new System.Drawing.Size(124, 21);
            this.cReferencia.TabIndex = 10;
            this.cReferencia.SelectedIndexChanged += new System.EventHandler(this.cReferencia_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label7.Location = new System.Drawing.Point(4, 37);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(62, 13);
            this.label7.TabIndex = 8;
            this.label7.Text = "Referência:";
            // 
            // cCanal
            // 
            this.cCanal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cCanal.FormattingEnabled = true;
            this.cCanal.Location = new System.Drawing.Point(72, 61);
            this.cCanal.Name = "cCanal";
            this.cCanal.Size = new System.Drawing.Size(124, 21);
            this.cCanal.TabIndex = 9;
            this.cCanal.SelectedIndexChanged += new System.EventHandler(this.cCanal_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label1.Location = new System.Drawing.Point(5, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Canal:";
            // 
            // mValores
            // 
            this.mValores.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mValores.BackColor2 = System.Drawing.Color.White;
            this.mValores.Checked = false;
            this.mValores.CorBordaDragOver = System.Drawing.Color.Gold;
            this.mValores.CorBordaMouseCima = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.mValores.CorDragOver = System.Drawing.Color.Khaki;
            this.mValores.CorDragOver2 = System.Drawing.Color.White;
            this.mValores.CorMouseCima = System.Drawing.Color.LightSteelBlue;
            this.mValores.CorMouseCima2 = System.Drawing.Color.White;
            this.mValores.Dock = System.Windows.Forms.DockStyle.Top;
            this.mValores.Expandido = false;
            this.mValores.Location = new System.Drawing.Point(0, 212);
            this.mValores.MaiorLargura = 250;
            this.mValores.MenorLargura = 27;
            this.mValores.MostrarCheckBox = false;
            this.mValores.MostrarSinal = true;
            this.mValores.Name = "mValores";
            // 
            // mValores.Painel
            // 
            this.mValores.Painel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mValores.Painel.Controls.Add(this.lvValores);
            this.mValores.Painel.Controls.Add(this.bAdicionar);
            this.mValores.Painel.Controls.Add(this.bRemover);
            this.mValores.Painel.Controls.Add(this.cbReferenciaPorcentagem);
            this.mValores.Painel.Controls.Add(this.nudPorcentagem);
            this.mValores.Painel.Controls.Add(this.label6);
            this.mValores.Painel.Controls.Add(this.label5);
            this.mValores.Painel.Location = new System.Drawing.Point(0, 30);
            this.mValores.Painel.Name = "panel1";
            this.mValores.Painel.Size = new System.Drawing.Size(202, 250);
            this.mValores.Painel.TabIndex = 0;
            this.mValores.Painel.Visible = false;
            this.mValores.SelecaoSimples = false;
            this.mValores.Size = new System.Drawing.Size(202, 27);
            this.mValores.TabIndex = 3;
            this.mValores.Text = "Valores";
            this.mValores.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // lvValores
            // 
            this.lvValores.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvValores.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2});
            this.lvValores.FullRowSelect = true;
            this.lvValores.Location = new System.Drawing.Point(5, 88);
            this.lvValores.Name = "lvValores";
            this.lvValores.Size = new System.Drawing.Size(191, 154);
            this.lvValores.TabIndex = 14;
            this.lvValores.UseCompatibleStateImageBehavior = false;
            this.lvValores.View = System.Windows.Forms.View.Details;
            this.lvValores.SelectedIndexChanged += new System.EventHandler(this.lvValores_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Porc.";
            this.columnHeader1.Width = 70;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Referência";
            this.columnHeader2.Width = 90;
            // 
            // bAdicionar
            // 
            this.bAdicionar.Location = new System.Drawing.Point(5, 59);
            this.bAdicionar.Name = "bAdicionar";
            this.bAdicionar.Size = new System.Drawing.Size(75, 23);
            this.bAdicionar.TabIndex = 13;
            this.bAdicionar.Text = "Adicionar";
            this.bAdicionar.UseVisualStyleBackColor = true;
            this.bAdicionar.Click += new System.EventHandler(this.bAdicionar_Click);
            // 
            // bRemover
            // 
            this.bRemover.Enabled = false;
            this.bRemover.Location = new System.Drawing.Point(121, 59);
            this.bRemover.Name = "bRemover";
            this.bRemover.Size = new System.Drawing.Size(75, 23);
            this.bRemover.TabIndex = 13;
            this.bRemover.Text = "Remover";
            this.bRemover.UseVisualStyleBackColor = true;
            this.bRemover.Click += new System.EventHandler(this.bRemover_Click);
            // 
            // cbReferenciaPorcentagem
            // 
            this.cbReferenciaPorcentagem.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReferenciaPorcentagem.FormattingEnabled = true;
            this.cbReferenciaPorcentagem.Location = new System.Drawing.Point(84, 32);
            this.cbReferenciaPorcentagem.Name = "cbReferenciaPorcentagem";
            this.cbReferenciaPorcentagem.Size = new System.Drawing.Size(112, 21);
            this.cbReferenciaPorcentagem.TabIndex = 12;
            // 
            // nudPorcentagem
            // 
            this.nudPorcentagem.Location = new System.Drawing.Point(84, 6);
            this.nudPorcentagem.Name = "nudPorcentagem";
            this.nudPorcentagem.Size = new System.Drawing.Size(66, 20);
            this.nudPorcentagem.TabIndex = 12;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label6.Location = new System.Drawing.Point(5, 35);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(62, 13);
            this.label6.TabIndex = 11;
            this.label6.Text = "Referência:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label5.Location = new System.Drawing.Point(5, 8);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(73, 13);
            this.label5.TabIndex = 11;
            this.label5.Text = "Porcentagem:";
            // 
            // nudFator
            // 
            this.nudFator.DecimalPlaces = 3;
            this.nudFator.Location = new System.Drawing.Point(8, 151);
            this.nudFator.Name = "nudFator";
            this.nudFator.Size = new System.Drawing.Size(71, 20);
            this.nudFator.TabIndex = 13;
            this.nudFator.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudFator.ValueChanged += new System.EventHandler(this.nudFator_ValueChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label3.Location = new System.Drawing.Point(5, 135);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(143, 13);
            this.label3.TabIndex = 11;
            this.label3.Text = "Fator de conversão do valor:";
            // 
            // cbUnidadeConversao
            // 
            this.cbUnidadeConversao.FormattingEnabled = true;
            this.cbUnidadeConversao.Location = new System.Drawing.Point(85, 150);
            this.cbUnidadeConversao.Name = "cbUnidadeConversao";
            this.cbUnidadeConversao.Size = new System.Drawing.Size(73, 21);
            this.cbUnidadeConversao.TabIndex = 14;
            this.cbUnidadeConversao.SelectedIndexChanged += new System.EventHandler(this.cbUnidadeConversao_SelectedIndexChanged);
            // 
            // ctrlTPTR
            // 
            this.Name = "ctrlTPTR";
            this.panel2.ResumeLayout(false);
            this.mGeral.Painel.ResumeLayout(false);
            this.mGeral.Painel.PerformLayout();
            this.mGeral.ResumeLayout(false);
            this.mGeral.PerformLayout();
            this.mValores.Painel.ResumeLayout(false);
            this.mValores.Painel.PerformLayout();
            this.mValores.ResumeLayout(false);
            this.mValores.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudPorcentagem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudFator)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox cReferencia;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cCanal;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cbLimiteInferior;
        private System.Windows.Forms.Label label4;
        private CALTETEC.Controles.MenuLateral.ctrlMenuLateral mValores;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.NumericUpDown nudPorcentagem;
        private System.Windows.Forms.ComboBox cbReferenciaPorcentagem;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Button bAdicionar;
        private System.Windows.Forms.Button bRemover;
        private System.Windows.Forms.ListView lvValores;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.NumericUpDown nudFator;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.ComboBox cbUnidadeConversao;
    }
}
