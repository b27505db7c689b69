using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CALTETEC.Classes.Calculos;
using System.Reflection;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Classes.Calculos.Basicos.Media;
using CALTETEC.Classes.Calculos.Forca.Contracao;
using Xunit;
using static CALTETEC.Constantes.Enumeracoes;

namespace CALTETEC.Tests
{
    public class ForcaTests
    {
        // Doses 1 nM .. 10 µM (log -9 .. -5), one each second from 1 s; each gives a transient
        // contraction of 10/(1+e^((-7-x)/0.5)) g over a 2 g baseline, back to baseline before the next.
        static readonly string[] Doses = { "1-n", "10-n", "100-n", "1-mu", "10-mu" };
        static double Resposta(double x) { return 10 / (1 + Math.Exp((-7 - x) / 0.5)); }

        static string SinalComDrogas(string Pasta)
        {
            var T = new StringBuilder("Version: 2.0\r\nDecimal Separator: .\r\n\r\n[CHANNEL0]\r\nTitle: Forca\r\nUnit: g\r\nZero Value Volts: 0.000\r\nValue Volts: 1.000\r\nGain: 1.000\r\n\r\n");
            for (int d = 0; d < Doses.Length; d++)
                T.Append("Time: " + (1000 * (d + 1)) + "\r\nDescription: Fenilefrina-" + Doses[d] + "-M\r\nDrug\r\n\r\n");
            T.Append("[CHANNEL1]\r\nTitle: Repouso\r\nUnit: g\r\nZero Value Volts: 0.000\r\nValue Volts: 1.000\r\nGain: 1.000\r\n\r\n");
            T.Append("[POINTS]\r\nInterval: 10.000 ms \tInterval: 10.000 ms\r\nTime: 0 ms \tTime: 0 ms\r\n");
            for (int i = 0; i < 600; i++)
            {
                int d = i / 100 - 1;
                double v = 2;
                if (d >= 0)
                    v += Resposta(d - 9) * Math.Pow(Math.Sin(Math.PI * (i % 100) / 100.0), 2);
                T.Append(v.ToString("0.000", CultureInfo.InvariantCulture) + " \t2.000\r\n");
            }
            string Arquivo = Path.Combine(Pasta, "sinal.aqd");
            File.WriteAllText(Arquivo, T.ToString());
            return Arquivo;
        }

        static double Numero(string s) { return double.Parse(s, CultureInfo.CurrentCulture); }

        [Fact]
        public void ContracaoRelativaComLinhaBasalESigmoide()
        {
            Cenario.Executar(SinalComDrogas, (Principal, Experimento, Sinais) =>
            {
                // Baseline: the mean of the resting channel 2, shown by a second signal view.
                var Repouso = (clExperimento)Cenario.Adicionar(Principal, Experimento, "mfBExperimento_Click");
                var Escolha = (ctrlExperimento)Repouso._Configuracoes;
                typeof(ctrlExperimento).GetMethod("ProcessarExperimento", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Escolha, new object[] { "sinal.aqd" });
                Janelas.Campo<ListView>(Escolha, "lCanais").Items[1].Checked = true;
                Cenario.Aceitar(Experimento, Repouso);
                var Basal = Cenario.Adicionar(Principal, Experimento, "mfBMedia_Click");
                ((ctrlMedia)Basal._Configuracoes).Referencia = Repouso.Text;
                ((ctrlMedia)Basal._Configuracoes).Canal = 2;
                string Erros = Cenario.Aceitar(Experimento, Basal);
                Assert.True(Basal.Estatus == e_EstatusCalculo.OK, Erros);

                var c = Cenario.Adicionar(Principal, Experimento, "mfForcaContracao_Click");
                var Config = (ctrlContracao)c._Configuracoes;
                Config.Referencia = Sinais.Text;
                Config.Canal = 1;
                Config.TipoContracao = clContracao.e_TiposContracao.Relativa;
                Config.NomeReferenciaCurvaControle = Sinais.Text;
                Config.CanalCurvaControle = 1;
                Config.UsarLinhaBasal = true;
                Config.NomeLinhaBasal = Basal.Text;
                Erros = Cenario.Aceitar(Experimento, c);
                Assert.True(c.Estatus == e_EstatusCalculo.OK, Erros);

                var L = Cenario.Resultados(Experimento, c);
                Console.WriteLine(string.Join("\n", L.Select(l => string.Join(" | ", l))));
                double Maximo = 2 + Resposta(-5);
                Assert.Equal(2, Numero(L[0][1]), 3);
                Assert.Equal(Maximo, Numero(L[1][1]), 2);
                for (int d = 0; d < Doses.Length; d++)
                {
                    string[] Linha = L[5 + d];
                    Assert.StartsWith("Fenilefrina", Linha[0]);
                    Assert.Equal(d - 9, Numero(Linha[1]), 2);
                    double Esperado = Resposta(d - 9) * 100 / (Maximo - 2);
                    Assert.InRange(Numero(Linha[2]), Esperado - 0.1, Esperado + 0.1);
                    Assert.InRange(Numero(Linha[3]), Esperado - 1, Esperado + 1);
                }
            });
        }
    }
}
