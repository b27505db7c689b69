/*
 * Collects a researcher's details into a clLicenca, lets the user export them as an encrypted text
 * file or send them by e-mail, and stores the same encrypted record in a file in the Windows
 * system directory. The two export buttons stay disabled until clLicenca.Validar reports all five
 * fields filled. Each edit copies every box into the clLicenca, except while frmLicenca_Load fills
 * the boxes from a stored record. The nested clLicenca also checks a stored serial. That check has
 * three parts: pairs derived from the first Ethernet adapter's address, an alternating-sum check,
 * a weighted check digit and an optional expiry date.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Security.Permissions;

using Microsoft.Win32;

namespace CALTETEC.Formularios
{
    public partial class frmLicenca : Form
    {
        /// <summary>
        /// Parameterless delegate used only to route the button handlers through Control.Invoke,
        /// which runs the target synchronously on the UI thread.
        /// </summary>
        private delegate void RetornarChaveHandler();

        /// <summary>
        /// Holds the form's current field values and does all building, encrypting, saving and
        /// loading of the license record.
        /// </summary>
        private clLicenca _Licenca;
        /// <summary>
        /// True only while frmLicenca_Load copies stored values into the text boxes, so the
        /// TextChanged handler does not write them back mid-load.
        /// </summary>
        private bool _Carregando;

        public frmLicenca()
        {
            InitializeComponent();
            _Licenca = new clLicenca();
            // Both export buttons start disabled; they are re-enabled only by Validar, in the
            // TextChanged handler or after a successful load.
            bEnviar.Enabled = bGerarArquivo.Enabled = false;
        }

        private void bCancelar_Click(object sender, EventArgs e)
        {
            this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.Close();
        }

        private void bGerarArquivo_Click(object sender, EventArgs e)
        {
            this.Invoke(new RetornarChaveHandler(GerandoArquivo));
        }
        /// <summary>
        /// Encrypts the full record, including the machine code and serial, and writes it as text
        /// to a file the user picks. Only after that write succeeds is the record also saved to the
        /// system-directory file via Salvar. Cancelling the dialog writes nothing.
        /// </summary>
        private void GerandoArquivo()
        {
            byte[] vBytes;

            lock (_Licenca)
            {
                lock (_Licenca)
                {
                    // GerarString also refreshes _Codigo from the current machine, so the call
                    // updates state even though its text is discarded.
                    _Licenca.GerarString(false);
                }
                vBytes = Classes.Criptografia.Criptografia.CriptografarParaByte(_Licenca.GerarString(true),
                    clLicenca.ChaveCriptografia,
                    clLicenca.VetorCriptografia);

                SaveFileDialog vDialog = new SaveFileDialog();
                vDialog.Filter = "Arquivo Texto (*.txt)|*.txt";
                if (vDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    System.IO.FileStream vFile = null;
                    System.IO.StreamWriter vWriter = null;
                    try
                    {
                        vFile = new System.IO.FileStream(vDialog.FileName, System.IO.FileMode.Create);
                        vWriter = new System.IO.StreamWriter(vFile);
                        vWriter.WriteLine(Classes.Criptografia.Criptografia.ConverterByteEmString(vBytes));
                        vWriter.Flush();
                        MessageBox.Show("Arquivo salvo com êxito...", "Salvar Arquivo", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        // Runs only if every preceding write in the try block succeeded; an
                        // exception jumps to the catch and skips it.
                        _Licenca.Salvar();
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show("Ocorreu um erro:\r\n\r\n" + ex.ToString(), "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }

                    // Writer and stream are closed outside the try so they are released whether or
                    // not writing threw.
                    if (vWriter != null)
                    {
                        vWriter.Close();
                        vWriter.Dispose();
                    }
                    vWriter = null;

                    if (vFile != null)
                    {
                        vFile.Close();
                        vFile.Dispose();
                    }
                    vFile = null;
                }
                vDialog.Dispose();
                vDialog = null;
            }
        }

        /// <summary>
        /// Shared by all five text boxes, so any edit re-copies every field. A whitespace-only
        /// entry is stored as empty by the trimming setters, which keeps Validar false.
        /// </summary>
        private void tOrientador_TextChanged(object sender, EventArgs e)
        {
            if (!_Carregando)
            {
                _Licenca.Departamento = tDepartamento.Text;
                _Licenca.Email = tEmail.Text;
                _Licenca.Instituicao = tInstituicao.Text;
                _Licenca.Orientador = tOrientador.Text;
                _Licenca.Pesquisador = tPesquisador.Text;
            }

            // Runs even during load, where it reflects the values just read from the stored
            // record.
            bEnviar.Enabled = bGerarArquivo.Enabled = _Licenca.Validar();
        }

        private void bEnviar_Click(object sender, EventArgs e)
        {
            this.Invoke(new RetornarChaveHandler(Enviando));
        }
        /// <summary>
        /// Builds two versions of the record. The plain text without code and serial is sent with
        /// the e-mail address and researcher name to the Enviando dialog. The encrypted full record
        /// goes as a stream of ASCII bytes of its string form. The record is saved locally only
        /// when that dialog returns OK.
        /// </summary>
        private void Enviando()
        {
            string vString;
            byte[] vBytes;

            lock (_Licenca)
            {
                vString = "";
                lock (_Licenca)
                {
                    vString = _Licenca.GerarString(false);
                }

                vBytes = Encoding.ASCII.GetBytes(Classes.Criptografia.Criptografia.ConverterByteEmString(
                    Classes.Criptografia.Criptografia.CriptografarParaByte(_Licenca.GerarString(true),
                    clLicenca.ChaveCriptografia,
                    clLicenca.VetorCriptografia)));

                EnviarEmailLicenca.Enviando vEnvia = new global::EnviarEmailLicenca.Enviando(vString,
                    tEmail.Text, tPesquisador.Text, new System.IO.MemoryStream(vBytes));
                if (vEnvia.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    _Licenca.Salvar();
                }
            }
        }

        /// <summary>
        /// Fills the boxes from the stored record if one exists; the _Carregando flag keeps the
        /// resulting TextChanged events from writing back.
        /// </summary>
        private void frmLicenca_Load(object sender, EventArgs e)
        {
            if (_Licenca.Carregar())
            {
                _Carregando = true;

                tPesquisador.Text = _Licenca.Pesquisador;
                tOrientador.Text = _Licenca.Orientador;
                tInstituicao.Text = _Licenca.Instituicao;
                tDepartamento.Text = _Licenca.Departamento;
                tEmail.Text = _Licenca.Email;
                bEnviar.Enabled = bGerarArquivo.Enabled = _Licenca.Validar();
            }
            // Cleared unconditionally, so it is also false when no record was found and it was
            // never set.
            _Carregando = false;
        }

        /// <summary>
        /// License record: five contact fields, a machine-derived code, a serial and the expiry
        /// date computed from it. It persists to a file in the system directory, encrypted with the
        /// key and vector constants below.
        /// </summary>
        public class clLicenca
        {
            internal const string ChaveCriptografia = "YOUR_KEY";
            internal const string VetorCriptografia = "YOUR_IV_";

            private string _Pesquisador;
            private string _Orientador;
            private string _Instituicao;
            private string _Departamento;
            private string _Email;
            private string _Codigo;
            private string _Serial;

            private DateTime _DataExpira;

            /// <summary>
            /// Result of the last VerificarLicenca or VerificandoSerial call; SemErro when the
            /// checks passed.
            /// </summary>
            private e_TipoErro _TipoErro;
            public enum e_TipoErro
            {
                SemErro,
                ArquivoInexistente,
                SerialInexistente,
                SerialInvalido,
                LicencaExpirou
            }

            public clLicenca()
            {
                Limpar();
            }

            /// <summary>
            /// All five contact setters share one rule: null is ignored and keeps the old value.
            /// Any other changed value is stored trimmed, so the fields are never null after
            /// Limpar.
            /// </summary>
            public string Pesquisador
            {
                get { return _Pesquisador; }
                set
                {
                    if (value != null && _Pesquisador != value)
                        _Pesquisador = value.Trim();
                }
            }
            public string Orientador
            {
                get { return _Orientador; }
                set
                {
                    if (value != null && _Orientador != value)
                        _Orientador = value.Trim();
                }
            }
            public string Instituicao
            {
                get { return _Instituicao; }
                set
                {
                    if (value != null && _Instituicao != value)
                        _Instituicao = value.Trim();
                }
            }
            public string Departamento
            {
                get { return _Departamento; }
                set
                {
                    if (value != null && _Departamento != value)
                        _Departamento = value.Trim();
                }
            }
            public string Email
            {
                get { return _Email; }
                set
                {
                    if (value != null && _Email != value)
                        _Email = value.Trim();
                }
            }
            /// <summary>
            /// Codigo and Serial are stored as given, without trimming, unlike the contact fields.
            /// </summary>
            public string Codigo
            {
                get { return _Codigo; }
                set { _Codigo = value; }
            }
            public string Serial
            {
                get { return _Serial; }
                set { _Serial = value; }
            }

            public e_TipoErro TipoErro
            {
                get { return _TipoErro; }
            }
            /// <summary>
            /// Stays at the default DateTime from Limpar unless VerificandoSerial computed an
            /// expiry.
            /// </summary>
            public DateTime DataExpira
            {
                get { return _DataExpira; }
            }

            /// <summary>
            /// Returns the physical address of the first Ethernet interface in enumeration order as
            /// hex text, or "" if none exists or enumeration throws. A shorter non-empty result is
            /// left-padded with F to 12 characters; for example, a 10-character value 0011223344
            /// becomes FF0011223344.
            /// </summary>
            private string RetornarChave()
            {
                string vChave = "";
                try
                {
                    NetworkInterface[] vArrayNetworkInterface = NetworkInterface.GetAllNetworkInterfaces();
                    for (int i = 0; i < vArrayNetworkInterface.Length; i++)
                    {
                        if (vArrayNetworkInterface[i].NetworkInterfaceType == NetworkInterfaceType.Ethernet)
                        {
                            vChave = vArrayNetworkInterface[i].GetPhysicalAddress().ToString();
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show("Erro ao retornar chave.\r\n\r\n" + ex.ToString(), "Erro", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }

                if (vChave.Length > 0 && vChave.Length < 12)
                {
                    while (vChave.Length != 12)
                        vChave = "F" + vChave;
                }
                return vChave;
            }
            /// <summary>
            /// Produces one labelled line per field, the same labels Carregar parses back. Every
            /// call recomputes _Codigo from this machine, so a code loaded from a file is replaced
            /// by the current one. Code and serial lines are appended only when MostrarCodigo is
            /// true.
            /// </summary>
            public string GerarString(bool MostrarCodigo)
            {
                _Codigo = Inverter(RetornarChave());
                StringBuilder vSB = new StringBuilder();

                vSB.AppendLine("Pesquisador: " + _Pesquisador);
                vSB.AppendLine("Orientador: " + _Orientador);
                vSB.AppendLine("Instituição: " + _Instituicao);
                vSB.AppendLine("Departamento: " + _Departamento);
                vSB.AppendLine("Email: " + _Email);
                if (MostrarCodigo)
                {
                    vSB.AppendLine("Código: " + _Codigo);
                    vSB.AppendLine("Serial: " + _Serial);
                }

                return vSB.ToString();
            }

            /// <summary>
            /// True only when all five contact fields are non-empty; code and serial are not
            /// checked.
            /// </summary>
            public bool Validar()
            {
                return _Pesquisador != "" && _Orientador != "" && _Instituicao != "" && _Departamento != "" && _Email != "";
            }

            /// <summary>
            /// Sets TipoErro in order: record file missing gives ArquivoInexistente; a loaded
            /// record with no serial gives SerialInexistente. Otherwise VerificandoSerial decides.
            /// Returns whether the final state is SemErro.
            /// </summary>
            public bool VerificarLicenca()
            {
                string vDir = Environment.SystemDirectory;
                _TipoErro = e_TipoErro.SemErro;

                if (!vDir.EndsWith("\\"))
                    vDir += "\\";

                if (!System.IO.File.Exists(vDir + "sys24.dll"))
                {
                    _TipoErro = e_TipoErro.ArquivoInexistente;
                }
                else
                {
                    Carregar();
                    if (_Serial == "")
                        _TipoErro = e_TipoErro.SerialInexistente;
                    else
                        VerificandoSerial();
                }

                return this._TipoErro == e_TipoErro.SemErro;
            }

            /// <summary>
            /// Returns true when the record file is absent or was deleted, and false only when
            /// deletion throws.
            /// </summary>
            public static bool RemoverLicenca()
            {
                string vDir = Environment.SystemDirectory;
                if (!vDir.EndsWith("\\"))
                    vDir += "\\";

                if (System.IO.File.Exists(vDir + "sys24.dll"))
                {
                    try
                    {
                        System.IO.File.Delete(vDir + "sys24.dll");
                    }
                    catch { return false; }
                }

                return true;
            }

            /// <summary>
            /// Only a 12-character code is transformed; anything else, including "", is returned
            /// unchanged. Each hex pair becomes 255 minus its value in hex. For example, 0A (10)
            /// gives f5, F0 (240) gives f and is padded to 0f, and FA (250) gives 5 and is padded
            /// to 50. The result is uppercased.
            /// </summary>
            private string Inverter(string Codigo)
            {
                if (Codigo.Length == 12)
                {
                    string vIntervertido = "";
                    string vHex = "";
                    int vRepete = 0;

                    for (int i = 0; i < Codigo.Length; i += 2)
                    {
                        vRepete = Int32.Parse(Codigo.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
                        vHex = Convert.ToString(255 - vRepete, 16);
                        if (vHex.Length != 2)
                        {
                            // Se o código for 0xF0 é necessário colocar 0 na frente
                            // se o código for 0xF na frente 0 na trás, em todo os outros é na trás
                            if (vRepete == 240)
                                vHex = "0" + vHex;
                            else
                                vHex = vHex + "0";
                        }
                        vIntervertido += vHex;

                    }
                    Codigo = vIntervertido.ToUpper();
                }
                return Codigo;
            }

            /// <summary>
            /// Validates _Serial for this machine and sets TipoErro and, in one case, DataExpira.
            /// After removing dashes and spaces it must be 25 characters. The 19 leading characters
            /// interleave seven check characters, at positions 0, 3, …, 18, with two-character
            /// groups matching the camouflaged inverted machine code. Position 19 is a check digit,
            /// and positions 20–24 encode the expiry.
            /// </summary>
            public void VerificandoSerial()
            {
                _TipoErro = e_TipoErro.SemErro;
                int vDia = 0;
                int vAno = 0;
                int vCDia = 0;
                int vXDia = 0;

                string vSerial = _Serial.Replace("-", "").Replace(" ", "");
                if (vSerial.Length != 25)
                    _TipoErro = e_TipoErro.SerialInvalido;
                else
                {
                    string vPcd = CamuflarLetras(Inverter(RetornarChave()));

                    int vCont = 0;
                    // Compares groups at 1–2, 4–5, …, 16–17 against successive pairs of vPcd; with
                    // a 12-character vPcd the loop stops after six pairs.
                    for (int i = 1; i < vSerial.Length; i += 3)
                    {
                        if (vSerial.Substring(i, 2) != vPcd.Substring(vCont, 2))
                        {
                            _TipoErro = e_TipoErro.SerialInvalido;
                            return;
                        }
                        vCont += 2;
                        if (vCont >= vPcd.Length)
                            break;
                    }

                    int vInt1 = CaracterNumero(vSerial.Substring(0, 1));        //1a. Posição
                    int vInt2 = CaracterNumero(vSerial.Substring(3, 1));        //4a. Posição
                    int vInt3 = CaracterNumero(vSerial.Substring(6, 1));        //7a. Posição
                    int vInt4 = CaracterNumero(vSerial.Substring(9, 1));        //10a. Posição
                    int vInt5 = CaracterNumero(vSerial.Substring(12, 1));        //13a. Posição
                    int vInt6 = CaracterNumero(vSerial.Substring(15, 1));        //16a. Posição
                    int vInt7 = CaracterNumero(vSerial.Substring(18, 1));        //19a. Posição

                    // Alternating sum of the seven check characters must be 7; for example values
                    // 7,0,0,0,0,0,0 or 9,2,0,0,0,0,0 both pass.
                    int vTotal = vInt1 - vInt2 + vInt3 - vInt4 + vInt5 - vInt6 + vInt7;
                    if (vTotal != 7)
                        _TipoErro = e_TipoErro.SerialInvalido;
                    else
                    {
                        string vDigitos = GerarDigitos(vSerial.Substring(0, 19));
                        if (vDigitos != vSerial.Substring(19, 1))
                            _TipoErro = e_TipoErro.SerialInvalido;
                        else
                        {
                            // Position 20 is the month, 21 the year offset from 2000, 22 a flag,
                            // and 23–24 a base-16 day count; for example characters 1 and 4 give
                            // 1*16+4 = 20 days.
                            vCDia = CaracterNumero(vSerial.Substring(20, 1));
                            vAno = CaracterNumero(vSerial.Substring(21, 1)) + 2000;
                            vDia = CaracterNumero(vSerial.Substring(22, 1));
                            vXDia = CaracterNumero(vSerial.Substring(23, 1)) * 16 + CaracterNumero(vSerial.Substring(24, 1));

                            // Only a flag below 8 computes an expiry; any other flag leaves
                            // TipoErro at SemErro and DataExpira unchanged.
                            if (vDia < 8)
                            {
                                DateTime vDt = new DateTime(vAno, vCDia, 1);
                                // Moves to the last day of the encoded month, then adds the day
                                // count; for month 3 with count 20 that is 20 days after the last
                                // day of March.
                                vDt = vDt.AddMonths(1).AddDays(-1);
                                vDt = vDt.AddDays(vXDia);
                                _DataExpira = vDt;

                                if (DateTime.Now > vDt)
                                    _TipoErro = e_TipoErro.LicencaExpirou;
                            }
                        }
                    }
                }
            }
            /// <summary>
            /// Maps hex digits A–F to the letters CaracterNumero reads back. F becomes Y before E
            /// becomes F, so an E's F is not turned into Y; for example E5F0 becomes F5Y0.
            /// </summary>
            internal static string CamuflarLetras(string Serial)
            {
                Serial = Serial.ToUpper();
                string vCamufla = Serial.Replace("A", "H");
                vCamufla = vCamufla.Replace("B", "K");
                vCamufla = vCamufla.Replace("C", "X");
                vCamufla = vCamufla.Replace("D", "M");
                vCamufla = vCamufla.Replace("F", "Y");
                vCamufla = vCamufla.Replace("E", "F");

                return vCamufla;
            }

            /// <summary>
            /// Weighted mod-11 check digit over the first 19 characters, using weights 10 down to 2
            /// then 11 down to 2. A remainder below 2 gives 0, otherwise 11 minus it, so the result
            /// is always one digit: a sum of 100 leaves 1 and gives 0, a sum of 105 leaves 6 and
            /// gives 5.
            /// </summary>
            private string GerarDigitos(string Valores)
            {
                int[] vPeso = new int[] { 10, 9, 8, 7, 6, 5, 4, 3, 2, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 };

                int vVal = 0;
                int vSoma = 0;
                int vModulo = 0;

                for (int i = 0; i < vPeso.Length; i++)
                {
                    vVal = CaracterNumero(Valores.Substring(i, 1));

                    vSoma += vVal * vPeso[i];


                }
                vModulo = vSoma % 11;
                if (vModulo < 2)
                    vModulo = 0;
                else
                    vModulo = 11 - vModulo;
                return vModulo.ToString();

            }

            /// <summary>
            /// Inverse of CamuflarLetras: H, K, X, M, F and Y stand for 10–15. Any other text is
            /// parsed as a decimal integer, so an unmapped letter makes Int32.Parse throw.
            /// </summary>
            private int CaracterNumero(string Caracter)
            {
                switch (Caracter)
                {
                    case "H":
                        return 10;
                    case "K":
                        return 11;
                    case "X":
                        return 12;
                    case "M":
                        return 13;
                    case "F":
                        return 14;
                    case "Y":
                        return 15;
                    default:
                        return Int32.Parse(Caracter);
                }
            }

            /// <summary>
            /// Writes the encrypted full record, code and serial included, to the system-directory
            /// file, replacing any existing one. Because the record comes from GerarString(true),
            /// the code saved is the current machine's. Any exception while opening or writing is
            /// caught and discarded, so the caller gets no indication of failure.
            /// </summary>
            public void Salvar()
            {
                string vString = "";
                vString = Classes.Criptografia.Criptografia.ConverterByteEmString(
                    Classes.Criptografia.Criptografia.CriptografarParaByte(GerarString(true),
                    ChaveCriptografia,
                    VetorCriptografia));
                System.IO.FileStream vArquivo = null;
                System.IO.StreamWriter vSW = null;
                try
                {
                    string vDir = Environment.SystemDirectory;
                    if (!vDir.EndsWith("\\"))
                        vDir += "\\";

                    vArquivo = new System.IO.FileStream(vDir + "sys24.dll", System.IO.FileMode.Create);
                    vSW = new System.IO.StreamWriter(vArquivo);
                    vSW.WriteLine(vString);
                }
                catch
                {
                }

                if (vSW != null)
                {
                    vSW.Flush();
                    vSW.Close();
                    vSW.Dispose();
                }

                if (vArquivo != null)
                {
                    vArquivo.Close();
                    vArquivo.Dispose();
                }
                vSW = null;
                vArquivo = null;
            }
            /// <summary>
            /// Clears all fields first, so values missing from the file end up as "". Returns true
            /// only when the file exists. The decrypted text has NUL characters stripped and is
            /// split into non-empty lines. Each line is matched by its lowercased label prefix, and
            /// the label is removed with an exact-case Replace before trimming.
            /// </summary>
            public bool Carregar()
            {
                bool vReturn = false;
                Limpar();
                string vDir = Environment.SystemDirectory;
                if (!vDir.EndsWith("\\"))
                    vDir += "\\";

                if (System.IO.File.Exists(vDir + "sys24.dll"))
                {
                    System.IO.StreamReader vAlgo = new System.IO.StreamReader(vDir + "sys24.dll");
                    byte[] vBytes = Classes.Criptografia.Criptografia.ConverterStringEmBytes(vAlgo.ReadToEnd());
                    string vFormatado = Classes.Criptografia.Criptografia.Descriptografar(vBytes,
                        ChaveCriptografia,
                        VetorCriptografia).Replace("\0", "");
                    string[] vDatasDeFecho = vFormatado.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.RemoveEmptyEntries);
                    for (int i = 0; i < vDatasDeFecho.Length; i++)
                    {
                        // The pesquisador prefix is matched without the trailing space that the
                        // other labels require.
                        if (vDatasDeFecho[i].ToLower().StartsWith("pesquisador:"))
                            _Pesquisador = vDatasDeFecho[i].Replace("Pesquisador: ", "").Trim();
                        else if (vDatasDeFecho[i].ToLower().StartsWith("orientador: "))
                            _Orientador = vDatasDeFecho[i].Replace("Orientador: ", "").Trim();
                        else if (vDatasDeFecho[i].ToLower().StartsWith("instituição: "))
                            _Instituicao = vDatasDeFecho[i].Replace("Instituição: ", "").Trim();
                        else if (vDatasDeFecho[i].ToLower().StartsWith("departamento: "))
                            _Departamento = vDatasDeFecho[i].Replace("Departamento: ", "").Trim();
                        else if (vDatasDeFecho[i].ToLower().StartsWith("email: "))
                            _Email = vDatasDeFecho[i].Replace("Email: ", "").Trim();
                        else if (vDatasDeFecho[i].ToLower().StartsWith("código: "))
                            _Codigo = vDatasDeFecho[i].Replace("Código: ", "").Trim();
                        else if (vDatasDeFecho[i].ToLower().StartsWith("serial: "))
                            _Serial = vDatasDeFecho[i].Replace("Serial: ", "").Trim();
                    }

                    vAlgo.Close();
                    vAlgo.Dispose();
                    vAlgo = null;
                    vBytes = null;
                    vDatasDeFecho = null;
                    vReturn = true;
                }

                return vReturn;
            }

            /// <summary>
            /// Resets every field to "" and the expiry to the default DateTime; TipoErro is left as
            /// it was.
            /// </summary>
            public void Limpar()
            {
                _Pesquisador = "";
                _Orientador = "";
                _Instituicao = "";
                _Departamento = "";
                _Email = "";
                _Codigo = "";
                _Serial = "";
                _DataExpira = new DateTime();
            }
        }
    }
}
