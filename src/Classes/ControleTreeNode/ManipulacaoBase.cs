/*
 * Ties a WinForms TreeView to an open project and its file collection, giving subclasses shared
 * helpers for the tree. The constructor subscribes the control's drag, mouse and selection events,
 * most of which the subclasses handle, and Dispose unsubscribes them and drops every reference.
 * Nodes can be built from file paths, with icons pulled from the files and appended to the shared
 * ImageList, or loaded recursively from a disk folder. Folder creation and deletion update the
 * file collection and the tree together and flag the project for saving. Context-menu items are
 * found by name to enable, disable or check them.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Drawing;

using CALTETEC.Classes.Projeto;
using CALTETEC.Classes.AbrirArquivos;
using CALTETEC.Classes.Icones;
using CALTETEC.Constantes;
using CALTETEC.Constantes.Idiomas;

namespace CALTETEC.Classes.ControleTreeNode
{
    abstract class ManipulacaoBase : IDisposable
    {
        /// <summary>
        /// Its signature matches the public NovoTreeNode(string, ContextMenuStrip) overload, so
        /// that method fits wherever this delegate is expected.
        /// </summary>
        internal delegate TreeNode NovoTreeNodeHandler(string Caminho, ContextMenuStrip Menu);

        protected TreeView _Controle;
        protected DadosProjetos _ProjetoAberto;
        protected ContextMenuStrip _MenuStrip;
        protected ImageList _Imagens;
        /// <summary>
        /// Set to null by the constructor. CriandoPasta uses it without a null check, so a subclass
        /// must assign it before folders are created. ExcluirItem skips the collection when it is
        /// null.
        /// </summary>
        protected ColecaoArquivos _ColecaoArquivos;

        /// <summary>
        /// Subclasses supply these handlers; the constructor subscribes them to the control and
        /// Dispose removes them.
        /// </summary>
        protected abstract void _Controle_DragDrop(object sender, DragEventArgs e);
        protected abstract void _Controle_DragOver(object sender, DragEventArgs e);
        protected abstract void _Controle_MouseDown(object sender, MouseEventArgs e);
        protected abstract void _Controle_AfterSelect(object sender, TreeViewEventArgs e);
        protected abstract void _Controle_MouseMove(object sender, MouseEventArgs e);

        public ManipulacaoBase(TreeView Controle, DadosProjetos ProjetoAberto, ContextMenuStrip MenuStrip, ImageList Icones)
        {
            _Controle = Controle;
            _ProjetoAberto = ProjetoAberto;
            _MenuStrip = MenuStrip;
            _Imagens = Icones;
            _ColecaoArquivos = null;

            // A null control is accepted: no events are wired, and CarregarArvoreArquivos then
            // returns without doing anything.
            if (_Controle != null)
            {
                _Controle.DragEnter += new DragEventHandler(_Controle_DragEnter);
                _Controle.DragDrop += new DragEventHandler(_Controle_DragDrop);
                _Controle.DragOver += new DragEventHandler(_Controle_DragOver);
                _Controle.MouseDown += new MouseEventHandler(_Controle_MouseDown);
                _Controle.AfterSelect += new TreeViewEventHandler(_Controle_AfterSelect);
                _Controle.MouseMove += new MouseEventHandler(_Controle_MouseMove);
            }
        }

        /// <summary>
        /// Write-only, so the project can be swapped after construction without rewiring any
        /// events.
        /// </summary>
        public virtual DadosProjetos ProjetoAberto
        {
            set
            {
                _ProjetoAberto = value;
            }
        }

        /// <summary>
        /// Shows the copy cursor only when the drag carries files dropped from the shell (FileDrop
        /// format). For other data the effect is left as it was.
        /// </summary>
        protected virtual void _Controle_DragEnter(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false) == true)
                e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Looks up the node's FullPath in the collection. If it is a file below the root, the loop
        /// climbs through parents until an entry that is not a file, rewrites the caller's Node
        /// through ref and returns that folder's data. For example, "A\B\x.txt" leaves Node on B
        /// and returns B's data. A file at the root level sets Node to null and returns null, and a
        /// folder node returns null with Node unchanged.
        /// </summary>
        protected DadosArquivo RetornarPastaNoTreeView(ref TreeNode Node, ColecaoArquivos ColecaoArquivos)
        {
            DadosArquivo Dados = ColecaoArquivos.RetornarDadosArquivo(Node.FullPath);
            if (Dados.Arquivo == true)
            {
                if (Node.Level == 0)
                {
                    Node = null;
                }
                else
                {
                    do
                    {
                        Node = Node.Parent;
                        Dados = ColecaoArquivos.RetornarDadosArquivo(Node.FullPath);
                    }
                    while (Dados.Arquivo == true);

                    return Dados;
                }
            }
            return null;
        }

        public TreeNode NovoTreeNode(string CaminhoArquivo, ContextMenuStrip Menu)
        {
            TreeNode Novo = new TreeNode();
            return NovoTreeNode(CaminhoArquivo, Menu, Novo);
        }

        /// <summary>
        /// Reuses the node passed in, so callers can fill a node they already created. Paths with
        /// an extension try to extract the file's icon and append it to the shared ImageList,
        /// pointing the node at the last image. Paths without an extension, such as folders, use
        /// image 0.
        /// </summary>
        public TreeNode NovoTreeNode(string CaminhoArquivo, ContextMenuStrip Menu, TreeNode Treenode)
        {
            // Pegar o nome do arquivo
            string[] Caminho = CaminhoArquivo.Split('\\');
            string Extensao = "";
            
            // Only the last backslash segment becomes the text: "C:\Proj\doc.txt" gives "doc.txt".
            Treenode.Text = Caminho[Caminho.Length - 1];

            // Obter o icone
            Extensao = Path.GetExtension(CaminhoArquivo);

            if (Extensao != "")
            {
                System.Drawing.Icon[] icones = RetornarIcone.Extrair(CaminhoArquivo);
                if (icones.Length > 0 && icones[0] != null)
                {
                    _Imagens.Images.Add(icones[0]);
                }
            }

            if (Extensao != "")
            {
               Treenode.ImageIndex = _Imagens.Images.Count - 1;
               Treenode.SelectedImageIndex = _Imagens.Images.Count - 1;
            }
            else
            {
               Treenode.ImageIndex = 0;
               Treenode.SelectedImageIndex = 0;
            }

            // Atribui menu de contexto
            Treenode.ContextMenuStrip = Menu;

            return Treenode;
        }

        /// <summary>
        /// X and Y are control client coordinates. On an empty area GetNodeAt returns null, so the
        /// selection is cleared and null is returned. Focus is given only when the control lacks
        /// it.
        /// </summary>
        protected TreeNode SelecionarItemTreeView(TreeView Controle, int X, int Y)
        {
            Controle.SelectedNode = Controle.GetNodeAt(X, Y);
            if (Controle.Focused == false)
            {
                Controle.Focus();
            }
            return Controle.SelectedNode;
        }

        /// <summary>
        /// Descends one tree level per path segment, matching names without regard to case or
        /// surrounding spaces. For "A\B\C", A is found among the roots, B among A's children and C
        /// among B's; C is returned. Null comes back when the last segment is not found at the
        /// level reached, or when the path is empty.
        /// </summary>
        protected TreeNode SelecionarItemTreeView(TreeView Controle, string Caminho)
        {
            string[] Nos = Caminho.Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);

            TreeNodeCollection Nodes = Controle.Nodes;

            // Navega pelos nós da árvore, linha a linha, comparando o nome de cada nó com 
            // o nome da linha do arquivo. Caso eles sejam os mesmos, a busca continua no próximo nível.
            TreeNode ItemEncontrado = null;
            for (int i = 0; i < Nos.Length; i++)
            {
                foreach (TreeNode Node in Nodes)
                {
                    if (Node.Text.ToLower().Trim() == Nos[i].ToLower().Trim())
                    {
                        if (i == Nos.Length - 1)
                        {
                            ItemEncontrado = Node;
                            break;
                        }

                        // Como o item foi encontrado, pesquisar no próximo nível.
                        Nodes = Node.Nodes;
                        break;
                    }
                }
            }

            return ItemEncontrado;
        }

        /// <summary>
        /// Returns true when NodeDestino is Node itself or lies anywhere beneath it. It walks from
        /// the destination up through its parents, comparing full paths. For example, Node "A" and
        /// destination "A\B\C" compare C, then B, then A, which matches and gives true. A
        /// destination in another branch reaches the root and gives false.
        /// </summary>
        protected bool AutoAdicao(TreeNode Node, TreeNode NodeDestino)
        {
            if (Node.FullPath == NodeDestino.FullPath)
            {
                return true;
            }
            else
            {
                if (NodeDestino.Parent != null)
                {
                    return AutoAdicao(Node, NodeDestino.Parent);
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Does nothing when there is no menu strip or no item with that name.
        /// </summary>
        protected void AtivarDesativarMenu(string NomeMenu, bool Ativar)
        {
            // Ativa ou desativa menu

            if (_MenuStrip == null)
                return;

            ToolStripMenuItem item = LocalizarItem(NomeMenu);

            if (item != null)
                item.Enabled = Ativar;
            
        }

        /// <summary>
        /// Same lookup as AtivarDesativarMenu, but sets the check mark instead of the enabled
        /// state.
        /// </summary>
        protected void ChecarMenu(string NomeMenu, bool Checar)
        {
            // Marca ou desmarca menu

            if (_MenuStrip == null)
                return;

            ToolStripMenuItem item = LocalizarItem(NomeMenu);

            if (item != null)
            {
                item.Checked = Checar;
            }
        }

        /// <summary>
        /// Searches only the top-level items, comparing names case-insensitively, and returns the
        /// first match. The cast throws if the matching item is not a ToolStripMenuItem, such as a
        /// separator. _MenuStrip must not be null; both callers check this first.
        /// </summary>
        protected ToolStripMenuItem LocalizarItem(string NomeMenu)
        {
            for (int i = 0; i < _MenuStrip.Items.Count; i++)
            {
                if (_MenuStrip.Items[i].Name.ToLower() == NomeMenu.ToLower())
                {
                    return (ToolStripMenuItem)_MenuStrip.Items[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Blank names, or no open project, leave everything untouched. The project is flagged for
        /// saving before the folder is written. A subfolder needs a selected node; its path in the
        /// collection is the selected node's FullPath plus the name. The node's text is the last
        /// segment of the project path plus the name. A name containing a dot has an extension, so
        /// icon extraction is attempted for it.
        /// </summary>
        public virtual void CriandoPasta(bool SubPasta, string NomePasta)
        {
            // Cria nova pasta na raiz (tela principal ou tela de subpasta)
            string NomePast = NomePasta.Trim();

            if (NomePast.Length > 0 && _ProjetoAberto != null)
            {
                // Alterar status do projeto
                _ProjetoAberto.MarcarParaSalvar();
                
                if (SubPasta == false)
                {
                    // Criar pasta na raiz
                    _ColecaoArquivos.CriarPasta(_ProjetoAberto.CaminhoProjeto, NomePast, _ColecaoArquivos.Tipo);

                    // Adicionar no treenode
                    _Controle.Nodes.Add(this.NovoTreeNode(_ProjetoAberto.CaminhoProjeto + NomePast, _Controle.ContextMenuStrip));
                }
                else
                {
                    // Criar pasta na node
                    _ColecaoArquivos.CriarPasta(_ProjetoAberto.CaminhoProjeto, _Controle.SelectedNode.FullPath + "\\" + NomePast, _ColecaoArquivos.Tipo);

                    // Adicionar no treenode
                    _Controle.SelectedNode.Nodes.Add(this.NovoTreeNode(_ProjetoAberto.CaminhoProjeto + NomePast, _Controle.ContextMenuStrip));
                }
            }
        }

        /// <summary>
        /// Asks for the folder name in a localized input box whose allowed keys are limited by the
        /// key ranges and single keys set below. On OK the typed text goes to the overload above,
        /// which trims and validates it. Cancel does nothing.
        /// </summary>
        public void CriandoPasta(bool SubPasta)
        {
            // Criando a pasta na raiz (tela principal ou tela de configuração)
            string Texto = Idiomas.RetornaMensagem("digitarnomepasta", typeof(Gerais));
            string Title = Idiomas.RetornaMensagem("criarpasta", typeof(Gerais));

            CALTETEC.Formularios.Box.frmInputBox Caixa = new CALTETEC.Formularios.Box.frmInputBox(Texto, Title);

            // Preparando para criar novo arquivo
            Caixa.FaixaTeclas = new int[,] { { 48, 57 }, { 65, 90 }, { 97, 122 }, { 189, 189 } };
            Caixa.Teclas = new Keys[] { Keys.Subtract, Keys.Space };

            if (Caixa.ShowDialog() == DialogResult.OK)
            {
                // Criar pasta
                CriandoPasta(SubPasta, Caixa.Texto);
            }

        }

        /// <summary>
        /// Matches names without regard to case or surrounding spaces, and only at this level. It
        /// returns the matching node's children rather than a flag. An empty collection still means
        /// a match; null means none.
        /// </summary>
        protected TreeNodeCollection ExisteNode(string Nome, TreeNodeCollection Colecao)
        {
            foreach (TreeNode item in Colecao)
            {
                if (item.Text.ToLower().Trim() == Nome.ToLower().Trim())
                {
                    return item.Nodes;
                }
            }

            return null;
        }

        /// <summary>
        /// Needs a selected node: its text fills the "&lt;0&gt;" placeholder of the localized
        /// question. On Yes, physical files are removed through the collection first, then the node
        /// and its children leave the tree. The project is flagged for saving only when a
        /// collection exists.
        /// </summary>
        internal virtual void ExcluirItem()
        {
            if (_ProjetoAberto != null)
            {
                string Texto = Idiomas.RetornaMensagem("perguntaexcluiritem", typeof(Gerais)).Replace("<0>", _Controle.SelectedNode.Text);
                string Titulo = Idiomas.RetornaMensagem("tituloperguntaexcluir", typeof(Gerais));
                DialogResult resultado = MessageBox.Show(Texto, Titulo, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (resultado == DialogResult.Yes)
                {
                    // Exclui pasta E arquivos físicos
                    if (_ColecaoArquivos != null)
                        _ColecaoArquivos.Remove(_Controle.SelectedNode.FullPath, _ProjetoAberto.CaminhoProjeto, _Controle.SelectedNode.Text);

                    // Excluir item e filhos do controle
                    _Controle.SelectedNode.Remove();

                    // Avisar que projeto deve ser salvo
                    if (_ColecaoArquivos != null)
                        _ProjetoAberto.MarcarParaSalvar();
                }
            }
        }

        /// <summary>
        /// Depth-first search through every level for an exact, case-sensitive FullPath match. It
        /// returns the first node found, or null.
        /// </summary>
        internal static TreeNode RetornarTreeNode(TreeNodeCollection TreeNodes, string Caminho)
        {
            foreach (TreeNode node in TreeNodes)
            {
                if (node.FullPath == Caminho)
                {
                    return node;
                }
                else
                {
                    if (node.Nodes.Count > 0)
                    {
                        TreeNode nnode = RetornarTreeNode(node.Nodes, Caminho);
                        if (nnode != null)
                            return nnode;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Checks the whole subtree at any depth, case-insensitively. Unlike ExisteNode, it does
        /// not trim the names.
        /// </summary>
        protected bool VerificarNomeExiste(TreeNodeCollection Colecao, string Nome)
        {
            for (int i = 0; i < Colecao.Count; i++)
            {
                if (Colecao[i].Text.ToLower() == Nome.ToLower())
                {
                    return true;
                }
                else
                {
                    if (Colecao[i].Nodes.Count > 0)
                    {
                        bool Retorno = false;
                        Retorno = VerificarNomeExiste(Colecao[i].Nodes, Nome);
                        if (Retorno == true)
                            return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Loads from the control's root collection; a null control loads nothing.
        /// </summary>
        public void CarregarArvoreArquivos(string Caminho, bool ComExtensao)
        {
            if (_Controle != null)
            {
                CarregarArvoreArquivos(Caminho, _Controle.Nodes, ComExtensao);
            }
        }

        /// <summary>
        /// Adds a trailing backslash so each level is a proper directory path. Subfolders are added
        /// first, each filled by recursion, then the files follow, so folders sort above files at
        /// every level. Directory.GetDirectories and GetFiles throw if the path does not exist.
        /// </summary>
        public void CarregarArvoreArquivos(string Caminho, TreeNodeCollection Parent, bool ComExtensao)
        {
            if (_Controle == null)
                return;

            if (!Caminho.EndsWith(@"\"))
            {
                Caminho += @"\";
            }

            string[] Pastas = Directory.GetDirectories(Caminho);
            string[] Arquivos = Directory.GetFiles(Caminho);
            string textoItem = "";
            
            FileInfo fileInfo;
            DirectoryInfo rootDirectory;
            TreeNode NovoItem;

            // Determinar os icones dos arquivos
            int Index = 0;

            for (int i = 0; i < Pastas.Length; i++)
            {
                rootDirectory = new System.IO.DirectoryInfo(Pastas[i]);

                NovoItem = NovoTreeNode(rootDirectory.Name, true);
                Parent.Add(NovoItem);
                CarregarArvoreArquivos(rootDirectory.FullName, NovoItem.Nodes, ComExtensao);
            }

            for (int i = 0; i < Arquivos.Length; i++)
            {
                fileInfo = new System.IO.FileInfo(Arquivos[i]);

                textoItem = fileInfo.Name;
                // Strips the extension when asked: "doc.txt" becomes "doc", while a file with no
                // extension keeps its full name.
                if (ComExtensao == false)
                    textoItem = fileInfo.Name.Substring(0, fileInfo.Name.Length - fileInfo.Extension.Length);
                
                // The image index comes from the overridable RetornarIndexImagem, so subclasses
                // choose file icons here instead of extracting them.
                Index = RetornarIndexImagem(fileInfo.FullName);

                NovoItem = NovoTreeNode(textoItem, false, Index, Index);
                Parent.Add(NovoItem);
            }
        }

        /// <summary>
        /// The default gives every file image 1; folders get image 0 through NovoTreeNode(Text,
        /// Pasta).
        /// </summary>
        protected virtual int RetornarIndexImagem(string CaminhoArquivo)
        {
            return 1;
        }

        /// <summary>
        /// The base builds the node with image 0 for both states. Overrides receive the Pasta flag
        /// to tell folders from files.
        /// </summary>
        protected virtual TreeNode NovoTreeNode(string Text, bool Pasta)
        {
            return NovoTreeNode(Text, Pasta, 0, 0);
        }

        protected virtual TreeNode NovoTreeNode(string Text, bool Pasta, int ImageIndex, int SelectedImageIndex)
        {
            return new TreeNode(Text, ImageIndex, SelectedImageIndex);
        }

        /// <summary>
        /// A fresh delegate removes the handler added in the constructor because delegates compare
        /// equal on target and method. All references are then cleared, and any exception raised
        /// during this is swallowed.
        /// </summary>
        public virtual void Dispose()
        {
            try
            {
                if (_Controle != null)
                {
                    _Controle.DragEnter -= new DragEventHandler(_Controle_DragEnter);
                    _Controle.DragDrop -= new DragEventHandler(_Controle_DragDrop);
                    _Controle.DragOver -= new DragEventHandler(_Controle_DragOver);
                    _Controle.MouseDown -= new MouseEventHandler(_Controle_MouseDown);
                    _Controle.AfterSelect -= new TreeViewEventHandler(_Controle_AfterSelect);
                    _Controle.MouseMove -= new MouseEventHandler(_Controle_MouseMove);
                }

                _Controle = null;
                _ProjetoAberto = null;
                _MenuStrip = null;
                _Imagens = null;
                _ColecaoArquivos = null;
            }
            catch
            { }
        }
    }
}
