using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CALTETEC.Classes.Calculos;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Classes.Calculos.Basicos.Media;
using CALTETEC.Classes.ControleTreeNode;
using CALTETEC.Classes.Projeto;
using CALTETEC.Formularios;
using CALTETEC.Formularios.Experimento;
using Xunit;

namespace CALTETEC.Tests
{
    public class AnaliseTests
    {
        // Sine of mean 0 on channel 1, constant 1 on channel 2.
        private static string Sinal(string Pasta)
        {
            return Cenario.EscreverSinal(Pasta, 10, 100, t => 2 + Math.Sin(2 * Math.PI * 5 * t), t => 1);
        }

        private static clMedia AdicionarMedia(frmPrincipal Principal, frmExperimento Experimento, clExperimento Sinais)
        {
            clMedia Media = (clMedia)Cenario.Adicionar(Principal, Experimento, "mfBMedia_Click");
            ctrlMedia Config = (ctrlMedia)Media._Configuracoes;
            Config.Referencia = Sinais.Text;
            Config.Canal = 1;
            // The user picks "Total" in the side menu.
            typeof(ctrlMedia).GetMethod("mTotal_CheckChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Config, new object[] { null, true });
            var cb = Janelas.Campo<ComboBox>(Config, "cReferencia"); File.AppendAllText("/tmp/i7/dbg.txt", "DBG " + cb.Items.Count + " [" + cb.Text + "] " + Sinais.Text + " canal=" + Config.Canal + " items=" + string.Join(",", Janelas.Campo<ComboBox>(Config, "cCanal").Items.Cast<object>()));
            string Erros = Cenario.Aceitar(Experimento, Media);
            Assert.True(Erros == "", Erros);
            return Media;
        }

        [Fact]
        public void SalvarEAbrirAnalisePelaJanela()
        {
            Cenario.Executar(Sinal, (Principal, Experimento, Sinais) =>
            {
                clMedia Media = AdicionarMedia(Principal, Experimento, Sinais);
                var Antes = Cenario.Resultados(Experimento, Media);
                File.AppendAllText("/tmp/i7/dbg.txt", "est=" + Media.Estatus + " n=" + Antes.Count + " plt=" + ((pltMedia)Media._Plotagem)._Valores.Count + " ref=" + (((pltMedia)Media._Plotagem).Referencia == null ? "null" : ((pltMedia)Media._Plotagem).Referencia.PlotagemExperimento.TrechoMemoria.Count.ToString()) + " tipo=" + ((pltMedia)Media._Plotagem).Tipo + " cb=" + string.Join(",", Janelas.Campo<ComboBox>(Experimento, "cbRelatorio").Items.Cast<object>())+"\n");
                Assert.Equal("2.000", Antes[0][1]);

                Janelas.Clicar(Experimento, "bSalvarAnalise_Click");
                DadosProjetos Projeto = Principal._ProjetoAberto;
                Assert.True(File.Exists(Projeto.PastaAnalises + Experimento._Analise.FullPath + ".xml"));

                Experimento.Close();
                Assert.True(Janelas.Esperar(() => Experimento.IsDisposed));

                Analises Arvore = Janelas.Campo<Analises>(Principal, "_ManipularTreeNodeAnalises");
                Janelas.Campo<TreeView>(Arvore, "_Controle").SelectedNode = Experimento._Analise;
                Janelas.Clicar(Arvore, "cmsAAbrir_Click");
                frmExperimento Aberto = (frmExperimento)Principal.ActiveMdiChild;
                Assert.True(Janelas.Esperar(() => Aberto.tvCalculos.Nodes.Count == 2));
                Assert.IsType<clExperimento>(Aberto.tvCalculos.Nodes[0]);
                clMedia Lida = Assert.IsType<clMedia>(Aberto.tvCalculos.Nodes[1]);
                Assert.True(Janelas.Esperar(() => Lida.Estatus == CALTETEC.Constantes.Enumeracoes.e_EstatusCalculo.OK));
                Assert.Equal(Antes, Cenario.Resultados(Aberto, Lida));
            });
        }
    }
}
