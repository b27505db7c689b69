/*
 * Shows a read-only summary of the installed licence and offers two ways out of the dialog. The
 * constructor asks a new frmLicenca.clLicenca to check itself and turns its TipoErro into a status
 * phrase through TextoSituacao. It then writes the licence fields and that status into tDados.
 * bRemover_Click hands removal to UsoGeral.Restartar and returns OK only when that call reports a
 * restart. bFechar_Click and the Esc key return Cancel.
 */
using System;
using System.Text;
using System.Windows.Forms;
using CALTETEC.Classes;

namespace CALTETEC.Formularios
{
    /// <summary>
    /// Mostra os dados da licença instalada. "Remover licença" reinicia o programa como
    /// administrador para apagar a licença e devolve OK, para o formulário principal fechar.
    /// </summary>
    public class frmSobreLicenca : Form
    {
        /// <summary>
        /// Multiline, read-only and out of the tab order, so the text can be selected and copied
        /// but not edited.
        /// </summary>
        private TextBox tDados;
        private Button bRemover;
        private Button bFechar;

        public frmSobreLicenca()
        {
            InitializeComponent();

            frmLicenca.clLicenca Licenca = new frmLicenca.clLicenca();
            string Situacao;
            // VerificarLicenca reads sys24.dll and checks the serial, which also sets DataExpira.
            // A damaged file or serial makes it throw.
            try
            {
                // The field values are listed below even when this throws, showing whatever the
                // object holds at that point.
                Licenca.VerificarLicenca();
                Situacao = TextoSituacao(Licenca.TipoErro);
            }
            catch
            {
                Situacao = "não foi possível ler a licença";
            }

            StringBuilder Texto = new StringBuilder();
            Texto.AppendLine("Pesquisador: " + Licenca.Pesquisador);
            Texto.AppendLine("Orientador: " + Licenca.Orientador);
            Texto.AppendLine("Instituição: " + Licenca.Instituicao);
            Texto.AppendLine("Departamento: " + Licenca.Departamento);
            Texto.AppendLine("Email: " + Licenca.Email);
            Texto.AppendLine("Código: " + Licenca.Codigo);
            Texto.AppendLine("Serial: " + Licenca.Serial);
            // DateTime.MinValue is taken as "no expiry date", and the line is left out.
            if (Licenca.DataExpira != DateTime.MinValue)
                Texto.AppendLine("Expira em: " + Licenca.DataExpira.ToShortDateString());
            Texto.Append("Situação: " + Situacao);
            tDados.Text = Texto.ToString();
            // Puts the caret at the start of the text.
            tDados.SelectionStart = 0;
        }

        /// <summary>
        /// Maps each listed error kind to a phrase; any other value falls through to its enum name,
        /// so a new kind added later still shows something readable.
        /// </summary>
        internal static string TextoSituacao(frmLicenca.clLicenca.e_TipoErro TipoErro)
        {
            switch (TipoErro)
            {
                case frmLicenca.clLicenca.e_TipoErro.SemErro:
                    return "licença válida";
                case frmLicenca.clLicenca.e_TipoErro.ArquivoInexistente:
                    return "nenhuma licença instalada";
                case frmLicenca.clLicenca.e_TipoErro.SerialInexistente:
                    return "licença sem serial";
                case frmLicenca.clLicenca.e_TipoErro.SerialInvalido:
                    return "serial inválido para este computador";
                case frmLicenca.clLicenca.e_TipoErro.LicencaExpirou:
                    return "licença expirada";
            }
            return TipoErro.ToString();
        }

        private void bRemover_Click(object sender, EventArgs e)
        {
            // Stays false both when Restartar returns false and when it throws, so in either case
            // the dialog stays open.
            bool Reiniciou = false;
            try
            {
                Reiniciou = UsoGeral.Restartar(UsoGeral.e_Restartar.RemoverLicenca);
            }
            catch (Exception Erro)
            {
                // Refusing the elevation prompt makes Process.Start throw.
                MessageBox.Show(Erro.Message, "Remover licença", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Only a confirmed restart returns OK, which the caller takes as the signal to close.
            if (Reiniciou)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        private void bFechar_Click(object sender, EventArgs e)
        {
            // The designer also sets this button's DialogResult and CancelButton, so Esc ends the
            // same way.
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            this.tDados = new System.Windows.Forms.TextBox();
            this.bRemover = new System.Windows.Forms.Button();
            this.bFechar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // tDados
            // 
            this.tDados.BackColor = System.Drawing.SystemColors.Window;
            this.tDados.Location = new System.Drawing.Point(12, 12);
            this.tDados.Multiline = true;
            this.tDados.Name = "tDados";
            this.tDados.ReadOnly = true;
            this.tDados.Size = new System.Drawing.Size(360, 140);
            this.tDados.TabIndex = 0;
            this.tDados.TabStop = false;
            // 
            // bRemover
            // 
            this.bRemover.Location = new System.Drawing.Point(12, 160);
            this.bRemover.Name = "bRemover";
            this.bRemover.Size = new System.Drawing.Size(110, 23);
            this.bRemover.TabIndex = 1;
            this.bRemover.Text = "Remover licença";
            this.bRemover.UseVisualStyleBackColor = true;
            this.bRemover.Click += new System.EventHandler(this.bRemover_Click);
            // 
            // bFechar
            // 
            this.bFechar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bFechar.Location = new System.Drawing.Point(297, 160);
            this.bFechar.Name = "bFechar";
            this.bFechar.Size = new System.Drawing.Size(75, 23);
            this.bFechar.TabIndex = 2;
            this.bFechar.Text = "Fechar";
            this.bFechar.UseVisualStyleBackColor = true;
            this.bFechar.Click += new System.EventHandler(this.bFechar_Click);
            // 
            // frmSobreLicenca
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bFechar;
            this.ClientSize = new System.Drawing.Size(384, 195);
            this.Controls.Add(this.tDados);
            this.Controls.Add(this.bRemover);
            this.Controls.Add(this.bFechar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSobreLicenca";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Licença";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
