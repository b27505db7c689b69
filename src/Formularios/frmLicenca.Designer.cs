namespace CALTETEC.Formularios
{
    partial class frmLicenca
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
            this.tOrientador = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tInstituicao = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.tDepartamento = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tEmail = new System.Windows.Forms.TextBox();
            this.bCancelar = new System.Windows.Forms.Button();
            this.bEnviar = new System.Windows.Forms.Button();
            this.bGerarArquivo = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.tPesquisador = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 41);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Orientador:";
            // 
            // tOrientador
            // 
            this.tOrientador.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tOrientador.Location = new System.Drawing.Point(95, 38);
            this.tOrientador.Name = "tOrientador";
            this.tOrientador.Size = new System.Drawing.Size(235, 20);
            this.tOrientador.TabIndex = 0;
            this.tOrientador.TextChanged += new System.EventHandler(this.tOrientador_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 67);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(58, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Instituição:";
            // 
            // tInstituicao
            // 
            this.tInstituicao.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tInstituicao.Location = new System.Drawing.Point(95, 64);
            this.tInstituicao.Name = "tInstituicao";
            this.tInstituicao.Size = new System.Drawing.Size(235, 20);
            this.tInstituicao.TabIndex = 1;
            this.tInstituicao.TextChanged += new System.EventHandler(this.tOrientador_TextChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(12, 93);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(77, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Departamento:";
            // 
            // tDepartamento
            // 
            this.tDepartamento.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tDepartamento.Location = new System.Drawing.Point(95, 90);
            this.tDepartamento.Name = "tDepartamento";
            this.tDepartamento.Size = new System.Drawing.Size(235, 20);
            this.tDepartamento.TabIndex = 2;
            this.tDepartamento.TextChanged += new System.EventHandler(this.tOrientador_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(12, 119);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(38, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "E-mail:";
            // 
            // tEmail
            // 
            this.tEmail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tEmail.Location = new System.Drawing.Point(95, 116);
            this.tEmail.Name = "tEmail";
            this.tEmail.Size = new System.Drawing.Size(235, 20);
            this.tEmail.TabIndex = 3;
            this.tEmail.TextChanged += new System.EventHandler(this.tOrientador_TextChanged);
            // 
            // bCancelar
            // 
            this.bCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancelar.Location = new System.Drawing.Point(255, 146);
            this.bCancelar.Name = "bCancelar";
            this.bCancelar.Size = new System.Drawing.Size(75, 23);
            this.bCancelar.TabIndex = 6;
            this.bCancelar.Text = "Cancelar";
            this.bCancelar.UseVisualStyleBackColor = true;
            this.bCancelar.Click += new System.EventHandler(this.bCancelar_Click);
            // 
            // bEnviar
            // 
            this.bEnviar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bEnviar.Location = new System.Drawing.Point(12, 146);
            this.bEnviar.Name = "bEnviar";
            this.bEnviar.Size = new System.Drawing.Size(86, 23);
            this.bEnviar.TabIndex = 4;
            this.bEnviar.Text = "Enviar e-mail";
            this.bEnviar.UseVisualStyleBackColor = true;
            this.bEnviar.Click += new System.EventHandler(this.bEnviar_Click);
            // 
            // bGerarArquivo
            // 
            this.bGerarArquivo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bGerarArquivo.Location = new System.Drawing.Point(104, 146);
            this.bGerarArquivo.Name = "bGerarArquivo";
            this.bGerarArquivo.Size = new System.Drawing.Size(86, 23);
            this.bGerarArquivo.TabIndex = 5;
            this.bGerarArquivo.Text = "Gerar Arquivo";
            this.bGerarArquivo.UseVisualStyleBackColor = true;
            this.bGerarArquivo.Click += new System.EventHandler(this.bGerarArquivo_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 15);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(68, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Pesquisador:";
            // 
            // tPesquisador
            // 
            this.tPesquisador.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tPesquisador.Location = new System.Drawing.Point(95, 12);
            this.tPesquisador.Name = "tPesquisador";
            this.tPesquisador.Size = new System.Drawing.Size(235, 20);
            this.tPesquisador.TabIndex = 0;
            this.tPesquisador.TextChanged += new System.EventHandler(this.tOrientador_TextChanged);
            // 
            // frmLicenca
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(342, 181);
            this.Controls.Add(this.bGerarArquivo);
            this.Controls.Add(this.bEnviar);
            this.Controls.Add(this.bCancelar);
            this.Controls.Add(this.tEmail);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.tDepartamento);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.tInstituicao);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tPesquisador);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tOrientador);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmLicenca";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Pedido de licença";
            this.TopMost = true;
            this.Load += new System.EventHandler(this.frmLicenca_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tOrientador;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tInstituicao;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tDepartamento;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tEmail;
        private System.Windows.Forms.Button bCancelar;
        private System.Windows.Forms.Button bEnviar;
        private System.Windows.Forms.Button bGerarArquivo;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tPesquisador;
    }
}
