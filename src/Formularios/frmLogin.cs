/*
 * Runs a login form that opens a connection object with the typed e-mail and password, optionally
 * through a proxy, and closes with DialogResult.OK once that connection reports it is connected.
 * Each attempt builds a fresh connection in CriarConexao, subscribes the form to its events, and
 * lets timer1 drive the connection's own timer. When the connection announces it is starting,
 * timer2 begins polling every 2 seconds and calls Logar again while the status is Desconectado,
 * until the user cancels. Connection events can arrive off the UI thread, so each handler
 * re-invokes itself on the form's thread before touching controls, the in-memory log or the log
 * file.
 */
using System;
using System.Windows.Forms;
using CALTETEC.Classes;
using CALTETEC.Classes.AbrirArquivos;
using CALTETEC.Classes.XML;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Constantes;
using System.Text;

namespace CALTETEC.Formularios
{
    internal partial class frmLogin : Form
    {        
        /// <summary>
        /// Replaced on every attempt by CriarConexao and exposed through Conexao, so after a
        /// successful login it is the connection that succeeded.
        /// </summary>
        private CALTETEC.Classes.clConexao _Conexao;
        private CALTETEC.Classes.XML.xmlProxy _Proxy;
        private StringBuilder _Log;
        /// <summary>
        /// Non-null only while the log window opened from llblLog is showing, so _Conexao_onLog can
        /// push each new line into it.
        /// </summary>
        private frmMostrarTextoGeral _FormularioLog;
        /// <summary>
        /// Set by Cancel so timer2_Tick stops retrying; cleared at the start of every attempt.
        /// </summary>
        private bool _DesconectadoManualmente;
        private clEscritaArquivosGerais _ArquivoLog;
        /// <summary>
        /// Set only by Cancel; _Conexao_onDesconectado re-enables the inputs only when this is
        /// true.
        /// </summary>
        private bool _Abortar;

        public frmLogin()
        {
            InitializeComponent();

            Escrever(Idiomas.RetornaMensagem("naologado", typeof(Gerais)));

            _Log = new StringBuilder();
            // Kept disabled until tbSenha_TextChanged sees both fields non-blank.
            bLogar.Enabled = false;
            
            _Proxy = new xmlProxy();
            _Proxy.Carregar();

            // The log file lives in the CALTETEC documents folder and is flushed on each write, so
            // lines survive a crash during login.
            _ArquivoLog = new clEscritaArquivosGerais(UsoGeral.PastaDocumentosCALTETEC() + "Log.txt");
            _ArquivoLog.FlushTodaVezQueEscrever = true;
        }

        #region PROPRIEDADES

        public clConexao Conexao
        {
            get { return _Conexao; }
        }

        public clEscritaArquivosGerais ArquivoLog
        {
            get { return _ArquivoLog; }
        }

        #endregion 

        #region FUNÇÕES GERAIS

        /// <summary>
        /// Ignores null text; from another thread it re-invokes itself on the UI thread, then
        /// forces the status strip to repaint so the message appears even while the thread is busy.
        /// </summary>
        private void Escrever(string Texto)
        {
            if (Texto != null)
            {
                if (this.InvokeRequired)
                {
                    this.Invoke(new d_Texto(Escrever), new object[] { Texto });
                }
                else
                {
                    tsslEstatus.Text = Texto;
                    tsslEstatus.Invalidate();
                    statusStrip1.Refresh();
                    statusStrip1.Invalidate();
                }
            }
        }

        /// <summary>
        /// The button's caption doubles as state: while it reads the localized cancel text an
        /// attempt is running, so a click stops retries, disconnects and restores the close caption
        /// instead of closing the form.
        /// </summary>
        private void bFechar_Click(object sender, EventArgs e)
        {
            if (bFechar.Text != Idiomas.RetornaMensagem("cancelar", typeof(Gerais)))
                Close();
            else
            {
                _DesconectadoManualmente = true;
                timer2.Stop();

                if (_Conexao != null)
                {
                    _Abortar = true;
                    _Conexao.Desconectar();
                }

                bFechar.Text = Idiomas.RetornaMensagem("fechar", typeof(Gerais));
            }
        }

        /// <summary>
        /// Locks the inputs and turns the close button into Cancel before starting; they are
        /// unlocked again only through _Conexao_onDesconectado after a cancel.
        /// </summary>
        private void bLogar_Click(object sender, EventArgs e)
        {
            _DesconectadoManualmente = false;
            bLogar.Enabled = false;
            tbUsuario.Enabled = tbSenha.Enabled = false;
            bFechar.Text = Idiomas.RetornaMensagem("cancelar", typeof(Gerais));
            Logar();
        }

        /// <summary>
        /// Unhooks and disposes any previous connection, ignoring failures, so timer1 never drives
        /// two connections at once. The new one has automatic reconnection turned off, because
        /// timer2 handles retries, and is set to use an external timer fed by timer1 (1000 ms).
        /// </summary>
        private void CriarConexao()
        {
            if (_Conexao != null)
            {
                try
                {
                    timer1.Tick -= _Conexao.EventoTimer;
                }
                catch { }

                try
                {
                    _Conexao.Dispose();
                }
                catch { }

                _Conexao = null;
            }

            _Conexao = new clConexao();
            _Conexao.ReconectarAutomaticamente = false;
            _Conexao.onConectado += new clConexao.d_Geral(_Conexao_onConectado);
            _Conexao.onLog += new clConexao.d_StringGeral(_Conexao_onLog);
            _Conexao.onPing += new clConexao.d_DateTimeGeral(_Conexao_onPing);
            _Conexao.onIniciarTimer += new clConexao.d_Geral(_Conexao_onIniciarTimer);
            _Conexao.onPararTimer += new clConexao.d_Geral(_Conexao_onPararTimer);
            _Conexao.onDesconectado += new clConexao.d_Geral(_Conexao_onDesconectado);
            _Conexao.onError += new clConexao.d_ExceptionGeral(_Conexao_onError);
            _Conexao.onIniciandoConexao += new clConexao.d_Geral(_Conexao_onIniciandoConexao);

            _Conexao.TimerExterno = true;
            timer1.Tick += _Conexao.EventoTimer;
        }

        /// <summary>
        /// Only moves the call to the UI thread; on that thread it does nothing.
        /// </summary>
        private void _Conexao_onPing(DateTime DataTempo)
        {
            if (this.InvokeRequired)
                this.Invoke(new clConexao.d_DateTimeGeral(_Conexao_onPing), DataTempo);
        }

        private void _Conexao_onLog(string Texto)
        {
            if (this.InvokeRequired)
                this.Invoke(new clConexao.d_StringGeral(_Conexao_onLog), new object[] { Texto });
            else
            {

                // Prefixes a timestamp, so a line reads like "31/12/2024 - 23:59:59  > text", and
                // writes it both to the in-memory log and to the file.
                Texto = DateTime.Now.ToString("dd/MM/yyyy - HH:mm:ss ") + " > " + Texto;
                _Log.AppendLine(Texto);
                _ArquivoLog.EscreverLinha(Texto);

                if (_FormularioLog != null)
                {
                    try
                    {
                        // The viewer receives the whole accumulated log each time, not just the
                        // new line.
                        _FormularioLog.EscreverTexto(_Log.ToString());
                    }
                    catch { }
                }
            }
        }

        private void _Conexao_onConectado()
        {
            if (this.InvokeRequired)
                this.Invoke(new d_Geral(_Conexao_onConectado));
            else
            {
                Escrever(Idiomas.RetornaMensagem("logado", typeof(Gerais)));
                // Setting DialogResult lets the code that showed this form see a successful login;
                // the open log viewer is closed first so it does not outlive this form.
                base.DialogResult = DialogResult.OK;

                if (_FormularioLog != null)
                {
                    try
                    {
                        if (!_FormularioLog.IsDisposed)
                        {
                            _FormularioLog.Close();
                            _FormularioLog.Dispose();
                        }
                    }
                    catch { }
                    _FormularioLog = null;
                }

                this.Invoke(new d_Geral(Close));
            }
        }

        /// <summary>
        /// The connection starts and stops its timing through these events, and the form maps them
        /// onto timer1.
        /// </summary>
        private void _Conexao_onPararTimer()
        {
            if (this.InvokeRequired)
                this.Invoke(new clConexao.d_Geral(_Conexao_onPararTimer));
            else
                timer1.Stop();
        }

        private void _Conexao_onIniciarTimer()
        {
            if (this.InvokeRequired)
                this.Invoke(new clConexao.d_Geral(_Conexao_onIniciarTimer));
            else
                timer1.Start();
        }

        /// <summary>
        /// Other disconnects, such as a failed attempt, leave the inputs locked, because timer2
        /// will retry.
        /// </summary>
        private void _Conexao_onDesconectado()
        {
            if (this.InvokeRequired)
                this.Invoke(new clConexao.d_Geral(_Conexao_onDesconectado));
            else
                if (_Abortar)
                {
                    Escrever(Idiomas.RetornaMensagem("naologado", typeof(Gerais)));
                    bLogar.Enabled = tbSenha.Enabled = tbUsuario.Enabled = true;
                    tbUsuario.Focus();
                }
        }

        private void _Conexao_onError(Exception Erro)
        {
            if (this.InvokeRequired)
                this.Invoke(new clConexao.d_ExceptionGeral(_Conexao_onError), new object[] { Erro });
            else
                if (_ArquivoLog != null)
                {
                    // Each exception is framed by blank and separator lines in the log file so it
                    // stands apart from the timestamped lines.
                    _ArquivoLog.EscreverLinha("");
                    _ArquivoLog.EscreverLinha("=========================================");
                    _ArquivoLog.EscreverLinha(Erro.ToString());
                    _ArquivoLog.EscreverLinha("=========================================");
                    _ArquivoLog.EscreverLinha("");
                }
        }

        /// <summary>
        /// Starts the 2-second retry poll handled by timer2_Tick.
        /// </summary>
        private void _Conexao_onIniciandoConexao()
        {
            if (this.InvokeRequired)
                this.Invoke(new clConexao.d_Geral(_Conexao_onIniciandoConexao));
            else
                timer2.Start();
        }

        private void Logar()
        {
            
            _DesconectadoManualmente = false;

            CriarConexao();
            // The credentials are copied from the text boxes when the attempt starts; later edits
            // do not affect a running attempt.
            _Conexao.Usuario = new clConexao.s_Usuario(tbUsuario.Text, tbSenha.Text);

            if (_Proxy.Usar)
            {
                // With a proxy enabled but missing credentials, the user is asked for them; if
                // that dialog is cancelled the attempt stops before connecting.
                if (_Proxy.Usuaio == "" || _Proxy.Senha == "")
                {
                    frmLoginProxy y = new frmLoginProxy();
                    if (y.ShowDialog() == DialogResult.OK)
                    {
                        _Proxy.Usuaio = y.Usuario;
                        _Proxy.Senha = y.Senha;
                    }
                    else
                        return;
                }
                
                _Conexao.Proxy = new clConexao.s_Proxy(new clConexao.s_Usuario(_Proxy.Usuaio, _Proxy.Senha), _Proxy.IP, _Proxy.Porta.ToString(), true);
            }

            // Set even when no proxy is used, so the flag always matches the saved configuration.
            _Conexao.UsarProxy = _Proxy.Usar;
            
            Escrever(Idiomas.RetornaMensagem("logando", typeof(Gerais)));
            _Conexao.ConectarAsync();
        }

        /// <summary>
        /// Runs from both FormClosing and Dispose, so every step is wrapped to tolerate a null
        /// connection or handlers already removed.
        /// </summary>
        private void RemoverEventos()
        {
            if (timer1 != null)
            {
                try
                {
                    timer1.Tick -= _Conexao.EventoTimer;
                }
                catch { }
            }

            if (_Conexao != null)
            {
                try
                {
                    _Conexao.onConectado -= new clConexao.d_Geral(_Conexao_onConectado);
                    _Conexao.onLog -= new clConexao.d_StringGeral(_Conexao_onLog);
                    _Conexao.onPing -= new clConexao.d_DateTimeGeral(_Conexao_onPing);
                    _Conexao.onIniciarTimer -= new clConexao.d_Geral(_Conexao_onIniciarTimer);
                    _Conexao.onPararTimer -= new clConexao.d_Geral(_Conexao_onPararTimer);
                    _Conexao.onDesconectado -= new clConexao.d_Geral(_Conexao_onDesconectado);
                    _Conexao.onIniciandoConexao -= new clConexao.d_Geral(_Conexao_onIniciandoConexao);
                }
                catch { }
            }
        }

        #endregion

        private void llblConfiguracaoProxy_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            frmConfiguracaoProxy y = new frmConfiguracaoProxy();
            if (y.ShowDialog() == DialogResult.OK)
                _Proxy.Carregar();
        }

        /// <summary>
        /// Shared by both text boxes: login is allowed only when neither field is blank after
        /// trimming spaces.
        /// </summary>
        private void tbSenha_TextChanged(object sender, EventArgs e)
        {
            bLogar.Enabled = (tbUsuario.Text.Trim() != "" && tbSenha.Text.Trim() != "");
        }

        private void llblLog_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Modal viewer seeded with the log so far; while it is open, new log lines are pushed
            // into it through _FormularioLog.
            _FormularioLog = new frmMostrarTextoGeral(_Log.ToString());
            _FormularioLog.Text = Idiomas.RetornaMensagem("logconexao", typeof(Gerais));
            _FormularioLog.ShowDialog();
            _FormularioLog = null;
        }

        private void timer2_Tick(object sender, EventArgs e)
        {
            // Retries only when the user has not cancelled and the current connection reports
            // Desconectado; the timer stops first so that Logar can start a new poll through
            // onIniciandoConexao.
            if (!_DesconectadoManualmente && _Conexao != null && _Conexao.Estatus == clConexao.e_EstatusConexao.Desconectado)
            {
                timer2.Stop();
                this.Invoke(new d_Geral(Logar));
            }
        }

        private delegate void d_Geral();
        private delegate void d_Texto(string Texto);

        private void frmLogin_FormClosing(object sender, FormClosingEventArgs e)
        {
            RemoverEventos();            
        }

        /// <summary>
        /// OK restarts the program to request a serial and Yes restarts it to type one; the form
        /// closes only if UsoGeral.Restartar returns true, and any other result does nothing.
        /// </summary>
        private void llPedirDigitarSerial_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            frmSolicitarDigitarSerial y = new frmSolicitarDigitarSerial();
            switch (y.ShowDialog())
            {
                case DialogResult.OK:
                    if (UsoGeral.Restartar(UsoGeral.e_Restartar.SolicitarSerial))
                        Close();
                    break;

                case DialogResult.Yes:
                    if (UsoGeral.Restartar(UsoGeral.e_Restartar.DigitarSerial))
                        Close();
                    break;
            }
        } 
    }
}
