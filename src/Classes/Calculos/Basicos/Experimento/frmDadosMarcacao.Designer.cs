namespace CALTETEC.Classes.Calculos.Basicos.Experimento
{
    partial class frmDadosMarcacao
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

        private void InitializeComponent()
        {
            this.rdbSimples = new System.Windows.Forms.RadioButton();
            this.rdbDroga = new System.Windows.Forms.RadioButton();
            this.tbSimples = new System.Windows.Forms.TextBox();
            this.tbDroga = new System.Windows.Forms.TextBox();
            this.lbConcentracao = new System.Windows.Forms.Label();
            this.nudConcentracao = new System.Windows.Forms.NumericUpDown();
            this.cmbPrefixos = new System.Windows.Forms.ComboBox();
            this.cmbUnidades = new System.Windows.Forms.ComboBox();
            this.bCancelar = new System.Windows.Forms.Button();
            this.bOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudConcentracao)).BeginInit();
            this.SuspendLayout();
            // 
            // rdbSimples
            // 
            this.rdbSimples.AutoSize = true;
            this.rdbSimples.Location = new System.Drawing.Point(12, 13);
            this.rdbSimples.Name = "rdbSimples";
            this.rdbSimples.Size = new System.Drawing.Size(64, 17);
            this.rdbSimples.TabIndex = 0;
            this.rdbSimples.TabStop = true;
            this.rdbSimples.Text = "Simples:";
            this.rdbSimples.UseVisualStyleBackColor = true;
            // 
            // rdbDroga
            // 
            this.rdbDroga.AutoSize = true;
            this.rdbDroga.Location = new System.Drawing.Point(12, 46);
            this.rdbDroga.Name = "rdbDroga";
            this.rdbDroga.Size = new System.Drawing.Size(57, 17);
            this.rdbDroga.TabIndex = 0;
            this.rdbDroga.TabStop = true;
            this.rdbDroga.Text = "Droga:";
            this.rdbDroga.UseVisualStyleBackColor = true;
            this.rdbDroga.CheckedChanged += new System.EventHandler(this.rdbDroga_CheckedChanged);
            // 
            // tbSimples
            // 
            this.tbSimples.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSimples.Location = new System.Drawing.Point(82, 12);
            this.tbSimples.Name = "tbSimples";
            this.tbSimples.Size = new System.Drawing.Size(442, 20);
            this.tbSimples.TabIndex = 1;
            this.tbSimples.TextChanged += new System.EventHandler(this.tbSimples_TextChanged);
            // 
            // tbDroga
            // 
            this.tbDroga.Location = new System.Drawing.Point(82, 45);
            this.tbDroga.Name = "tbDroga";
            this.tbDroga.Size = new System.Drawing.Size(109, 20);
            this.tbDroga.TabIndex = 1;
            this.tbDroga.TextChanged += new System.EventHandler(this.tbDroga_TextChanged);
            // 
            // lbConcentracao
            // 
            this.lbConcentracao.AutoSize = true;
            this.lbConcentracao.Location = new System.Drawing.Point(197, 48);
            this.lbConcentracao.Name = "lbConcentracao";
            this.lbConcentracao.Size = new System.Drawing.Size(77, 13);
            this.lbConcentracao.TabIndex = 2;
            this.lbConcentracao.Text = "Concentração:";
            // 
            // nudConcentracao
            // 
            this.nudConcentracao.DecimalPlaces = 2;
            this.nudConcentracao.Location = new System.Drawing.Point(280, 45);
            this.nudConcentracao.Name = "nudConcentracao";
            this.nudConcentracao.Size = new System.Drawing.Size(71, 20);
            this.nudConcentracao.TabIndex = 2;
            this.nudConcentracao.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // cmbPrefixos
            // 
            this.cmbPrefixos.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPrefixos.FormattingEnabled = true;
            this.cmbPrefixos.Location = new System.Drawing.Point(357, 45);
            this.cmbPrefixos.Name = "cmbPrefixos";
            this.cmbPrefixos.Size = new System.Drawing.Size(80, 21);
            this.cmbPrefixos.TabIndex = 3;
            // 
            // cmbUnidades
            // 
            this.cmbUnidades.FormattingEnabled = true;
            this.cmbUnidades.Location = new System.Drawing.Point(443, 46);
            this.cmbUnidades.Name = "cmbUnidades";
            this.cmbUnidades.Size = new System.Drawing.Size(80, 21);
            this.cmbUnidades.TabIndex = 4;
            this.cmbUnidades.TextChanged += new System.EventHandler(this.cmbUnidades_TextChanged);
            // 
            // bCancelar
            // 
            this.bCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancelar.Location = new System.Drawing.Point(448, 77);
            this.bCancelar.Name = "bCancelar";
            this.bCancelar.Size = new System.Drawing.Size(75, 23);
            this.bCancelar.TabIndex = 6;
            this.bCancelar.Text = "Cancelar";
            this.bCancelar.UseVisualStyleBackColor = true;
            this.bCancelar.Click += new System.EventHandler(this.bCancelar_Click);
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(362, 77);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 5;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // frmDadosMarcacao
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancelar;
            this.ClientSize = new System.Drawing.Size(536, 112);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bCancelar);
            this.Controls.Add(this.cmbUnidades);
            this.Controls.Add(this.cmbPrefixos);
            this.Controls.Add(this.nudConcentracao);
            this.Controls.Add(this.lbConcentracao);
            this.Controls.Add(this.tbDroga);
            this.Controls.Add(this.tbSimples);
            this.Controls.Add(this.rdbDroga);
            this.Controls.Add(this.rdbSimples);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmDadosMarcacao";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Marcação";
            this.Load += new System.EventHandler(this.frmDadosMarcacao_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudConcentracao)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.RadioButton rdbSimples;
        private System.Windows.Forms.RadioButton rdbDroga;
        private System.Windows.Forms.TextBox tbSimples;
        private System.Windows.Forms.TextBox tbDroga;
        private System.Windows.Forms.Label lbConcentracao;
        private System.Windows.Forms.NumericUpDown nudConcentracao;
        private System.Windows.Forms.ComboBox cmbPrefixos;
        private System.Windows.Forms.ComboBox cmbUnidades;
        private System.Windows.Forms.Button bCancelar;
        private System.Windows.Forms.Button bOK;
    }
}
