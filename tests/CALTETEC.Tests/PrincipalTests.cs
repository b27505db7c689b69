using System;
using System.IO;
using System.Windows.Forms;
using CALTETEC.Classes.Projeto;
using CALTETEC.Formularios;
using Xunit;

namespace CALTETEC.Tests
{
    public class PrincipalTests
    {
        [Fact]
        public void ProjetoSinalAnaliseEPicosPelaJanelaPrincipal()
        {
            string Pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Pasta);

            Janelas.Executar(F =>
            {
                Console.WriteLine("modal: " + F.GetType().Name + " '" + F.Text + "' " + F.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(F));
                if (F is frmProjeto)
                {
                    Janelas.Clicar(F, "bSalvar_Click");
                    return DialogResult.None;
                }
                if (F.GetType().Name == "DialogForm")
                    return Janelas.Arquivo(F, Pasta + "\\estudo.prjanc");
                return DialogResult.OK;
            }, () =>
            {
                frmPrincipal Principal = new frmPrincipal("", null, null);
                Principal.Show();
                Janelas.Clicar(Principal, "maNovoProjeto_Click");
                DadosProjetos Projeto = Janelas.Campo<DadosProjetos>(Principal, "_ProjetoAberto");
                Assert.NotNull(Projeto);
                Assert.True(File.Exists(Path.Combine(Pasta, "estudo", "estudo.prjanc")));
                Principal.Dispose();
            });
        }
    }
}
