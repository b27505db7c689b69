/*
 * Keeps the experiments tree view and the project's experiment records in step. Folders and
 * experiment files are added as tree nodes and records, files can be dropped in from outside, and
 * nodes can be dragged within the tree. Adding walks a backslash-separated path below the selected
 * node, creating folder nodes on the way, or attaches a file node under its parent folder and
 * stores a DadosExperimento in the matching record collection. Dropping files opens an import
 * dialog whose Adicionar event calls back into AdicionarExperimento. Dragging a node copies its
 * file or folder on disk, moves the node and record, then asks the main form to rewrite stored
 * paths. Several steps move the tree's SelectedNode to reach a parent and restore it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CALTETEC.Classes.AbrirArquivos;
using CALTETEC.Classes.Projeto;
using System.IO;

namespace CALTETEC.Classes.ControleTreeNode
{
    class Experimentos : ManipulacaoBase
    {
        internal const int c_ImagemCarregadoMemoria = 2;
        internal const int c_ImagemNaoCarregadoMemoria = 1;
        private const string c_Barra = "\\";

        public Experimentos(TreeView Controle, DadosProjetos ProjetoAberto, ContextMenuStrip MenuStrip, ImageList Icones)
            : base(Controle, ProjetoAberto, MenuStrip, Icones)
        {
        }

        /// <summary>
        /// Besides storing the project, the setter points the base class's _ColecaoArquivos at the
        /// project's Experimentos collection, so shared tree operations act on experiment records;
        /// a null project leaves the previous collection in place.
        /// </summary>
        public override CALTETEC.Classes.Projeto.DadosProjetos ProjetoAberto
        {
            set { base.ProjetoAberto = value; if (value != null) _ColecaoArquivos = value.Experimentos; }
        }

        /// <summary>
        /// Adds below the selected node; behaves as the overload with Raiz false.
        /// </summary>
        public void AdicionarExperimento(string Experimento, bool Arquivo, CALTETEC.Classes.AbrirArquivos.Carregar.Carregar.EventoTerminado e)
        {
            AdicionarExperimento(Experimento, Arquivo, e, false);
        }

        /// <summary>
        /// Experimento is a backslash-separated relative path. With Arquivo false every segment is
        /// a folder; with Arquivo true the last segment is an experiment file whose channel data
        /// comes from e. With Raiz true the path starts at the tree root even when a node is
        /// selected.
        /// </summary>
        public void AdicionarExperimento(string Experimento, bool Arquivo, CALTETEC.Classes.AbrirArquivos.Carregar.Carregar.EventoTerminado e, bool Raiz)
        {
            // Image index 1 is used for file nodes, 0 for folder nodes.
            int img = 1;
            if (!Arquivo)
                img = 0;

            string Caminho = "";
            TreeNodeCollection n = _Controle.Nodes;
            TreeNodeCollection nodeTemp = null;
            TreeNode no = _Controle.SelectedNode;
            // Start point is the selected node's children and its FullPath, or the root with an
            // empty Caminho when nothing is selected or Raiz is set.
            if (_Controle.SelectedNode != null && !Raiz)
            {
                n = _Controle.SelectedNode.Nodes;
                Caminho = _Controle.SelectedNode.FullPath;
            }

            // Caminho must end in a separator so segment names can be appended directly; an empty
            // Caminho stays empty so root paths get no leading separator.
            if (Caminho.Trim() != "" && Caminho.Substring(Caminho.Length - 1, 1) != c_Barra)
            {
                Caminho += c_Barra;
            }

            if (!Arquivo)
            {
                // Each segment is matched against the current level and only missing ones are
                // created. Example: selected node X and Experimento A\B with A already present:
                // Caminho goes X\ then X\A\, and only B is created, after the selection is moved
                // to X\A\.
                string[] r = Experimento.Split(new string[] { c_Barra }, System.StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < r.Length; i++)
                {
                    nodeTemp = ExisteNode(r[i], n);
                    if (nodeTemp != null)
                    {
                        n = nodeTemp;
                    }
                    else
                    {
                        TreeNode node = new TreeNode(r[i], img, img);
                        node.ContextMenu = _Controle.ContextMenu;
                        n = node.Nodes;
                        // Before CriandoPasta is called, the selection is moved to the parent path
                        // built so far, and CriandoPasta is told whether that parent is a node
                        // (non-empty Caminho) or the root.
                        if (Caminho != "")
                        {
                            _Controle.SelectedNode = SelecionarItemTreeView(_Controle, Caminho);
                        }
                        CriandoPasta(Caminho.Trim() != "", r[i]);
                    }
                    // Caminho advances whether the segment existed or was just created, so the
                    // next segment is looked up beneath it.
                    Caminho = Caminho + r[i] + c_Barra;
                }
            }
            else
            {
                // Experimento needs at least one non-empty segment here, since the file name is
                // read from d[d.Length - 1].
                string[] d = Experimento.Split(new string[] { c_Barra }, System.StringSplitOptions.RemoveEmptyEntries);
                // The last segment is the file name, so it is left out of the folder path. For
                // segments P, Q and F, Caminho gets P c_Barra Q; the record keeps it without a
                // trailing separator.
                for (int i = 0; i < d.Length - 1; i++)
                {
                    // When a node was selected, Caminho already ends in a separator, so the first
                    // segment is appended without one: selected X and Experimento P\F give X\P.
                    if (i > 0)
                        Caminho += c_Barra;
                    Caminho += d[i];
                }
                TreeNode no1 = new TreeNode(d[d.Length - 1], img, img);
                no1.ContextMenu = _Controle.ContextMenu;
                // With a non-empty parent path, the file node goes under the node found at that
                // path; otherwise it goes into n, which at this point is the root collection.
                if (Caminho != "")
                {
                    _Controle.SelectedNode = SelecionarItemTreeView(_Controle, Caminho);
                    n = _Controle.SelectedNode.Nodes;
                }
                n.Add(no1);
                ColecaoArquivos c = null;
                // The record goes into the collection for the node now selected, the file's parent
                // folder; with Raiz set or no node selected, the top-level Experimentos collection
                // is used.
                if (_Controle.SelectedNode != null && !Raiz)
                {
                    c = _ProjetoAberto.Experimentos.SelecionarDados(_Controle.SelectedNode.FullPath);
                }
                else
                    c = _ProjetoAberto.Experimentos;

                DadosExperimento de = new DadosExperimento(d[d.Length - 1]);
                // The stored folder path has no trailing separator, e.g. X\P.
                de.Caminho = Caminho.TrimEnd(c_Barra[0]);
                de.TotalCanais = e.TotalCanais;
                // Channel data is saved with the project password and loaded back into the record
                // with the same password.
                de.InformacoesExperimento.Carregar(e.DadosDeCadaCanal.Salvar(_ProjetoAberto._Senha), _ProjetoAberto._Senha);
                c.Add(de);
            }
            // Restores the selection the caller had before the path lookups moved it.
            _Controle.SelectedNode = no;
        }

        /// <summary>
        /// Handles two kinds of drop. File paths from outside the program go through the import
        /// dialog. A TreeNode dragged inside this tree is moved on disk, in the records and in the
        /// tree.
        /// </summary>
        protected override void _Controle_DragDrop(object sender, DragEventArgs e)
        {
            TreeNode noSelecionado = _Controle.SelectedNode;
            /*variáveis*/
            string CaminhoAlvo = "";
            Classes.AbrirArquivos.DadosArquivo da;

            /* Se for arquivo */
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
            {
                // The project is marked as changed before the import dialog opens, even if the
                // dialog ends up adding nothing.
                _ProjetoAberto.MarcarParaSalvar();
                /*recuperando a pasta selecionada*/
                if (noSelecionado != null)
                {
                    // noSelecionado is passed by ref so RetornarPastaNoTreeView can replace it;
                    // the node it leaves becomes both the target folder and the selection.
                    da = RetornarPastaNoTreeView(ref noSelecionado, _ProjetoAberto.Experimentos);
                    CaminhoAlvo = noSelecionado.FullPath;
                }
                _Controle.SelectedNode = noSelecionado;

                string[] arquivos = (string[])e.Data.GetData(DataFormats.FileDrop);
                // The dialog gets the dropped files and the target folder on disk, built from the
                // project path, the experiments folder and the target node's path. Each experiment
                // it raises through Adicionar is added by AdicionarExperimento below the selected
                // node. ShowDialog blocks until the dialog closes.
                CALTETEC.Formularios.AbrirArquivos.Experimentos.frmExperimentos frm = new CALTETEC.Formularios.AbrirArquivos.Experimentos.frmExperimentos(arquivos, _ProjetoAberto.CaminhoProjeto + _ProjetoAberto.Experimentos.Pasta + c_Barra + CaminhoAlvo);
                frm.Adicionar += new CALTETEC.Formularios.AbrirArquivos.Experimentos.frmExperimentos.AdicionarHandler(AdicionarExperimento);
                frm.ShowDialog();
            }
            /* END SE FOR ARQUIVO*/
            else
            {
                if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode"))
                {
                    _ProjetoAberto.MarcarParaSalvar();
                    TreeNode noSolto = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                    // caminhoSolto is the dragged node's path before the move, e.g. A\B; it is
                    // kept to tell the main form which stored paths to rewrite.
                    string nomeSolto = noSolto.Text;
                    string caminhoSolto = "";
                    string nomeTextoSolto = noSolto.Text;
                    if (noSolto.Parent != null)
                        caminhoSolto = noSolto.Parent.FullPath + c_Barra;
                    else
                        caminhoSolto = "";
                    caminhoSolto += nomeSolto;
                    string CaminhoTarget = "";
                    TreeNodeCollection c = _Controle.Nodes;
                    if (noSelecionado != null)
                    {
                        CaminhoTarget = noSelecionado.FullPath;
                        c = _Controle.SelectedNode.Nodes;
                    }
                    // Names are compared trimmed and case-insensitively among the target's
                    // children; a match shows a warning and cancels the move before anything
                    // changes on disk.
                    foreach (TreeNode n in c)
                    {
                        if (n.Text.ToLower().Trim() == noSolto.Text.ToLower().Trim())
                        {
                            string Mensagem = CALTETEC.Constantes.Idiomas.Idiomas.RetornaMensagem("pastaarquivojaexiste", typeof(CALTETEC.Constantes.Gerais));
                            string Titulo = CALTETEC.Constantes.Idiomas.Idiomas.RetornaMensagem("titulopastaarquivojaexiste", typeof(CALTETEC.Constantes.Gerais));
                            MessageBox.Show(Mensagem, Titulo, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                    /* recuperando a pasta da string*/
                    da = _ProjetoAberto.Experimentos.RetornarDadosArquivo(noSolto.FullPath);
                    /*manipulando os arquivos*/
                    try
                    {
                        // The copy comes first, then the records. AllDialogs shows the user
                        // progress and overwrite prompts. ThrowException turns a cancel into an
                        // exception, so the catch block runs.
                        if (da.Arquivo)
                        {
                            Microsoft.VisualBasic.FileIO.FileSystem.CopyFile(_ProjetoAberto.CaminhoProjeto + _ProjetoAberto.Experimentos.Pasta + c_Barra + noSolto.FullPath, _ProjetoAberto.CaminhoProjeto + _ProjetoAberto.Experimentos.Pasta + c_Barra + CaminhoTarget + c_Barra + noSolto.Text, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, Microsoft.VisualBasic.FileIO.UICancelOption.ThrowException);
                        }
                        else
                        {
                            Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(_ProjetoAberto.CaminhoProjeto + _ProjetoAberto.Experimentos.Pasta + c_Barra + noSolto.FullPath, _ProjetoAberto.CaminhoProjeto + _ProjetoAberto.Experimentos.Pasta + c_Barra + CaminhoTarget + c_Barra + noSolto.Text, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, Microsoft.VisualBasic.FileIO.UICancelOption.ThrowException);
                        }
                        /* END manipulando os arquivos */
                        _ProjetoAberto.Experimentos.RemoveArquivoPasta(noSolto.FullPath, _ProjetoAberto.CaminhoProjeto);
                        // RemoveArquivoPasta above runs while noSolto.FullPath still names the old
                        // location; after Remove and Add, FullPath names the new one.
                        noSolto.Remove();

                        c.Add(noSolto);

                        // c1 is the new path, built from the moved node's new parent; folders get
                        // a trailing separator on both paths. Example: folder A\B dropped on C
                        // gives caminhoSolto A\B\ and c1 C\B\; file A\f dropped at the root gives
                        // A\f and f.
                        string c1 = "";
                        if (noSolto.Parent != null)
                            c1 = noSolto.Parent.FullPath + c_Barra;
                        if ((caminhoSolto.Trim() != "") && (!da.Arquivo))
                            caminhoSolto += c_Barra;
                        c1 += nomeSolto;
                        if (!da.Arquivo)
                            c1 += c_Barra;
                        if (_ProjetoAberto != null && _ProjetoAberto.FormularioPrincipal != null)
                            _ProjetoAberto.FormularioPrincipal.RemanufaturarCaminhos(caminhoSolto, c1, nomeTextoSolto);
                    }
                    catch
                    {
                        // Any failure in the copy-and-move block, including a cancelled copy,
                        // deletes whatever is at the destination path; errors from this cleanup
                        // are ignored.
                        try
                        {
                            if (da.Arquivo)
                            {
                                File.Delete(_ProjetoAberto.CaminhoProjeto + _ProjetoAberto.Experimentos.Pasta + c_Barra + CaminhoTarget + c_Barra + noSolto.Text);
                            }
                            else
                            {
                                Directory.Delete(_ProjetoAberto.CaminhoProjeto + _ProjetoAberto.Experimentos.Pasta + c_Barra + CaminhoTarget + c_Barra + noSolto.Text, true);
                            }

                        }
                        catch
                        {
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Offers only Move, and only for nodes dragged from this same tree; anything else shows no
        /// drop effect. The cursor position arrives in screen coordinates and is converted to the
        /// tree's client area to find the node under it.
        /// </summary>
        protected override void _Controle_DragOver(object sender, DragEventArgs e)
        {
            System.Drawing.Point p = ((TreeView)sender).PointToClient(new System.Drawing.Point(e.X, e.Y));
            TreeNode no = SelecionarItemTreeView(_Controle, p.X, p.Y);
            if (e.Data.GetDataPresent("System.Windows.Forms.TreeNode"))
            {
                TreeNode ssnnss = (TreeNode)e.Data.GetData("System.Windows.Forms.TreeNode");
                e.Effect = DragDropEffects.None;
                if (ssnnss.TreeView != _Controle)
                    return;

                if (no != null)
                {
                    Classes.AbrirArquivos.DadosArquivo da = _ProjetoAberto.Experimentos.RetornarDadosArquivo(no.FullPath);
                    // Over a node, the move is refused when AutoAdicao reports true for this pair,
                    // or when the target is a file at the dragged node's level. It is also refused
                    // over the dragged node's current parent, where nothing would move.
                    if (!AutoAdicao(ssnnss, no) && ((ssnnss.Level != no.Level) | !da.Arquivo))
                    {
                        if (ssnnss.Parent == null || ssnnss.Parent.FullPath != no.FullPath)
                            e.Effect = DragDropEffects.Move;
                    }
                }
                else
                {
                    // Over empty space the node would go to the root, so only nodes not already at
                    // the root may move there.
                    if (ssnnss.Level > 0)
                        e.Effect = DragDropEffects.Move;
                }
            }
        }

        /// <summary>
        /// A right click sets up the context menu for the node under the cursor; a left click with
        /// a node selected starts dragging it.
        /// </summary>
        protected override void _Controle_MouseDown(object sender, MouseEventArgs e)
        {
            SelecionarItemTreeView(_Controle, e.X, e.Y);
            if (e.Button == MouseButtons.Right)
            {
                // Each right click starts with cmseMemoriaAbrir unchecked and the node items
                // enabled, then narrows them by node kind.
                ChecarMenu("cmseMemoriaAbrir", false);
                if (_Controle.SelectedNode != null)
                {
                    AtivarDesativarMenu("cmseDescarregarMemoria", false);
                    AtivarDesativarMenu("cmseCriarSubPasta", true);
                    AtivarDesativarMenu("cmseMemoria", true);
                    AtivarDesativarMenu("cmseMemoriaAbrir", true);
                    DadosArquivo da = _ProjetoAberto.Experimentos.RetornarDadosArquivo(_Controle.SelectedNode.FullPath);
                    if (da.Arquivo)
                    {
                        AtivarDesativarMenu("cmseCriarSubPasta", false);
                        // A file already in ArquivosMemorias gets cmseMemoria disabled, and
                        // cmseDescarregarMemoria, set as its opposite, enabled.
                        if (_ProjetoAberto.ArquivosMemorias.Existe(_Controle.SelectedNode.FullPath))
                            AtivarDesativarMenu("cmseMemoria", false);
                        else
                            AtivarDesativarMenu("cmseMemoria", true);
                        AtivarDesativarMenu("cmseDescarregarMemoria", !(LocalizarItem("cmseMemoria").Enabled));
                    }
                    else
                    {
                        // Folders get no memory items, leaving subfolder creation and delete.
                        AtivarDesativarMenu("cmseMemoria", false);
                        AtivarDesativarMenu("cmseMemoriaAbrir", false);
                    }
                    AtivarDesativarMenu("cmseExcluirItem", true);
                    ChecarMenu("cmseMemoriaAbrir", da.CarregarNaMemoria);
                }
                else
                {
                    // With no node selected, every item is disabled.
                    AtivarDesativarMenu("cmseDescarregarMemoria", false);
                    AtivarDesativarMenu("cmseCriarSubPasta", false);
                    AtivarDesativarMenu("cmseMemoria", false);
                    AtivarDesativarMenu("cmseMemoriaAbrir", false);
                    AtivarDesativarMenu("cmseExcluirItem", false);
                }
            }
            else
                if (e.Button == MouseButtons.Left && _Controle.SelectedNode != null)
            {
                // DoDragDrop returns only when the drag ends, after DragOver and DragDrop have
                // run.
                _Controle.DoDragDrop(_Controle.SelectedNode, DragDropEffects.Copy | DragDropEffects.Move);
            }
        }

        protected override void _Controle_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }

        protected override void _Controle_MouseMove(object sender, MouseEventArgs e)
        {

        }
    }
}
