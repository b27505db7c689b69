using System;
using System.ComponentModel;
using System.IO;
using System.Net.Mail;
using System.Text;

namespace CALTETEC.Classes
{
    /// <summary>
    /// Raised when the message was accepted by the SMTP server.
    /// </summary>
    public class EventoEnviado : EventArgs
    {
    }

    /// <summary>
    /// Sends one e-mail at a time through System.Net.Mail.SmtpClient.SendAsync. The events are
    /// raised on the SynchronizationContext of the thread that called Enviar (the UI thread when
    /// called from a form); an error while preparing the message is raised at once on the calling
    /// thread.
    /// </summary>
    public class EnviarEmails
    {
        public delegate void ErroHandler(object sender, string Erro);
        public delegate void SendCompleteHandler(object sender, EventoEnviado e);

        public event ErroHandler Erro;
        public event SendCompleteHandler SendComplete;

        private const string NomeAnexo = "Licenca.txt";

        private SmtpClient _Cliente;
        private MailMessage _Mensagem;

        /// <summary>
        /// The SMTP server's port, 25 unless set. The program keeps 25; LoginTests sets the port of
        /// its own SMTP server on a free local port, as port 25 takes root and one server per machine.
        /// </summary>
        public int Porta { get; set; } = 25;

        /// <summary>
        /// Sends from De (shown as NomeDe) to Para through the SMTP server Servidor on Porta.
        /// With CopiaParaRemetente the sender gets a copy (CC). The attachment, when given, is sent
        /// whole from its start as "Licenca.txt"; the caller's stream is copied, not closed.
        /// </summary>
        public void Enviar(string Servidor, string De, string NomeDe, string Para, string Mensagem, bool Html,
                           string Assunto, bool CopiaParaRemetente, MemoryStream Anexo)
        {
            if (_Cliente != null)
            {
                InvocarErro("Já existe um e-mail sendo enviado.");
                return;
            }

            try
            {
                MailAddress Remetente = new MailAddress(De, NomeDe);

                _Mensagem = new MailMessage();
                _Mensagem.From = Remetente;
                _Mensagem.To.Add(new MailAddress(Para));
                if (CopiaParaRemetente)
                    _Mensagem.CC.Add(Remetente);
                _Mensagem.Subject = Assunto;
                _Mensagem.SubjectEncoding = new UTF8Encoding(false);
                _Mensagem.Body = Mensagem;
                _Mensagem.BodyEncoding = new UTF8Encoding(false);
                _Mensagem.IsBodyHtml = Html;

                if (Anexo != null)
                    _Mensagem.Attachments.Add(new Attachment(new MemoryStream(Anexo.ToArray()), NomeAnexo, "text/plain"));

                _Cliente = new SmtpClient(Servidor, Porta);
                _Cliente.SendCompleted += new SendCompletedEventHandler(_Cliente_SendCompleted);
                _Cliente.SendAsync(_Mensagem, Para);
            }
            catch (Exception Ex)
            {
                Liberar();
                InvocarErro(TextoErro(Ex));
            }
        }

        /// <summary>
        /// Cancels a send in progress; nothing is raised for a cancelled send.
        /// </summary>
        public void Cancelar()
        {
            if (_Cliente == null)
                return;

            try { _Cliente.SendAsyncCancel(); }
            catch { }
        }

        private void _Cliente_SendCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // Released before the events, so a handler that calls Cancelar finds nothing to cancel.
            Liberar();

            if (e.Cancelled)
                return;

            if (e.Error != null)
                InvocarErro(TextoErro(e.Error));
            else if (SendComplete != null)
                SendComplete(this, new EventoEnviado());
        }

        private void Liberar()
        {
            if (_Cliente != null)
            {
                _Cliente.SendCompleted -= new SendCompletedEventHandler(_Cliente_SendCompleted);
                try { _Cliente.Dispose(); }
                catch { }
                _Cliente = null;
            }
            if (_Mensagem != null)
            {
                _Mensagem.Dispose();
                _Mensagem = null;
            }
        }

        private void InvocarErro(string Texto)
        {
            if (Erro != null)
                Erro(this, Texto);
        }

        /// <summary>
        /// The exception message followed by those of its inner exceptions, since SmtpException
        /// alone often only says the sending failed.
        /// </summary>
        private static string TextoErro(Exception Ex)
        {
            StringBuilder Texto = new StringBuilder(Ex.Message);
            for (Exception Interna = Ex.InnerException; Interna != null; Interna = Interna.InnerException)
                Texto.Append("\r\n").Append(Interna.Message);
            return Texto.ToString();
        }
    }
}
