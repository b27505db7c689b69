using System;
using System.Linq;
using CALTETEC.Classes.Calculos.Basicos.PicosVales;
using CALTETEC.Constantes;
using Xunit;

namespace CALTETEC.Tests
{
    public class PrincipalTests
    {
        [Fact]
        public void ProjetoSinalAnaliseEPicosPelaJanelaPrincipal()
        {
            // A 5 Hz sine for one second: five peaks.
            Cenario.Executar(Pasta => Cenario.EscreverSinal(Pasta, 10, 100, t => Math.Sin(2 * Math.PI * 5 * t), t => 1), (Principal, Experimento, Sinais) =>
            {
                Assert.Equal(Enumeracoes.e_EstatusCalculo.OK, Sinais.Estatus);

                clPicosVales Picos = (clPicosVales)Cenario.Adicionar(Principal, Experimento, "mfBPicosVales_Click");
                ctrlPicosVales Config = (ctrlPicosVales)Picos._Configuracoes;
                Config.NomeReferencia = Sinais.Text;
                Config.Canal = 1;
                Config.CalcularPicos = true;
                string Erros = Cenario.Aceitar(Experimento, Picos);
                Assert.True(Picos.Estatus == Enumeracoes.e_EstatusCalculo.OK, Erros);

                var Linhas = Cenario.Resultados(Experimento, Picos);
                Console.WriteLine(string.Join("|", Linhas.Select(L => string.Join(",", L))));
                Assert.Equal(5, Linhas.Count(L => L[0].StartsWith("P")));
            });
        }
    }
}
