namespace CALTETEC.Controles
{
    partial class ctrlTempo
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.nudValor = new System.Windows.Forms.NumericUpDown();
            this.cUnidade = new System.Windows.Forms.ComboBox();
            ((System.ComponentModel.ISupportInitialize)(this.nudValor)).BeginInit();
            this.SuspendLayout();
            // 
            // nudValor
            // 
            this.nudValor.Location = new System.Drawing.Point(0, 0);
            this.nudValor.Name = "nudValor";
            this.nudValor.Size = new System.Drawing.Size(98, 20);
            this.nudValor.TabIndex = 0;
            this.nudValor.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudValor.ValueChanged += new System.EventHandler(this.nudValor_ValueChanged);
            // 
            // cUnidade
            // 
            this.cUnidade.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cUnidade.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cUnidade.FormattingEnabled = true;
            this.cUnidade.Location = new System.Drawing.Point(104, 0);
            this.cUnidade.Name = "cUnidade";
            this.cUnidade.Size = new System.Drawing.Size(120, 21);
            this.cUnidade.TabIndex = 1;
            this.cUnidade.SelectedIndexChanged += new System.EventHandler(this.cUnidade_SelectedIndexChanged);
            // 
            // ctrlTempo
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.cUnidade);
            this.Controls.Add(this.nudValor);
            this.Name = "ctrlTempo";
            this.Size = new System.Drawing.Size(224, 23);
            ((System.ComponentModel.ISupportInitialize)(this.nudValor)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.NumericUpDown nudValor;
        private System.Windows.Forms.ComboBox cUnidade;
    }
}
