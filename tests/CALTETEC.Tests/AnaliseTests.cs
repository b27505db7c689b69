/*
 * Drives the CALTETEC analysis window end to end by calling its private event handlers through
 * reflection. The tests cover saving and reopening an analysis, an express calculation chain
 * reapplied to a new analysis, export to Excel, editing the calculation tree, a save that fails on
 * close, and the F12 screenshot. Each test runs inside Cenario.Executar, which gets a function
 * that writes the signal file into a folder and a body that receives the main form, the analysis
 * window and the signal node. Some tests also pass a callback that gets each dialog form and
 * returns the DialogResult that answers it. The helpers below add and accept calculations, open
 * node panels, and save and close the window.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using CALTETEC.Classes;
using CALTETEC.Classes.Calculos;
using CALTETEC.Classes.Calculos.Basicos.Area;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Classes.Calculos.Basicos.Filtros;
using CALTETEC.Classes.Calculos.Basicos.Interpolar;
using CALTETEC.Classes.Calculos.Basicos.Media;
using CALTETEC.Classes.ControleTreeNode;
using CALTETEC.Classes.Criptografia;
using CALTETEC.Constantes;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Formularios;
using CALTETEC.Formularios.Box;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Controles.Itens_Analise;
using Xunit;

namespace CALTETEC.Tests
{
    public class AnaliseTests
    {
        // Channel 1: a sine around 2 (mean 2.000); channel 2: constant 1.
        private static string Sinal(string Pasta)
        {
            // The file holds 100 samples 10 ms apart (0 to 990 ms), and t is in seconds. The 5 Hz
            // sine therefore runs exactly five periods and sums to zero, which is why a total mean
            // of channel 1 reads 2.000 and one of channel 2 reads 1.000.
            return Cenario.EscreverSinal(Pasta, 10, 100, t => 2 + Math.Sin(2 * Math.PI * 5 * t), t => 1);
        }

        private static void Chamar(object Alvo, string Metodo, object Remetente, object Argumentos)
        {
            // Finds a non-public instance method on the runtime type and calls it with (sender,
            // args), as the event would. A wrong name gives a null method, so Invoke fails with
            // NullReferenceException. An exception thrown inside the handler arrives wrapped in
            // TargetInvocationException.
            Alvo.GetType().GetMethod(Metodo, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Alvo, new object[] { Remetente, Argumentos });
        }

        /// <summary>
        /// Adds a total mean of a channel (1 unless given) of a signal node, as the user picks it in the panel.
        /// </summary>
        private static clMedia AdicionarMedia(frmPrincipal Principal, frmExperimento Experimento, clExperimento Sinais, int Canal = 1)
        {
            // Cenario.Adicionar runs the named menu handler and returns the new node; its settings
            // panel is reached through _Configuracoes.
            clMedia Media = (clMedia)Cenario.Adicionar(Principal, Experimento, "mfBMedia_Click");
            ctrlMedia Config = (ctrlMedia)Media._Configuracoes;
            Config.Referencia = Sinais.Text;
            Config.Canal = Canal;
            // The total option goes through its check handler with true, the path a click takes,
            // rather than by setting TipoMedia as CalculosBasicosTests does.
            Chamar(Config, "mTotal_CheckChanged", null, true);
            // Aceitar returns the error text, which becomes the assertion message when the status
            // is not OK.
            string Erros = Cenario.Aceitar(Experimento, Media);
            Assert.True(Media.Estatus == Enumeracoes.e_EstatusCalculo.OK, Erros);
            return Media;
        }

        /// <summary>
        /// Opens a node's settings panel with a double-click in the tree.
        /// </summary>
        private static void Abrir(frmExperimento Experimento, clTreeNode No)
        {
            // The node is selected first, as a real double-click would leave it.
            Experimento.tvCalculos.SelectedNode = No;
            Chamar(Experimento, "tvCalculos_NodeMouseDoubleClick", Experimento.tvCalculos, new TreeNodeMouseClickEventArgs(No, MouseButtons.Left, 2, 0, 0));
            // Polls until the panel exists and is visible, rather than checking once right after
            // the handler returns.
            Assert.True(Janelas.Esperar(() => No._Configuracoes != null && No._Configuracoes.Visible));
        }

        /// <summary>
        /// Saves the open analysis and closes its window (two-pass close, no question once saved).
        /// </summary>
        private static void SalvarEFechar(frmPrincipal Principal, frmExperimento Experimento)
        {
            // Save comes before Close, so the close finds nothing unsaved to ask about.
            Janelas.Clicar(Experimento, "bSalvarAnalise_Click");
            Experimento.Close();
            // The window leaves MdiChildren only once its close has run its course, so the test
            // waits for that instead of trusting Close.
            Assert.True(Janelas.Esperar(() => !Principal.MdiChildren.Contains(Experimento)));
        }

        [Fact]
        public void SalvarEAbrirAnalisePelaJanela()
        {
            // Builds a chain of mean, derivative, filter and interpolation, and deletes the signal
            // view the last two read. It then saves and reopens the analysis and compares each
            // node.
            Cenario.Executar(Sinal, (Principal, Experimento, Sinais) =>
            {
                clMedia Media = AdicionarMedia(Principal, Experimento, Sinais);
                // Each result row is an array of cells; cell 1 holds the value as text.
                var Antes = Cenario.Resultados(Experimento, Media);
                Assert.Equal("2.000", Antes.Single()[1]);
                // A derivative of channel 1 of the signal.
                clArea Derivada = (clArea)Cenario.Adicionar(Principal, Experimento, "mfBDerivada_Click");
                ctrlArea Config = (ctrlArea)Derivada._Configuracoes;
                Config.Referencia = Sinais.Text;
                Config.Canal = 1;
                Cenario.Aceitar(Experimento, Derivada);
                // A filter and an interpolation of a second signal view, which is then deleted.
                clExperimento Dois = (clExperimento)Cenario.Adicionar(Principal, Experimento, "mfBExperimento_Click");
                Cenario.Escolher(Experimento, Dois, 0);
                clTreeNode Filtro = Cenario.Adicionar(Principal, Experimento, "mfBFiltros_Click");
                ((ctrlFiltros)Filtro._Configuracoes).Referencia = Dois.Text;
                Cenario.Aceitar(Experimento, Filtro);
                clTreeNode Interpolar = Cenario.Adicionar(Principal, Experimento, "mfBInterpolar_Click");
                ((ctrlInterpolar)Interpolar._Configuracoes).Referencia = Dois.Text;
                Cenario.Aceitar(Experimento, Interpolar);
                Experimento.tvCalculos.SelectedNode = Dois;
                Chamar(Experimento, "tvCalculos_KeyDown", Experimento.tvCalculos, new KeyEventArgs(Keys.Delete));
                // Six nodes minus the deleted view leaves five: signal, mean, derivative, filter
                // and interpolation, the last two without their reference.
                Assert.True(Janelas.Esperar(() => Experimento.tvCalculos.Nodes.Count == 5));

                // The analysis node is kept before closing, because its FullPath names the saved
                // file under PastaAnalises.
                ctrlNode Analise = Experimento._Analise;
                SalvarEFechar(Principal, Experimento);
                string Arquivo = Principal._ProjetoAberto.PastaAnalises + Analise.FullPath + ".xml";
                Assert.True(File.Exists(Arquivo));
                // The saved derivative holds its reference (checked in the file, since a lost
                // record would hang the reopening below).
                System.Xml.XmlDocument Xml = new System.Xml.XmlDocument();
                Xml.LoadXml(File.ReadAllText(Arquivo));
                // The XPath picks the Calculos record whose tipo equals the derivative's numeric
                // enum value, and reads its propriedades text.
                string Gravado = Xml.SelectSingleNode("//Calculos[tipo='" + (int)Enumeracoes.e_TipoCalculo.Derivada + "']/propriedades").InnerText;
                // The properties are stored as an encoded string. ConverterStringEmBytes and
                // Criptografia's encoding turn them back into text before the reference tag is
                // searched for.
                Assert.Contains("<nomereferencia>" + Sinais.Text + "</nomereferencia>", Criptografia.Encode().GetString(Criptografia.ConverterStringEmBytes(Gravado)));

                // The analyses tree is reached through private fields, and the saved analysis is
                // selected so the Abrir menu handler acts on it.
                Analises Arvore = Janelas.Campo<Analises>(Principal, "_ManipularTreeNodeAnalises");
                Janelas.Campo<TreeView>(Arvore, "_Controle").SelectedNode = Analise;
                // A node whose load throws is loaded again on the next tick and, put in the tree
                // twice, hangs the window: a tick that leaves a node loading ends the load instead.
                string Carregando = Idiomas.RetornaMensagem("carregando", typeof(Gerais));
                bool Parado = false;
                meuTimer.MeuTimer.TickHandler Parar = (s, e) =>
                {
                    // Each tick looks for an open loading dialog whose label1 starts with the
                    // localized loading message; when none is found, the tick does nothing.
                    Form Dialogo = Application.OpenForms.OfType<frmDialogoCarregandoCalculos>().FirstOrDefault(D => Janelas.Campo<Label>(D, "label1").Text.StartsWith(Carregando));
                    if (Dialogo == null)
                        return;
                    // A stuck dialog was found: the timer stops, Parado records the hang, and
                    // Abort closes the dialog. Clicar can then return, and the assert below fails
                    // instead of the test never ending.
                    Parado = true;
                    Principal.meuTimer1.Parar();
                    Dialogo.DialogResult = DialogResult.Abort;
                };
                Principal.meuTimer1.Ticked += Parar;
                Janelas.Clicar(Arvore, "cmsAAbrir_Click");
                // The handler is detached right after the open, so later ticks in the scenario are
                // left alone.
                Principal.meuTimer1.Ticked -= Parar;
                Assert.False(Parado, "The analysis did not finish loading.");
                // The reopened analysis is a new window, found as the active MDI child.
                frmExperimento Aberto = (frmExperimento)Principal.ActiveMdiChild;
                Assert.True(Janelas.Esperar(() => Aberto.tvCalculos.Nodes.Count == 5));
                Assert.Equal(Sinais.Text, Assert.IsType<clExperimento>(Aberto.tvCalculos.Nodes[0]).Text);
                clMedia Lida = Assert.IsType<clMedia>(Aberto.tvCalculos.Nodes[1]);
                // An opened analysis shows no settings panel.
                Assert.True(Aberto.tvCalculos.Visible);
                // The reopened mean's rows must equal those taken before saving, cell by cell.
                Assert.Equal(Antes, Cenario.Resultados(Aberto, Lida));
                // The derivative comes back configured on the same reference and channel.
                clArea DerivadaLida = Assert.IsType<clArea>(Aberto.tvCalculos.Nodes[2]);
                // Comparing two arrays checks the text, reference name, channel 1 and configured
                // flag together, and a failure shows all four.
                Assert.Equal(new object[] { Derivada.Text, Sinais.Text, 1, true }, new object[] { DerivadaLida.Text, DerivadaLida.NomeReferencia, DerivadaLida.CanalReferencia, DerivadaLida.Configurado });
                // The filter and the interpolation come back in error: their signal view is gone.
                Assert.Equal(Enumeracoes.e_EstatusCalculo.Erro, Assert.IsType<clFiltros>(Aberto.tvCalculos.Nodes[3]).Estatus);
                Assert.Equal(Enumeracoes.e_EstatusCalculo.Erro, Assert.IsType<clInterpolar>(Aberto.tvCalculos.Nodes[4]).Estatus);
            });
        }

        [Fact]
        public void ExpressSalvoEAplicadoAOutraAnalise()
        {
            // A unique name keeps this file apart from others in the shared express folder; the
            // finally block deletes it even when the test fails.
            string Nome = "teste" + Guid.NewGuid().ToString("N");
            string Arquivo = UsoGeral.PastaCalculosExpress() + Nome + ".xml";
            try
            {
                Cenario.Executar(Sinal, (Principal, Experimento, Sinais) =>
                {
                    // The mean is on channel 2 of a second signal view, not the first node.
                    clExperimento Dois = (clExperimento)Cenario.Adicionar(Principal, Experimento, "mfBExperimento_Click");
                    Cenario.Escolher(Experimento, Dois, 0, 1);
                    // Channel 2 of the signal is the constant 1, so the mean reapplied later must
                    // read 1.000.
                    AdicionarMedia(Principal, Experimento, Dois, 2);
                    // Saving the chain asks for its name in an input box, which the dialog
                    // callback fills through Responder.
                    Janelas.Clicar(Principal, "meSalvar_Click");
                    Assert.True(File.Exists(Arquivo));
                    // Single fails unless exactly one express menu item carries the name.
                    ToolStripItem Item = Principal.mExpress.DropDownItems.Cast<ToolStripItem>().Single(I => I.Text == Nome);
                    SalvarEFechar(Principal, Experimento);

                    Analises Arvore = Janelas.Campo<Analises>(Principal, "_ManipularTreeNodeAnalises");
                    Janelas.Campo<TreeView>(Arvore, "_Controle").SelectedNode = null;
                    Janelas.Clicar(Arvore, "cmsANovaAnalise_Click");
                    // Single also proves the first window is gone and only the new one is open.
                    frmExperimento Outra = (frmExperimento)Principal.MdiChildren.Single();
                    Assert.NotSame(Experimento, Outra);

                    // The menu item itself is passed as sender, as a click on it would do.
                    Chamar(Principal, "xiNItem_Click", Item, EventArgs.Empty);
                    // Three nodes: the two signal views and the mean.
                    Assert.True(Janelas.Esperar(() => Outra.tvCalculos.Nodes.Count == 3));
                    // The chain has no signal file: the first node's panel opens for the user to pick one.
                    clExperimento NovoSinal = Assert.IsType<clExperimento>(Outra.tvCalculos.Nodes[0]);
                    Assert.True(Janelas.Esperar(() => NovoSinal._Configuracoes.Visible && !Outra.tvCalculos.Visible));
                    Cenario.Escolher(Outra, NovoSinal, 0);
                    Abrir(Outra, (clTreeNode)Outra.tvCalculos.Nodes[1]);
                    Cenario.Escolher(Outra, (clExperimento)Outra.tvCalculos.Nodes[1], 0, 1);

                    // The mean, saved unconfigured, keeps its reference and channel and is worked
                    // out again when its panel is accepted.
                    clMedia Media = Assert.IsType<clMedia>(Outra.tvCalculos.Nodes[2]);
                    Abrir(Outra, Media);
                    Cenario.Aceitar(Outra, Media);
                    Assert.Equal("1.000", Cenario.Resultados(Outra, Media).Single()[1]);
                }, F => F is frmInputBox && F.Text == Idiomas.RetornaMensagem("titulosalvarexpress", typeof(Gerais))
                    ? Responder(F, Nome) : DialogResult.OK);
            }
            finally
            {
                File.Delete(Arquivo);
            }
        }

        private static DialogResult Responder(Form Caixa, string Texto)
        {
            // Writes the name into the box's private textBox1, and returns OK for the callback to
            // hand back.
            Janelas.Campo<TextBox>(Caixa, "textBox1").Text = Texto;
            return DialogResult.OK;
        }

        [Fact]
        public void ExportarMediaParaOExcel()
        {
            Cenario.Executar(Sinal, (Principal, Experimento, Sinais) =>
            {
                // Two means, both chosen in frmExportar: one sheet, the second below the first.
                clMedia Media = AdicionarMedia(Principal, Experimento, Sinais);
                var Linhas = Cenario.Resultados(Experimento, Media);
                // The second mean reads the same signal and channel, so both exported rows carry
                // the same value.
                var Linhas2 = Cenario.Resultados(Experimento, AdicionarMedia(Principal, Experimento, Sinais));
                string[] Celulas = Cenario.ExportarParaOExcel(Experimento);
                // The expected cells are the localized header, then each mean's first row joined
                // by tabs.
                Assert.Equal(new[] { Idiomas.RetornaMensagem("descricao", typeof(Gerais)) + "\t" + Idiomas.RetornaMensagem("valor", typeof(Gerais)), string.Join("\t", Linhas[0]), string.Join("\t", Linhas2[0]) }, Celulas);
            }, F =>
            {
                // Only frmExportar is handled: its own OK handler is clicked and None is returned.
                // Any other form is answered OK.
                if (!(F is frmExportar))
                    return DialogResult.OK;
                Janelas.Clicar(F, "bOK_Click");
                return DialogResult.None;
            });
        }

        [Fact]
        public void ArvoreDeCalculosConfigurarReordenarExcluir()
        {
            string Pergunta = null;
            Cenario.Executar(Sinal, (Principal, Experimento, Sinais) =>
            {
                clMedia Media = AdicionarMedia(Principal, Experimento, Sinais);
                TreeView Arvore = Experimento.tvCalculos;

                // Double-click opens the node's settings panel.
                Arvore.SelectedNode = Sinais;
                Chamar(Experimento, "tvCalculos_NodeMouseDoubleClick", Arvore, new TreeNodeMouseClickEventArgs(Sinais, MouseButtons.Left, 2, 0, 0));
                Assert.True(Janelas.Esperar(() => !Arvore.Visible && Sinais._Configuracoes.Visible));
                Cenario.Aceitar(Experimento, Sinais);

                // Dragging the mean onto the signal puts it first.
                System.Drawing.Point Alvo = Arvore.PointToScreen(new System.Drawing.Point(Sinais.Bounds.X + 2, Sinais.Bounds.Y + 2));
                DragEventArgs Arraste = new DragEventArgs(new DataObject(Media), 0, Alvo.X, Alvo.Y, DragDropEffects.Move, DragDropEffects.None);
                // DragOver and DragDrop get the same args object, in the order of a real drag, so
                // anything DragOver sets on it is still there for DragDrop.
                Chamar(Experimento, "tvCalculos_DragOver", Arvore, Arraste);
                Chamar(Experimento, "tvCalculos_DragDrop", Arvore, Arraste);
                Assert.Equal(new TreeNode[] { Media, Sinais }, Arvore.Nodes.Cast<TreeNode>());

                // Delete removes the selected node from the tree and its results from the combo.
                Arvore.SelectedNode = Media;
                Chamar(Experimento, "tvCalculos_KeyDown", Arvore, new KeyEventArgs(Keys.Delete));
                Assert.True(Janelas.Esperar(() => Arvore.Nodes.Count == 1));
                Assert.Same(Sinais, Arvore.Nodes[0]);
                // With the only mean deleted, the results combo has no entries left.
                Assert.Empty(Janelas.Campo<ComboBox>(Experimento, "cbRelatorio").Items);

                // Closing a comparison asks to delete it by its own name, whichever node is selected.
                var Comparar = Cenario.Adicionar(Principal, Experimento, "mfFCompararSinais_Click");
                // The signal is selected on purpose: the question must still name the comparison.
                Arvore.SelectedNode = Sinais;
                Janelas.Clicar(Comparar._Configuracoes, "botaoAceitar_Click");
                Assert.True(Janelas.Esperar(() => Arvore.Nodes.Count == 1));
                Assert.Equal(Idiomas.RetornaMensagem("excluir", typeof(CALTETEC.Constantes.Idiomas.Formularios.Calculos.Experimento)) + Comparar.Text, Pergunta);
            }, F =>
            {
                // A message box records its private text, and any other form records its type
                // name, so an unexpected dialog makes the final check fail.
                Pergunta = F.GetType().Name == "MessageBoxForm" ? Janelas.Campo<string>(F, "msgbox_text") : F.GetType().Name;
                return DialogResult.OK;
            });
        }

        [Fact]
        public void SalvarQueFalhaAoFecharMostraOErroEDeixaAJanelaAberta()
        {
            string Erro = null;
            Cenario.Executar(Sinal, (Principal, Experimento, Sinais) =>
            {
                AdicionarMedia(Principal, Experimento, Sinais);
                // A folder stands where the analysis file goes, so the save asked for on close fails.
                Directory.CreateDirectory(Principal._ProjetoAberto.PastaAnalises + Experimento._Analise.FullPath + ".xml");
                // Erro is cleared so that only a message raised by this close counts.
                Erro = null;
                Experimento.Close();
                Assert.True(Janelas.Esperar(() => Erro != null));
                Assert.Contains(Experimento, Principal.MdiChildren);
            }, F =>
            {
                // The close's save question is answered Yes, so the save is actually attempted.
                if (F.Text == Idiomas.RetornaMensagem("titulosalvar", typeof(CALTETEC.Constantes.Idiomas.Formularios.Calculos.Experimento)))
                    return DialogResult.Yes;
                if (F.GetType().Name == "MessageBoxForm")
                    Erro = Janelas.Campo<string>(F, "msgbox_text");
                return DialogResult.OK;
            });
        }

        [Fact]
        public void F12SalvaImagemDaTela()
        {
            // The save dialog gets the signal file's path from the scenario: the image replaces it.
            string Arquivo = null;
            Cenario.Executar(Pasta => Arquivo = Sinal(Pasta), (Principal, Experimento, Sinais) =>
            {
                // The last write time before F12 is kept; the wait below ends once the image has
                // been written over the file.
                DateTime Antes = File.GetLastWriteTime(Arquivo);
                Chamar(Experimento, "frmExperimento_KeyUp", Experimento, new KeyEventArgs(Keys.F12));
                Assert.True(Janelas.Esperar(() => File.GetLastWriteTime(Arquivo) != Antes));
                // A further 300 ms pause lets the write finish before the bytes are read.
                Janelas.Esperar(() => false, 300);
                byte[] Bytes = File.ReadAllBytes(Arquivo);
                // Every JPEG file begins with 0xFF 0xD8, so this shows the image, not the old
                // signal, is on disk.
                Assert.Equal(new byte[] { 0xFF, 0xD8 }, Bytes.Take(2));
            });
        }
    }
}
