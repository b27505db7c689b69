using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using CALTETEC.Classes.Calculos;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Classes.ControleTreeNode;
using CALTETEC.Constantes;
using CALTETEC.Constantes.Erros;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Formularios;
using CALTETEC.Formularios.AbrirArquivos.Experimentos;
using CALTETEC.Formularios.Experimento;
using Xunit;

namespace CALTETEC.Tests
{
    /// <summary>
    /// A user's way into an analysis: a new project made through the main window, a signal file
    /// added to it, a new analysis with an Experimento calculation showing channel 1.
    /// </summary>
    internal static class Cenario
    {
        /// <summary>
        /// An AQCAD 2.0 file with one channel per function, sampled every IntervaloMs for
        /// Pontos samples.
        /// </summary>
        public static string EscreverSinal(string Pasta, float IntervaloMs, int Pontos, params Func<double, double>[] Canais)
        {
            StringBuilder Texto = new StringBuilder("Version: 2.0\r\nDecimal Separator: .\r\n\r\n");
            for (int c = 0; c < Canais.Length; c++)
                Texto.Append("[CHANNEL" + c + "]\r\nTitle: Canal" + c + "\r\nUnit: g\r\nZero Value Volts: 0.000\r\nValue Volts: 1.000\r\nGain: 1.000\r\n\r\n");
            Texto.Append("[POINTS]\r\n");
            Texto.Append(string.Join(" \t", Canais.Select(C => "Interval: " + IntervaloMs.ToString("0.000", CultureInfo.InvariantCulture) + " ms")) + "\r\n");
            Texto.Append(string.Join(" \t", Canais.Select(C => "Time: 0 ms")) + "\r\n");
            for (int i = 0; i < Pontos; i++)
                Texto.Append(string.Join(" \t", Canais.Select(C => C(i * IntervaloMs / 1000.0).ToString("0.000", CultureInfo.InvariantCulture))) + "\r\n");
            string Arquivo = Path.Combine(Pasta, "sinal.aqd");
            File.WriteAllText(Arquivo, Texto.ToString());
            return Arquivo;
        }

        /// <summary>
        /// Answers the windows the user meets on the way; Outras answers the rest (null: OK).
        /// </summary>
        public static DialogResult Responder(Form F, string Pasta, string Sinal, Func<Form, DialogResult> Outras = null)
        {
            if (F is frmProjeto)
                Janelas.Clicar(F, "bSalvar_Click");
            else if (F is frmExperimentos)
            {
                Janelas.Clicar(F, "bAdicionar_Click");
                Button Fechar = Janelas.Campo<Button>(F, "bCancelar");
                Janelas.Esperar(() => Fechar.Text == Idiomas.RetornaMensagem("fechar", typeof(Gerais)));
                Janelas.Clicar(F, "bCancelar_Click");
            }
            else if (F is frmCarregarNaMemoria)
                return DialogResult.None;
            else if (F is frmDialogoCarregandoCalculos)
            {
                // Closes itself once every calculation is added; given up after 30 s.
                F.Tag = F.Tag ?? DateTime.Now;
                return DateTime.Now - (DateTime)F.Tag > TimeSpan.FromSeconds(30) ? DialogResult.Abort : DialogResult.None;
            }
            else if (F.GetType().Name == "DialogForm" && F.Text == Idiomas.RetornaMensagem("selecionardestino", typeof(Gerais)))
                return Janelas.Arquivo(F, Path.Combine(Pasta, "estudo.prjanc"));
            else if (F.GetType().Name == "DialogForm" && Sinal != null)
                return Janelas.Arquivo(F, Sinal);
            else
                return Outras == null ? DialogResult.OK : Outras(F);
            return DialogResult.None;
        }

        /// <summary>
        /// Runs Acao on an open analysis whose first calculation shows channel 1 of the signal.
        /// </summary>
        public static void Executar(Func<string, string> Sinal, Action<frmPrincipal, frmExperimento, clExperimento> Acao, Func<Form, DialogResult> Outras = null)
        {
            string Pasta = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Pasta);
            string Arquivo = Sinal(Pasta);
            Janelas.Executar(F => Responder(F, Pasta, Arquivo, Outras), () =>
            {
                frmPrincipal Principal = new frmPrincipal("", null, null);
                try
                {
                    Principal.Show();
                    Janelas.Clicar(Principal, "maNovoProjeto_Click");
                    Janelas.Clicar(Principal, "maaArquivoSinal_Click");
                    Janelas.Clicar(Janelas.Campo<Analises>(Principal, "_ManipularTreeNodeAnalises"), "cmsANovaAnalise_Click");
                    frmExperimento Experimento = (frmExperimento)Principal.ActiveMdiChild;

                    clExperimento Sinais = (clExperimento)Adicionar(Principal, Experimento, "mfBExperimento_Click");
                    Escolher(Experimento, Sinais, 0);

                    Acao(Principal, Experimento, Sinais);
                }
                finally
                {
                    Principal.Dispose();
                }
            });
        }

        /// <summary>
        /// Picks the signal file and the given channels (from 0) in a signal node's open panel.
        /// </summary>
        public static void Escolher(frmExperimento Experimento, clExperimento No, params int[] Canais)
        {
            ctrlExperimento Escolha = (ctrlExperimento)No._Configuracoes;
            typeof(ctrlExperimento).GetMethod("ProcessarExperimento", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Escolha, new object[] { "sinal.aqd" });
            foreach (int Canal in Canais)
                Janelas.Campo<ListView>(Escolha, "lCanais").Items[Canal].Checked = true;
            Aceitar(Experimento, No);
        }

        /// <summary>
        /// Presses the analysis window's Excel button and returns the rows of the sheet written;
        /// the Excel stand-in prints the path of the file it writes, as the user reads it.
        /// </summary>
        public static string[] ExportarParaOExcel(frmExperimento Experimento)
        {
            TextWriter Saida = Console.Out;
            StringWriter Impresso = new StringWriter();
            Console.SetOut(Impresso);
            try { Janelas.Clicar(Experimento, "button1_Click"); }
            finally { Console.SetOut(Saida); }
            return File.ReadAllLines(Impresso.ToString().Trim().Split('\n').Last().Trim());
        }

        /// <summary>
        /// Clicks a calculation's menu item in the main window and returns the node it adds.
        /// </summary>
        public static clTreeNode Adicionar(frmPrincipal Principal, frmExperimento Experimento, string Menu)
        {
            int Antes = Experimento.tvCalculos.Nodes.Count;
            Janelas.Clicar(Principal, Menu);
            Assert.True(Janelas.Esperar(() => Experimento.tvCalculos.Nodes.Count == Antes + 1));
            return (clTreeNode)Experimento.tvCalculos.Nodes[Antes];
        }

        /// <summary>
        /// Presses the settings panel's Aceitar and waits until the panel closes; returns the
        /// calculation's errors.
        /// </summary>
        public static string Aceitar(frmExperimento Experimento, clTreeNode Calculo)
        {
            Janelas.Clicar(Calculo._Configuracoes, "botaoAceitar_Click");
            Assert.True(Janelas.Esperar(() => Experimento.tvCalculos.Visible));
            Janelas.Esperar(() => false, 300);
            return string.Join("; ", Janelas.Campo<List<DadosErro>>(Calculo, "_DadosErros").Select(D => D.Descricao));
        }

        /// <summary>
        /// Shows a calculation's results in the analysis window's list, as the results combo does.
        /// </summary>
        public static List<string[]> Resultados(frmExperimento Experimento, clTreeNode Calculo)
        {
            Janelas.Campo<ComboBox>(Experimento, "cbRelatorio").SelectedItem = Calculo.Text;
            ListView Lista = Janelas.Campo<ListView>(Experimento, "listView1");
            Janelas.Esperar(() => Lista.Items.Count > 0, 3000);
            return Lista.Items.Cast<ListViewItem>().Select(I => I.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(S => S.Text).ToArray()).ToList();
        }
    }
}
