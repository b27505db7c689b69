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
            // A 5 Hz sine of amplitude 2 for two seconds, sampled every millisecond: ten peaks.
            Cenario.Executar(Pasta => Cenario.EscreverSinal(Pasta, 1, 2000, t => 2 * Math.Sin(2 * Math.PI * 5 * t), t => 1), (Principal, Experimento, Sinais) =>
            {
                Assert.Equal(Enumeracoes.e_EstatusCalculo.OK, Sinais.Estatus);

                clPicosVales Picos = (clPicosVales)Cenario.Adicionar(Principal, Experimento, "mfBPicosVales_Click");
                ctrlPicosVales Config = (ctrlPicosVales)Picos._Configuracoes;
                // A user's clicks, each one given time to take effect; the automatic band's
                // frequency must lie above the rate at which a peak falls below its running mean.
                Config.NomeReferencia = Sinais.Text;
                Janelas.Esperar(() => false, 300);
                Config.Canal = 1;
                Janelas.Esperar(() => false, 300);
                Config.FaixaAutomatica = true;
                Config.FrequenciaFaixa = 30;
                Config.CalcularPicos = true;
                Config.CalcularFrequenciaPicos = true;
                Janelas.Esperar(() => false, 300);
                string Erros = Cenario.Aceitar(Experimento, Picos);
                Assert.True(Picos.Estatus == Enumeracoes.e_EstatusCalculo.OK, Erros);

                var Linhas = Cenario.Resultados(Experimento, Picos);
                // Rows: peak, value, frequency label, frequency (Hz since the previous peak).
                Assert.Equal(10, Linhas.Count);
                Assert.All(Linhas, L => Assert.Equal("2.000", L[1]));
                Assert.All(Linhas.Skip(1), L => Assert.Equal("5.000", L[3]));
            });
        }

        [Fact]
        public void ValesComFrequenciaEmBpm()
        {
            Cenario.Executar(Pasta => Cenario.EscreverSinal(Pasta, 1, 2000, t => 2 * Math.Sin(2 * Math.PI * 5 * t)), (Principal, Experimento, Sinais) =>
            {
                clPicosVales Vales = (clPicosVales)Cenario.Adicionar(Principal, Experimento, "mfBPicosVales_Click");
                ctrlPicosVales Config = (ctrlPicosVales)Vales._Configuracoes;
                Config.NomeReferencia = Sinais.Text;
                Janelas.Esperar(() => false, 300);
                Config.FaixaAutomatica = true;
                Config.FrequenciaFaixa = 30;
                Config.CalcularPicos = false;
                Config.CalcularVales = true;
                Config.CalcularFrequenciaVales = true;
                Config.UnidadeFrequencia = Enumeracoes.e_UnidadeFrequencia.bpm;
                Janelas.Esperar(() => false, 300);
                Cenario.Aceitar(Experimento, Vales);

                var Linhas = Cenario.Resultados(Experimento, Vales);
                // The first sample starts the valley search and is listed first; then the ten
                // troughs, every 200 ms: 300 bpm.
                Assert.Equal(11, Linhas.Count);
                Assert.All(Linhas.Skip(1), L => Assert.Equal("-2.000", L[1]));
                Assert.All(Linhas.Skip(2), L => Assert.Equal("300.000", L[3]));
            });
        }
    }
}
