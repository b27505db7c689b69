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
using System.Collections.Generic;
using CALTETEC.Classes.Calculos.Basicos.Faixa;
using CALTETEC.Classes.Calculos.Basicos.PicosVales;
using CALTETEC.Classes.Calculos.Basicos.TPTR;
using CALTETEC.Classes.Calculos.Ferramentas.Comparar;
using CALTETEC.Classes.Calculos.Forca.Contracao;
using CALTETEC.Classes.ControleTreeNode;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Interfaces;
using CALTETEC.Constantes;
using CALTETEC.Constantes.Idiomas;
using Xunit;
using static CALTETEC.Constantes.Enumeracoes;

namespace CALTETEC.Tests
{
    public class ForcaTests
    {
        // Two segments, from 0 s and from 10 s. In each, doses 1 nM .. 10 µM (log -9 .. -5), one each
        // second from 1 s; each gives a transient contraction of 10/(1+e^((-7-x)/0.5)) g (half that
        // in segment 2) over a 2 g baseline, back to baseline before the next.
        static readonly string[] Doses = { "1-n", "10-n", "100-n", "1-mu", "10-mu" };
        static double Resposta(double x) { return 10 / (1 + Math.Exp((-7 - x) / 0.5)); }

        static string SinalComDrogas(string Pasta)
        {
            var T = new StringBuilder("Version: 2.0\r\nDecimal Separator: .\r\n\r\n[CHANNEL0]\r\nTitle: Forca\r\nUnit: g\r\nZero Value Volts: 0.000\r\nValue Volts: 1.000\r\nGain: 1.000\r\n\r\n");
            for (int d = 0; d < 2 * Doses.Length; d++)
                T.Append("Time: " + (1000 * (d % Doses.Length + 1) + 10000 * (d / Doses.Length)) + "\r\nDescription: Fenilefrina-" + Doses[d % Doses.Length] + "-M\r\nDrug\r\n\r\n");
            T.Append("[CHANNEL1]\r\nTitle: Repouso\r\nUnit: g\r\nZero Value Volts: 0.000\r\nValue Volts: 1.000\r\nGain: 1.000\r\n\r\n");
            T.Append("[POINTS]\r\nInterval: 10.000 ms \tInterval: 10.000 ms\r\n");
            for (int s = 1; s <= 2; s++)
            {
                T.Append("Time: " + (s - 1) * 10000 + " ms \tTime: " + (s - 1) * 10000 + " ms\r\n");
                for (int i = 0; i < 600; i++)
                {
                    int d = i / 100 - 1;
                    double v = 2;
                    if (d >= 0)
                        v += Resposta(d - 9) / s * Math.Pow(Math.Sin(Math.PI * (i % 100) / 100.0), 2);
                    T.Append(v.ToString("0.000", CultureInfo.InvariantCulture) + " \t2.000\r\n");
                }
            }
            string Arquivo = Path.Combine(Pasta, "sinal.aqd");
            File.WriteAllText(Arquivo, T.ToString());
            return Arquivo;
        }

        static double Numero(string s) { return double.Parse(s, CultureInfo.CurrentCulture); }

        [Fact]
        public void ContracaoRelativaComLinhaBasalESigmoide()
        {
            int Tabela = 0;
            Cenario.Executar(SinalComDrogas, (Principal, Experimento, Sinais) =>
            {
                // Baseline: the mean of the resting channel 2, shown by a second signal view.
                var Repouso = (clExperimento)Cenario.Adicionar(Principal, Experimento, "mfBExperimento_Click");
                Cenario.Escolher(Experimento, Repouso, 1);
                var Basal = Cenario.Adicionar(Principal, Experimento, "mfBMedia_Click");
                ((ctrlMedia)Basal._Configuracoes).Referencia = Repouso.Text;
                ((ctrlMedia)Basal._Configuracoes).Canal = 2;
                ((ctrlMedia)Basal._Configuracoes).TipoMedia = clMedia.e_TiposMedia.Total;
                string Erros = Cenario.Aceitar(Experimento, Basal);
                Assert.True(Basal.Estatus == e_EstatusCalculo.OK, Erros);

                var c = Cenario.Adicionar(Principal, Experimento, "mfForcaContracao_Click");
                var Config = (ctrlContracao)c._Configuracoes;
                // One choice at a time, as a user makes them: each queues work on the window.
                Action Esperar = () => Janelas.Esperar(() => false, 300);
                Config.Referencia = Sinais.Text;
                Esperar();
                Config.TipoContracao = clContracao.e_TiposContracao.Relativa;
                Esperar();
                Config.NomeReferenciaCurvaControle = Sinais.Text;
                Esperar();
                Config.UsarLinhaBasal = true;
                Config.NomeLinhaBasal = Basal.Text;
                Esperar();
                Config.UmaCurvaPorTrecho = true;
                Esperar();
                // A click on the plot's curve menu arrow (drawn by nothing here, but placed) chooses
                // curve 1: its sigmoid A/B/C and its drug table open.
                var Menu = Janelas.Campo<CALTETEC.Classes.Plotagem.clMenuCanais>(c._Plotagem, "_MenuCanais");
                var Seta = Janelas.Campo<CALTETEC.Classes.Plotagem.clSprite>(Menu, "_SetaDireita");
                var P = new Microsoft.Xna.Framework.Vector3(Seta.Posicao.X + Seta.Width / 2, Seta.Posicao.Y + Seta.Height / 2, 0);
                CalculosBasicosTests.Mouse(Experimento, P, P);
                Assert.Same(((pltContracao)c._Plotagem).Curvas[0], ((pltContracao)c._Plotagem).CurvaSelecionada);
                Assert.True(Janelas.Campo<NumericUpDown>(Config, "nudA").Enabled);
                Janelas.Clicar(Config, "bTabelaDrogas_Click");
                Assert.Equal(Doses.Length, Tabela);
                Erros = Cenario.Aceitar(Experimento, c);
                Assert.True(c.Estatus == e_EstatusCalculo.OK, Erros);

                var L = Cenario.Resultados(Experimento, c);
                double Maximo = 2 + Resposta(-5);
                Assert.Equal(2, Numero(L[0][1]), 3);
                Assert.Equal(Maximo, Numero(L[1][1]), 2);
                // One curve per segment, each in its own block of columns (from 0 and from 5).
                for (int k = 0; k < 2; k++)
                {
                    for (int d = 0; d < Doses.Length; d++)
                    {
                        string[] Linha = L[5 + d].Skip(5 * k).ToArray();
                        Assert.StartsWith("Fenilefrina", Linha[0]);
                        Assert.Equal(d - 9, Numero(Linha[1]), 2);
                        double Esperado = Resposta(d - 9) / (k + 1) * 100 / (Maximo - 2);
                        Assert.InRange(Numero(Linha[2]), Esperado - 0.1, Esperado + 0.1);
                        Assert.InRange(Numero(Linha[3]), Esperado - 0.1, Esperado + 0.1);
                    }
                    // The fit finds the curve that made the data: A = 100·10/(max−basal), B = −7, C = 0.5.
                    Assert.Equal(1000 / (k + 1) / (Maximo - 2), Numero(L[11][5 * k + 1]), 1);
                    Assert.Equal(-7, Numero(L[12][5 * k + 1]), 2);
                    Assert.Equal(0.5, Numero(L[13][5 * k + 1]), 2);
                }

                // With curve 1 unticked, curve 2 alone fills the first block.
                Experimento.tvCalculos.SelectedNode = c;
                typeof(frmExperimento).GetMethod("tvCalculos_NodeMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Experimento, new object[] { null, null });
                Assert.True(Janelas.Esperar(() => c._Configuracoes != null && c._Configuracoes.Visible));
                Janelas.Campo<ListView>(c._Configuracoes, "lvSigmoides").Items[0].Checked = false;
                Esperar();
                Cenario.Aceitar(Experimento, c);
                Cenario.Resultados(Experimento, Basal);
                L = Cenario.Resultados(Experimento, c);
                Assert.Equal(Idiomas.RetornaMensagem("curva", typeof(Gerais)) + " 2", L[3][0]);
                Assert.Equal(500 / (Maximo - 2), Numero(L[11][1]), 1);

                // Exported to Excel: the column titles in row 1, the results from row 2.
                string[] Celulas = Cenario.ExportarParaOExcel(Experimento);
                Assert.Equal(string.Join("\t", L[0]), Celulas[1]);
            }, F =>
            {
                if (F is CALTETEC.Formularios.frmExportar)
                {
                    Janelas.Clicar(F, "bOK_Click");
                    return DialogResult.None;
                }
                if (F is CALTETEC.Formularios.frmTabela)
                    Tabela = Janelas.Campo<DataGridView>(F, "dgvDrogas").Rows.Cast<DataGridViewRow>().Count(R => !R.IsNewRow && R.Cells[1].Value.ToString().StartsWith("Fenilefrina"));
                return DialogResult.OK;
            });
        }

        [Fact]
        public void TPTeTHRCarregaACadeiaNumaAnaliseNova()
        {
            // Twitches every 500 ms: 100 ms rise to 10 g, 300 ms relaxation.
            Func<double, double> Abalos = t =>
            {
                double p = (t * 1000) % 500;
                return p < 100 ? 10 * Math.Pow(Math.Sin(Math.PI * p / 200), 2) : p < 400 ? 10 * Math.Pow(Math.Cos(Math.PI * (p - 100) / 600), 2) : 0;
            };
            Cenario.Executar(Pasta => Cenario.EscreverSinal(Pasta, 1, 2000, Abalos), (Principal, Experimento, Sinais) =>
            {
                // A new, empty analysis: the scenario's signal view is deleted first.
                Experimento.tvCalculos.SelectedNode = Sinais;
                Experimento.AdicionarExcluirNode(Sinais);
                Assert.True(Janelas.Esperar(() => Experimento.tvCalculos.Nodes.Count == 0));

                Janelas.Clicar(Principal, "mfForcaTPTTHR_Click");
                Assert.True(Janelas.Esperar(() => Experimento.tvCalculos.Nodes.Count == 4));
                var Nos = Experimento.tvCalculos.Nodes.Cast<clTreeNode>().ToList();
                Assert.Equal(new[] { typeof(clExperimento), typeof(clPicosVales), typeof(clFaixa), typeof(clTPTR) }, Nos.Select(n => n.GetType()));
                var Tempos = (clTPTR)Nos[3];
                Assert.Equal(Nos[1].Text, Tempos.NomeReferencia);
                Assert.Equal(new[] { "100 True", "50 False" }, Janelas.Campo<List<pltTPTR.cl_Valores>>(Tempos, "_Valores").Select(v => v.Porcentagem + " " + v.Subida));

                // The signal view's panel opens by itself for the user to pick the file.
                Assert.True(Janelas.Esperar(() => Nos[0]._Configuracoes != null));
                Cenario.Escolher(Experimento, (clExperimento)Nos[0], 0);
                Assert.True(Nos[0].Estatus == e_EstatusCalculo.OK);

                // Each step is then opened from the tree (double-click) and accepted. The peaks'
                // automatic band is set to the twitch rate: the preset keeps the 0.2 Hz default.
                Action<clTreeNode> Abrir = No =>
                {
                    Experimento.tvCalculos.SelectedNode = No;
                    typeof(frmExperimento).GetMethod("tvCalculos_NodeMouseDoubleClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Experimento, new object[] { null, null });
                    Assert.True(Janelas.Esperar(() => No._Configuracoes != null));
                    Janelas.Esperar(() => false, 300);
                };
                Abrir(Nos[1]);
                ((ctrlPicosVales)Nos[1]._Configuracoes).FrequenciaFaixa = 5;
                Janelas.Esperar(() => false, 300);
                Cenario.Aceitar(Experimento, Nos[1]);
                Assert.Equal(4, ((clPicosVales)Nos[1])._Picos.Count);

                // The base line goes on the peaks' signal, clicked at 1 g.
                Abrir(Nos[2]);
                Assert.True(Janelas.Esperar(() => ((pltFaixa)Nos[2]._Plotagem).Referencia?.ControleBase == Nos[1]));
                CalculosBasicosTests.Arrastar(Experimento, Nos[2]._Plotagem, ((ISinal)Nos[1]).RetornarSinal(0), 50, 1, 50);
                Cenario.Aceitar(Experimento, Nos[2]);
                Abrir(Tempos);
                Cenario.Aceitar(Experimento, Tempos);

                // Columns: peak, base, V100%, T100%, TR50%, ...; the times solve the twitch's
                // formula at the base and halfway from the base to the peak.
                var Linhas = Cenario.Resultados(Experimento, Tempos);
                Assert.Equal(4, Linhas.Count);
                foreach (var L in Linhas)
                {
                    double Base = Numero(L[1]);
                    Assert.InRange(Numero(L[3]) - (100 - 200 / Math.PI * Math.Asin(Math.Sqrt(Base / 10))), -1, 1);
                    Assert.InRange(Numero(L[4]) - 600 / Math.PI * Math.Acos(Math.Sqrt((Base + 10) / 20)), -1, 1);
                }
            });
        }

        [Fact]
        public void ComparacaoSobreviveASalvarECarregar()
        {
            bool Manter = false;
            Cenario.Executar(Pasta => Cenario.EscreverSinal(Pasta, 10, 100, t => t, t => 1 - t), (Principal, Experimento, Sinais) =>
            {
                var c = Cenario.Adicionar(Principal, Experimento, "mfFCompararSinais_Click");
                // The panel starts with two traces; each is pointed at the signal.
                var Painel = (Panel)Janelas.Campo<Control>(c._Configuracoes, "mTracados").Controls[1];
                Assert.True(Janelas.Esperar(() => Painel.Controls.Count == 2));
                foreach (ctrlTracado T in Painel.Controls)
                    Janelas.Campo<ComboBox>(T, "cTracado").Text = Sinais.Text;
                Assert.True(Janelas.Esperar(() => Painel.Controls.Cast<ctrlTracado>().All(T => T.Tracado.Externo)));

                // Closing the tool asks whether to remove it: No keeps it in the analysis.
                Manter = true;
                Cenario.Aceitar(Experimento, c);
                Assert.Contains(c, Experimento.tvCalculos.Nodes.Cast<object>());
                Manter = false;
                Janelas.Clicar(Experimento, "bSalvarAnalise_Click");

                // Closed and opened again from the analyses tree, as a user does.
                var Analise = Experimento._Analise;
                Experimento.Close();
                Assert.True(Janelas.Esperar(() => !Principal.MdiChildren.Contains(Experimento)));
                var Arvore = Janelas.Campo<CALTETEC.Classes.ControleTreeNode.Analises>(Principal, "_ManipularTreeNodeAnalises");
                Janelas.Campo<TreeView>(Arvore, "_Controle").SelectedNode = Analise;
                Janelas.Clicar(Arvore, "cmsAAbrir_Click");
                var Aberto = (CALTETEC.Formularios.Experimento.frmExperimento)Principal.ActiveMdiChild;
                Assert.True(Janelas.Esperar(() => Aberto.tvCalculos.Nodes.Count == 2));
                Assert.IsType<clComparar>(Aberto.tvCalculos.Nodes[1]);
            }, F => Manter && F.Text != "" ? DialogResult.No : DialogResult.OK);
        }
    }
}
