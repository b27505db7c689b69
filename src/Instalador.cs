/*
 * Installer hook that, after uninstall, removes the program's registry key from under a fixed
 * parent key in HKEY_LOCAL_MACHINE\Software. It first checks each level by case-insensitive name.
 */
using System;
using System.Configuration.Install;
using Microsoft.Win32;
using System.ComponentModel;

namespace CALTETEC
{
    [RunInstaller(true)]
    public partial class Instalador : Installer
    {
        const string c_NomePrograma = "CALTETEC";

        public Instalador()
        {
            InitializeComponent();
        }

        private void Installer1_AfterUninstall(object sender, InstallEventArgs e)
        {
            RegistryKey r = Registry.LocalMachine.OpenSubKey("Software", true);
            string[] l = r.GetSubKeyNames();

            if (ExisteChave(l, "DRAMEVAN Projetos"))
            {
                r = Registry.LocalMachine.OpenSubKey(@"Software\DRAMEVAN Projetos", true);
                l = r.GetSubKeyNames();

                if (ExisteChave(l, c_NomePrograma))
                {
                    // DeleteSubKey throws if the key still has subkeys. Any exception here is
                    // swallowed, and the key is left in place.
                    try
                    {
                        RegistryKey r2 = r.OpenSubKey(c_NomePrograma);
                        r.DeleteSubKey(c_NomePrograma);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Linear scan comparing lower-cased names, since registry key names are case-insensitive.
        /// An empty array returns false.
        /// </summary>
        private bool ExisteChave(string[] Chaves, string Chave)
        {
            foreach (string s in Chaves)
                if (s.ToLower() == Chave.ToLower())
                    return true;

            return false;
        }
    }
}
