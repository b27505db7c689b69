using System;
using System.Linq;
using System.Windows.Forms;
using CALTETEC.Classes.Calculos.Basicos.PicosVales;
using CALTETEC.Classes.ControleTreeNode;
using CALTETEC.Constantes;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Formularios.Experimento;
using Xunit;

namespace CALTETEC.Tests
{
    public class PrincipalTests
    {
        static double N(string Texto) => double.Parse(Texto, System.Globalization.CultureInfo.InvariantCulture);

        [Fact]
        public void ProjetoSinalAnaliseEPicosPelaJanelaPrincipal()
        {
            // 1 + 2 sin(2 pi 1.5 t) for ten seconds, sampled at 100 Hz: fifteen peaks of 3 and fifteen
            // troughs of -1.
            bool Cancelar = false;
            Cenario.Executar(Pasta => Cenario.EscreverSinal(Pasta, 10, 1000, t => 1 + 2 * Math.Sin(2 * Math.PI * 1.5 * t), t => 1), (Principal, Experimento, Sinais) =>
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
                Config.FrequenciaFaixa = 5;
                Config.CalcularPicos = true;
                Config.CalcularVales = true;
                Config.CalcularFrequenciaPicos = true;
                Janelas.Esperar(() => false, 300);
                string Erros = Cenario.Aceitar(Experimento, Picos);
                Assert.True(Picos.Estatus == Enumeracoes.e_EstatusCalculo.OK, Erros);

                var Linhas = Cenario.Resultados(Experimento, Picos);
                // Rows: peak, value, frequency label, frequency (Hz since the previous peak), a
                // gap, valley, value; the last peak has no next one.
                Assert.Equal(15, Linhas.Count);
                Assert.Equal(new[] { "P1", "F1", "V1" }, new[] { Linhas[0][0], Linhas[0][2], Linhas[0][5] });
                Assert.All(Linhas, L => Assert.InRange(N(L[1]), 2.99, 3.01));
                Assert.All(Linhas.Take(14), L => Assert.InRange(N(L[3]), 1.49, 1.52));
                Assert.All(Linhas, L => Assert.InRange(N(L[6]), -1.01, -0.99));

                // Sair, then Cancel at the project's save prompt: the analysis, whose own close
                // went through, closes; the program stays and a new analysis takes a calculation.
                Cancelar = true;
                Janelas.Campo<ToolStripMenuItem>(Principal, "maSair").PerformClick();
                Assert.True(Janelas.Esperar(() => !Cancelar && Experimento.IsDisposed));
                Janelas.Clicar(Janelas.Campo<Analises>(Principal, "_ManipularTreeNodeAnalises"), "cmsANovaAnalise_Click");
                Cenario.Adicionar(Principal, (frmExperimento)Principal.ActiveMdiChild, "mfBExperimento_Click");
            }, F =>
            {
                if (!Cancelar || F.Text != Idiomas.RetornaMensagem("titulosalvarprojeto", typeof(Gerais)))
                    return DialogResult.OK;
                Cancelar = false;
                return DialogResult.Cancel;
            });
        }

        [Fact]
        public void ValesComFrequenciaEmBpm()
        {
            Cenario.Executar(Pasta => Cenario.EscreverSinal(Pasta, 10, 1000, t => 1 + 2 * Math.Sin(2 * Math.PI * 1.5 * t)), (Principal, Experimento, Sinais) =>
            {
                clPicosVales Vales = (clPicosVales)Cenario.Adicionar(Principal, Experimento, "mfBPicosVales_Click");
                ctrlPicosVales Config = (ctrlPicosVales)Vales._Configuracoes;
                Config.NomeReferencia = Sinais.Text;
                Janelas.Esperar(() => false, 300);
                Config.FaixaAutomatica = true;
                Config.FrequenciaFaixa = 5;
                Config.CalcularPicos = false;
                Config.CalcularVales = true;
                Config.CalcularFrequenciaVales = true;
                Config.UnidadeFrequencia = Enumeracoes.e_UnidadeFrequencia.bpm;
                Janelas.Esperar(() => false, 300);
                Cenario.Aceitar(Experimento, Vales);

                var Linhas = Cenario.Resultados(Experimento, Vales);
                // The first sample (1 at 0 ms) is no valley: fifteen troughs, every 667 ms (90 bpm).
                Assert.Equal(15, Linhas.Count);
                Assert.Equal(new[] { "V1", "F1" }, new[] { Linhas[0][0], Linhas[0][2] });
                Assert.All(Linhas, L => Assert.InRange(N(L[1]), -1.01, -0.99));
                Assert.All(Linhas.Take(14), L => Assert.InRange(N(L[3]), 89, 91));
            });
        }
    }
}
