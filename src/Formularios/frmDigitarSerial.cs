/*
 * Takes a typed serial, checks it through frmLicenca.clLicenca and saves the licence only when the
 * check reports no error. bOK_Click runs in a fixed order: load any stored licence data (failures
 * ignored), set Serial, run VerificandoSerial, call Salvar, then confirm the write with
 * VerificarLicenca. Every failure shows a message and returns with the dialog still open.
 */
using System;
using System.Windows.Forms;

namespace CALTETEC.Formularios
{
    /// <summary>
    /// Recebe o serial digitado, verifica-o para este computador e só então grava a licença
    /// (sys24.dll, que exige administrador). Devolve OK quando gravou.
    /// </summary>
    public class frmDigitarSerial : Form
    {
        private Label label1;
        private TextBox tSerial;
        private Button bOK;
        private Button bCancelar;

        public frmDigitarSerial()
        {
            InitializeComponent();
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // Trim makes a serial of only spaces count as empty; the textbox already upper-cases
            // typed letters through CharacterCasing.Upper.
            if (tSerial.Text.Trim() == "")
            {
                MessageBox.Show("Digite o serial.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            frmLicenca.clLicenca Licenca = new frmLicenca.clLicenca();
            // The data of the licence request (if any) is kept in the file written with the
            // serial.
            try
            {
                // A failed load is ignored, so the check still runs on this instance with the
                // typed serial.
                Licenca.Carregar();
            }
            catch
            {
            }

            Licenca.Serial = tSerial.Text.Trim();
            string Situacao = null;
            try
            {
                Licenca.VerificandoSerial();
                // Situacao stays null only for SemErro; any other error type is turned into text
                // by frmSobreLicenca.TextoSituacao.
                if (Licenca.TipoErro != frmLicenca.clLicenca.e_TipoErro.SemErro)
                    Situacao = frmSobreLicenca.TextoSituacao(Licenca.TipoErro);
            }
            catch
            {
                // A serial with characters outside its alphabet makes the check throw.
                Situacao = frmSobreLicenca.TextoSituacao(frmLicenca.clLicenca.e_TipoErro.SerialInvalido);
            }

            if (Situacao != null)
            {
                MessageBox.Show("O serial não foi aceito: " + Situacao + ".", Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Licenca.Salvar();
            // Salvar swallows write errors, so the result is checked by reading the licence back.
            bool Gravou = false;
            try
            {
                // A fresh instance is used so the answer comes from what was stored, not from the
                // in-memory state of Licenca.
                Gravou = new frmLicenca.clLicenca().VerificarLicenca();
            }
            catch
            {
            }
            if (!Gravou)
            {
                MessageBox.Show("Não foi possível gravar a licença. Execute o programa como administrador.", Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            MessageBox.Show("Licença gravada.", Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
            // OK is set only on this path, so a caller can treat OK as "licence written and read
            // back".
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
            this.tSerial = new System.Windows.Forms.TextBox();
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
            this.label1.Text = "Serial:";
            // 
            // tSerial
            // 
            this.tSerial.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.tSerial.Location = new System.Drawing.Point(60, 12);
            this.tSerial.Name = "tSerial";
            this.tSerial.Size = new System.Drawing.Size(230, 20);
            this.tSerial.TabIndex = 1;
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(134, 42);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 2;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bCancelar
            // 
            this.bCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancelar.Location = new System.Drawing.Point(215, 42);
            this.bCancelar.Name = "bCancelar";
            this.bCancelar.Size = new System.Drawing.Size(75, 23);
            this.bCancelar.TabIndex = 3;
            this.bCancelar.Text = "Cancelar";
            this.bCancelar.UseVisualStyleBackColor = true;
            this.bCancelar.Click += new System.EventHandler(this.bCancelar_Click);
            // 
            // frmDigitarSerial
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancelar;
            this.ClientSize = new System.Drawing.Size(302, 76);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tSerial);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bCancelar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDigitarSerial";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Digitar serial";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
