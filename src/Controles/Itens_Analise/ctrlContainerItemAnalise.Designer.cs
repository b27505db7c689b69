namespace CALTETEC.Controles.Itens_Analise
{
    partial class ctrlContainerItemAnalise
    {
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.vScrollBar1 = new System.Windows.Forms.VScrollBar();
            this.SuspendLayout();
            // 
            // vScrollBar1
            // 
            this.vScrollBar1.Dock = System.Windows.Forms.DockStyle.Right;
            this.vScrollBar1.LargeChange = 1;
            this.vScrollBar1.Location = new System.Drawing.Point(194, 0);
            this.vScrollBar1.Maximum = 0;
            this.vScrollBar1.Name = "vScrollBar1";
            this.vScrollBar1.Size = new System.Drawing.Size(17, 479);
            this.vScrollBar1.TabIndex = 0;
            this.vScrollBar1.Visible = false;
            this.vScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBar1_Scroll);
            // 
            // ContainerItemAnalise
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.vScrollBar1);
            this.DoubleBuffered = true;
            this.Name = "ContainerItemAnalise";
            this.Size = new System.Drawing.Size(211, 479);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ContainerItemAnalise_Paint);
            this.Resize += new System.EventHandler(this.ContainerItemAnalise_Resize);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.VScrollBar vScrollBar1;
    }
}
