using CALTETEC.Formularios;
using Xunit;

namespace CALTETEC.Tests
{
    public class LicencaTests
    {
        [Fact]
        public void SemArquivoDeLicencaAVerificacaoRecusa()
        {
            frmLicenca.clLicenca Licenca = new frmLicenca.clLicenca();

            Assert.False(Licenca.VerificarLicenca());
            Assert.Equal(frmLicenca.clLicenca.e_TipoErro.ArquivoInexistente, Licenca.TipoErro);
        }
    }
}
