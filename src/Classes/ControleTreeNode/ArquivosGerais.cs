using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;
using CALTETEC.Classes.Projeto;
using CALTETEC.Constantes.Idiomas;
using meuTimer;
using CALTETEC.Controles.Itens_Analise;
using System.Drawing;
using CALTETEC.Classes.Icones;
using Microsoft.VisualBasic.FileIO;

namespace CALTETEC.Classes.ControleTreeNode
{
    /// <summary>
    /// Classe que contém as funcões para manipular a TreeView de arquivos gerais do formulário Projeto.
    /// Namespace: CALTETEC.Classes.ControleTreeNode
    /// </summary>
    internal class ArquivosGerais : ManipulacaoBase
    {
        /// <summary>
        /// Função que inicializa os parâmetros necessários para o funcionamento das funções.
        /// </summary>
        /// <param name="Controle">TreeView onde o usuário poderá manipular as pastas e arquivos.</param>
        /// <param name="ProjetoAberto">Projeto aberto no CALTETEC.</param>
        /// <param name="MenuStrip">Menu de contexto da TreeView.</param>
        /// <param name="Icones">ImageList onde estarão contidas as imagens das pastas e arquivos.</param>
        public ArquivosGerais(TreeView Controle, DadosProjetos ProjetoAberto, ContextMenuStrip MenuStrip, ImageList Icones)
            : base(Controle, ProjetoAberto, MenuStrip, Icones)
        {
            // Handlers are attached to the TreeView's own ContextMenuStrip; Dispose removes them
            // again, so each instance must be disposed once to avoid duplicate clicks.
            this.AdicionarRemoverEventosContext(true);
        }
        /// <summary>
        /// Atualiza o projeto utilizado pelo controle.
        /// </summary>
        public override DadosProjetos ProjetoAberto
        {
            set
            {
                base.ProjetoAberto = value;
            }
        }
        #region Eventos e Funções - Administradoras do Menu de Contexto
        /// <summary>
        /// Procedimento que adiciona ou remove os eventos do Menu de Contexto
        /// </summary>
        /// <param name="Adicionar">True para adicionar e False para remover.</param>
        private void AdicionarRemoverEventosContext(bool Adicionar)
        {
            // Without a TreeView there is no menu to wire, so nothing is added or removed.
            if (this._Controle == null)
                return;
            ContextMenuStrip Menusstrip = this._Controle.ContextMenuStrip;
            for (int itn = 0; itn < Menusstrip.Items.Count; itn++)
            {
                switch (Menusstrip.Items[itn].Name.ToLower())
                {
                    case "cmsiagspcriarpasta":
                        if (Adicionar)
                            Menusstrip.Items[itn].Click += new EventHandler(CriarPasta_Click);
                        else
                            Menusstrip.Items[itn].Click -= new EventHandler(CriarPasta_Click);
                        break;
                    case "cmsiagspcriarsubpasta":
                        if (Adicionar)
                            Menusstrip.Items[itn].Click += new EventHandler(cmsACriarSubPasta_Click);
                        else
                            Menusstrip.Items[itn].Click -= new EventHandler(cmsACriarSubPasta_Click);
                        break;
                    case "cmsiagspexcluiritem":
                        if (Adicionar)
                            Menusstrip.Items[itn].Click += new EventHandler(cmsAExcluirItem_Click);
                        else
                            Menusstrip.Items[itn].Click -= new EventHandler(cmsAExcluirItem_Click);
                        break;
                    case "cmsiagspexecutar":
                        if (Adicionar)
                            Menusstrip.Items[itn].Click += new EventHandler(cmsiAGSPExecutar_Click);
                        else
                            Menusstrip.Items[itn].Click -= new EventHandler(cmsiAGSPExecutar_Click);
                        break;
                }
            }
        }
        /// <summary>
        /// Evento Click da opção do menu Criar Pasta.
        /// </summary>
        private void CriarPasta_Click(object sender, EventArgs e)
        {
            this.CriandoPasta(false);
        }
         /// <summary>
        /// Evento Click da opção do menu Criar Sub-Pasta.
        /// </summary>
        private void cmsACriarSubPasta_Click(object sender, EventArgs e)
        {
            this.CriandoPasta(true);
        }
        /// <summary>
        /// Evento Click da opção do menu Excluir.
        /// </summary>
        private void cmsAExcluirItem_Click(object sender, EventArgs e)
        {
            this.ExcluirItem();
        }
        /// <summary>
        /// Evento Click da opção do menu Executar.
        /// </summary>
        private void cmsiAGSPExecutar_Click(object sender, EventArgs e)
        {
            try
            {
                // The node path is joined under the general files folder, e.g. root "C:\P\Gerais"
                // and node "Docs\a.txt" give "C:\P\Gerais\Docs\a.txt"; Process.Start then opens it
                // with the shell's associated program.
                string Destino = this._ProjetoAberto.PastaArquivosGerais + "\\" + this._Controle.SelectedNode.FullPath;
                Process.Start(Destino);
            }
            catch (Exception erro)
            {
                // Any failure, including no selected node, is shown to the user instead of being
                // thrown.
                MessageBox.Show(erro.ToString(), Idiomas.RetornaMensagem("erro", typeof(Constantes.Gerais)), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Evento DragEnter da TreeView.
        /// </summary>
        protected override void _Controle_DragEnter(object sender, DragEventArgs e)
        {
            // Only files dropped from outside get the Copy effect here; internal node drags are
            // decided in DragOver.
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
                e.Effect = DragDropEffects.Copy;
        }
        /// <summary>
        /// Evento DragDrop da TreeView.
        /// </summary>
        protected override void _Controle_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop, false)) // Arraste de Arquivos.
            {
                string PastaDestino = this._ProjetoAberto.PastaArquivosGerais;

                // With no selection the drop goes to the root of the general files folder.
                if (this._Controle.SelectedNode != null) 
                     PastaDestino += "\\" + this._Controle.SelectedNode.FullPath;
                
                
                // The trailing separator lets each dropped name be appended directly, e.g.
                // "...\Docs\" + "a.txt".
                if (!PastaDestino.EndsWith("\\")) PastaDestino += "\\";
                string[] Arquivo = (string[])(e.Data.GetData(DataFormats.FileDrop));
                for (int Itn = 0; Itn < Arquivo.Length; Itn++)
                {
                    try
                    {
                        FileInfo Info = new FileInfo(Arquivo[Itn]);
                        // Anything without the Directory attribute, read-only or hidden files too, is copied as a file.
                        if ((Info.Attributes & FileAttributes.Directory) != FileAttributes.Directory)
                            FileSystem.CopyFile(Arquivo[Itn], PastaDestino + Info.Name, UIOption.AllDialogs, UICancelOption.ThrowException);
                        else
                            FileSystem.CopyDirectory(Arquivo[Itn], PastaDestino + Info.Name, UIOption.AllDialogs, UICancelOption.ThrowException);
                    }
                    catch
                    {
                        // A failure or a user cancel on one item stops the rest of the batch;
                        // items already copied stay.
                        break;
                    }
                }
                // The whole tree is rebuilt from disk so it shows exactly what was copied, even
                // after a partial batch.
                if (Arquivo.Length > 0)
                {
                    this._Controle.Nodes.Clear();
                    this.CarregarArvoreArquivos(this._ProjetoAberto.PastaArquivosGerais, true);
                }
            }
            else if (e.Data.GetDataPresent(typeof(ctrlNode)))
            {
                ctrlNode controleArquivosGerais = (ctrlNode)this._Controle.SelectedNode;
                ctrlNode node = (ctrlNode)e.Data.GetData(typeof(ctrlNode));

                // Dropping onto a file is treated as dropping at the root, so moves only ever land
                // in a folder or the root.
                if (controleArquivosGerais != null && !controleArquivosGerais.Pasta)
                    controleArquivosGerais = null;

                string NomeArquivo = node.Text;
                string PastaAntiga = "";

                if (node.Parent != null)
                    PastaAntiga = ((ctrlNode)node.Parent).FullPath + "\\";
                else
                    PastaAntiga = "";
                PastaAntiga += NomeArquivo;

                string PastaSelecionado = "";
                TreeNodeCollection Nodes = this._Controle.Nodes;
                if (controleArquivosGerais != null)
                {
                    PastaSelecionado = controleArquivosGerais.FullPath;
                    Nodes = controleArquivosGerais.Nodes;
                }

                // Names are compared ignoring case and surrounding spaces, matching how Windows
                // treats file names; a clash cancels the move with a warning.
                foreach (TreeNode temparquivo in Nodes)
                {
                    if (temparquivo.Text.ToLower().Trim() == node.Text.ToLower().Trim())
                    {
                        string mensagem = Idiomas.RetornaMensagem("pastaarquivojaexiste", typeof(Constantes.Gerais));
                        string titulo = Idiomas.RetornaMensagem("titulopastaarquivojaexiste", typeof(Constantes.Gerais));
                        MessageBox.Show(mensagem, titulo, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }
                }
                try
                {
                    // A move is a copy followed by sending the source to the Recycle Bin, so the
                    // source is only removed after the copy succeeded.
                    if (!node.Pasta)
                    {
                        string Origem = this._ProjetoAberto.PastaArquivosGerais + "\\" + node.FullPath;
                        FileSystem.CopyFile(Origem, this._ProjetoAberto.PastaArquivosGerais + "\\" + PastaSelecionado + "\\" + node.Text, UIOption.AllDialogs, UICancelOption.ThrowException);
                        FileSystem.DeleteFile(this._ProjetoAberto.PastaArquivosGerais + "\\" + node.FullPath, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
                    }
                    else
                    {
                        string Origem = this._ProjetoAberto.PastaArquivosGerais + "\\" + node.FullPath;
                        FileSystem.CopyDirectory(Origem, this._ProjetoAberto.PastaArquivosGerais + "\\" + PastaSelecionado + "\\" + node.Text, UIOption.AllDialogs, UICancelOption.ThrowException);
                        FileSystem.DeleteDirectory(this._ProjetoAberto.PastaArquivosGerais + "\\" + node.FullPath, UIOption.OnlyErrorDialogs, RecycleOption.SendToRecycleBin);
                    }
                    // The node is taken from its parent and added under the target; the tree is
                    // not reloaded from disk.
                    node.Remove();
                    Nodes.Add(node);
                    string PastaNova;
                    if (node.Parent != null)
                        PastaNova = ((ctrlNode)node.Parent).FullPath + "\\";
                    else
                        PastaNova = "";
                }
                catch
                {
                    // On failure a partial copy at the target is removed, best effort; the tree is
                    // left unchanged and any error here is ignored.
                    try
                    {
                        if (!node.Pasta)
                            File.Delete(this._ProjetoAberto.PastaArquivosGerais + "\\" + PastaSelecionado + "\\" + node.Text);
                        else
                            Directory.Delete(this._ProjetoAberto.PastaArquivosGerais + "\\" + PastaSelecionado + "\\" + node.Text, true);
                    }
                    catch
                    {
                    }
                }
            }
            // The effect is reset at the end of every drop, whichever branch ran.
            e.Effect = DragDropEffects.None;
        }
        /// <summary>
        /// Evento DragOver da TreeView.
        /// </summary>
        protected override void _Controle_DragOver(object sender, DragEventArgs e)
        {
            Point p = ((TreeView)sender).PointToClient(new Point(e.X, e.Y));
            // Screen coordinates are converted to the TreeView client area to find the node under
            // the cursor.
            ctrlNode selecionado = (ctrlNode)this.SelecionarItemTreeView(this._Controle, p.X, p.Y);
            if (e.Data.GetDataPresent(typeof(ctrlNode))) //arraste de itens entre as pastas.
            {
                ctrlNode node = (ctrlNode)e.Data.GetData(typeof(ctrlNode));
                // None is the default; only the cases below allow a Move.
                e.Effect = DragDropEffects.None;

                // Nodes dragged from another TreeView are refused.
                if (node == null || node.TreeView != this._Controle)
                    return;

                else if (selecionado != null) // Se o objeto foi jogado dentro de algum outro objeto
                {
                    // A drop onto the node itself or onto one of its descendants is refused.
                    if (this.AutoAdicao(node, selecionado))
                        return;
                    // Non-short-circuit operators: all three parts are evaluated; a file may move
                    // between files on the same level only when the target is a folder.
                    if ((node.Level != selecionado.Level | node.Pasta | (node.Pasta == false & selecionado.Pasta)))
                    {
                        string PastaNova;
                        if (node.Parent != null)
                        {
                            PastaNova = ((ctrlNode)node.Parent).FullPath;
                            // Dropping into the folder that already holds the node is not a move.
                            if (PastaNova != selecionado.FullPath)
                                e.Effect = DragDropEffects.Move;
                        }
                        else
                            e.Effect = DragDropEffects.Move;
                    }
                    return;
                }
                else // Se o objeto foi jogado na treeview diretamente.
                    if (node.Level > 0) // Caso seja um sub arquivo, mudará para pasta raiz.
                        e.Effect = DragDropEffects.Move;
            }
            else if (e.Data.GetDataPresent(DataFormats.FileDrop, false))
                e.Effect = DragDropEffects.Copy;
        }
        /// <summary>
        /// Evento MouseDown da TreeView.
        /// </summary>
        protected override void _Controle_MouseDown(object sender, MouseEventArgs e)
        {
            // The node under the cursor is selected first so the menu state and the drag use the
            // clicked item.
            this.SelecionarItemTreeView(this._Controle, e.X, e.Y);
            if (e.Button == MouseButtons.Right)
            {
                if (this._Controle.SelectedNode != null)
                {

                    this.AtivarDesativarMenu("cmsiAGSPCriarSubPasta", true);
                    this.AtivarDesativarMenu("cmsiAGSPExcluirItem", true);
                    this.AtivarDesativarMenu("cmsiAGSPExecutar", false);
                    // Image index 0 marks folders; a file can be executed but gets no subfolders.
                    if (this._Controle.SelectedNode.ImageIndex != 0)
                    {
                        this.AtivarDesativarMenu("cmsiAGSPCriarSubPasta", false);
                        this.AtivarDesativarMenu("cmsiAGSPExecutar", true);
                    }
                }
                else
                {
                    this.AtivarDesativarMenu("cmsiAGSPCriarSubPasta", false);
                    this.AtivarDesativarMenu("cmsiAGSPExecutar", false);
                    this.AtivarDesativarMenu("cmsiAGSPExcluirItem", false);
                    return;
                }
            }
            else if (e.Button == MouseButtons.Left)
            {
                if (this._Controle.SelectedNode != null)
                    this._Controle.DoDragDrop(this._Controle.SelectedNode, DragDropEffects.Copy | DragDropEffects.Move);
            }          
        }
        /// <summary>
        /// Cria um novo TreeNode para uma TreeView.
        /// </summary>
        /// <param name="Text">Nome da Pasta ou Arquivo.</param>
        /// <param name="Pasta">True para informar que o treenode é uma pasta ou False para informar que o treenode é um arquivo.</param>
        /// <returns>Retorna o novo TreeNode</returns>
        protected override TreeNode NovoTreeNode(string Text, bool Pasta)
        {
            return this.NovoTreeNode(Text, Pasta, 0, 0);
        }
        /// <summary>
        /// Cria um novo TreeNode para uma TreeView.
        /// </summary>
        /// <param name="Text">Nome da Pasta ou Arquivo.</param>
        /// <param name="Pasta">True para informar que o treenode é uma pasta ou False para informar que o treenode é um arquivo.</param>
        /// <param name="ImageIndex">Indice da Imagem.</param>
        /// <param name="SelectedImageIndex">Indice da Imagem quando o TreeView estiver selecionada.</param>
        /// <returns>Retorna o novo TreeNode</returns>
        protected override TreeNode NovoTreeNode(string Text, bool Pasta, int ImageIndex, int SelectedImageIndex)
        {
            // Every node is a ctrlNode, since drag and drop casts nodes to that type.
            ctrlNode Novo = new ctrlNode(Text, Pasta);
            Novo.ImageIndex = ImageIndex;
            Novo.SelectedImageIndex = SelectedImageIndex;
            return Novo;
        }
        #endregion
        /// <summary>
        /// Exclui o item selecionado tanto fisicamente como na TreeView.
        /// </summary>
        internal override void ExcluirItem()
        {
            try
            {
                string Mensagem = "";
                bool SubPasta = false;
                string Destino = this._ProjetoAberto.PastaArquivosGerais + "\\" + this._Controle.SelectedNode.FullPath;
                // Image index 0 decides folder versus file, so folder icons must stay at that
                // index.
                if (this._Controle.SelectedNode.ImageIndex == 0)
                {
                    Mensagem = Idiomas.RetornaMensagem("perguntaexcluirpasta", typeof(Constantes.Gerais));
                    SubPasta = true;
                }
                else
                    Mensagem = Idiomas.RetornaMensagem("perguntaexcluiranalise", typeof(Constantes.Gerais));

                Mensagem = Mensagem.Replace("<0>", this._Controle.SelectedNode.Text);
                if (MessageBox.Show(Mensagem, Idiomas.RetornaMensagem("tituloperguntaexcluir", typeof(Constantes.Gerais)), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    if (SubPasta)
                        Directory.Delete(Destino, true);
                    else
                        File.Delete(Destino);
                    TreeNode Node = this._Controle.SelectedNode;
                    Node.Remove();
                    Node = null;
                }
            }
            catch (Exception erro)
            {
                MessageBox.Show(erro.ToString(), Idiomas.RetornaMensagem("erro", typeof(Constantes.Gerais)), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// Retornar o indice da imagem do node a partir do caminho do arquivo informado
        /// </summary>
        /// <param name="CaminhoArquivo">Caminho do Arquivo</param>
        /// <returns>Retorna o indice da imagem</returns>
        protected override int RetornarIndexImagem(string CaminhoArquivo)
        {
            string Extensao = Path.GetExtension(CaminhoArquivo);
            // A file without an extension gets the last image already in the list, not a new one.
            if (Extensao != "")
            {
                Icon[] Icones = RetornarIcone.Extrair(CaminhoArquivo);
                // Each extracted icon is appended to the shared ImageList, so the list grows per
                // file, and the returned index is the newest image.
                if (Icones.Length > 0)
                {
                    if (Icones[0] != null)
                        this._Imagens.Images.Add(Icones[0]);
                }
                else
                    return 1; //Se não achar o tipo de arquivo na máquina que rodar vai aparecer essa imagem.
            }

            return this._Imagens.Images.Count - 1;
        }
        /// <summary>
        /// Cria uma nova pasta dentro da pasta selecionada na TreeView.
        /// </summary>
        /// <param name="SubPasta">True para indicar que a mesma será criada dentro da pasta selecionada, False para indicar que a mesma será criada na raiz da árvore.</param>
        /// <param name="NomePasta">Nome da nova pasta.</param>
        public override void CriandoPasta(bool SubPasta, string NomePasta)
        {
            try
            {
                TreeNodeCollection PastaNode = null;
                string Nome = NomePasta.Trim();
                // Blank names or no open project do nothing.
                if (Nome.Length > 0 && this._ProjetoAberto != null)
                {
                    if (!SubPasta)
                    {
                        // Unlike other paths no separator is added, so PastaArquivosGerais must
                        // already end with one here.
                        Nome = this._ProjetoAberto.PastaArquivosGerais + Nome;
                        PastaNode = this._Controle.Nodes;
                    }
                    else
                    {
                        // Needs a selected node; otherwise the exception is swallowed by the empty
                        // catch and nothing happens.
                        Nome = this._ProjetoAberto.PastaArquivosGerais + this._Controle.SelectedNode.FullPath + "\\" + Nome;
                        PastaNode = this._Controle.SelectedNode.Nodes;
                    }
                    // An existing folder is reported and not recreated.
                    if (Directory.Exists(Nome))
                    {
                        string Mensagem = Idiomas.RetornaMensagem("pastajaexiste", typeof(Constantes.Gerais));
                        string Titulo = Idiomas.RetornaMensagem("erro", typeof(Constantes.Gerais));
                        MessageBox.Show(Mensagem, Titulo, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    else
                    {
                        Directory.CreateDirectory(Nome);
                        ctrlNode NomeComRaiz = new ctrlNode("", true);
                        PastaNode.Add(this.NovoTreeNode(Nome, this._Controle.ContextMenuStrip, NomeComRaiz));
                    }
                }
            }
            catch
            {
            }
        }
        protected override void _Controle_AfterSelect(object sender, TreeViewEventArgs e)
        {
        }
        /// <summary>
        /// Evento MouseMove da TreeView.
        /// </summary>
        protected override void _Controle_MouseMove(object sender, MouseEventArgs e)
        {
        }
        /// <summary>
        /// Função que libera os eventos associados ao objeto.
        /// </summary>
        public override void Dispose()
        {
            // The menu handlers are removed first, while the TreeView is still known.
            this.AdicionarRemoverEventosContext(false);
            base.Dispose();
        }
    }
}
