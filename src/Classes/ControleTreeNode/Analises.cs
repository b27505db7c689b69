/*
 * Keeps a WinForms TreeView of analyses in step with a folder tree under the project's analyses
 * folder, where folder nodes are disk directories and other nodes are .xml files. The constructor
 * connects context-menu items, matched by name, and the double-click event to handlers, and
 * Dispose disconnects the menu items again. Creating, deleting and moving items act on disk first
 * and change the tree only after that succeeds. Opening or creating an analysis shows a maximized
 * frmExperimento as an MDI child of the project's main form, and the menu and double-click paths
 * check AnaliseJaAberta so these forms are not opened while one is already showing. Image index 0
 * marks folders in the menu and delete logic, and 5 marks analyses.
 */
using System;
using System.Windows.Forms;
using CALTETEC.Controles.Itens_Analise;
using CALTETEC.Classes.Projeto;
using CALTETEC.Formularios.Box;
using CALTETEC.Constantes.Idiomas;
using System.IO;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Constantes;
using System.Drawing;
using CALTETEC.Classes.AbrirArquivos;
using CALTETEC.Formularios;
using CALTETEC.Classes.AbrirArquivos.Carregar;

namespace CALTETEC.Classes.ControleTreeNode
{
    /// <summary>
    /// Specialises ManipulacaoBase for analyses, overriding its tree event hooks and node factories
    /// so the tree holds ctrlNode instances.
    /// </summary>
    internal class Analises : ManipulacaoBase
    {
        internal const int c_ImagemCarregadoMemoria = 2;
        internal const int c_ImagemNaoCarregadoMemoria = 1;

        /// <summary>
        /// Bounds of the row selected last, captured in AfterSelect; MouseMove starts a drag only
        /// once the pointer leaves this row vertically.
        /// </summary>
        Rectangle _BordaItemSelecionado;

        /// <summary>
        /// Handlers are attached to the items of _Controle.ContextMenuStrip, the strip the TreeView
        /// itself holds, and not by reading the MenuStrip parameter directly.
        /// </summary>
        public Analises(TreeView Controle, DadosProjetos ProjetoAberto, ContextMenuStrip MenuStrip, ImageList Icones)
            : base(Controle, ProjetoAberto, MenuStrip, Icones)
        {
            AdicionarRemoverEventosContext(true);
            _Controle.NodeMouseDoubleClick += new TreeNodeMouseClickEventHandler(_Controle_NodeMouseDoubleClick);
        }

        /// <summary>
        /// Any newly assigned project clears _ColecaoArquivos, so a collection cached for the
        /// previous project is not used with the new one.
        /// </summary>
        public override DadosProjetos ProjetoAberto
        {
            set
            {
                base.ProjetoAberto = value;
                _ColecaoArquivos = null;
            }
        }

        /// <summary>
        /// Passes false so the one-argument CriandoPasta overload creates the folder at the root.
        /// </summary>
        void CriarPasta_Click(object sender, EventArgs e)
        {
            CriandoPasta(false);
        }

        /// <summary>
        /// Passes true so the folder is created under the selected node.
        /// </summary>
        void cmsACriarSubPasta_Click(object sender, EventArgs e)
        {
            CriandoPasta(true);
        }


        void cmsAExcluirItem_Click(object sender, EventArgs e)
        {
            ExcluirItem();
        }

        /// <summary>
        /// Asks for a unique analysis name, adds an analysis node with it and opens an empty
        /// experiment form bound to that node. No file is written here; the form receives the node
        /// through _Analise.
        /// </summary>
        void cmsANovaAnalise_Click(object sender, EventArgs e)
        {
            int i = 0;
            string Retorno = "";
            string NovaAnalise = Idiomas.RetornaMensagem("analise", typeof(Gerais));
            TreeNodeCollection Nodes;
            // New names go into the root when nothing is selected, otherwise into the children of
            // the selected node.
            if (_Controle.SelectedNode == null)
                Nodes = _Controle.Nodes;
            else
                Nodes = _Controle.SelectedNode.Nodes;
            // Finds the lowest free suffix for the suggested name: if "analise0" and "analise1"
            // already exist among the siblings, i stops at 2 and "analise2" is offered.
            while (VerificarNomeExiste(Nodes, NovaAnalise + i.ToString()))
                i++;
            // Prompts again until the typed, trimmed name does not clash with a sibling; Cancel
            // exits without touching the tree.
            while (true)
            {
                frmInputBox frm = new frmInputBox(Idiomas.RetornaMensagem("digitarnomeanalise", typeof(Gerais)), NovaAnalise, NovaAnalise + i.ToString());
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    Retorno = frm.Texto.Trim();
                    if (!VerificarNomeExiste(Nodes, Retorno))
                    {
                        break;
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(Idiomas.RetornaMensagem("nomejaexiste", typeof(Gerais)), NovaAnalise, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }
                }
                else
                {
                    return;
                }
            }

            // The false argument is the Pasta flag, so this is an analysis node; image 5 matches
            // the icon RetornarIndexImagem gives analysis files.
            ctrlNode Analise = new ctrlNode(Retorno, false);
            Analise.ImageIndex = 5;
            Analise.SelectedImageIndex = 5;
            Nodes.Add(Analise);

            // The true argument here, against false in AbrirAnalise, separates creating a new
            // analysis from opening one saved on disk.
            frmExperimento frmExperimento = new frmExperimento(_ProjetoAberto.FormularioPrincipal, true);
            frmExperimento.Text = Retorno;
            frmExperimento.MdiParent = _ProjetoAberto.FormularioPrincipal;
            frmExperimento.tvCalculos.ImageList = _ProjetoAberto.FormularioPrincipal._ListaIconesCalculos.ListaImagens;
            frmExperimento.WindowState = FormWindowState.Maximized;
            frmExperimento._Analise = Analise;
            frmExperimento.Show();

        }

        void cmsAAbrir_Click(object sender, EventArgs e)
        {
            AbrirAnalise();
        }

        /// <summary>
        /// Only top-level items are scanned, and their names are lowercased, so "cmsACriarSubPasta"
        /// and "cmsacriarsubpasta" both match; unknown items are skipped. Removing with a new
        /// delegate works because delegates with the same target and method compare equal.
        /// </summary>
        void AdicionarRemoverEventosContext(bool Adicionar)
        {
            if (_Controle == null)
                return;
            ContextMenuStrip ContextMenu = _Controle.ContextMenuStrip;
            for (int i = 0; i < ContextMenu.Items.Count; i++)
            {
                switch (ContextMenu.Items[i].Name.ToLower())
                {
                    case "cmsacriarpasta":
                        if (Adicionar)
                            ContextMenu.Items[i].Click += new EventHandler(CriarPasta_Click);
                        else
                            ContextMenu.Items[i].Click -= new EventHandler(CriarPasta_Click);
                        break;
                    case "cmsacriarsubpasta":
                        if (Adicionar)
                            ContextMenu.Items[i].Click += new EventHandler(cmsACriarSubPasta_Click);
                        else
                            ContextMenu.Items[i].Click -= new EventHandler(cmsACriarSubPasta_Click);
                        break;
                    case "cmsaexcluiritem":
                        if (Adicionar)
                            ContextMenu.Items[i].Click += new EventHandler(cmsAExcluirItem_Click);
                        else
                            ContextMenu.Items[i].Click -= new EventHandler(cmsAExcluirItem_Click);
                        break;
                    case "cmsanovaanalise":
                        if (Adicionar)
                            ContextMenu.Items[i].Click += new EventHandler(cmsANovaAnalise_Click);
                        else
                            ContextMenu.Items[i].Click -= new EventHandler(cmsANovaAnalise_Click);
                        break;
                    case "cmsaabrir":
                        if (Adicionar)
                            ContextMenu.Items[i].Click += new EventHandler(cmsAAbrir_Click);
                        else
                            ContextMenu.Items[i].Click -= new EventHandler(cmsAAbrir_Click);
                        break;
                }
            }

        }

        /// <summary>
        /// With Arquivo false, walks each backslash-separated segment under the selection and
        /// reuses an existing child or creates the folder on disk. With Arquivo true, treats every
        /// segment but the last as the parent path and adds the last as a file node plus a
        /// DadosArquivo carrying the channel total.
        /// </summary>
        void AdicionarExperimento(string Experimento, bool Arquivo, Carregar.EventoTerminado CanaisExperimento)
        {
            int ImagemIndex = 5;
            if (!Arquivo)
                ImagemIndex = 0;
            string NodePath = "";
            TreeNodeCollection Nodes = _Controle.Nodes;
            TreeNodeCollection TempNodes;
            TreeNode SelecaoAtual = _Controle.SelectedNode;
            if (_Controle.SelectedNode != null)
            {
                Nodes = _Controle.SelectedNode.Nodes;
                NodePath = _Controle.SelectedNode.FullPath;
            }
            // A trailing separator lets each later segment be appended directly, e.g. "S" becomes
            // "S\" and then "S\A\".
            if (NodePath.Trim() != "" && !NodePath.EndsWith("\\"))
                NodePath += "\\";
            if (!Arquivo)
            {//Pasta
                string[] Nomes = Experimento.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0; i < Nomes.Length; i++)
                {
                    TempNodes = ExisteNode(Nomes[i], Nodes);
                    if (TempNodes != null)
                        Nodes = TempNodes;
                    else
                    {
                        TreeNode node = new TreeNode(Nomes[i], ImagemIndex, ImagemIndex);
                        node.ContextMenu = _Controle.ContextMenu;
                        Nodes = node.Nodes;
                        if (NodePath != "")
                        {
                            // Moves the selection to the parent built so far, so the CriandoPasta
                            // call below creates the folder under the right node.
                            _Controle.SelectedNode = SelecionarItemTreeView(_Controle, NodePath);
                        }
                        CriandoPasta(NodePath.Trim() != "", Nomes[i]);
                    }
                    NodePath += Nomes[i] + "\\";
                }
            }
            else
            {//Arquivo
                string[] Nomes = Experimento.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
                // Rebuilds the parent path: with nothing selected, "A\B\x" gives NodePath "A\B"
                // and the node "x"; with "S" selected it gives "S\A\B".
                for (int i = 0; i < Nomes.Length - 1; i++)
                {
                    if (i > 0)
                        NodePath += "\\";
                    NodePath += Nomes[i];
                }
                TreeNode node = new TreeNode(Nomes[Nomes.Length - 1], ImagemIndex, ImagemIndex);
                node.ContextMenu = _Controle.ContextMenu;
                if (NodePath != "")
                {
                    _Controle.SelectedNode = SelecionarItemTreeView(_Controle, NodePath);
                    Nodes = _Controle.SelectedNode.Nodes;
                }
                Nodes.Add(node);
                ColecaoArquivos arqTemp;
                // The DadosArquivo goes into the experiment collection matching the selected
                // node's path, or into the top-level collection when nothing is selected.
                if (_Controle.SelectedNode != null)
                    arqTemp = _ProjetoAberto.Experimentos.SelecionarDados(_Controle.SelectedNode.FullPath);
                else
                    arqTemp = _ProjetoAberto.Experimentos;
                DadosArquivo dadosArquivos = arqTemp.Add(new DadosArquivo(Nomes[Nomes.Length - 1]));
                dadosArquivos.TotalCanais = CanaisExperimento.TotalCanais;
                
            }
            // Restores the selection from entry, because the steps above move it while navigating.
            _Controle.SelectedNode = SelecaoAtual;

        }

        /// <summary>
        /// Shows the experiment form for the selected node and then loads its calculations from
        /// PastaAnalises + FullPath + ".xml"; the parts are joined directly, so PastaAnalises has
        /// to end with a separator.
        /// </summary>
        void AbrirAnalise()
        {
            if (_Controle == null || _Controle.SelectedNode == null)
                return;

            string Experimento = _Controle.SelectedNode.Text;

            frmExperimento frmExperimento = new frmExperimento(_ProjetoAberto.FormularioPrincipal, false);
            // Carregando is true only while the form is set up and shown, and is reset before the
            // calculations are loaded.
            frmExperimento.Carregando = true;
            frmExperimento.Text = Experimento;
            frmExperimento.MdiParent = _ProjetoAberto.FormularioPrincipal;
            frmExperimento.tvCalculos.ImageList = _ProjetoAberto.FormularioPrincipal._ListaIconesCalculos.ListaImagens;
            frmExperimento.WindowState = FormWindowState.Maximized;
            frmExperimento._Analise = (ctrlNode)_Controle.SelectedNode;
            frmExperimento.Show();
            frmExperimento.Carregando = false;

            ((ctrlNode)_Controle.SelectedNode).Calculos.Carregar(_ProjetoAberto, frmExperimento, _ProjetoAberto.PastaAnalises + _Controle.SelectedNode.FullPath + ".xml", false);

        }

        /// <summary>
        /// Opens only non-folder nodes, and only while no experiment form is open. Exceptions, such
        /// as a null selection reaching node.Pasta, are swallowed, so a double-click then does
        /// nothing.
        /// </summary>
        void _Controle_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            try
            {
                ctrlNode node = (ctrlNode)_Controle.SelectedNode;
                if (!node.Pasta && !AnaliseJaAberta())
                {
                    AbrirAnalise();
                }
            }
            catch { }
        }

        /// <summary>
        /// Moves the dragged node, file or folder, into the selected folder, or into the root when
        /// the selection is not a folder or there is none. Disk copy and delete come first, then
        /// the node is moved.
        /// </summary>
        protected override void _Controle_DragDrop(object sender, DragEventArgs e)
        {
            ctrlNode NodeDestino = (ctrlNode)_Controle.SelectedNode;
            if (NodeDestino != null && !NodeDestino.Pasta)
                NodeDestino = null;
            if (e.Data.GetDataPresent(typeof(ctrlNode)))
            {
                ctrlNode Analise = (ctrlNode)e.Data.GetData(typeof(ctrlNode));
                string NomeArq = Analise.Text;
                string NomeArqTemp = "";
                if (Analise.Parent != null)
                    NomeArqTemp = ((ctrlNode)Analise.Parent).FullPath + "\\";
                else
                    NomeArqTemp = "";
                NomeArqTemp += NomeArq;
                string sub = "";
                TreeNodeCollection Nodes = this._Controle.Nodes;
                if (NodeDestino != null)
                {
                    sub = NodeDestino.FullPath;
                    Nodes = this._Controle.SelectedNode.Nodes;
                }
                // A case-insensitive, trimmed name clash among the target's children shows a
                // warning and stops before anything on disk changes.
                foreach (TreeNode NodeTemp in Nodes)
                    if (NodeTemp.Text.ToLower().Trim() == Analise.Text.ToLower().Trim())
                    {
                        string Msg = Idiomas.RetornaMensagem("pastaarquivojaexiste", typeof(Gerais));
                        string Titulo = Idiomas.RetornaMensagem("titulopastaarquivojaexiste", typeof(Gerais));
                        MessageBox.Show(Msg, Titulo, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                try
                {
                    // Copy then delete, rather than a move, so the UI shows progress dialogs.
                    // UICancelOption.ThrowException turns a user cancel into an exception handled
                    // below. At the root sub is empty, so the target becomes PastaAnalises + "\" +
                    // name.
                    if (!Analise.Pasta)
                    {
                        Microsoft.VisualBasic.FileIO.FileSystem.CopyFile(_ProjetoAberto.PastaAnalises + Analise.FullPath + ".xml", _ProjetoAberto.PastaAnalises + sub + "\\" + Analise.Text + ".xml", Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, Microsoft.VisualBasic.FileIO.UICancelOption.ThrowException);
                        Microsoft.VisualBasic.FileIO.FileSystem.DeleteFile(_ProjetoAberto.PastaAnalises + Analise.FullPath + ".xml", Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                    }
                    else
                    {

                        Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(_ProjetoAberto.PastaAnalises + Analise.FullPath, _ProjetoAberto.PastaAnalises + sub + "\\" + Analise.Text, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, Microsoft.VisualBasic.FileIO.UICancelOption.ThrowException);
                        Microsoft.VisualBasic.FileIO.FileSystem.DeleteDirectory(_ProjetoAberto.PastaAnalises + Analise.FullPath, Microsoft.VisualBasic.FileIO.UIOption.OnlyErrorDialogs, Microsoft.VisualBasic.FileIO.RecycleOption.SendToRecycleBin);
                    }
                    // The node is detached from its parent and then added to the target; the tree
                    // changes only after both disk steps finished without throwing.
                    Analise.Remove();
                    Nodes.Add((TreeNode)Analise);

                }
                catch
                {
                    // After a failed or cancelled move, tries to delete the copy at the target so
                    // disk matches the unchanged tree; errors from this cleanup are ignored.
                    try
                    {
                        if (!Analise.Pasta)
                            File.Delete(_ProjetoAberto.PastaAnalises + sub + "\\" + Analise.Text + ".xml");
                        else
                            Directory.Delete(_ProjetoAberto.PastaAnalises + sub + "\\" + Analise.Text, true);
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// Allows Move only for ctrlNode items from this same tree. Over a node, the move must pass
        /// AutoAdicao and must either change level, drag a folder or drop a file onto a folder, and
        /// the target must not already be the parent. Over empty space, only nodes below the root
        /// may move. Two sibling analyses at level 1 therefore give None.
        /// </summary>
        protected override void _Controle_DragOver(object sender, DragEventArgs e)
        {
            Point Pos = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
            ctrlNode SelNode = (ctrlNode)SelecionarItemTreeView(_Controle, Pos.X, Pos.Y);
            if (e.Data.GetDataPresent(typeof(ctrlNode)))
            {
                ctrlNode TempNode = (ctrlNode)e.Data.GetData(typeof(ctrlNode));
                e.Effect = DragDropEffects.None;
                if (TempNode.TreeView != _Controle)
                    return;
                if (SelNode != null)
                {
                    if (!AutoAdicao(TempNode, SelNode))
                        if (TempNode.Level != SelNode.Level || TempNode.Pasta || (!TempNode.Pasta && SelNode.Pasta))
                        {
                            if (TempNode.Parent != null)
                            {
                                if (TempNode.Parent.FullPath != SelNode.FullPath)
                                    e.Effect = DragDropEffects.Move;
                            }
                            else
                            {
                                e.Effect = DragDropEffects.Move;
                            }
                        }
                }
                else
                {
                    if (TempNode.Level > 0)
                        e.Effect = DragDropEffects.Move;
                }
            }
        }

        /// <summary>
        /// A right click enables context items from the selection: with no selection, only new
        /// analysis can be on; on a folder (image 0), subfolder and delete are on; on an analysis,
        /// open replaces new analysis and subfolder. New analysis and open also need no experiment
        /// form to be open.
        /// </summary>
        protected override void _Controle_MouseDown(object sender, MouseEventArgs e)
        {
            SelecionarItemTreeView(_Controle, e.X, e.Y);
            if (e.Button == MouseButtons.Right)
            {
                AtivarDesativarMenu("cmsANovaAnalise", !AnaliseJaAberta());

                if (_Controle.SelectedNode != null)
                {
                    AtivarDesativarMenu("cmsACriarsubpasta", true);
                    AtivarDesativarMenu("cmsAExcluirItem", true);
                    AtivarDesativarMenu("cmsAAbrir", false);
                    if (_Controle.SelectedNode.ImageIndex != 0)
                    {
                        AtivarDesativarMenu("cmsACriarsubpasta", false);
                        AtivarDesativarMenu("cmsANovaAnalise", false);
                        AtivarDesativarMenu("cmsAAbrir", !AnaliseJaAberta());
                    }
                }
                else
                {
                    AtivarDesativarMenu("cmsACriarsubpasta", false);
                    AtivarDesativarMenu("cmsAExcluirItem", false);
                    AtivarDesativarMenu("cmsAAbrir", false);
                }
            }
            else if (e.Button == MouseButtons.Left && _Controle.SelectedNode != null)
            {
                // Starts a drag with the pressed node; DoDragDrop does not return until the drag
                // ends.
                _Controle.DoDragDrop(_Controle.SelectedNode, DragDropEffects.Copy | DragDropEffects.Move);
            }
        }

        /// <summary>
        /// Copies the bounds so MouseMove can tell when the pointer has left the selected row.
        /// </summary>
        protected override void _Controle_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
                _BordaItemSelecionado = new Rectangle(e.Node.Bounds.Location, e.Node.Bounds.Size);
        }

        /// <summary>
        /// With the left button held, a drag starts once the pointer leaves the row vertically: for
        /// a row at Y=40 with height 16, at e.Y below 40 or above 56.
        /// </summary>
        protected override void _Controle_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
                if (_Controle != null && _Controle.SelectedNode != null)
                    if (e.Y < _BordaItemSelecionado.Y || e.Y > _BordaItemSelecionado.Y + _BordaItemSelecionado.Height)
                        _Controle.DoDragDrop(_Controle.SelectedNode, DragDropEffects.Move);
        }


        /// <summary>
        /// Without image indices the node gets 0 for both, the folder icon.
        /// </summary>
        protected override TreeNode NovoTreeNode(string Text, bool Pasta)
        {
            return NovoTreeNode(Text, Pasta, 0, 0);
        }

        /// <summary>
        /// Always builds a ctrlNode, so the casts to ctrlNode elsewhere in this class work on nodes
        /// made here.
        /// </summary>
        protected override TreeNode NovoTreeNode(string Text, bool Pasta, int ImageIndex, int SelectedImageIndex)
        {
            ctrlNode Node = new ctrlNode(Text, Pasta);
            Node.ImageIndex = ImageIndex;
            Node.SelectedImageIndex = SelectedImageIndex;
            return Node;
        }

        /// <summary>
        /// A name that is empty after trimming does nothing. Otherwise the directory path is built
        /// at the root or under the selected node, an existing directory shows an error, and a new
        /// one is created and given a node built from the full disk path. All exceptions are
        /// swallowed, including a subfolder request with no selection.
        /// </summary>
        public override void CriandoPasta(bool SubPasta, string NomePasta)
        {
            try
            {
                TreeNodeCollection Nodes = null;
                string Path = NomePasta.Trim();
                if (Path.Length > 0)
                    if (_ProjetoAberto != null)
                    {
                        if (!SubPasta)
                        {
                            Path = _ProjetoAberto.PastaAnalises + Path;
                            Nodes = _Controle.Nodes;
                        }
                        else
                        {
                            // For "B" under the selected "A" this gives PastaAnalises + "A\B".
                            Path = _ProjetoAberto.PastaAnalises + _Controle.SelectedNode.FullPath + "\\" + Path;
                            Nodes = _Controle.SelectedNode.Nodes;
                        }
                        if (Directory.Exists(Path))
                        {
                            string Msg = Idiomas.RetornaMensagem("pastajaexiste", typeof(Constantes.Gerais));
                            string Titulo = Idiomas.RetornaMensagem("erro", typeof(Constantes.Gerais));
                            MessageBox.Show(Msg, Titulo, MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        }
                        else
                        {
                            Directory.CreateDirectory(Path);
                            ctrlNode node = new ctrlNode("", true);
                            Nodes.Add(NovoTreeNode(Path, _Controle.ContextMenuStrip, node));
                        }

                    }
            }
            catch { }
        }

        /// <summary>
        /// Deletes the selected item after a Yes/No confirmation: image 0 means a folder removed
        /// recursively, anything else the matching .xml file. The node text replaces the
        /// "&lt;0&gt;" placeholder, and any exception is shown in full in an error box.
        /// </summary>
        internal override void ExcluirItem()
        {
            try
            {
                string Msg = "";
                bool Pasta = false;
                string Arquivo = _ProjetoAberto.PastaAnalises + _Controle.SelectedNode.FullPath;
                if (_Controle.SelectedNode.ImageIndex == 0)
                {
                    Msg = Idiomas.RetornaMensagem("perguntaexcluirpasta", typeof(Constantes.Gerais));
                    Pasta = true;
                }
                else
                {
                    Msg = Idiomas.RetornaMensagem("perguntaexcluiranalise", typeof(Constantes.Gerais));
                    Arquivo += ".xml";
                }
                Msg = Msg.Replace("<0>", _Controle.SelectedNode.Text);
                if (MessageBox.Show(Msg, Idiomas.RetornaMensagem("tituloperguntaexcluir", typeof(Constantes.Gerais)), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    if (Pasta)
                        Directory.Delete(Arquivo, true);
                    else
                        File.Delete(Arquivo);

                    TreeNode nodeTemp = _Controle.SelectedNode;
                    // The node is removed from the tree after the disk delete succeeds; a disk
                    // failure shows the exception and leaves the tree as it was.
                    nodeTemp.Remove();
                    nodeTemp = null;
                }
            }
            catch (Exception exp)
            {
                MessageBox.Show(exp.ToString(), Idiomas.RetornaMensagem("erro", typeof(Constantes.Gerais)), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

        }

        /// <summary>
        /// True when any MDI child of the main form is exactly frmExperimento, whichever analysis
        /// it shows; GetType equality means derived form types do not count.
        /// </summary>
        bool AnaliseJaAberta()
        {
            for (int i = 0; i < _ProjetoAberto.FormularioPrincipal.MdiChildren.Length; i++)
            {
                if (_ProjetoAberto.FormularioPrincipal.MdiChildren[i].GetType() == typeof(frmExperimento))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Disconnects the context-menu handlers before the base class disposes.
        /// </summary>
        public override void Dispose()
        {
            if (_Controle != null)
                AdicionarRemoverEventosContext(false);
            base.Dispose();
        }

        /// <summary>
        /// Gives every file the analysis icon, whatever its path.
        /// </summary>
        protected override int RetornarIndexImagem(string CaminhoArquivo)
        {
            return 5;
        }
    }
}
