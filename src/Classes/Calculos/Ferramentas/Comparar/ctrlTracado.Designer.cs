namespace CALTETEC.Classes.Calculos.Ferramentas.Comparar
{
    partial class ctrlTracado
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ComboBox cTracado;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox cCanal;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tValor;

        protected override void Dispose(bool disposing)
        {
            if (disposing && _Tracado != null)
            {
                _Tracado.Dispose();
                _Tracado = null;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.cTracado = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.cCanal = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tValor = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // cTracado
            // 
            this.cTracado.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cTracado.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cTracado.FormattingEnabled = true;
            this.cTracado.Location = new System.Drawing.Point(3, 3);
            this.cTracado.Name = "cTracado";
            this.cTracado.Size = new System.Drawing.Size(221, 21);
            this.cTracado.TabIndex = 0;
            this.cTracado.SelectedIndexChanged += new System.EventHandler(this.cTracado_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label1.Location = new System.Drawing.Point(3, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(37, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Canal:";
            // 
            // cCanal
            // 
            this.cCanal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cCanal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cCanal.FormattingEnabled = true;
            this.cCanal.Location = new System.Drawing.Point(46, 30);
            this.cCanal.Name = "cCanal";
            this.cCanal.Size = new System.Drawing.Size(84, 21);
            this.cCanal.TabIndex = 0;
            this.cCanal.SelectedIndexChanged += new System.EventHandler(this.cCanal_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label2.Location = new System.Drawing.Point(136, 36);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(34, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Valor:";
            // 
            // tValor
            // 
            this.tValor.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tValor.Location = new System.Drawing.Point(176, 33);
            this.tValor.Name = "tValor";
            this.tValor.ReadOnly = true;
            this.tValor.Size = new System.Drawing.Size(48, 20);
            this.tValor.TabIndex = 4;
            this.tValor.Text = "0,00";
            this.tValor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // ctrlTracado
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tValor);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cCanal);
            this.Controls.Add(this.cTracado);
            this.Name = "ctrlTracado";
            this.Size = new System.Drawing.Size(227, 57);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
