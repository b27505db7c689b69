namespace CALTETEC.Formularios
{
    partial class frmSolicitarDigitarSerial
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.bSolicitarSerial = new System.Windows.Forms.Button();
            this.bDigitarSerial = new System.Windows.Forms.Button();
            this.bCancelar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // bSolicitarSerial
            // 
            this.bSolicitarSerial.Location = new System.Drawing.Point(12, 12);
            this.bSolicitarSerial.Name = "bSolicitarSerial";
            this.bSolicitarSerial.Size = new System.Drawing.Size(94, 23);
            this.bSolicitarSerial.TabIndex = 0;
            this.bSolicitarSerial.Text = "Solicitar Serial";
            this.bSolicitarSerial.UseVisualStyleBackColor = true;
            this.bSolicitarSerial.Click += new System.EventHandler(this.bSolicitarSerial_Click);
            // 
            // bDigitarSerial
            // 
            this.bDigitarSerial.Location = new System.Drawing.Point(112, 12);
            this.bDigitarSerial.Name = "bDigitarSerial";
            this.bDigitarSerial.Size = new System.Drawing.Size(94, 23);
            this.bDigitarSerial.TabIndex = 1;
            this.bDigitarSerial.Text = "Digitar Serial";
            this.bDigitarSerial.UseVisualStyleBackColor = true;
            this.bDigitarSerial.Click += new System.EventHandler(this.bDigitarSerial_Click);
            // 
            // bCancelar
            // 
            this.bCancelar.Location = new System.Drawing.Point(212, 12);
            this.bCancelar.Name = "bCancelar";
            this.bCancelar.Size = new System.Drawing.Size(94, 23);
            this.bCancelar.TabIndex = 2;
            this.bCancelar.Text = "Cancelar";
            this.bCancelar.UseVisualStyleBackColor = true;
            this.bCancelar.Click += new System.EventHandler(this.bCancelar_Click);
            // 
            // frmSolicitarDigitarSerial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(318, 49);
            this.Controls.Add(this.bCancelar);
            this.Controls.Add(this.bDigitarSerial);
            this.Controls.Add(this.bSolicitarSerial);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmSolicitarDigitarSerial";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Serial";
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.Button bSolicitarSerial;
        private System.Windows.Forms.Button bDigitarSerial;
        private System.Windows.Forms.Button bCancelar;
    }
}
