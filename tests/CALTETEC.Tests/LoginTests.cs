/*
 * Drives the login, proxy, licence, versions and e-mail code through the Janelas helpers: Campo
 * reaches a control by name, Executar answers the dialogs that open during a run, Esperar polls
 * until a condition holds, and Clicar calls a handler by name. Tests that touch a saved file run
 * inside SemArquivo, which removes the file for the run and puts the earlier bytes back
 * afterwards. That way the proxy or licence state on the machine doesn't change a test's outcome,
 * and the test leaves that state unchanged.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CALTETEC.Classes;
using CALTETEC.Classes.Criptografia;
using CALTETEC.Classes.XML;
using CALTETEC.Constantes;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Formularios;
using Xunit;

namespace CALTETEC.Tests
{
    /// <summary>
    /// xUnit runs the tests of one collection one after another, so these tests never work on the
    /// licence file at the same moment as other tests in "Licenca".
    /// </summary>
    [Collection("Licenca")]
    public class LoginTests
    {
        /// <summary>
        /// Looks the key up among the Gerais messages, so the asserts compare against the text in
        /// whatever language is set rather than a fixed string.
        /// </summary>
        private static string Texto(string Chave)
        {
            return Idiomas.RetornaMensagem(Chave, typeof(Gerais));
        }

        /// <summary>
        /// Runs Acao with no Proxy.xml in the documents folder, putting back the one found.
        /// </summary>
        private static void SemProxySalvo(Action Acao)
        {
            SemArquivo(UsoGeral.PastaDocumentosCALTETEC() + "Proxy.xml", Acao);
        }

        /// <summary>
        /// Runs Acao with no licence file (where clLicenca keeps it), putting back the one found:
        /// a licence request or a licence.
        /// </summary>
        private static void SemLicenca(Action Acao)
        {
            // TrimEnd keeps the path to a single backslash whether or not SystemDirectory ends
            // with one.
            SemArquivo(Environment.SystemDirectory.TrimEnd('\\') + "\\sys24.dll", Acao);
        }

        /// <summary>
        /// The old bytes are held in memory before the delete. The finally block deletes whatever
        /// Acao wrote and writes the old bytes back only if a file existed, so a failing assert
        /// still leaves the earlier state.
        /// </summary>
        private static void SemArquivo(string Arquivo, Action Acao)
        {
            byte[] Antes = File.Exists(Arquivo) ? File.ReadAllBytes(Arquivo) : null;
            File.Delete(Arquivo);
            try { Acao(); }
            finally
            {
                File.Delete(Arquivo);
                if (Antes != null)
                    File.WriteAllBytes(Arquivo, Antes);
            }
        }

        /// <summary>
        /// The status label is polled until it shows the logged-in text. Assert.True's second
        /// argument puts the label's actual text in the failure message. Once logged in, the form
        /// must have closed with OK and its connection must report Conectado.
        /// </summary>
        private static void Logar(frmLogin Login, string Usuario, string Senha)
        {
            Janelas.Campo<TextBox>(Login, "tbUsuario").Text = Usuario;
            Janelas.Campo<TextBox>(Login, "tbSenha").Text = Senha;
            Janelas.Campo<Button>(Login, "bLogar").PerformClick();
            ToolStripStatusLabel Estatus = Janelas.Campo<ToolStripStatusLabel>(Login, "tsslEstatus");
            Assert.True(Janelas.Esperar(() => Estatus.Text == Texto("logado")), Estatus.Text);
            Assert.Equal(DialogResult.OK, Login.DialogResult);
            Assert.Equal(clConexao.e_EstatusConexao.Conectado, Login.Conexao.Estatus);
        }

        [Fact]
        public void LoginChegaALogadoESemSenhaNaoDeixaLogar()
        {
            // Proxy.xml is removed so a stored proxy can't change how the login connects.
            SemProxySalvo(() => Janelas.Executar(DialogResult.Cancel, () =>
            {
                frmLogin Login = new frmLogin();
                Login.Show();
                Button Logar = Janelas.Campo<Button>(Login, "bLogar");

                Janelas.Campo<TextBox>(Login, "tbUsuario").Text = "pesquisador@exemplo";
                // A password of only spaces must leave the login button disabled, so the check
                // trims blanks rather than only testing for an empty string.
                Janelas.Campo<TextBox>(Login, "tbSenha").Text = "   ";
                Assert.False(Logar.Enabled);

                LoginTests.Logar(Login, "pesquisador@exemplo", "segredo");

                // As the start does: the main window with the login's connection and log.
                frmPrincipal Principal = new frmPrincipal("", Login.Conexao, Login.ArquivoLog);
                Principal.Show();
                Assert.Equal(Texto("logado"), Janelas.Campo<ToolStripStatusLabel>(Principal, "tsslConexao").Text);
                // This opens the connection log. It shows up as the window's _FormularioLog field.
                Janelas.Clicar(Principal, "mjLogConexao_Click");
                Assert.True(Janelas.Campo<frmMostrarTextoGeral>(Principal, "_FormularioLog").Visible);
                Principal.Dispose();
                Login.Conexao.Dispose();
                Login.ArquivoLog.Dispose();
            }));
        }

        [Fact]
        public void ProxySalvoERecarregadoEUsadoNoLogin()
        {
            bool Pediu = false;
            // The callback decides each dialog's answer: the proxy credential form is filled in
            // and accepted, and every other form gets Cancel.
            SemProxySalvo(() => Janelas.Executar(F =>
            {
                // frmLogin asks the proxy user and password, as none is stored.
                if (F is frmLoginProxy)
                {
                    Pediu = true;
                    Janelas.Campo<TextBox>(F, "tUsuario").Text = "usuarioproxy";
                    Janelas.Campo<TextBox>(F, "tSenha").Text = "senhaproxy";
                    return DialogResult.OK;
                }
                return DialogResult.Cancel;
            }, () =>
            {
                frmConfiguracaoProxy Configuracao = new frmConfiguracaoProxy();
                Janelas.Campo<CheckBox>(Configuracao, "chkbUsarProxy").Checked = true;
                Janelas.Campo<TextBox>(Configuracao, "tbIP").Text = "127.0.0.1";
                Janelas.Campo<NumericUpDown>(Configuracao, "nudPorta").Value = 3128;
                Configuracao.Show();
                // The fields are set before the click, so OK saves these three values to
                // Proxy.xml.
                Janelas.Campo<Button>(Configuracao, "bOK").PerformClick();
                Assert.Equal(DialogResult.OK, Configuracao.DialogResult);

                // A fresh form reads Proxy.xml again, which proves that the values were saved and
                // not just kept in memory.
                frmConfiguracaoProxy Recarregada = new frmConfiguracaoProxy();
                Assert.True(Janelas.Campo<CheckBox>(Recarregada, "chkbUsarProxy").Checked);
                Assert.Equal("127.0.0.1", Janelas.Campo<TextBox>(Recarregada, "tbIP").Text);
                Assert.Equal(3128m, Janelas.Campo<NumericUpDown>(Recarregada, "nudPorta").Value);
                Recarregada.Dispose();

                frmLogin Login = new frmLogin();
                Login.Show();
                Logar(Login, "pesquisador@exemplo", "segredo");
                Assert.True(Pediu);
                clConexao.s_Proxy Proxy = Login.Conexao.Proxy;
                Assert.True(Login.Conexao.UsarProxy);
                // Joining the user, password, IP and port into one string compares all four parts
                // in a single assertion.
                Assert.Equal("usuarioproxy:senhaproxy@127.0.0.1:3128", Proxy.Usuario.Usuario + ":" + Proxy.Usuario.Senha + "@" + Proxy.IP + ":" + Proxy.Porta);
                Login.Conexao.Dispose();
                Login.ArquivoLog.Dispose();
            }));
        }

        [Fact]
        public void PedidoDeLicencaGravaArquivoSemDeixarLicenca()
        {
            // A folder with a GUID name keeps the request file clear of other files. The finally
            // block deletes the folder recursively.
            string Pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(Pasta);
            string Arquivo = Path.Combine(Pasta, "pedido.txt");
            try
            {
                SemLicenca(() => Janelas.Executar(F =>
                {
                    // Mono's save dialog is a form: type the file name and press its save button.
                    if (F.GetType().FullName.Contains("DialogForm"))
                        return Janelas.Arquivo(F, Arquivo);
                    // Any other form, such as a message box, is answered OK.
                    return DialogResult.OK;
                }, () =>
                {
                    frmLicenca Licenca = new frmLicenca();
                    Licenca.Show();
                    Button Gerar = Janelas.Campo<Button>(Licenca, "bGerarArquivo");
                    Janelas.Campo<TextBox>(Licenca, "tPesquisador").Text = "Ana";
                    Janelas.Campo<TextBox>(Licenca, "tOrientador").Text = "Bruno";
                    Janelas.Campo<TextBox>(Licenca, "tInstituicao").Text = "Univ";
                    Janelas.Campo<TextBox>(Licenca, "tDepartamento").Text = "Fisio";
                    // With the e-mail still empty, the generate button stays disabled even though
                    // the other four fields are filled.
                    Assert.False(Gerar.Enabled);
                    Janelas.Campo<TextBox>(Licenca, "tEmail").Text = "ana@exemplo";
                    Gerar.PerformClick();
                    Licenca.Close();

                    // The saved licence file brings the fields back when the form opens again.
                    Licenca = new frmLicenca();
                    Licenca.Show();
                    Assert.Equal("Ana", Janelas.Campo<TextBox>(Licenca, "tPesquisador").Text);
                    Assert.Equal("ana@exemplo", Janelas.Campo<TextBox>(Licenca, "tEmail").Text);
                    Licenca.Close();

                    // The request is no licence: the check refuses it for want of a serial.
                    frmLicenca.clLicenca Verificacao = new frmLicenca.clLicenca();
                    Assert.False(Verificacao.VerificarLicenca());
                    Assert.Equal(frmLicenca.clLicenca.e_TipoErro.SerialInexistente, Verificacao.TipoErro);
                }));

                // The file holds the request as encoded text. It is turned back into bytes and
                // decrypted with clLicenca's key and vector. This runs after SemLicenca has put
                // the earlier licence file back, and it needs only the saved request file.
                string Pedido = Criptografia.Descriptografar(Criptografia.ConverterStringEmBytes(File.ReadAllText(Arquivo)),
                    frmLicenca.clLicenca.ChaveCriptografia, frmLicenca.clLicenca.VetorCriptografia);
                Assert.Contains("Pesquisador: Ana" + Environment.NewLine, Pedido);
                Assert.Contains("Email: ana@exemplo" + Environment.NewLine, Pedido);
                // Only the label is checked, because the code's value isn't known to the test.
                Assert.Contains("Código: ", Pedido);
            }
            finally
            {
                Directory.Delete(Pasta, true);
            }
        }

        [Fact]
        public void SerialErradoNaoGravaLicenca()
        {
            bool Avisou = false;
            // Every dialog raised while the serial is checked counts as a warning. Avisou is
            // asserted after the run.
            SemLicenca(() => Janelas.Executar(F => { Avisou = true; return DialogResult.OK; }, () =>
            {
                frmDigitarSerial Digitar = new frmDigitarSerial();
                Digitar.Show();
                // The serial has the five-group shape but is wrong, so OK must not close the form.
                Janelas.Campo<TextBox>(Digitar, "tSerial").Text = "1AB2C-D3EF4-56789-01234-56789";
                Janelas.Campo<Button>(Digitar, "bOK").PerformClick();
                Assert.NotEqual(DialogResult.OK, Digitar.DialogResult);
                Digitar.Close();
                frmLicenca.clLicenca Licenca = new frmLicenca.clLicenca();
                Assert.False(Licenca.VerificarLicenca());
                // ArquivoInexistente shows that the wrong serial wrote no licence file at all.
                Assert.Equal(frmLicenca.clLicenca.e_TipoErro.ArquivoInexistente, Licenca.TipoErro);
            }));
            Assert.True(Avisou);
        }

        [Fact]
        public void VersoesListaCadaVersaoDaMaisNova()
        {
            Janelas.Executar(DialogResult.OK, () =>
            {
                frmVersoes Versoes = new frmVersoes();
                Versoes.Show();
                ListView Lista = Janelas.Campo<ListView>(Versoes, "listView1");
                // The groups fill in while the form loads, so the test waits for all ten. They are
                // ordered newest first: RC 4 at index 0 and Alfa 1 at index 9.
                Assert.True(Janelas.Esperar(() => Lista.Groups.Count == 10));
                Assert.StartsWith(Texto("versao") + " 2.0.0 RC 4", Lista.Groups[0].Header);
                Assert.StartsWith(Texto("versao") + " 2.0.0 Alfa 1", Lista.Groups[9].Header);
                // Even the oldest version must list at least one item with text.
                Assert.NotEmpty(Lista.Groups[9].Items[0].Text);
                Versoes.Close();
            });
        }

        [Fact]
        public void EmailComAnexoChegaAoServidorSmtp()
        {
            // Port 0 lets the operating system pick a free port, which is read back from
            // LocalEndpoint.
            TcpListener Servidor = new TcpListener(IPAddress.Loopback, 0);
            Servidor.Start();
            int Porta = ((IPEndPoint)Servidor.LocalEndpoint).Port;
            string Dados = null;
            // This is a minimal SMTP server. It greets with 220 and answers 250 to every command.
            // After DATA it collects lines until a lone dot, and it answers QUIT with 221. It runs
            // as a background thread so it can't keep the test process alive. Dados is written
            // here and read only after Executar returns.
            Thread Smtp = new Thread(() =>
            {
                using (TcpClient Cliente = Servidor.AcceptTcpClient())
                using (StreamReader Leitor = new StreamReader(Cliente.GetStream(), Encoding.ASCII))
                using (StreamWriter Escritor = new StreamWriter(Cliente.GetStream(), Encoding.ASCII) { AutoFlush = true, NewLine = "\r\n" })
                {
                    Escritor.WriteLine("220 localhost");
                    for (string Linha; (Linha = Leitor.ReadLine()) != null;)
                        if (Linha.StartsWith("DATA"))
                        {
                            Escritor.WriteLine("354 fim com .");
                            StringBuilder Corpo = new StringBuilder();
                            for (string L; (L = Leitor.ReadLine()) != "."; )
                                Corpo.AppendLine(L);
                            Dados = Corpo.ToString();
                            Escritor.WriteLine("250 ok");
                        }
                        else if (Linha.StartsWith("QUIT"))
                        {
                            Escritor.WriteLine("221 tchau");
                            break;
                        }
                        else
                            Escritor.WriteLine("250 ok");
                }
            }) { IsBackground = true };
            Smtp.Start();

            string Resultado = null;
            Janelas.Executar(DialogResult.OK, () =>
            {
                // Porta points the sender at the test server instead of the default port.
                EnviarEmails Email = new EnviarEmails { Porta = Porta };
                Email.SendComplete += (s, e) => Resultado = "enviado";
                Email.Erro += (s, Erro) => Resultado = Erro;
                Email.Enviar("127.0.0.1", "ana@exemplo", "Ana", "licenca@licencas.example", "Pedido", false,
                    "Pedido de Licenca", true, new MemoryStream(Encoding.ASCII.GetBytes("12 34 56")));
                // The wait ends when either SendComplete or Erro has set Resultado.
                Janelas.Esperar(() => Resultado != null);

                // Nothing listens any more: the error reaches Erro.
                Servidor.Stop();
                // The first result is kept before Resultado is cleared for the second send. Its
                // assertion comes after the second attempt, so the failing send still runs before
                // anything can throw.
                string Primeiro = Resultado;
                Resultado = null;
                Email.Enviar("127.0.0.1", "ana@exemplo", "Ana", "licenca@licencas.example", "Pedido", false,
                    "Pedido de Licenca", true, null);
                Janelas.Esperar(() => Resultado != null);
                Assert.Equal("enviado", Primeiro);
            });

            // After Executar returns, Resultado holds the second attempt's error text, which must
            // differ from "enviado".
            Assert.NotNull(Resultado);
            Assert.NotEqual("enviado", Resultado);
            // The stream goes out as an attachment named Licenca.txt, and its bytes appear
            // base64-encoded in the message body.
            Assert.Contains("Licenca.txt", Dados);
            Assert.Contains(Convert.ToBase64String(Encoding.ASCII.GetBytes("12 34 56")), Dados);
            Assert.Contains("Subject: Pedido de Licenca", Dados);
        }
    }
}
