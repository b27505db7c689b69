using System;
using System.Windows.Forms;
using CALTETEC.Classes;
using CALTETEC.Formularios;

namespace CALTETEC
{
    static class Program
    {
        /// <summary>
        /// "PS", "CS" and "RVL" are the arguments UsoGeral.Restartar passes to the elevated
        /// instance; any other first argument is a project file (.prjanc) to open.
        /// </summary>
        [STAThread]
        static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            string Argumento = args.Length > 0 ? args[0] : "";
            switch (Argumento)
            {
                case "PS":
                    Application.Run(new frmLicenca());
                    return;
                case "CS":
                    Application.Run(new frmDigitarSerial());
                    return;
                case "RVL":
                    frmLicenca.clLicenca.RemoverLicenca();
                    return;
            }

            UsoGeral.VerificarCursors();
            UsoGeral.VerificarTexturas();
            UsoGeral.VerficarContent();

            if (!new frmLicenca.clLicenca().VerificarLicenca())
            {
                SolicitarLicenca();
                return;
            }

            frmLogin Login = new frmLogin();
            if (Login.ShowDialog() == DialogResult.OK)
            {
                frmPrincipal Principal = new frmPrincipal(Argumento, Login.Conexao, Login.ArquivoLog);
                // Disposed once its connection and log are taken, so that its retry timer stops.
                Login.Dispose();
                Application.Run(Principal);
            }
        }

        /// <summary>
        /// Offers to request or type a serial, as frmLogin does, restarting the program for it.
        /// </summary>
        internal static void SolicitarLicenca()
        {
            switch (new frmSolicitarDigitarSerial().ShowDialog())
            {
                case DialogResult.OK:
                    UsoGeral.Restartar(UsoGeral.e_Restartar.SolicitarSerial);
                    break;
                case DialogResult.Yes:
                    UsoGeral.Restartar(UsoGeral.e_Restartar.DigitarSerial);
                    break;
            }
        }
    }
}
