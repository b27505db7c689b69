namespace CALTETEC.Formularios
{
  partial class frmConfiguracaoProxy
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
      this.label1 = new System.Windows.Forms.Label();
      this.tbIP = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.nudPorta = new System.Windows.Forms.NumericUpDown();
      this.chkbUsarProxy = new System.Windows.Forms.CheckBox();
      this.bCancelar = new System.Windows.Forms.Button();
      this.bOK = new System.Windows.Forms.Button();
      ((System.ComponentModel.ISupportInitialize)(this.nudPorta)).BeginInit();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Enabled = false;
      this.label1.Location = new System.Drawing.Point(11, 43);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(75, 13);
      this.label1.TabIndex = 0;
      this.label1.Text = "Endereço (IP):";
      // 
      // tbIP
      // 
      this.tbIP.Enabled = false;
      this.tbIP.Location = new System.Drawing.Point(92, 40);
      this.tbIP.Name = "tbIP";
      this.tbIP.Size = new System.Drawing.Size(96, 20);
      this.tbIP.TabIndex = 1;
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.Enabled = false;
      this.label2.Location = new System.Drawing.Point(12, 68);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(35, 13);
      this.label2.TabIndex = 2;
      this.label2.Text = "Porta:";
      // 
      // nudPorta
      // 
      this.nudPorta.Enabled = false;
      this.nudPorta.Location = new System.Drawing.Point(92, 66);
      this.nudPorta.Name = "nudPorta";
      this.nudPorta.Size = new System.Drawing.Size(96, 20);
      this.nudPorta.TabIndex = 3;
      this.nudPorta.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // chkbUsarProxy
      // 
      this.chkbUsarProxy.AutoSize = true;
      this.chkbUsarProxy.Location = new System.Drawing.Point(12, 12);
      this.chkbUsarProxy.Name = "chkbUsarProxy";
      this.chkbUsarProxy.Size = new System.Drawing.Size(76, 17);
      this.chkbUsarProxy.TabIndex = 4;
      this.chkbUsarProxy.Text = "Usar proxy";
      this.chkbUsarProxy.UseVisualStyleBackColor = true;
      this.chkbUsarProxy.CheckedChanged += new System.EventHandler(this.chkbUsarProxy_CheckedChanged);
      // 
      // bCancelar
      // 
      this.bCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.bCancelar.Location = new System.Drawing.Point(194, 66);
      this.bCancelar.Name = "bCancelar";
      this.bCancelar.Size = new System.Drawing.Size(75, 23);
      this.bCancelar.TabIndex = 5;
      this.bCancelar.Text = "Cancelar";
      this.bCancelar.UseVisualStyleBackColor = true;
      this.bCancelar.Click += new System.EventHandler(this.bCancelar_Click);
      // 
      // bOK
      // 
      this.bOK.Location = new System.Drawing.Point(194, 40);
      this.bOK.Name = "bOK";
      this.bOK.Size = new System.Drawing.Size(75, 23);
      this.bOK.TabIndex = 5;
      this.bOK.Text = "OK";
      this.bOK.UseVisualStyleBackColor = true;
      this.bOK.Click += new System.EventHandler(this.bOK_Click);
      // 
      // frmConfiguracaoProxy
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.bCancelar;
      this.ClientSize = new System.Drawing.Size(273, 96);
      this.Controls.Add(this.bOK);
      this.Controls.Add(this.bCancelar);
      this.Controls.Add(this.chkbUsarProxy);
      this.Controls.Add(this.nudPorta);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.tbIP);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.Name = "frmConfiguracaoProxy";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "Configuração Proxy";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmConfiguracaoProxy_FormClosing);
      ((System.ComponentModel.ISupportInitialize)(this.nudPorta)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.TextBox tbIP;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.NumericUpDown nudPorta;
    private System.Windows.Forms.CheckBox chkbUsarProxy;
    private System.Windows.Forms.Button bCancelar;
    private System.Windows.Forms.Button bOK;
  }
}
