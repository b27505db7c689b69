namespace CALTETEC.Controles.ControleErro
{
    partial class ctrlItemErro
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
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.SuspendLayout();
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.vScrollBar1.LargeChange = 1;
            this.vScrollBar1.Location = new System.Drawing.Point(549, 74);
            this.vScrollBar1.Maximum = 0;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 80);
            this.vScrollBar1.TabIndex = 0;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // ctrlItemErro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vScrollBar1);
            this.DoubleBuffered = true;
            this.Name = "ctrlItemErro";
            this.Size = new System.Drawing.Size(566, 154);
            this.Load += new System.EventHandler(this.ctrlItemErro_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ctrlItemErro_Paint);
            this.Resize += new System.EventHandler(this.ctrlItemErro_Resize);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.VScrollBar vScrollBar1;
    }
}
