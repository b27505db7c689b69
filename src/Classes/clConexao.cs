/*
 * Keeps a login session open with a SOAP web service and reports its progress through events.
 * Conectar builds a fresh client with a credentials header and an optional proxy, then calls
 * StartSession. On success it starts a polling loop: each completed RespostaPedidoAsync is parsed
 * as a user list or a ping reply, and the next request is issued at once. A one-second tick, from
 * the class's own Windows Forms timer or from an external timer that calls EventoTimer, drives a
 * small state machine held in _AcaoTimer, _TempoDecorrido and _Auxiliar. That machine asks for
 * pings, counts missed replies, and finally starts a new connection or a disconnect. Much of the
 * work runs on threads started here, so events can fire outside the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Windows.Forms;
using System.Threading;

namespace CALTETEC.Classes
{
    class clConexao : IDisposable
    {
        /// <summary>
        /// Credentials pair, used both for the SOAP validation header and for proxy authentication.
        /// </summary>
        public struct s_Usuario
        {
            public string Usuario;
            public string Senha;

            public s_Usuario(string Usuario, string Senha)
            {
                this.Usuario = Usuario;
                this.Senha = Senha;
            }

            /// <summary>
            /// Writes into the caller's struct through ref. Plain assignment of the struct would
            /// also copy both strings.
            /// </summary>
            public void CopyTo(ref s_Usuario Destino)
            {
                Destino.Usuario = this.Usuario;
                Destino.Senha = this.Senha;
            }
        }

        public struct s_Proxy
        {
            public s_Usuario Usuario;
            public string IP;
            public string Porta;
            public bool Usar;

            public s_Proxy(s_Usuario Usuario, string IP, string Porta, bool Usar)
            {
                this.Usuario = Usuario;
                this.IP = IP;
                this.Porta = Porta;
                this.Usar = Usar;
            }

            /// <summary>
            /// Copies the nested credentials first, then the address fields.
            /// </summary>
            public void CopyTo(ref s_Proxy Destino)
            {
                this.Usuario.CopyTo(ref Destino.Usuario);
                Destino.IP = this.IP;
                Destino.Porta = this.Porta;
                Destino.Usar = this.Usar;
            }
        }

        /// <summary>
        /// Selects what EventoTimer does on each tick: wait before pinging, wait for a ping reply,
        /// or restart the connection.
        /// </summary>
        enum e_AcaoTimer
        {
            Ping,
            AguardandoPing,
            NovaConexao,
            Reconectar
        }

        public enum e_EstatusConexao
        {
            Desconectado,
            Conectando,
            Conectado
        }

        public delegate void d_StringGeral(String Texto);
        public delegate void d_Geral();
        public delegate void d_DateTimeGeral(DateTime DataTempo);
        public delegate void d_ArrayStringGeral(String[] Textos);
        public delegate void d_ExceptionGeral(Exception Erro);

        public event d_StringGeral onLog;
        public event d_Geral onConectado;
        public event d_Geral onIniciandoConexao;
        public event d_DateTimeGeral onPing;
        public event d_ArrayStringGeral onListaUsuarios;
        public event d_ExceptionGeral onError;
        public event d_Geral onDesconectado;
        public event d_Geral onIniciarTimer;
        public event d_Geral onPararTimer;

        /// <summary>
        /// Each wrapper checks for subscribers and swallows anything a handler throws, so a failing
        /// subscriber cannot break the connect, poll or timer flow.
        /// </summary>
        private void InvokeOnLog(String Texto) { try { if (onLog != null) onLog(Texto); } catch { } }
        private void InvokeOnconectado() { try { if (onConectado != null) onConectado(); } catch { } }
        private void InvokeOnPing(DateTime Data) { try { if (onPing != null) onPing(Data); } catch { } }
        private void InvokeOnListaUsuarios(String[] Usuarios) { try { if (onListaUsuarios != null) onListaUsuarios(Usuarios); } catch { } }
        private void InvokeOnError(Exception Erro) { try { if (onError != null) onError(Erro); } catch { } }
        private void InvokeOnDesconectado() { try { if (onDesconectado != null) onDesconectado(); } catch { } }
        private void InvokeOnIniciarTimer() { try { if (onIniciarTimer != null) onIniciarTimer(); } catch { } }
        private void InvokeOnPararTimer() { try { if (onPararTimer != null) onPararTimer(); } catch { } }
        private void InvokeOnIniciandoConexao() { try { if (onIniciandoConexao != null) onIniciandoConexao(); } catch { } }

        /// <summary>
        /// Replaced on every Conectar and set to null by Desconectar. The polling loop checks that
        /// null to decide whether to continue.
        /// </summary>
        private LogarCALTETEC.LogarCALTETEC _Conexao;
        private System.Windows.Forms.Timer _Timer;
        private e_EstatusConexao _Estatus;
        private Boolean _UsarProxy;
        private s_Usuario _Usuario;
        private s_Proxy _Proxy;
        private DateTime _UltimoPing;
        private e_AcaoTimer _AcaoTimer;
        /// <summary>
        /// Ticks counted in the current _AcaoTimer state. It is reset to 0 whenever the state
        /// changes or a ping arrives.
        /// </summary>
        private Byte _TempoDecorrido;
        /// <summary>
        /// Shared retry counter: it counts failed StartSession attempts in Conectar and missed ping
        /// replies in EventoTimer.
        /// </summary>
        private Byte _Auxiliar;
        private Boolean _ReconectarAutomaticamente;
        /// <summary>
        /// Every how many pings a log line is written. 0 disables that log.
        /// </summary>
        private Byte _PingsRegistrar;
        private Byte _PingsRecebidos;
        /// <summary>
        /// When true, the internal timer is never started or stopped. Instead onIniciarTimer and
        /// onPararTimer ask the host to drive EventoTimer.
        /// </summary>
        private Boolean _TimerExterno;

        /// <summary>
        /// The timer interval is 1000 ms, so each tick counted in EventoTimer is one second. The
        /// timer stays off until Conectar succeeds or arms a retry.
        /// </summary>
        public clConexao()
        {
            this._Conexao = new LogarCALTETEC.LogarCALTETEC();

            this._Timer = new System.Windows.Forms.Timer();
            this._Timer.Enabled = false;
            this._Timer.Interval = 1000;
            this._Timer.Tick += new EventHandler(EventoTimer);

            this._UsarProxy = false;
            this._TempoDecorrido = this._Auxiliar = 0;
            this._Estatus = e_EstatusConexao.Desconectado;
            
        }

        public DateTime UltimoPing { get { return this._UltimoPing; } }

        /// <summary>
        /// Returns a copy of the struct, so change the credentials by assigning a whole new
        /// s_Usuario.
        /// </summary>
        public s_Usuario Usuario { get { return this._Usuario; } set { this._Usuario = value; } }

        public s_Proxy Proxy { get { return this._Proxy; } set { this._Proxy = value; } }

        public Boolean UsarProxy { get { return this._UsarProxy; } set { this._UsarProxy = value; } }

        public Boolean TimerExterno { get { return this._TimerExterno; } set { this._TimerExterno = value; } }

        public Boolean ReconectarAutomaticamente { get { return this._ReconectarAutomaticamente; } set { this._ReconectarAutomaticamente = value; } }

        public e_EstatusConexao Estatus { get { return this._Estatus; } }

        /// <summary>
        /// With N set, ProcessarPing logs on the Nth, 2Nth and later pings.
        /// </summary>
        public Byte PingsAntesDeRegistrar { get { return this._PingsRegistrar; } set { this._PingsRegistrar = value; } }

        /// <summary>
        /// Starts a new thread on every call and discards Conectar's result. Any events it raises
        /// fire on that thread.
        /// </summary>
        public void ConectarAsync()
        {
            Thread tConectar = new Thread(new ThreadStart(Conectando));
            tConectar.Start();
        }

            private void Conectando()
            {
                this.Conectar();
            }

        /// <summary>
        /// Returns false at once unless the status is Desconectado, which blocks overlapping
        /// connects. Returns true only if StartSession succeeded.
        /// </summary>
        public Boolean Conectar()
        {
            if (this._Estatus != e_EstatusConexao.Desconectado) return false;
             
            try
            {
                this._Estatus = e_EstatusConexao.Conectando;
                // Resets UltimoPing to DateTime's default value until the first ping reply
                // arrives.
                this._UltimoPing = new DateTime();
               
                InvokeOnLog("Conectar - Verificando conexão...");
                if (this._Estatus == e_EstatusConexao.Conectado)
                {
                    InvokeOnLog("Conectar - Conexão ja existe, fechando conexão...");
                    this.Desconectar();
                }

                // A new client is needed because Desconectar disposes the previous one and sets it
                // to null.
                this._Conexao = new LogarCALTETEC.LogarCALTETEC();

                LogarCALTETEC.ValidationSoapHeader vsh = new LogarCALTETEC.ValidationSoapHeader();
                vsh.Usuario = this._Usuario.Usuario;
                vsh.Senha = this._Usuario.Senha;
                this._Conexao.ValidationSoapHeaderValue = vsh;

                // GerarProxy can throw on a malformed IP or port. The catch below reports that
                // through onError and leads to Desconectar.
                if (this._UsarProxy)
                    this._Conexao.Proxy = GerarProxy();

               InvokeOnLog("Conectar - Conectando...");

               // Serializes StartSession with any other code that locks this instance.
               lock (this)
                {

                    this._Conexao.Url = "https://servidor.example/modelos/caltetec/LogarCALTETEC.asmx";
                    InvokeOnIniciandoConexao();

                    // On success the counters are cleared, the first long poll is issued, and the
                    // completion handler is attached. The handler goes on a new client each time,
                    // so it is never added twice to the same object.
                    if (this._Conexao.StartSession())
                    {
                        this._Auxiliar = this._TempoDecorrido = 0;
                        this._AcaoTimer = e_AcaoTimer.Ping;
                        this._Conexao.RespostaPedidoAsync();
                        this._Conexao.RespostaPedidoCompleted += new LogarCALTETEC.RespostaPedidoCompletedEventHandler(_Logar_RespostaPedidoCompleted);
                        this._Estatus = e_EstatusConexao.Conectado;
                        if (!this._TimerExterno)
                        {
                            this._Timer.Start();
                            this._Timer.Enabled = true;
                        }
                        else
                        {
                            InvokeOnIniciarTimer();
                        }
                        InvokeOnLog("Conectar - Logado");
                    }
                    else
                    {
                        // A failed StartSession increments _Auxiliar. On the 4th failure
                        // Desconectar runs. Otherwise the timer is armed in NovaConexao and false
                        // is returned, with the status left as Conectando.
                        this._Auxiliar++;
                        if (this._Auxiliar == 4)
                        {
                            InvokeOnLog("Tentativa excedida");
                            this.Desconectar();
                        }
                        else
                        {
                            this._TempoDecorrido = 0;
                            InvokeOnLog("Conectar - tentativa: " + this._Auxiliar.ToString());
                            this._AcaoTimer = e_AcaoTimer.NovaConexao;
                            if (!this._TimerExterno)
                            {
                                this._Timer.Enabled = true;
                                this._Timer.Start();
                            }
                            else
                            {
                                InvokeOnIniciarTimer();
                            }
                            return false;
                        }
                    }
                }

            }
            catch(Exception erro) { InvokeOnError(erro); }

            // Reached after an exception or the 4th failed attempt, or after success. Any
            // non-connected outcome runs a full Desconectar, so the status ends as Desconectado
            // and onDesconectado fires.
            if (this._Estatus != e_EstatusConexao.Conectado)
            {
                this.Desconectar();
                InvokeOnLog("Conectar - Não Logado");
            }
            else
                InvokeOnconectado();

            return this._Estatus == e_EstatusConexao.Conectado;
        }

        public void DesconectarAsync()
        {
            Thread tDesconectar = new Thread(new ThreadStart(Desconectar));
            tDesconectar.Start();
        }

        /// <summary>
        /// Stops whichever timer is in use and clears the counters. It then ends the session with a
        /// Timeout of 10 and ignores StopSession and Dispose failures, so teardown still reaches
        /// the status reset.
        /// </summary>
        public void Desconectar()
        {
            InvokeOnLog("Desconectar - Desconectando...");
            if (!this._TimerExterno)
            {
                if (this._Timer != null)
                    this._Timer.Stop();
            }
            else
            {
                InvokeOnPararTimer();
            }
            this._TempoDecorrido = this._Auxiliar = 0;

            if (this._Conexao != null)
            {
                try { this._Conexao.Timeout = 10; this._Conexao.StopSession(); }
                catch { }
                try { this._Conexao.Dispose(); }
                catch { }
                this._Conexao = null;
            }

            this._Estatus = e_EstatusConexao.Desconectado;
            InvokeOnLog("Desconectar - Desconectado");
            InvokeOnDesconectado();
        }

        /// <summary>
        /// Completion of one long poll. A result that starts with the user-list marker, or equals
        /// the ping marker, is dispatched. Other results are ignored, and errors go to onError.
        /// Unless Desconectar has set _Conexao to null, the next poll is started on a new thread,
        /// which keeps the loop running.
        /// </summary>
        void _Logar_RespostaPedidoCompleted(object sender, LogarCALTETEC.RespostaPedidoCompletedEventArgs e)
        {
            try
            {
                if (e.Result != null && e.Error == null)
                {
                    if (e.Result.StartsWith("«listausuarios»"))
                    {
                        ProcessarListaUsuarios(e.Result);
                    }
                    else if (e.Result == "«ping»")
                    {
                        ProcessarPing();
                    }
                }
                else if (e.Error != null)
                {
                    InvokeOnError(e.Error);
                }
            }
            catch { }

            try
            {
                if (this._Conexao != null)
                {
                    // The delegate is bound to the current client instance, so a reconnect does
                    // not redirect a poll that is already pending.
                    Thread tProxima = new Thread(new ThreadStart(this._Conexao.RespostaPedidoAsync));
                    tProxima.Start();
                }
            }
            catch { }
        }

            /// <summary>
            /// Removes every marker occurrence and splits on tabs, dropping empty parts. For
            /// example, marker+"a\tb\t\t" yields {"a","b"}. On an exception, an empty array is sent
            /// to subscribers.
            /// </summary>
            private void ProcessarListaUsuarios(String Dados)
            {
                try
                {
                    String Dados2 = Dados.Replace("«listausuarios»", "");
                    InvokeOnListaUsuarios(Dados2.Split(new String[1] { "\t" }, StringSplitOptions.RemoveEmptyEntries));
                }
                catch { InvokeOnListaUsuarios( new String[0] ); }
            }

            /// <summary>
            /// A reply puts the timer back in Ping state with zeroed tick and miss counters, so the
            /// 20-second idle wait restarts. A reply during AguardandoPing therefore cancels the
            /// pending miss count.
            /// </summary>
            private void ProcessarPing()
            {
                this._TempoDecorrido = 0;
                this._Auxiliar = 0;
                this._AcaoTimer = e_AcaoTimer.Ping;

                DateTime Dados = DateTime.Now;
                this._UltimoPing = Dados;
                InvokeOnPing(Dados);
                if (this._PingsRegistrar != 0)
                {
                    this._PingsRecebidos++;
                    if (this._PingsRecebidos == this._PingsRegistrar || this._PingsRegistrar == -1)
                    {
                        InvokeOnLog("Ping Recebido");
                        this._PingsRecebidos = 0;
                    }
                }
            }

        private WebProxy GerarProxy()
        {
            WebProxy wp = new WebProxy();
            Uri ip = new Uri("http://" + this._Proxy.IP + ":" + this._Proxy.Porta);
            wp.Address = ip;

            NetworkCredential n = new NetworkCredential(this._Proxy.Usuario.Usuario, this._Proxy.Usuario.Senha);
            wp.Credentials = n;

            return wp;
        }

        /// <summary>
        /// Public so an external timer can call it once per second. Trace with no replies: after 20
        /// ticks a ping is requested and AguardandoPing begins. After 20 more, _Auxiliar becomes 1
        /// and a ping is sent again. After another 20, _Auxiliar becomes 2 and the state switches
        /// to NovaConexao. 3 ticks later the timer stops and ConectarAsync or DesconectarAsync
        /// runs. That is about 63 seconds in total.
        /// </summary>
        public void EventoTimer(Object sender, EventArgs e)
        {
            this._TempoDecorrido++;
            switch (this._AcaoTimer)
            {
                     case e_AcaoTimer.Ping: //Ping
                         if (this._TempoDecorrido == 20)
                         {
                             this._TempoDecorrido = 0;
                             this._AcaoTimer = e_AcaoTimer.AguardandoPing;
                             this.PedirPing();
                         }
                         break;
                     case e_AcaoTimer.AguardandoPing: //aguardar ping
                         if (this._TempoDecorrido == 20)
                         {
                             this._TempoDecorrido = 0;
                             this._Auxiliar++;
                             InvokeOnLog("Ping não recebido, tentativa: " + this._Auxiliar.ToString());
                             if (this._Auxiliar != 2)
                             {
                                 this.PedirPing();
                             }
                             else
                             {
                                 this._AcaoTimer = e_AcaoTimer.NovaConexao;
                                 this._Auxiliar = 0;
                             }
                         }
                         break;
                     case e_AcaoTimer.NovaConexao: //Conectar
                         if (this._TempoDecorrido == 3)
                         {
                             if (!this._TimerExterno)
                             {
                                 this._Timer.Stop();
                             }
                             else
                             {
                                 InvokeOnPararTimer();
                             }

                             if (this._ReconectarAutomaticamente)
                             {
                                 this.ConectarAsync();
                             }
                             else
                             {
                                 this.DesconectarAsync();
                             }
                         }
                         break;
            }
        }

        /// <summary>
        /// The request runs on its own thread, so a slow network call does not block the tick.
        /// Ping's result and exceptions are discarded. Only a ping marker that arrives through the
        /// polling handler resets the wait.
        /// </summary>
        private void PedirPing()
        {
            Thread tPedirPing = new Thread(new ThreadStart(PedindoPing));
            tPedirPing.Start();
        }
            void PedindoPing()
            {
                try { this._Conexao.Ping(); }
                catch { }
            }

        /// <summary>
        /// Subscribers are removed first, so teardown raises no events. The timer is disposed and
        /// set to null before Desconectar, which checks for null. Any failure of the second Dispose
        /// is ignored.
        /// </summary>
        public void Dispose()
        {
            this.onLog = null;
            this.onConectado = null;
            this.onPing = null;
            this.onListaUsuarios = null;
            this.onError = null;
            this.onDesconectado = null;
            this.onIniciarTimer = null;
            this.onPararTimer = null;
            this.onIniciandoConexao = null;

            this._Timer.Dispose();
            this._Timer = null;

            this.Desconectar();

            try { this._Conexao.Dispose(); }
            catch { }
            this._Conexao = null;
        }

    }
}
