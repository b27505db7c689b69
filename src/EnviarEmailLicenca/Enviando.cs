using System;
using System.Windows.Forms;
using System.IO;
using CALTETEC.Classes;

namespace EnviarEmailLicenca
{
    public partial class Enviando : Form
    {
        /// <summary>
        /// Message body, recipient address and recipient name; null constructor arguments become
        /// empty strings.
        /// </summary>
        string _Texto, _Email, _Nome;
        EnviarEmails _EnviarEmail;
        MemoryStream _Anexo;

        public Enviando()
        {
            InitializeComponent();
            _Texto = _Email = _Nome = "";
            _EnviarEmail = null;
            // Cancel is the default, so any close other than a successful send reports Cancel to
            // the caller.
            DialogResult = DialogResult.Cancel;
        }//

        public Enviando(string Texto, string Email, string Nome, MemoryStream Anexo)
            :
            this()
        {
            if (Texto != null)
            {
                _Texto = Texto;
            }
            if (Email != null)
            {
                _Email = Email;
            }
            if (Nome != null)
            {
                _Nome = Nome;
            }
            _Anexo = Anexo;
        }//

        /// <summary>
        /// Sending starts only when the form is first shown, so the progress bar is visible while
        /// the send runs.
        /// </summary>
        private void Enviando_Shown(object sender, EventArgs e)
        { //enviar o comando de enviar e-mail
            _EnviarEmail = new EnviarEmails();

            _EnviarEmail.Erro += new global::CALTETEC.Classes.EnviarEmails.ErroHandler(_EnviarEmail_Erro);
            _EnviarEmail.SendComplete += new global::CALTETEC.Classes.EnviarEmails.SendCompleteHandler(_EnviarEmail_SendComplete);
            // Sends the licence request with the given text, recipient, name and attachment stream
            // to a fixed server and sender.
            _EnviarEmail.Enviar("mail.licencas.example", _Email, _Nome, "licenca@licencas.example",
                                _Texto, false, "Pedido de Licenca", true, _Anexo);
        }//

        private void _EnviarEmail_SendComplete(object sender, EventoEnviado e)
        {
            MessageBox.Show("O e-mail foi enviado com sucesso com cópia para o e-mail informado, caso você não receba este e-mail, favor enviar novamente o pedido de licenca",
                                    "E-Mail", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            //
            DialogResult = DialogResult.OK;
            // Detaches before Close; the FormClosing handler then calls FecharComunicacao again,
            // which returns at once because the sender is null.
            FecharComunicacao();
            Close();
        }//

        private void _EnviarEmail_Erro(object sender, string Erro)
        {
            MessageBox.Show("O e-mail não pode ser enviado.\r\nDados do erro:\r\n\r\n" + Erro,
                            "E-Mail", MessageBoxButtons.OK, MessageBoxIcon.Error);
            // On error the form stays open with Cancel as its result, and the user closes it with
            // the button or the window.
            FecharComunicacao();
            DialogResult = DialogResult.Cancel;
        }//

        private void bCancelar_Click(object sender, EventArgs e)
        {
            FecharComunicacao();
            Close();
        }//
        /// <summary>
        /// Can be called any number of times: the null check makes later calls do nothing. Handlers
        /// are removed before Cancelar so that no late Erro or SendComplete reaches this form.
        /// </summary>
        private void FecharComunicacao()
        { //fechar a comunicação
            if (_EnviarEmail == null)
            {
                return;
            }
            _EnviarEmail.Erro -= new global::CALTETEC.Classes.EnviarEmails.ErroHandler(_EnviarEmail_Erro);
            _EnviarEmail.SendComplete -= new global::CALTETEC.Classes.EnviarEmails.SendCompleteHandler(_EnviarEmail_SendComplete);
            _EnviarEmail.Cancelar();
            _EnviarEmail = null;
        }//

        private void Enviando_FormClosing(object sender, FormClosingEventArgs e)
        { //não ocorreu a feha da comunicação
            // Whatever closes the form, any send still in progress is detached and cancelled.
            FecharComunicacao();
        }
    }//class
}
