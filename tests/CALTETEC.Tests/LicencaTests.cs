using CALTETEC.Formularios;
using Xunit;

namespace CALTETEC.Tests
{
    // Shares a collection with the tests that write the licence file, so they never run at once.
    [Collection("Licenca")]
    public class LicencaTests
    {
        [Fact]
        public void SemArquivoDeLicencaAVerificacaoRecusa()
        {
            LoginTests.SemLicenca(() =>
            {
                frmLicenca.clLicenca Licenca = new frmLicenca.clLicenca();

                Assert.False(Licenca.VerificarLicenca());
                Assert.Equal(frmLicenca.clLicenca.e_TipoErro.ArquivoInexistente, Licenca.TipoErro);
            });
        }
    }
}
