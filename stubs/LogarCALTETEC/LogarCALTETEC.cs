// Stand-in for the sign-in web-service proxy (the wsdl.exe-generated LogarCALTETEC class): the
// sign-in service can't be had here and is not rebuilt. This plain local stand-in makes no network
// call: StartSession opens a session for any non-empty user and password, Ping queues a "«ping»"
// answer, and RespostaPedidoAsync works as a long poll that completes with the next queued answer
// (or with an empty answer, which the caller ignores, after a while or when the session is
// started or stopped).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Threading;
using System.Web.Services.Protocols;

namespace CALTETEC.LogarCALTETEC
{
    /// <summary>
    /// A Component rather than a SoapHttpClientProtocol, whose constructor under Mono throws for a
    /// class without WebServiceBinding attributes. Url, Timeout and Proxy are kept but used for
    /// nothing.
    /// </summary>
    public class LogarCALTETEC : Component
    {
        /// <summary>
        /// How long an unanswered long poll waits before completing with an empty answer.
        /// </summary>
        private const int EsperaMaximaPedido = 30000;

        private readonly object _Trava = new object();
        private readonly Queue<string> _Respostas = new Queue<string>();
        private ValidationSoapHeader _ValidationSoapHeaderValue;
        private bool _SessaoAtiva;
        private int _Geracao;

        public event RespostaPedidoCompletedEventHandler RespostaPedidoCompleted;

        public string Url { get; set; }

        public int Timeout { get; set; } = 100000;

        public IWebProxy Proxy { get; set; }

        public ValidationSoapHeader ValidationSoapHeaderValue
        {
            get { return _ValidationSoapHeaderValue; }
            set { _ValidationSoapHeaderValue = value; }
        }

        /// <summary>
        /// True, with a new session, when the header carries a non-empty user and password.
        /// </summary>
        public bool StartSession()
        {
            ValidationSoapHeader Cabecalho = _ValidationSoapHeaderValue;
            bool Valido = Cabecalho != null && !string.IsNullOrEmpty(Cabecalho.Usuario) && !string.IsNullOrEmpty(Cabecalho.Senha);
            lock (_Trava)
            {
                _Respostas.Clear();
                _SessaoAtiva = Valido;
                _Geracao++;
                Monitor.PulseAll(_Trava);
            }
            return Valido;
        }

        /// <summary>
        /// Ends the session; a long poll still waiting completes with an empty answer.
        /// </summary>
        public void StopSession()
        {
            lock (_Trava)
            {
                _SessaoAtiva = false;
                _Respostas.Clear();
                _Geracao++;
                Monitor.PulseAll(_Trava);
            }
        }

        /// <summary>
        /// Makes the next long poll answer "«ping»". Without a session it throws, as the service
        /// would refuse the call.
        /// </summary>
        public void Ping()
        {
            lock (_Trava)
            {
                if (!_SessaoAtiva)
                    throw new InvalidOperationException("Sessão não iniciada.");
                _Respostas.Enqueue("«ping»");
                Monitor.PulseAll(_Trava);
            }
        }

        /// <summary>
        /// Starts a long poll. RespostaPedidoCompleted is raised through the AsyncOperation made
        /// here, so on the calling thread's SynchronizationContext (the UI thread when called from
        /// it, a pool thread otherwise). The poll ends with an empty answer when the session is
        /// started or stopped meanwhile, or when nothing came within EsperaMaximaPedido, so a caller
        /// that polls again at once never spins.
        /// </summary>
        public void RespostaPedidoAsync()
        {
            AsyncOperation Operacao = AsyncOperationManager.CreateOperation(null);
            int Geracao;
            lock (_Trava)
            {
                Geracao = _Geracao;
            }
            Thread tEsperar = new Thread(new ThreadStart(delegate { EsperarResposta(Operacao, Geracao); }));
            tEsperar.IsBackground = true;
            tEsperar.Start();
        }

        private void EsperarResposta(AsyncOperation Operacao, int Geracao)
        {
            string Resposta = "";
            lock (_Trava)
            {
                DateTime Limite = DateTime.UtcNow.AddMilliseconds(EsperaMaximaPedido);
                while (_Geracao == Geracao && _Respostas.Count == 0)
                {
                    int Restante = (int)(Limite - DateTime.UtcNow).TotalMilliseconds;
                    if (Restante <= 0)
                        break;
                    Monitor.Wait(_Trava, Restante);
                }
                if (_Geracao == Geracao && _SessaoAtiva && _Respostas.Count > 0)
                    Resposta = _Respostas.Dequeue();
            }

            RespostaPedidoCompletedEventArgs Argumentos = new RespostaPedidoCompletedEventArgs(new object[] { Resposta }, null, false, null);
            Operacao.PostOperationCompleted(new SendOrPostCallback(AoCompletarResposta), Argumentos);
        }

        private void AoCompletarResposta(object Argumentos)
        {
            RespostaPedidoCompletedEventHandler Manipulador = RespostaPedidoCompleted;
            if (Manipulador != null)
                Manipulador(this, (RespostaPedidoCompletedEventArgs)Argumentos);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                StopSession();
            base.Dispose(disposing);
        }
    }

    public class ValidationSoapHeader : SoapHeader
    {
        public string Usuario;
        public string Senha;
    }

    public class PingCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal PingCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    public class RecuperarListaConectadosCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal RecuperarListaConectadosCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    public class RespostaPedidoCompletedEventArgs : AsyncCompletedEventArgs
    {
        private readonly object[] _Resultados;

        internal RespostaPedidoCompletedEventArgs(object[] results, Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
            _Resultados = results;
        }

        public string Result
        {
            get
            {
                RaiseExceptionIfNecessary();
                return (string)_Resultados[0];
            }
        }
    }

    public class StartSessionCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal StartSessionCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }

    public class StopSessionCompletedEventArgs : AsyncCompletedEventArgs
    {
        internal StopSessionCompletedEventArgs(Exception exception, bool cancelled, object userState)
            : base(exception, cancelled, userState)
        {
        }
    }
}
