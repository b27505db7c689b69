/*
 * Drives the main project window end to end on the UI thread that Janelas.Executar provides:
 * making, saving, closing and reopening projects; dropping files into the experiment, general-file
 * and analysis trees; loading files into memory, moving and deleting folders; exporting a trace;
 * and rejecting a malformed AQCAD file. Each test writes the fixture text Cabecalho plus Pontos
 * into its own temporary folder. The function that Usuario builds answers every modal window, and
 * a test can switch the path it gives between steps. Private handlers are called by name through
 * reflection, so each call runs as though its control had raised it.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using CALTETEC.Classes.AbrirArquivos;
using CALTETEC.Classes.AbrirArquivos.Carregar;
using CALTETEC.Classes.AbrirArquivos.Memoria;
using CALTETEC.Classes.ControleTreeNode;
using CALTETEC.Classes.Projeto;
using CALTETEC.Constantes;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Controles.Experimentos;
using CALTETEC.Formularios;
using CALTETEC.Formularios.AbrirArquivos.Experimentos;
using CALTETEC.Formularios.Box;
using Xunit;

namespace CALTETEC.Tests
{
    /// <summary>
    /// The facts share no state: each one makes fresh folders and its own frmPrincipal, and all of
    /// them must run inside Janelas.Executar, because the handlers open modal windows.
    /// </summary>
    public class ProjetoTests
    {
        /// <summary>
        /// Channel 0 carries one marker at time 2, described "start" and followed by a Drug line;
        /// the first test reads it back as Tempo 2, TextoOriginal "start" and Droga true.
        /// </summary>
        const string Cabecalho = "Version: 2.0\nDecimal Separator: .\n\n[CHANNEL0]\nTitle: Pressao\nUnit: mmHg\n" +
            "Zero Value Volts: 0.000\nValue Volts: 1.000\nGain: 1.000\n\nTime: 2\nDescription: start\nDrug\n\n" +
            "[CHANNEL1]\nTitle: Forca\nUnit: g\nZero Value Volts: 0.000\nValue Volts: 1.000\nGain: 1.000\n\n[POINTS]\n";
        /// <summary>
        /// There are two tab-separated columns at a 1 ms interval, with four rows. Channel 0 holds
        /// 1 to 4 and channel 1 holds 10 to 40, so sample k sits at time k with values k + 1 and
        /// 10(k + 1).
        /// </summary>
        const string Pontos = "Interval: 1.000 ms \tInterval: 1.000 ms\nTime: 0 ms \tTime: 0 ms\n" +
            "1.000 \t10.000\n2.000 \t20.000\n3.000 \t30.000\n4.000 \t40.000\n";

        static string Pasta()
        {
            // The Guid in "N" format (32 hex digits) gives each call a folder of its own, so the
            // files of one test never meet another's.
            string P = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(P);
            return P;
        }

        static string Escrever(string PastaArquivo, string Nome, string Texto)
        {
            string Caminho = Path.Combine(PastaArquivo, Nome);
            // The fixtures are written with "\n" for readability; the file on disk gets CRLF line
            // ends and code page 1252, as the reader is fed here.
            File.WriteAllText(Caminho, Texto.Replace("\n", "\r\n"), Encoding.GetEncoding(1252));
            return Caminho;
        }

        static object Chamar(object Alvo, string Metodo, params object[] Args)
        {
            // GetMethod looks on the runtime type only, so a private handler must be declared on
            // that class itself; the handler's return value is passed back.
            return Alvo.GetType().GetMethod(Metodo, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)
                .Invoke(Alvo, Args);
        }

        static DragEventArgs Soltar(object Dados)
        {
            // A string array becomes a FileDrop, as files dragged in from the file manager would.
            // Any other object, such as a TreeNode, is stored under its own type, as a drag inside
            // the tree would be. The drop point is always 0,0, so the tests choose the target by
            // setting SelectedNode first.
            return new DragEventArgs(Dados is string[] ? new DataObject(DataFormats.FileDrop, Dados) : new DataObject(Dados),
                0, 0, 0, DragDropEffects.All, DragDropEffects.Copy);
        }

        /// <summary>
        /// Answers the project and file dialogs with the path Arquivo gives, names a new folder "A", drives frmExperimentos as a user (Adicionar, then Fechar)
        /// and lets frmCarregarNaMemoria run; every question gets Resposta.
        /// </summary>
        static Func<Form, DialogResult> Usuario(Func<string> Arquivo, DialogResult Resposta)
        {
            // These flags live in the closure, so each Usuario call has its own pair, and they
            // persist across every window that the returned function answers.
            bool Adicionou = false, Salvou = false;
            return F =>
            {
                // Only the first frmProjeto is saved. The form keeps DialogResult None, so its own
                // save handler decides how it closes; later showings are left alone.
                if (F is frmProjeto) { if (!Salvou) { Salvou = true; Janelas.Clicar(F, "bSalvar_Click"); } return DialogResult.None; }
                // Mono's file dialog is matched by type name. Arquivo() is read on every showing,
                // so a test that changes the captured path (Dialogo) gets the new path at the next
                // open or save.
                if (F.GetType().Name == "DialogForm") return Janelas.Arquivo(F, Arquivo());
                // The loading window gets no answer and is left to finish and close by itself.
                if (F is frmCarregarNaMemoria) return DialogResult.None;
                // Any name box gets "A", which is why the folders and analyses made through a box
                // are called A.
                if (F is frmInputBox) { Janelas.Campo<TextBox>(F, "textBox1").Text = "A"; return DialogResult.OK; }
                if (F is frmExperimentos)
                {
                    Button Adicionar = Janelas.Campo<Button>(F, "bAdicionar");
                    // These alternate: the first showing with Adicionar enabled clicks it, and the
                    // next one with Adicionar still enabled cancels and resets, so a later
                    // frmExperimentos goes through the same two steps. While the button is
                    // disabled, nothing is done and the next tick tries again.
                    if (!Adicionou && Adicionar.Enabled) { Adicionou = true; Janelas.Clicar(F, "bAdicionar_Click"); }
                    else if (Adicionou && Adicionar.Enabled) { Adicionou = false; Janelas.Clicar(F, "bCancelar_Click"); }
                    return DialogResult.None;
                }
                // Every other window, such as a save question or an error box, gets the fixed
                // answer.
                return Resposta;
            };
        }

        /// <summary>
        /// A new folder with a capital letter in its name, where the project is saved.
        /// </summary>
        static string Dados()
        {
            // The project is saved below a folder whose name has a capital letter; the full path
            // is returned.
            return Directory.CreateDirectory(Path.Combine(Pasta(), "Dados")).FullName;
        }

        /// <summary>
        /// Every node's path in the order the tree shows them.
        /// </summary>
        static string[] Caminhos(TreeNodeCollection Nos)
        {
            // This is a depth-first walk, each parent before its children, so for example alvo,
            // alvo\grupo1, alvo\grupo1\grupo1 and so on. FullPath joins names with the tree's
            // separator, which the expected strings write as a backslash.
            return Nos.Cast<TreeNode>().SelectMany(N => new[] { N.FullPath }.Concat(Caminhos(N.Nodes))).ToArray();
        }

        /// <summary>
        /// "Carregar na memória" on the experiments node at Caminho; true when it shows as loaded.
        /// </summary>
        static bool CarregarNaMemoria(frmPrincipal Principal, string Caminho)
        {
            // The node is selected first, as a right-click would leave it, and the menu handler is
            // then called on that selection.
            Principal.tvExperimentos.SelectedNode = ManipulacaoBase.RetornarTreeNode(Principal.tvExperimentos.Nodes, Caminho);
            Janelas.Clicar(Principal, "cmseMemoria_Click");
            // Both the icon and the project's memory list must agree. After a failed load, as with
            // a deleted file, neither shows the file.
            return Principal.tvExperimentos.SelectedNode.ImageIndex == Experimentos.c_ImagemCarregadoMemoria
                && Principal._ProjetoAberto.ArquivosMemorias.Existe(Caminho);
        }

        static frmPrincipal NovoProjeto()
        {
            // The window is shown before the menu handler runs, so the dialogs it opens
            // (frmProjeto, then the save dialog) are modal over it and get answered.
            frmPrincipal Principal = new frmPrincipal("", null, null);
            Principal.Show();
            Janelas.Clicar(Principal, "maNovoProjeto_Click");
            return Principal;
        }

        [Fact]
        public void ProjetoComSinalSalvoFechadoReabertoECarregadoNaMemoria()
        {
            // Origem holds the files that get dropped, and Destino is where the project is saved.
            string Origem = Pasta(), Destino = Pasta();
            string Sinal = Escrever(Origem, "sinal.aqd", Cabecalho + Pontos);
            // Forward slashes, as Mono's dialog gives them, and a project folder with a capital.
            string Projeto = Path.Combine(Destino, "Estudo", "Estudo.prjanc");
            // The dialog gets Destino/Estudo.prjanc, while the project file ends up in a folder
            // named after it, which is the path in Projeto.
            string Dialogo = Destino + "/Estudo.prjanc";
            DateTime Inicio = new DateTime(2020, 3, 2);
            // Nomes counts the name boxes shown. Edicoes numbers each saved frmProjeto, so "Bruno
            // 2" later proves that the edit was saved.
            int Nomes = 0, Edicoes = 0;
            Func<Form, DialogResult> Resposta = Usuario(() => Dialogo, DialogResult.Yes);

            Janelas.Executar(F =>
            {
                if (F is frmInputBox) Nomes++;
                if (!(F is frmProjeto)) return Resposta(F);
                // Each frmProjeto (new, then edited) is filled in and saved once; shown again, it failed.
                if (F.Tag != null) return DialogResult.Cancel;
                F.Tag = F;
                Janelas.Campo<DateTimePicker>(F, "dtpDataInicio").Value = Inicio;
                // The pre-increment runs before the concatenation, so the new project gets "Bruno
                // 1" and the edit gets "Bruno 2".
                Janelas.Campo<TextBox>(F, "tOrientador").Text = "Bruno " + ++Edicoes;
                Janelas.Clicar(F, "bSalvar_Click");
                return DialogResult.None;
            }, () =>
            {
                frmPrincipal Principal = NovoProjeto();
                Assert.True(File.Exists(Projeto));
                Assert.True(Directory.Exists(Path.Combine(Destino, "Estudo", "Experiments")));

                // Files dropped from the file manager onto the Experiments tree.
                Chamar(Principal.ManipularTreeNodeExperimentos, "_Controle_DragDrop", Principal.tvExperimentos, Soltar(new[] { Sinal }));
                // The drop copies the file into the project's Experiments folder, lists it in the
                // tree and marks the project unsaved.
                Assert.True(File.Exists(Path.Combine(Destino, "Estudo", "Experiments", "sinal.aqd")));
                Assert.Equal("sinal.aqd", Principal.tvExperimentos.Nodes[0].Text);
                Assert.False(Principal._ProjetoAberto.Salvo);

                // A saved analysis, still open when the project closes.
                Janelas.Clicar(Janelas.Campo<Analises>(Principal, "_ManipularTreeNodeAnalises"), "cmsANovaAnalise_Click");
                Janelas.Clicar(Principal.ActiveMdiChild, "bSalvarAnalise_Click");

                // Close answers Yes to "save?"; the open dialog then picks the saved file.
                Janelas.Clicar(Principal, "maFecharProjeto_Click");
                // Closing clears the project and its tree at once. The MDI windows close later,
                // through the message loop, so the test waits for them.
                Assert.Null(Principal._ProjetoAberto);
                Assert.Empty(Principal.tvExperimentos.Nodes);
                Assert.True(Janelas.Esperar(() => Principal.MdiChildren.Length == 0));
                // The open dialog now receives the saved project file itself.
                Dialogo = Projeto;
                Janelas.Clicar(Principal, "maAbrirProjeto_Click");
                // The start date from frmProjeto comes back in the current culture's long date
                // format.
                Assert.Equal(Inicio.ToLongDateString(), Janelas.Campo<TextBox>(Principal, "tInicioPesquisa").Text);

                // The saved analysis open, then Abrir Projeto: no analysis window is left over the project.
                TreeView ArvoreAnalises = Janelas.Campo<TreeView>(Principal, "tvAnalises");
                ArvoreAnalises.SelectedNode = ArvoreAnalises.Nodes[0];
                Janelas.Clicar(Janelas.Campo<Analises>(Principal, "_ManipularTreeNodeAnalises"), "cmsAAbrir_Click");
                // Opening the saved analysis gives exactly one MDI child. Abrir Projeto then has
                // to close it, leaving none.
                Assert.Single(Principal.MdiChildren);
                Janelas.Clicar(Principal, "maAbrirProjeto_Click");
                Assert.Empty(Principal.MdiChildren);

                // The side "Projeto" button edits the open project; its trees are listed once.
                Janelas.Clicar(Principal, "bLBotaoProjeto");
                Assert.Equal("Bruno 2", Janelas.Campo<TextBox>(Principal, "tOrientador").Text);
                Assert.Single(Principal.tvExperimentos.Nodes);
                Assert.Single(Janelas.Campo<TreeView>(Principal, "tvAnalises").Nodes);

                // One "Criar Pasta" in the general files asks for the name once.
                Nomes = 0;
                Janelas.Campo<ContextMenuStrip>(Principal, "cmsAGSubPastas").Items["cmsiAGSPCriarPasta"].PerformClick();
                Assert.Equal(1, Nomes);
                // The name box answered "A", so folder A appears under the project's General
                // Archives folder.
                Assert.True(Directory.Exists(Path.Combine(Destino, "Estudo", "General Archives", "A")));

                DadosExperimento Dados = (DadosExperimento)Principal._ProjetoAberto.Experimentos.RetornarDadosArquivo("sinal.aqd");
                Assert.Equal(2, Dados.TotalCanais);
                // Each channel has one segment of four points, so each array holds a single count
                // of 4.
                Assert.Equal(new long[] { 4 }, Dados.InformacoesExperimento[0].TotalPontosTrecho);
                Assert.Equal(new long[] { 4 }, Dados.InformacoesExperimento[1].TotalPontosTrecho);
                TreeNode No = Principal.tvExperimentos.Nodes[0];
                Assert.Equal("sinal.aqd", No.Text);

                Principal.tvExperimentos.SelectedNode = No;
                Janelas.Clicar(Principal, "cmseMemoria_Click");
                Assert.Equal(Experimentos.c_ImagemCarregadoMemoria, No.ImageIndex);
                Arquivo Memoria = Principal._ProjetoAberto.ArquivosMemorias[0];
                Assert.Equal("Forca", Memoria[1].Titulo);
                for (int k = 0; k < 4; k++)
                {
                    // X is the sample index, which is also the time in ms, since the interval is 1
                    // ms and the start is 0. Y is the channel's value.
                    Assert.Equal(k, Memoria[0].Trechos[0].RetornaPonto(k).Position.X);
                    Assert.Equal(k + 1, Memoria[0].Trechos[0].RetornaPonto(k).Position.Y);
                    Assert.Equal(10 * (k + 1), Memoria[1].Trechos[0].RetornaPonto(k).Position.Y);
                }
                Assert.Equal(1, Memoria[0].Marcacoes.Count);
                Assert.Equal(2f, Memoria[0].Marcacoes[0].Tempo);
                Assert.Equal("start", Memoria[0].Marcacoes[0].TextoOriginal);
                Assert.True(Memoria[0].Marcacoes[0].Droga);

                // Unloading removes the file from the memory list and sets the not-loaded icon
                // back.
                Janelas.Clicar(Principal, "cmseDescarregarMemoria_Click");
                Assert.False(Principal._ProjetoAberto.ArquivosMemorias.Existe("sinal.aqd"));
                Assert.Equal(Experimentos.c_ImagemNaoCarregadoMemoria, No.ImageIndex);

                // A file that can no longer be read is reported and does not show as loaded.
                File.Delete(Path.Combine(Destino, "Estudo", "Experiments", "sinal.aqd"));
                // The error box this raises gets Yes from Usuario, and the node must keep its
                // not-loaded icon.
                Janelas.Clicar(Principal, "cmseMemoria_Click");
                Assert.False(Principal._ProjetoAberto.ArquivosMemorias.Existe("sinal.aqd"));
                Assert.Equal(Experimentos.c_ImagemNaoCarregadoMemoria, No.ImageIndex);

                // A file written with comma decimals keeps its marker at 2,5 s on this machine too.
                string Virgula = Escrever(Origem, "virgula.aqd", (Cabecalho + Pontos).Replace("Separator: .", "Separator: ,")
                    .Replace(".000", ",000").Replace("Time: 2\n", "Time: 2,5\n"));
                // With no node selected, the drop goes to the tree's root rather than onto
                // sinal.aqd.
                Principal.tvExperimentos.SelectedNode = null;
                Chamar(Principal.ManipularTreeNodeExperimentos, "_Controle_DragDrop", Principal.tvExperimentos, Soltar(new[] { Virgula }));
                Assert.True(CarregarNaMemoria(Principal, "virgula.aqd"));
                // Index 0 is virgula.aqd, because sinal.aqd was unloaded above.
                Assert.Equal(2.5f, Principal._ProjetoAberto.ArquivosMemorias[0][0].Marcacoes[0].Tempo);

                // A file whose copy into the project fails (a folder holds its name) is not listed.
                Directory.CreateDirectory(Path.Combine(Destino, "Estudo", "Experiments", "falha.aqd"));
                Principal.tvExperimentos.SelectedNode = null;
                Chamar(Principal.ManipularTreeNodeExperimentos, "_Controle_DragDrop", Principal.tvExperimentos, Soltar(new[] { Escrever(Origem, "falha.aqd", Cabecalho + Pontos) }));
                Assert.Null(ManipulacaoBase.RetornarTreeNode(Principal.tvExperimentos.Nodes, "falha.aqd"));
                Principal.Dispose();
            });
        }

        [Fact]
        public void PastaMoverSalvarReabrirExcluirESairNaArvoreDeExperimentos()
        {
            string Sinal = Escrever(Pasta(), "sinal.aqd", Cabecalho + Pontos), Destino = Dados();
            // The lowercase project folder, estudo, sits below the capitalised Dados folder.
            string Experiments = Path.Combine(Destino, "estudo", "Experiments");
            string Dialogo = Destino + "/estudo.prjanc";

            Janelas.Executar(Usuario(() => Dialogo, DialogResult.Yes), () =>
            {
                frmPrincipal Principal = NovoProjeto();
                TreeView Arvore = Principal.tvExperimentos;
                Experimentos Gerenciador = Principal.ManipularTreeNodeExperimentos;
                // Passing false makes a folder at the root, and passing true makes it inside the
                // selected node. Nodes[0] is grupo1, the first folder made.
                Gerenciador.CriandoPasta(false, "grupo1");
                Gerenciador.CriandoPasta(false, "alvo");
                Arvore.SelectedNode = Arvore.Nodes[0];
                Gerenciador.CriandoPasta(true, "grupo1");

                // A signal file dropped onto folder grupo1 is loaded, then dragged into its folder of
                // the same name, grupo1\grupo1.
                Chamar(Gerenciador, "_Controle_DragDrop", Arvore, Soltar(new[] { Sinal }));
                Assert.True(CarregarNaMemoria(Principal, "grupo1\\sinal.aqd"));
                Arvore.SelectedNode = ManipulacaoBase.RetornarTreeNode(Arvore.Nodes, "grupo1\\grupo1");
                // The dragged node is the file, and the target is the selected grupo1\grupo1.
                Chamar(Gerenciador, "_Controle_DragDrop", Arvore, Soltar(ManipulacaoBase.RetornarTreeNode(Arvore.Nodes, "grupo1\\sinal.aqd")));

                // Folder grupo1 dragged onto folder alvo, with the file two levels below it.
                Arvore.SelectedNode = ManipulacaoBase.RetornarTreeNode(Arvore.Nodes, "alvo");
                // Nodes[0] is still grupo1, which is dragged onto the selected alvo.
                Chamar(Gerenciador, "_Controle_DragDrop", Arvore, Soltar(Arvore.Nodes[0]));
                Assert.True(File.Exists(Path.Combine(Experiments, "alvo", "grupo1", "grupo1", "sinal.aqd")));
                Assert.False(Directory.Exists(Path.Combine(Experiments, "grupo1")));
                string[] Movidos = { "alvo", "alvo\\grupo1", "alvo\\grupo1\\grupo1", "alvo\\grupo1\\grupo1\\sinal.aqd" };
                Assert.Equal(Movidos, Caminhos(Arvore.Nodes));
                // The memory list follows the move and now knows the file by its new path.
                Assert.True(Principal._ProjetoAberto.ArquivosMemorias.Existe(Movidos[3]));

                Janelas.Clicar(Principal, "maSalvar_Click");
                Janelas.Clicar(Principal, "maFecharProjeto_Click");
                // Reopening needs the file inside the project folder, so the dialog's path
                // changes.
                Dialogo = Destino + "/estudo/estudo.prjanc";
                Janelas.Clicar(Principal, "maAbrirProjeto_Click");
                Assert.Equal(Movidos, Caminhos(Arvore.Nodes));
                // Save, close and reopen keep the moved layout, and the file loads from its new
                // place.
                Assert.True(CarregarNaMemoria(Principal, "alvo\\grupo1\\grupo1\\sinal.aqd"));

                // Deleting alvo\grupo1 takes its contents out of the project: made again, it is
                // empty when the project is opened after Sair (which saves it: Yes).
                Arvore.SelectedNode = ManipulacaoBase.RetornarTreeNode(Arvore.Nodes, "alvo\\grupo1");
                Janelas.Clicar(Principal, "cmseExcluirItem_Click");
                Assert.False(Directory.Exists(Path.Combine(Experiments, "alvo", "grupo1")));
                Assert.Equal(new[] { "alvo" }, Caminhos(Arvore.Nodes));
                Arvore.SelectedNode = Arvore.Nodes[0];
                Principal.ManipularTreeNodeExperimentos.CriandoPasta(true, "grupo1");
                Janelas.Campo<ToolStripMenuItem>(Principal, "maSair").PerformClick();
                // Sair saves, because its question gets Yes, and then disposes the window.
                Assert.True(Janelas.Esperar(() => Principal.IsDisposed));

                Principal = new frmPrincipal("", null, null);
                Principal.Show();
                Janelas.Clicar(Principal, "maAbrirProjeto_Click");
                // grupo1, made again after the delete, returns empty: nothing of its old contents
                // is in the project.
                Assert.Equal(new[] { "alvo", "alvo\\grupo1" }, Caminhos(Principal.tvExperimentos.Nodes));
                Principal.Dispose();
            });
        }

        [Fact]
        public void ArquivosGeraisPastaEArquivoSolto()
        {
            string Nota = Escrever(Pasta(), "nota.txt", "texto"), Destino = Dados();

            // Once Nao is set, every question except a name box gets No, so a new analysis can
            // still be named.
            bool Nao = false;
            Func<Form, DialogResult> Resposta = Usuario(() => Destino + "/estudo.prjanc", DialogResult.Yes);
            Janelas.Executar(F => Nao && !(F is frmInputBox) ? DialogResult.No : Resposta(F), () =>
            {
                frmPrincipal Principal = NovoProjeto();
                // The general files tree, then the analyses tree: folder A (typed in the box), A\B
                // and A\B\C; a file dropped onto A\B (general files only); A\B dragged to the root;
                // B\C deleted.
                foreach (string Nome in new[] { "General Archives", "Analisys" })
                {
                    // The loop runs twice with the same steps, once on the general-file tree
                    // manager and once on the analysis tree manager. Nome is also the project's
                    // folder for that tree.
                    ManipulacaoBase Gerenciador = Janelas.Campo<ManipulacaoBase>(Principal, Nome == "Analisys" ? "_ManipularTreeNodeAnalises" : "_ManipularTreeNodeArquivosGerais");
                    TreeView Arvore = Janelas.Campo<TreeView>(Gerenciador, "_Controle");
                    string Raiz = Path.Combine(Destino, "estudo", Nome);
                    // This asks for the name through a box, which Usuario answers with "A".
                    Janelas.Clicar(Gerenciador, "CriarPasta_Click");
                    Arvore.SelectedNode = Arvore.Nodes[0];
                    Gerenciador.CriandoPasta(true, "B");
                    Arvore.SelectedNode = Arvore.Nodes[0].Nodes[0];
                    Gerenciador.CriandoPasta(true, "C");
                    if (Nome != "Analisys")
                        Chamar(Gerenciador, "_Controle_DragDrop", Arvore, Soltar(new[] { Nota }));
                    Arvore.SelectedNode = null;
                    // With nothing selected, A\B moves to the root and becomes B, taking C and
                    // nota.txt with it.
                    Chamar(Gerenciador, "_Controle_DragDrop", Arvore, Soltar(ManipulacaoBase.RetornarTreeNode(Arvore.Nodes, "A\\B")));
                    Arvore.SelectedNode = ManipulacaoBase.RetornarTreeNode(Arvore.Nodes, "B\\C");
                    Janelas.Clicar(Gerenciador, "cmsAExcluirItem_Click");

                    Assert.False(Directory.Exists(Path.Combine(Raiz, "B", "C")));
                    Assert.Equal(Nome == "Analisys" ? new[] { "A", "B" } : new[] { "A", "B", "B\\nota.txt" }, Caminhos(Arvore.Nodes));
                }
                // The moved file keeps its contents.
                Assert.Equal("texto", File.ReadAllText(Path.Combine(Destino, "estudo", "General Archives", "B", "nota.txt")));

                // A new analysis made in folder B and closed unsaved (No) leaves no node behind.
                Nao = true;
                TreeView Pastas = Janelas.Campo<TreeView>(Principal, "tvAnalises");
                Pastas.SelectedNode = Pastas.Nodes[1];
                Janelas.Clicar(Janelas.Campo<Analises>(Principal, "_ManipularTreeNodeAnalises"), "cmsANovaAnalise_Click");
                // The new analysis takes "A" from the name box and is listed under the selected
                // folder B.
                Assert.Equal(new[] { "A", "B", "B\\A" }, Caminhos(Pastas.Nodes));
                Principal.ActiveMdiChild.Close();
                Assert.True(Janelas.Esperar(() => Principal.MdiChildren.Length == 0));
                // Its "save?" question gets No, and the unsaved analysis's node is removed.
                Assert.Equal(new[] { "A", "B" }, Caminhos(Pastas.Nodes));
                Principal.Dispose();
            });
        }

        [Fact]
        public void ExportarTracadoParaPastaRemovidaMostraOErro()
        {
            string Erro = null;
            bool Liberado = false;
            Cenario.Executar(P => Cenario.EscreverSinal(P, 1, 100, t => t), (Principal, Experimento, Sinais) =>
            {
                // The project's Experiments folder is removed; the signal's "Exportar traçado" then saves into it.
                Directory.Delete(Principal._ProjetoAberto.CaminhoProjeto + Principal._ProjetoAberto.Experimentos.Pasta, true);
                // Clicking the menu item opens frmExportarTracado modally, and the answer function
                // below drives it.
                Janelas.Campo<ToolStripMenuItem>(Sinais, "_MenuExportarTracado").PerformClick();
                // Liberado is set inside the answer function before the menu click returns.
                Assert.True(Liberado);
                Assert.Equal(Idiomas.RetornaMensagem("erro", typeof(Gerais)), Erro);
            }, F =>
            {
                // Any window other than the export form is taken to be the error box, and its
                // title is recorded.
                if (!(F is CALTETEC.Formularios.Calculos.frmExportarTracado)) { Erro = F.Text; return DialogResult.OK; }
                // Once the form is handled, the timer's later finds of it get None.
                if (F.Tag != null) return DialogResult.None;
                F.Tag = F;
                // Salvar: the error box is answered and the form is usable again, then cancelled.
                Janelas.Clicar(F, "bSalvar_Click");
                // Esperar pumps messages inside this answer, so the error box that the save opens
                // is answered in turn while this handler waits for bSalvar to be enabled again.
                Liberado = Janelas.Esperar(() => Janelas.Campo<Button>(F, "bSalvar").Enabled);
                if (Liberado) return DialogResult.Cancel;
                // A save that never reports back keeps the form from closing.
                F.Dispose();
                return DialogResult.None;
            });
        }

        /// <summary>
        /// The first case removes the decimal separator line. The second matches the end of the
        /// interval line and adds a third interval column to two-column data.
        /// </summary>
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
                // Terminado's event arguments are kept so that their status can be checked after
                // Executar has joined the UI thread.
                Leitor.Terminado += (s, e) => Fim = e;
                Leitor.Processar(new DadosExperimento(""), Arquivo, T => { }, null, true, null, "");
            });
            // Either change must end the load with the error status.
            Assert.Equal(ctrlExperimento.e_Estatus.Erro, Fim.Estatus);
        }
    }
}
