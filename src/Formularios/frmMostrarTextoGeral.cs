/*
 * Shows read-only, unwrapped multi-line text in a fixed-width box that fills the window.
 * EscreverTexto either replaces or appends the text, and a call made from another thread is handed
 * to the UI thread first.
 */
using System;
using System.Windows.Forms;

namespace CALTETEC
{
    /// <summary>
    /// Janela só de leitura com um texto de várias linhas (por exemplo o log da conexão). Pode
    /// ser escrita de qualquer thread.
    /// </summary>
    public class frmMostrarTextoGeral : Form
    {
        /// <summary>
        /// Has the same signature as the two-argument EscreverTexto, so Invoke can re-run it with
        /// the same arguments.
        /// </summary>
        private delegate void EscreverTextoHandler(string Texto, bool Adicionar);

        private TextBox tTexto;

        public frmMostrarTextoGeral()
        {
            InitializeComponent();
            // Replaces the "Log" title set in InitializeComponent, so it must run after that call.
            Text = Constantes.Idiomas.Idiomas.RetornaMensagem("logconexao", typeof(Constantes.Gerais));
        }

        /// <param name="Texto">Texto mostrado ao abrir</param>
        public frmMostrarTextoGeral(string Texto)
            : this()
        {
            EscreverTexto(Texto);
        }

        /// <summary>
        /// Troca todo o texto
        /// </summary>
        public void EscreverTexto(string Texto)
        {
            EscreverTexto(Texto, false);
        }

        /// <summary>
        /// Adicionar true acrescenta Texto como uma nova linha no fim; false troca todo o texto.
        /// </summary>
        public void EscreverTexto(string Texto, bool Adicionar)
        {
            if (InvokeRequired)
            {
                // Invoke waits until the UI thread has run the call, and the return keeps this
                // thread away from the box.
                Invoke(new EscreverTextoHandler(EscreverTexto), Texto, Adicionar);
                return;
            }

            if (Adicionar)
            {
                // The line break goes only between lines, so the first appended text does not
                // begin with an empty line.
                if (tTexto.TextLength > 0)
                    tTexto.AppendText("\r\n");
                tTexto.AppendText(Texto);
            }
            else
            {
                tTexto.Text = Texto;
                // Moves the caret to the end and scrolls there, so the last lines of the new text
                // are in view.
                tTexto.SelectionStart = tTexto.TextLength;
                tTexto.ScrollToCaret();
            }
        }

        private void InitializeComponent()
        {
            this.tTexto = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // tTexto
            // 
            this.tTexto.BackColor = System.Drawing.SystemColors.Window;
            this.tTexto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tTexto.Font = new System.Drawing.Font("Courier New", 9F);
            this.tTexto.Multiline = true;
            this.tTexto.Name = "tTexto";
            this.tTexto.ReadOnly = true;
            this.tTexto.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tTexto.TabIndex = 0;
            this.tTexto.WordWrap = false;
            // 
            // frmMostrarTextoGeral
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(560, 320);
            this.Controls.Add(this.tTexto);
            this.Name = "frmMostrarTextoGeral";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Log";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
