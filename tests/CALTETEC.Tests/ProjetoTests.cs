using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using CALTETEC.Classes.AbrirArquivos;
using CALTETEC.Classes.AbrirArquivos.Carregar;
using CALTETEC.Classes.AbrirArquivos.Memoria;
using CALTETEC.Classes.ControleTreeNode;
using CALTETEC.Classes.Projeto;
using CALTETEC.Controles.Experimentos;
using CALTETEC.Formularios;
using CALTETEC.Formularios.AbrirArquivos.Experimentos;
using Xunit;

namespace CALTETEC.Tests
{
    public class ProjetoTests
    {
        const string Cabecalho = "Version: 2.0\nDecimal Separator: .\n\n[CHANNEL0]\nTitle: Pressao\nUnit: mmHg\n" +
            "Zero Value Volts: 0.000\nValue Volts: 1.000\nGain: 1.000\n\nTime: 2\nDescription: start\nDrug\n\n" +
            "[CHANNEL1]\nTitle: Forca\nUnit: g\nZero Value Volts: 0.000\nValue Volts: 1.000\nGain: 1.000\n\n[POINTS]\n";
        const string Pontos = "Interval: 1.000 ms \tInterval: 1.000 ms\nTime: 0 ms \tTime: 0 ms\n" +
            "1.000 \t10.000\n2.000 \t20.000\n3.000 \t30.000\n4.000 \t40.000\n";

        static string Pasta()
        {
            string P = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(P);
            return P;
        }

        static string Escrever(string PastaArquivo, string Nome, string Texto)
        {
            string Caminho = Path.Combine(PastaArquivo, Nome);
            File.WriteAllText(Caminho, Texto.Replace("\n", "\r\n"), Encoding.GetEncoding(1252));
            return Caminho;
        }

        static object Chamar(object Alvo, string Metodo, params object[] Args)
        {
            return Alvo.GetType().GetMethod(Metodo, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(Alvo, Args);
        }

        static DragEventArgs Soltar(object Dados)
        {
            return new DragEventArgs(Dados is string[] ? new DataObject(DataFormats.FileDrop, Dados) : new DataObject(Dados),
                0, 0, 0, DragDropEffects.All, DragDropEffects.Copy);
        }

        /// <summary>
        /// Answers the project and file dialogs, drives frmExperimentos as a user (Adicionar, then
        /// Fechar) and lets frmCarregarNaMemoria run; every question gets Resposta.
        /// </summary>
        static Func<Form, DialogResult> Usuario(Func<string> Arquivo, DialogResult Resposta)
        {
            bool Adicionou = false;
            return F =>
            {
                File.AppendAllText("/tmp/i6/trace.txt", "modal " + F.GetType().Name + " " + F.Text + " " + (F.GetType().Name == "MessageBoxForm" ? Janelas.Campo<string>(F, "msgbox_text") : "") + "\n");
                if (F is frmProjeto) { if (!Adicionou) { Adicionou = true; Janelas.Clicar(F, "bSalvar_Click"); } return DialogResult.None; }
                if (F.GetType().Name == "DialogForm") return Janelas.Arquivo(F, Arquivo());
                if (F is frmCarregarNaMemoria) return DialogResult.None;
                if (F is frmExperimentos)
                {
                    Button Adicionar = Janelas.Campo<Button>(F, "bAdicionar");
                    if (!Adicionou && Adicionar.Enabled) { Adicionou = true; Janelas.Clicar(F, "bAdicionar_Click"); }
                    else if (Adicionou && Adicionar.Enabled) { Adicionou = false; Janelas.Clicar(F, "bCancelar_Click"); }
                    return DialogResult.None;
                }
                return Resposta;
            };
        }

        [Fact]
        public void ProjetoComSinalSalvoFechadoReabertoECarregadoNaMemoria()
        {
            string Origem = Pasta(), Destino = Pasta();
            string Sinal = Escrever(Origem, "sinal.aqd", Cabecalho + Pontos);
            string Projeto = Path.Combine(Destino, "Estudo", "Estudo.prjanc");
            string Dialogo = Destino + "\\Estudo.prjanc";

            Janelas.Executar(Usuario(() => Dialogo, DialogResult.Yes), () =>
            {
                frmPrincipal Principal = new frmPrincipal("", null, null);
                File.AppendAllText("/tmp/i6/trace.txt", "L86\n");
                Principal.Show();
                File.AppendAllText("/tmp/i6/trace.txt", "L87\n");
                Janelas.Clicar(Principal, "maNovoProjeto_Click");
                File.AppendAllText("/tmp/i6/trace.txt", "L88\n");
                Assert.True(File.Exists(Projeto));
                File.AppendAllText("/tmp/i6/trace.txt", "L89\n");
                Assert.True(Directory.Exists(Path.Combine(Destino, "Estudo", "Experiments")));
                File.AppendAllText("/tmp/i6/trace.txt", "L90\n");

                // Files dropped from the file manager onto the Experiments tree.
                Chamar(Principal.ManipularTreeNodeExperimentos, "_Controle_DragDrop", Principal.tvExperimentos, Soltar(new[] { Sinal }));
                File.AppendAllText("/tmp/i6/trace.txt", "L93\n");
                Assert.True(File.Exists(Path.Combine(Destino, "Estudo", "Experiments", "sinal.aqd")));
                File.AppendAllText("/tmp/i6/trace.txt", "L94\n");
                Assert.Equal("sinal.aqd", Principal.tvExperimentos.Nodes[0].Text);
                File.AppendAllText("/tmp/i6/trace.txt", "L95\n");
                Assert.False(Principal._ProjetoAberto.Salvo);
                File.AppendAllText("/tmp/i6/trace.txt", "L96\n");

                // Close answers Yes to "save?"; the open dialog then picks the saved file.
                Janelas.Clicar(Principal, "maFecharProjeto_Click");
                File.AppendAllText("/tmp/i6/trace.txt", "L99\n");
                Assert.Null(Principal._ProjetoAberto);
                File.AppendAllText("/tmp/i6/trace.txt", "L100\n");
                Assert.Empty(Principal.tvExperimentos.Nodes);
                File.AppendAllText("/tmp/i6/trace.txt", "L101\n");
                Dialogo = Projeto;
                File.AppendAllText("/tmp/i6/trace.txt", "L102\n");
                Janelas.Clicar(Principal, "maAbrirProjeto_Click");
                File.AppendAllText("/tmp/i6/trace.txt", "L103\n");

                DadosExperimento Dados = (DadosExperimento)Principal._ProjetoAberto.Experimentos.RetornarDadosArquivo("sinal.aqd");
                File.AppendAllText("/tmp/i6/trace.txt", "L105\n");
                Assert.Equal(2, Dados.TotalCanais);
                File.AppendAllText("/tmp/i6/trace.txt", "L106\n");
                Assert.Equal(new long[] { 4 }, Dados.InformacoesExperimento[0].TotalPontosTrecho);
                File.AppendAllText("/tmp/i6/trace.txt", "L107\n");
                Assert.Equal(new long[] { 4 }, Dados.InformacoesExperimento[1].TotalPontosTrecho);
                File.AppendAllText("/tmp/i6/trace.txt", "L108\n");
                TreeNode No = Principal.tvExperimentos.Nodes[0];
                File.AppendAllText("/tmp/i6/trace.txt", "L109\n");
                Assert.Equal("sinal.aqd", No.Text);
                File.AppendAllText("/tmp/i6/trace.txt", "L110\n");

                Principal.tvExperimentos.SelectedNode = No;
                File.AppendAllText("/tmp/i6/trace.txt", "L112\n");
                Janelas.Clicar(Principal, "cmseMemoria_Click");
                File.AppendAllText("/tmp/i6/trace.txt", "L113\n");
                Assert.Equal(Experimentos.c_ImagemCarregadoMemoria, No.ImageIndex);
                File.AppendAllText("/tmp/i6/trace.txt", "L114\n");
                Arquivo Memoria = Principal._ProjetoAberto.ArquivosMemorias[0];
                File.AppendAllText("/tmp/i6/trace.txt", "L115\n");
                Assert.Equal("Forca", Memoria[1].Titulo);
                File.AppendAllText("/tmp/i6/trace.txt", "L116\n");
                for (int k = 0; k < 4; k++)
                {
                    Assert.Equal(k, Memoria[0].Trechos[0].RetornaPonto(k).Position.X);
                    Assert.Equal(k + 1, Memoria[0].Trechos[0].RetornaPonto(k).Position.Y);
                    Assert.Equal(10 * (k + 1), Memoria[1].Trechos[0].RetornaPonto(k).Position.Y);
                }
                Assert.Equal(1, Memoria[0].Marcacoes.Count);
                File.AppendAllText("/tmp/i6/trace.txt", "L123\n");
                Assert.Equal(2f, Memoria[0].Marcacoes[0].Tempo);
                File.AppendAllText("/tmp/i6/trace.txt", "L124\n");
                Assert.Equal("start", Memoria[0].Marcacoes[0].TextoOriginal);
                File.AppendAllText("/tmp/i6/trace.txt", "L125\n");
                Assert.True(Memoria[0].Marcacoes[0].Droga);
                File.AppendAllText("/tmp/i6/trace.txt", "L126\n");

                Janelas.Clicar(Principal, "cmseDescarregarMemoria_Click");
                File.AppendAllText("/tmp/i6/trace.txt", "L128\n");
                Assert.False(Principal._ProjetoAberto.ArquivosMemorias.Existe("sinal.aqd"));
                File.AppendAllText("/tmp/i6/trace.txt", "L129\n");
                Assert.Equal(Experimentos.c_ImagemNaoCarregadoMemoria, No.ImageIndex);
                File.AppendAllText("/tmp/i6/trace.txt", "L130\n");
                Principal.Dispose();
                File.AppendAllText("/tmp/i6/trace.txt", "L131\n");
            });
        }

        [Theory]
        [InlineData("Decimal Separator: .\n", "")]
        [InlineData("Interval: 1.000 ms\n", "Interval: 1.000 ms \tInterval: 1.000 ms\n")]
        public void ArquivoAQCADMalFormadoDaErro(string Trecho, string Substituto)
        {
            string Arquivo = Escrever(Pasta(), "ruim.aqd", (Cabecalho + Pontos).Replace(Trecho, Substituto));
            Carregar.EventoTerminado Fim = null;
            Janelas.Executar(DialogResult.OK, () =>
            {
                Carregar Leitor = new Carregar();
                Leitor.Terminado += (s, e) => Fim = e;
                Leitor.Processar(new DadosExperimento(""), Arquivo, T => { }, null, true, null, "");
            });
            Assert.Equal(ctrlExperimento.e_Estatus.Erro, Fim.Estatus);
        }
    }
}
