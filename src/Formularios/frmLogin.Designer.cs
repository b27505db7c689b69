namespace CALTETEC.Formularios
{
    partial class frmLogin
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
                RemoverEventos();                
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.tbUsuario = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tbSenha = new System.Windows.Forms.TextBox();
            this.bFechar = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsslEstatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.bLogar = new System.Windows.Forms.Button();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.llblConfiguracaoProxy = new System.Windows.Forms.LinkLabel();
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.llblLog = new System.Windows.Forms.LinkLabel();
            this.llPedirDigitarSerial = new System.Windows.Forms.LinkLabel();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(16, 18);
            this.label1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 17);
            this.label1.TabIndex = 0;
            this.label1.Text = "E-mail:";
            // 
            // tbUsuario
            // 
            this.tbUsuario.Location = new System.Drawing.Point(85, 15);
            this.tbUsuario.Margin = new System.Windows.Forms.Padding(4);
            this.tbUsuario.MaxLength = 100;
            this.tbUsuario.Name = "tbUsuario";
            this.tbUsuario.Size = new System.Drawing.Size(149, 22);
            this.tbUsuario.TabIndex = 0;
            this.tbUsuario.TextChanged += new System.EventHandler(this.tbSenha_TextChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(16, 55);
            this.label2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(53, 17);
            this.label2.TabIndex = 0;
            this.label2.Text = "Senha:";
            // 
            // tbSenha
            // 
            this.tbSenha.Location = new System.Drawing.Point(85, 52);
            this.tbSenha.Margin = new System.Windows.Forms.Padding(4);
            this.tbSenha.MaxLength = 50;
            this.tbSenha.Name = "tbSenha";
            this.tbSenha.Size = new System.Drawing.Size(149, 22);
            this.tbSenha.TabIndex = 1;
            this.tbSenha.UseSystemPasswordChar = true;
            this.tbSenha.TextChanged += new System.EventHandler(this.tbSenha_TextChanged);
            // 
            // bFechar
            // 
            this.bFechar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bFechar.Location = new System.Drawing.Point(272, 50);
            this.bFechar.Margin = new System.Windows.Forms.Padding(4);
            this.bFechar.Name = "bFechar";
            this.bFechar.Size = new System.Drawing.Size(100, 28);
            this.bFechar.TabIndex = 3;
            this.bFechar.Text = "Fechar";
            this.bFechar.UseVisualStyleBackColor = true;
            this.bFechar.Click += new System.EventHandler(this.bFechar_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslEstatus});
            this.statusStrip1.Location = new System.Drawing.Point(0, 151);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Padding = new System.Windows.Forms.Padding(1, 0, 19, 0);
            this.statusStrip1.Size = new System.Drawing.Size(388, 25);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsslEstatus
            // 
            this.tsslEstatus.Name = "tsslEstatus";
            this.tsslEstatus.Size = new System.Drawing.Size(368, 20);
            this.tsslEstatus.Spring = true;
            this.tsslEstatus.Text = "toolStripStatusLabel1";
            // 
            // bLogar
            // 
            this.bLogar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bLogar.Location = new System.Drawing.Point(272, 15);
            this.bLogar.Margin = new System.Windows.Forms.Padding(4);
            this.bLogar.Name = "bLogar";
            this.bLogar.Size = new System.Drawing.Size(100, 28);
            this.bLogar.TabIndex = 2;
            this.bLogar.Text = "Logar";
            this.bLogar.UseVisualStyleBackColor = true;
            this.bLogar.Click += new System.EventHandler(this.bLogar_Click);
            // 
            // timer1
            // 
            this.timer1.Interval = 1000;
            // 
            // llblConfiguracaoProxy
            // 
            this.llblConfiguracaoProxy.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.llblConfiguracaoProxy.AutoSize = true;
            this.llblConfiguracaoProxy.Location = new System.Drawing.Point(16, 123);
            this.llblConfiguracaoProxy.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.llblConfiguracaoProxy.Name = "llblConfiguracaoProxy";
            this.llblConfiguracaoProxy.Size = new System.Drawing.Size(130, 17);
            this.llblConfiguracaoProxy.TabIndex = 4;
            this.llblConfiguracaoProxy.TabStop = true;
            this.llblConfiguracaoProxy.Text = "Configuração proxy";
            this.llblConfiguracaoProxy.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblConfiguracaoProxy_LinkClicked);
            // 
            // timer2
            // 
            this.timer2.Interval = 2000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // llblLog
            // 
            this.llblLog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.llblLog.AutoSize = true;
            this.llblLog.Location = new System.Drawing.Point(339, 123);
            this.llblLog.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.llblLog.Name = "llblLog";
            this.llblLog.Size = new System.Drawing.Size(32, 17);
            this.llblLog.TabIndex = 5;
            this.llblLog.TabStop = true;
            this.llblLog.Text = "Log";
            this.llblLog.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llblLog_LinkClicked);
            // 
            // llPedirDigitarSerial
            // 
            this.llPedirDigitarSerial.AutoSize = true;
            this.llPedirDigitarSerial.Location = new System.Drawing.Point(16, 91);
            this.llPedirDigitarSerial.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.llPedirDigitarSerial.Name = "llPedirDigitarSerial";
            this.llPedirDigitarSerial.Size = new System.Drawing.Size(219, 17);
            this.llPedirDigitarSerial.TabIndex = 6;
            this.llPedirDigitarSerial.TabStop = true;
            this.llPedirDigitarSerial.Text = "Não estou conectado na internet.";
            this.llPedirDigitarSerial.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.llPedirDigitarSerial_LinkClicked);
            // 
            // frmLogin
            // 
            this.AcceptButton = this.bLogar;
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(388, 176);
            this.Controls.Add(this.llPedirDigitarSerial);
            this.Controls.Add(this.llblLog);
            this.Controls.Add(this.llblConfiguracaoProxy);
            this.Controls.Add(this.bLogar);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.bFechar);
            this.Controls.Add(this.tbSenha);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tbUsuario);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmLogin";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Login CALTETEC";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmLogin_FormClosing);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tbUsuario;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tbSenha;
        private System.Windows.Forms.Button bFechar;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsslEstatus;
        private System.Windows.Forms.Button bLogar;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.LinkLabel llblConfiguracaoProxy;
        private System.Windows.Forms.Timer timer2;
        private System.Windows.Forms.LinkLabel llblLog;
        private System.Windows.Forms.LinkLabel llPedirDigitarSerial;
    }
}
