namespace CALTETEC.Classes.Calculos.Basicos.Selecao
{
    partial class ctrlSelecao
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
            if (disposing)
            {
                if (_pltSelecao != null)
                {
                    for (int i = 0; i < _pltSelecao.Selecoes.Count; i++)
                    {
                        _pltSelecao.Selecoes[i].ValorAlterado -= new clSelecao.c_Selecao.ValorAlteradoHandler(ctrlSelecao_ValorAlterado);
                        _pltSelecao.Selecoes[i].FaixaSetada -= new clSelecao.c_Selecao.FaixaSetadaHandler(ctrlSelecao_FaixaSetada);
                    }
                    _pltSelecao.FaixaSelecionada -= new pltSelecao.FaixaGeralHandler(_pltSelecao_FaixaSelecionada);
                    _pltSelecao.FaixaMovida -= new pltSelecao.FaixaGeralHandler(_pltSelecao_FaixaMovida);
                }
                _pltSelecao = null;
                _Experimento = null;
            }
            if (disposing && (components != null))
            {
                try
                {
                    _ItemAnalise.DesativarItemMenu(); 
                }
                catch
                {}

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
            this.label7 = new System.Windows.Forms.Label();
            this.cReferencia = new System.Windows.Forms.ComboBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.tbTempoFinal = new CALTETEC.Controles.ctrlTempo();
            this.tbTempoInicial = new CALTETEC.Controles.ctrlTempo();
            this.bRemover = new System.Windows.Forms.Button();
            this.cSelecoes = new System.Windows.Forms.ComboBox();
            this.bNova = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.cCanal = new System.Windows.Forms.ComboBox();
            this.ctrlSeguimentoUnica = new CALTETEC.Controles.MenuLateral.ctrlMenuLateral();
            this.panel2.SuspendLayout();
            this.mGeral.Painel.SuspendLayout();
            this.mGeral.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.ctrlSeguimentoUnica.Painel.SuspendLayout();
            this.ctrlSeguimentoUnica.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.ctrlSeguimentoUnica);
            this.panel2.Controls.SetChildIndex(this.mGeral, 0);
            this.panel2.Controls.SetChildIndex(this.ctrlSeguimentoUnica, 0);
            // 
            // mGeral
            // 
            this.mGeral.MaiorLargura = 94;
            // 
            // mGeral.Painel
            // 
            this.mGeral.Painel.AutoScroll = false;
            this.mGeral.Painel.Controls.Add(this.cReferencia);
            this.mGeral.Painel.Controls.Add(this.label7);
            this.mGeral.Painel.Controls.Add(this.cCanal);
            this.mGeral.Painel.Controls.Add(this.label5);
            this.mGeral.Painel.Size = new System.Drawing.Size(202, 94);
            this.mGeral.Size = new System.Drawing.Size(202, 124);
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
            this.cReferencia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cReferencia.FormattingEnabled = true;
            this.cReferencia.Location = new System.Drawing.Point(70, 34);
            this.cReferencia.Name = "cReferencia";
            this.cReferencia.Size = new System.Drawing.Size(126, 21);
            this.cReferencia.TabIndex = 5;
            this.cReferencia.SelectedIndexChanged += new System.EventHandler(this.cReferencia_SelectedIndexChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.tbTempoFinal);
            this.groupBox1.Controls.Add(this.tbTempoInicial);
            this.groupBox1.Controls.Add(this.bRemover);
            this.groupBox1.Controls.Add(this.cSelecoes);
            this.groupBox1.Controls.Add(this.bNova);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.ForeColor = System.Drawing.Color.LemonChiffon;
            this.groupBox1.Location = new System.Drawing.Point(3, 5);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(194, 127);
            this.groupBox1.TabIndex = 6;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Seleção";
            // 
            // tbTempoFinal
            // 
            this.tbTempoFinal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTempoFinal.Location = new System.Drawing.Point(85, 100);
            this.tbTempoFinal.Name = "tbTempoFinal";
            this.tbTempoFinal.Size = new System.Drawing.Size(103, 20);
            this.tbTempoFinal.TabIndex = 13;
            this.tbTempoFinal.Tempo = 0F;
            this.tbTempoFinal.Text = "00:00:00:000";
            this.tbTempoFinal.ValueChanged += new CALTETEC.Controles.ctrlTempo.ValueChangedHandler(this.tbTempos_onTempoChanged);
            // 
            // tbTempoInicial
            // 
            this.tbTempoInicial.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbTempoInicial.Location = new System.Drawing.Point(85, 74);
            this.tbTempoInicial.Name = "tbTempoInicial";
            this.tbTempoInicial.Size = new System.Drawing.Size(103, 20);
            this.tbTempoInicial.TabIndex = 13;
            this.tbTempoInicial.Tempo = 0F;
            this.tbTempoInicial.Text = "00:00:00:000";
            this.tbTempoInicial.ValueChanged += new CALTETEC.Controles.ctrlTempo.ValueChangedHandler(this.tbTempos_onTempoChanged);
            // 
            // bRemover
            // 
            this.bRemover.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
            this.bRemover.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bRemover.Location = new System.Drawing.Point(113, 46);
            this.bRemover.Name = "bRemover";
            this.bRemover.Size = new System.Drawing.Size(75, 23);
            this.bRemover.TabIndex = 12;
            this.bRemover.Text = "Remover";
            this.bRemover.UseVisualStyleBackColor = true;
            this.bRemover.Click += new System.EventHandler(this.bRemover_Click);
            // 
            // cSelecoes
            // 
            this.cSelecoes.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cSelecoes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cSelecoes.FormattingEnabled = true;
            this.cSelecoes.Location = new System.Drawing.Point(6, 19);
            this.cSelecoes.Name = "cSelecoes";
            this.cSelecoes.Size = new System.Drawing.Size(182, 21);
            this.cSelecoes.TabIndex = 11;
            this.cSelecoes.SelectedIndexChanged += new System.EventHandler(this.cSelecoes_SelectedIndexChanged);
            // 
            // bNova
            // 
            this.bNova.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bNova.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bNova.Location = new System.Drawing.Point(6, 46);
            this.bNova.Name = "bNova";
            this.bNova.Size = new System.Drawing.Size(75, 23);
            this.bNova.TabIndex = 8;
            this.bNova.Text = "Nova";
            this.bNova.UseVisualStyleBackColor = true;
            this.bNova.Click += new System.EventHandler(this.bNova_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label3.Location = new System.Drawing.Point(6, 103);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(68, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Tempo Final:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label1.Location = new System.Drawing.Point(6, 77);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Tempo Inicial:";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label5.Location = new System.Drawing.Point(3, 64);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(37, 13);
            this.label5.TabIndex = 7;
            this.label5.Text = "Canal:";
            // 
            // cCanal
            // 
            this.cCanal.FormattingEnabled = true;
            this.cCanal.Location = new System.Drawing.Point(70, 61);
            this.cCanal.Name = "cCanal";
            this.cCanal.Size = new System.Drawing.Size(126, 21);
            this.cCanal.TabIndex = 5;
            this.cCanal.SelectedIndexChanged += new System.EventHandler(this.cCanal_SelectedIndexChanged);
            // 
            // ctrlSeguimentoUnica
            // 
            this.ctrlSeguimentoUnica.BackColor = System.Drawing.SystemColors.ControlDark;
            this.ctrlSeguimentoUnica.BackColor2 = System.Drawing.Color.White;
            this.ctrlSeguimentoUnica.Checked = false;
            this.ctrlSeguimentoUnica.CorBordaDragOver = System.Drawing.Color.Gold;
            this.ctrlSeguimentoUnica.CorBordaMouseCima = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.ctrlSeguimentoUnica.CorDragOver = System.Drawing.Color.Khaki;
            this.ctrlSeguimentoUnica.CorDragOver2 = System.Drawing.Color.White;
            this.ctrlSeguimentoUnica.CorMouseCima = System.Drawing.Color.LightSteelBlue;
            this.ctrlSeguimentoUnica.CorMouseCima2 = System.Drawing.Color.White;
            this.ctrlSeguimentoUnica.Dock = System.Windows.Forms.DockStyle.Top;
            this.ctrlSeguimentoUnica.Expandido = true;
            this.ctrlSeguimentoUnica.Location = new System.Drawing.Point(0, 124);
            this.ctrlSeguimentoUnica.MaiorLargura = 142;
            this.ctrlSeguimentoUnica.MenorLargura = 27;
            this.ctrlSeguimentoUnica.MostrarCheckBox = false;
            this.ctrlSeguimentoUnica.MostrarSinal = true;
            this.ctrlSeguimentoUnica.Name = "ctrlSeguimentoUnica";
            // 
            // ctrlSeguimentoUnica.Painel
            // 
            this.ctrlSeguimentoUnica.Painel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ctrlSeguimentoUnica.Painel.Controls.Add(this.groupBox1);
            this.ctrlSeguimentoUnica.Painel.Location = new System.Drawing.Point(0, 30);
            this.ctrlSeguimentoUnica.Painel.Name = "panel1";
            this.ctrlSeguimentoUnica.Painel.Size = new System.Drawing.Size(202, 142);
            this.ctrlSeguimentoUnica.Painel.TabIndex = 0;
            this.ctrlSeguimentoUnica.Painel.Visible = false;
            this.ctrlSeguimentoUnica.SelecaoSimples = false;
            this.ctrlSeguimentoUnica.Size = new System.Drawing.Size(202, 172);
            this.ctrlSeguimentoUnica.TabIndex = 1;
            this.ctrlSeguimentoUnica.Text = "Seleções";
            this.ctrlSeguimentoUnica.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // ctrlSelecao
            // 
            this.Name = "ctrlSelecao";
            this.panel2.ResumeLayout(false);
            this.mGeral.Painel.ResumeLayout(false);
            this.mGeral.Painel.PerformLayout();
            this.mGeral.ResumeLayout(false);
            this.mGeral.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ctrlSeguimentoUnica.Painel.ResumeLayout(false);
            this.ctrlSeguimentoUnica.ResumeLayout(false);
            this.ctrlSeguimentoUnica.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ComboBox cReferencia;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button bNova;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ComboBox cCanal;
        private Controles.MenuLateral.ctrlMenuLateral ctrlSeguimentoUnica;
        private System.Windows.Forms.ComboBox cSelecoes;
        private System.Windows.Forms.Button bRemover;
        private Controles.ctrlTempo tbTempoInicial;
        private Controles.ctrlTempo tbTempoFinal;
    }
}
