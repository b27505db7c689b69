/*
 * Asks for a proxy user name and a masked password; Usuario and Senha read the textboxes directly,
 * and OK or Cancel only set DialogResult and close.
 */
using System;
using System.Windows.Forms;

namespace CALTETEC.Formularios
{
    /// <summary>
    /// Pede o usuário e a senha do proxy. Usuario e Senha valem quando ShowDialog devolve OK.
    /// </summary>
    public class frmLoginProxy : Form
    {
        private Label label1;
        private Label label2;
        private TextBox tUsuario;
        private TextBox tSenha;
        private Button bOK;
        private Button bCancelar;

        public frmLoginProxy()
        {
            InitializeComponent();
        }

        public string Usuario
        {
            // Returns the text as typed: not trimmed and possibly empty.
            get { return tUsuario.Text; }
        }

        public string Senha
        {
            get { return tSenha.Text; }
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            Close();
        }

        private void bCancelar_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tUsuario = new System.Windows.Forms.TextBox();
            this.tSenha = new System.Windows.Forms.TextBox();
            this.bOK = new System.Windows.Forms.Button();
            this.bCancelar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 15);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Usuário:";
            // 
            // tUsuario
            // 
            this.tUsuario.Location = new System.Drawing.Point(70, 12);
            this.tUsuario.Name = "tUsuario";
            this.tUsuario.Size = new System.Drawing.Size(150, 20);
            this.tUsuario.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(12, 41);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Senha:";
            // 
            // tSenha
            // 
            this.tSenha.Location = new System.Drawing.Point(70, 38);
            this.tSenha.Name = "tSenha";
            this.tSenha.Size = new System.Drawing.Size(150, 20);
            this.tSenha.TabIndex = 3;
            this.tSenha.UseSystemPasswordChar = true;
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(226, 10);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 4;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bCancelar
            // 
            this.bCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancelar.Location = new System.Drawing.Point(226, 36);
            this.bCancelar.Name = "bCancelar";
            this.bCancelar.Size = new System.Drawing.Size(75, 23);
            this.bCancelar.TabIndex = 5;
            this.bCancelar.Text = "Cancelar";
            this.bCancelar.UseVisualStyleBackColor = true;
            this.bCancelar.Click += new System.EventHandler(this.bCancelar_Click);
            // 
            // frmLoginProxy
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancelar;
            this.ClientSize = new System.Drawing.Size(313, 70);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tUsuario);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.tSenha);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bCancelar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmLoginProxy";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Login Proxy";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
