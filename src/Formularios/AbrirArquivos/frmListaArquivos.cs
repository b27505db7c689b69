/*
 * This form adds files and folders chosen by the user to a project folder and its TreeView, and
 * shows progress while it does so. When shown, it first drops items whose names already exist at
 * the target level. It then builds a detached node tree for the rest and copies them with the
 * Visual Basic file-system dialogs. In copy mode it registers the items in the ColecaoArquivos and
 * grafts the nodes into the tree; in move mode it deletes the sources instead. The shared flag
 * _Cancelar is checked between these steps, and when it is set the items this run created are
 * removed again. The form's DialogResult reports OK or Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.IO;

namespace CALTETEC.Formularios.AbrirArquivos
{
    /// <summary>
    /// Monta a estruna dos arquivos selecionados pelo usuario
    /// </summary>
    class frmListaArquivos : System.Windows.Forms.Form
    {

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button bCancelar;

        /// <summary>
        /// Starts as the user's selection. VerificarAntesCopiar replaces it with the entries that
        /// pass the duplicate check.
        /// </summary>
        private string[] _ArquivosPastas;
        /// <summary>
        /// Stop flag checked between and inside the steps. It is set by the Cancel button, a failed
        /// copy, a No at the duplicate prompt, or an empty selection.
        /// </summary>
        private bool _Cancelar;
        /// <summary>
        /// Target node; null means the items go to the root of the tree.
        /// </summary>
        private TreeNode _Node;
        private Classes.ControleTreeNode.ManipulacaoBase.NovoTreeNodeHandler _ExtrairIcone;
        private string _Destino;
        private TreeView _TreeView;

        /// <summary>
        /// _Total counts the nodes made by NovoNode and _Total2 counts the registrations in
        /// FinalizarAdição; the progress bar shows _Total2 out of _Total.
        /// </summary>
        private int _Total;
        private int _Total2;

        private Classes.AbrirArquivos.ColecaoArquivos _ColecaoArquivos;
        private bool _Copiar;

        private string _CaminhoProjeto;

        /// <summary>
        /// Lower-cased destination paths that did not exist before this run copied to them. The
        /// rollback deletes only these.
        /// </summary>
        private List<string> _Criados = new List<string>();

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.bCancelar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(410, 58);
            this.label1.TabIndex = 0;
            this.label1.Text = "label1";
            // 
            // progressBar1
            // 
            this.progressBar1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.progressBar1.Location = new System.Drawing.Point(12, 70);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(410, 23);
            this.progressBar1.TabIndex = 1;
            // 
            // bCancelar
            // 
            this.bCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancelar.Location = new System.Drawing.Point(347, 99);
            this.bCancelar.Name = "bCancelar";
            this.bCancelar.Size = new System.Drawing.Size(75, 23);
            this.bCancelar.TabIndex = 2;
            this.bCancelar.Text = "Cancelar";
            this.bCancelar.UseVisualStyleBackColor = true;
            this.bCancelar.Click += new System.EventHandler(this.bCancelar_Click);
           // 
            // ListaArquivos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(434, 134);
            this.Controls.Add(this.bCancelar);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ListaArquivos";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Adicionando arquivos e pastas";
            this.Shown += new System.EventHandler(this.ListaArquivos_Shown);
            this.ResumeLayout(false);

        }
        #endregion

        #region Construtores
        /// <summary>
        /// Monta a estruna dos arquivos selecionados pelo usuario
        /// </summary>
        /// <param name="ArquivosPastas">Caminho fisico dos arquivos e pastas selecionados</param>
        /// <param name="treeView">TreeView do sistema</param>
        /// <param name="Node">Node que receberá os arquivos e pastas (NULL = no principal)</param>
        /// <param name="ExtrairIcone">Evento para extrair icone associado (NULL = não extrair)</param>
        /// <param name="Destino">Local que os arquivos e pastas serão colocados</param>
        /// <param name="ClasseArquivos">Colecao de aquivos</param>
        /// <param name="Copiar">Copiar = true, Recortar = false</param>
        /// <param name="CaminhoProjeto">Caminho do projeto</param>
        public frmListaArquivos(string[] ArquivosPastas, TreeView treeView, TreeNode Node, Classes.ControleTreeNode.ManipulacaoBase.NovoTreeNodeHandler ExtrairIcone,
            string Destino, Classes.AbrirArquivos.ColecaoArquivos ClasseArquivos, bool Copiar, string CaminhoProjeto)
        {
            InitializeComponent();

            label1.Text = "";

            _ArquivosPastas = ArquivosPastas;

            _Cancelar = false;
            _Node = Node;
            _ExtrairIcone = ExtrairIcone;
            _Destino = Destino;

            // The destination always ends in a backslash before the target node's FullPath is
            // appended. Example: "C:\P\Experiments" with node path "A\B" gives
            // "C:\P\Experiments\A\B\".
            if (Destino.Substring(Destino.Length - 1, 1) != "\\")
                _Destino += "\\";

            if (_Node != null)
                _Destino += _Node.FullPath + "\\";

            _Total = _Total2 = 0;

            _ColecaoArquivos = ClasseArquivos;
            _TreeView = treeView;
            _Copiar = Copiar;

            _CaminhoProjeto = CaminhoProjeto;
        }
        #endregion

        #region Funções
        private delegate void EscreverLabelHandler(string Texto);
        /// <summary>
        /// Can be called from any thread. Off the UI thread it re-invokes itself through Invoke,
        /// and on the UI thread Refresh repaints the label at once during the long loops. Any
        /// exception is swallowed.
        /// </summary>
        private void EscreverLabel(string Texto)
        {
            try
            {
                if (label1.InvokeRequired)
                {
                    EscreverLabelHandler ELH = new EscreverLabelHandler(EscreverLabel);
                    this.Invoke(ELH, new object[] { Texto });
                }
                else
                {
                    label1.Text = Texto;
                    label1.Refresh();
                }
            }
            catch { }
        }
        /// <summary>
        /// Verifica se todos os itemas a ser copiados são considerados validos
        /// </summary>
        private void VerificarAntesCopiar()
        {
            EscreverLabel(Constantes.Idiomas.Idiomas.RetornaMensagem("verificandoarquivospastas",
                    typeof(Constantes.Gerais)));

            // Compares against the children of the target node, or against the root nodes when
            // there is no target.
            TreeNodeCollection Nodes = _TreeView.Nodes;
            string[] NovosDados = new string[0];
            string IgnorarDados = "";

            if (_Node != null)
                Nodes = _Node.Nodes;

            for (int x = 0; x < _ArquivosPastas.Length; x++)
            {
                FileInfo Arq = new FileInfo(_ArquivosPastas[x]);
                bool ArquivoExiste = false;

                for (int y = 0; y < Nodes.Count; y++)
                {
                    // Names match case-insensitively after trimming, so "a.txt" and " A.TXT" count
                    // as the same item.
                    if (Arq.Name.ToLower().Trim() == Nodes[y].Text.ToLower().Trim())
                    {
                        ArquivoExiste = true;
                        break;
                    }
                }

                if (!ArquivoExiste)
                    AdicionarNoArray(_ArquivosPastas[x], ref NovosDados);
                else
                    IgnorarDados += "\r\n" + Arq.Name;
            }

            // Only the non-duplicates remain for the later steps.
            _ArquivosPastas = NovosDados;

            if (IgnorarDados != "")
            {
                string Info = Constantes.Idiomas.Idiomas.RetornaMensagem("arquivosnaocopiados",
                typeof(Constantes.Gerais));
                string Titulo = Constantes.Idiomas.Idiomas.RetornaMensagem("copiar",
                   typeof(Constantes.Gerais));

                // Answering No to the list of skipped names cancels the whole run before anything
                // is copied.
                _Cancelar = MessageBox.Show(Info + "\r\n" + IgnorarDados, Titulo,
                   MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No;
            }

            // Even after a Yes, a selection left empty cancels the run because nothing is left to
            // copy.
            if (!_Cancelar)
                _Cancelar = (NovosDados.Length == 0);
        }
        /// <summary>
        /// Adiciona um item no array
        /// </summary>
        /// <param name="Arquivo">item a ser adicionado</param>
        private void AdicionarNoArray(string Arquivo, ref string[] Arquivos)
        {
            // Grows the array by one on each call. Example: two items give a new array of three,
            // with the old two copied in and the new item last; for an empty array the copy is
            // skipped.
            string[] Nova = new string[Arquivos.Length + 1];

            if (Nova.Length > 1)
                Arquivos.CopyTo(Nova, 0);

            Nova[Nova.Length - 1] = Arquivo;

            Arquivos = Nova;
        }
        /// <summary>
        /// Inicio do processo de copia
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ListaArquivos_Shown(object sender, EventArgs e)
        {
            //Verificar os dados
            VerificarAntesCopiar();

            // A cancel at this point comes before any copy, so no rollback is needed.
            if (_Cancelar)
            {
                DialogResult = DialogResult.Cancel;
                return;
            }

            // tmpNode is a detached holder. Its children stand for the selection and move into the
            // real tree only after everything succeeds.
            TreeNode tmpNode = new TreeNode("Temp");
            string CaminhoNodes = "";

            if (_Node != null)
                CaminhoNodes = _Node.FullPath;

            //Extrair o nodes
            CriarNodes(ref tmpNode, _ArquivosPastas);

            //Copiar os dados
            if (!_Cancelar)
            {
                // Disabling the form blocks the Cancel button while copying. Cancelling inside the
                // copy dialogs throws instead, and that sets _Cancelar.
                this.Enabled = false;
                CopiarArquivosEPastas();
                this.Enabled = true;
            }
            //Finalizar (caso ele não tenha cancelado
            if (_Copiar)
            {
                // Copy mode registers each copied item in the collection, recursing through
                // subfolders.
                if (!_Cancelar)
                    FinalizarAdição(tmpNode.Nodes, _Destino, CaminhoNodes);

                if (!_Cancelar)
                {
                    if (_Node != null)
                    {
                        // Each child is removed from tmpNode before it is added, because a
                        // TreeNode can belong to only one parent. A name already present at the
                        // target level is dropped.
                        while (tmpNode.Nodes.Count > 0)
                        {
                            TreeNode tmpNode2 = tmpNode.Nodes[0];
                            tmpNode.Nodes.Remove(tmpNode2);

                            if (!ExisteNoNode(_Node.Nodes, tmpNode2.Text))
                                _Node.Nodes.Add(tmpNode2);
                        }
                    }
                    else
                    {
                        while (tmpNode.Nodes.Count > 0)
                        {
                            TreeNode tmpNode2 = tmpNode.Nodes[0];
                            tmpNode.Nodes.Remove(tmpNode2);

                            if (!ExisteNoNode(_TreeView.Nodes, tmpNode2.Text))
                                _TreeView.Nodes.Add(tmpNode2);
                        }
                    }

                    DialogResult = DialogResult.OK;
                }
            }
            else if (!_Cancelar)
            {
                EscreverLabel(Constantes.Idiomas.Idiomas.RetornaMensagem("finalizando",
                    typeof(Constantes.Gerais)));

                // In move mode every selected source is deleted after copying.
                foreach (string Origem in _ArquivosPastas)
                {
                    // Attributes are read before deleting, so folders are removed together with
                    // all their contents.
                    FileInfo Arq = new FileInfo(Origem);

                    // Anything without the Directory attribute is treated as a file.
                    if ((Arq.Attributes & FileAttributes.Directory) != FileAttributes.Directory)
                        File.Delete(Origem);
                    else
                        Directory.Delete(Origem, true);
                }

                // Move mode ends with OK without adding anything to the collection or nodes to the
                // tree.
                DialogResult = DialogResult.OK;
            }

            if (_Cancelar)
            {
                //excluir dados adicionados
                EscreverLabel(Constantes.Idiomas.Idiomas.RetornaMensagem("desfazendoalteracoes",
                    typeof(Constantes.Gerais)));

                this.Enabled = false;

                // The logical path gets a trailing backslash unless it is empty. Example: "A"
                // becomes "A\", so an item "x.txt" is removed as "A\x.txt", while root items use
                // their bare name.
                if (CaminhoNodes.Trim().Length > 0 &&
                     CaminhoNodes.Substring(CaminhoNodes.Length - 1, 1) != "\\")
                    CaminhoNodes += "\\";

                foreach (TreeNode Nodo in tmpNode.Nodes)
                {
                    // The collection entry is removed for every top-level node before the file
                    // check below.
                    _ColecaoArquivos.Remove(CaminhoNodes + Nodo.Text, _CaminhoProjeto, Nodo.Text);

                    // Rolls back only items this run created in the destination. Anything that
                    // already existed there, or was never copied, is left alone.
                    if (!_Criados.Contains((_Destino + Nodo.Text).ToLower()))
                        continue;

                    FileInfo Arq = new FileInfo(_Destino + Nodo.Text);

                    if ((Arq.Attributes & FileAttributes.Directory) != FileAttributes.Directory)
                        File.Delete(_Destino + Nodo.Text);
                    else
                        Directory.Delete(_Destino + Nodo.Text, true);
                }

                DialogResult = DialogResult.Cancel;
            }
        }
        private void bCancelar_Click(object sender, EventArgs e)
        {
            // Only sets the flag. The loops notice it because CriarNodes and CopiarArquivosEPastas
            // pump messages with Application.DoEvents.
            _Cancelar = true;
        }
        /// <summary>
        /// Verifica se um nodo já fosi adiconado a um TreeNode
        /// </summary>
        /// <param name="Nodes">Coleção de TreeNodes</param>
        /// <param name="ArquivoPasta">Nome do item (não incluir caminho)</param>
        /// <returns></returns>
        private bool ExisteNoNode(TreeNodeCollection Nodes, string ArquivoPasta)
        {
            // Checks only the direct children, using a trimmed, case-insensitive name match.
            foreach (TreeNode no in Nodes)
                if (no.Text.ToLower().Trim() == ArquivoPasta.ToLower().Trim())
                    return true;

            return false;
        }
        /// <summary>
        /// Adiciona os TreeNodes como arquivos e pastas ao projeto e ao sistema de arquivos
        /// </summary>
        /// <param name="Nodes">TreeNodeCollection</param>
        /// <param name="CaminhoFisico">Caminho fisico aonde os itens devem ser colocados</param>
        /// <param name="Caminho">Caminho no sistema logico de arquivos, é para ser NULL 
        /// caso o parametro Nodes sejam subitems de um item já adicionado</param>
        private void FinalizarAdição(TreeNodeCollection Nodes, string CaminhoFisico,
            string Caminho)
        {
            EscreverLabel(Constantes.Idiomas.Idiomas.RetornaMensagem("finalizando",
               typeof(Constantes.Gerais)));

            // Recursive calls pass folder paths without a trailing slash, so one is added on each
            // level.
            if (CaminhoFisico.Substring(CaminhoFisico.Length - 1, 1) != "\\")
                CaminhoFisico += "\\";

            Classes.AbrirArquivos.ColecaoArquivos ClasseA;

            // An empty logical path means the top level of the collection. Otherwise items go into
            // the sub-collection that SelecionarDados returns for that path, and deeper levels
            // always pass a non-empty path.
            if (Caminho == "")
                ClasseA = _ColecaoArquivos;
            else
                ClasseA = _ColecaoArquivos.SelecionarDados(Caminho);

            if (Caminho != "")
                Caminho += "\\";

            foreach (TreeNode Nodo in Nodes)
            {
                FileInfo Arq = new FileInfo(CaminhoFisico + Nodo.Text);

                // The flag passed is true for files and false for folders.
                ClasseA.Add(new Classes.AbrirArquivos.DadosArquivo(CaminhoFisico + Nodo.Text,
                    (Arq.Attributes & FileAttributes.Directory) != FileAttributes.Directory));

                _Total2 ++;
                // Example: with _Total 4 and Maximum 100, four registrations set the bar to 25,
                // 50, 75 and 100. Integer division truncates in between.
                progressBar1.Value = ((progressBar1.Maximum) * _Total2) / _Total;

                // Children are registered depth first under the folder's physical and logical
                // paths.
                if (Nodo.Nodes.Count > 0)
                    FinalizarAdição(Nodo.Nodes, CaminhoFisico + Nodo.Text, Caminho + Nodo.Text);
            }
        }
        /// <summary>
        /// Copia os arquivos e pastas para o sistema de arquivos do projeto
        /// </summary>
        private void CopiarArquivosEPastas()
        {
            EscreverLabel(Constantes.Idiomas.Idiomas.RetornaMensagem("copiandopastasarquivosprojeto",
               typeof(Constantes.Gerais)));
            // Pumps pending messages so the label and any Cancel click are handled before the
            // blocking copies start.
            Application.DoEvents();
            this.Refresh();

            for (int x = 0; x < _ArquivosPastas.Length; x++)
            {
                try
                {
                    FileInfo Arq = new FileInfo(_ArquivosPastas[x]);

                    // Recorded before copying, so the rollback knows which destinations this run
                    // created and never deletes anything that was already there.
                    if (!File.Exists(_Destino + Arq.Name) && !Directory.Exists(_Destino + Arq.Name))
                        _Criados.Add((_Destino + Arq.Name).ToLower());

                    // Files and folders use separate copy calls. With AllDialogs the system shows
                    // its progress and overwrite prompts, and a cancel there throws.
                    if ((Arq.Attributes & FileAttributes.Directory) != FileAttributes.Directory)
                        Microsoft.VisualBasic.FileIO.FileSystem.CopyFile(_ArquivosPastas[x], _Destino + Arq.Name,
                            Microsoft.VisualBasic.FileIO.UIOption.AllDialogs,
                            Microsoft.VisualBasic.FileIO.UICancelOption.ThrowException);
                    else
                        Microsoft.VisualBasic.FileIO.FileSystem.CopyDirectory(_ArquivosPastas[x], _Destino + Arq.Name,
                             Microsoft.VisualBasic.FileIO.UIOption.AllDialogs,
                             Microsoft.VisualBasic.FileIO.UICancelOption.ThrowException);
                }
                catch
                {
                    // Any failure, including a cancel in those dialogs, stops the loop; the caller
                    // rolls back the items copied so far.
                    _Cancelar = true;
                }

                if (_Cancelar)
                    break;
            }
        }
        /// <summary>
        /// Cria a lista de TreeNodes
        /// </summary>
        /// <param name="Node">Nodo</param>
        /// <param name="xiArquivos">Lista de arquivos</param>
        private void CriarNodes(ref TreeNode Node, string[] xiArquivos)
        { 
            // Nodes for this level are collected in an array and attached to Node only at the end.
            TreeNode[] NodeTree = new TreeNode[0];

            foreach (string Arquivo in xiArquivos)
            {
                Application.DoEvents();
                this.Refresh();

                EscreverLabel(Constantes.Idiomas.Idiomas.RetornaMensagem("processandoarquivospastas",
                    typeof(Constantes.Gerais)) + "\r\n" + Arquivo);

                try
                {

                    FileInfo Arq = new FileInfo(Arquivo);

                    // Only an item whose attributes are exactly Archive is treated as a plain file
                    // here. Anything else gets a node and is then listed as a folder, subfolders
                    // before files; if that listing throws, the empty catch keeps the node and
                    // moves on.
                    if (Arq.Attributes == FileAttributes.Archive)
                        NovoNode(ref NodeTree, ExtrairIcone(Arq.FullName));
                    else
                    {
                        NovoNode(ref NodeTree, ExtrairIcone(Arq.FullName));

                        string[] str = Directory.GetDirectories(Arquivo);
                        string[] str2 = Directory.GetFiles(Arquivo);

                        string[] str3 = new string[str.Length + str2.Length];
                        Array.Copy(str, str3, str.Length);
                        Array.Copy(str2, 0, str3, str.Length, str2.Length);

                        // The recursion fills the node just added, so nested items are counted in
                        // _Total as well.
                        CriarNodes(ref NodeTree[NodeTree.Length - 1], str3);
                    }
                }
                catch { }

                if (_Cancelar)
                    break;
            }

            // When cancelled, nothing from this level is attached, so at the top level tmpNode
            // ends with no children and the rollback has no nodes to process.
            if (!_Cancelar)
                foreach (TreeNode No in NodeTree)
                    Node.Nodes.Add(No);
        }
        /// <summary>
        /// Adiciona um TreeNode novo
        /// </summary>
        /// <param name="Nodes">Array de nodos do Pai atual</param>
        /// <param name="Node">Novo nodo</param>
        private void NovoNode(ref TreeNode[] Nodes, TreeNode Node)
        {
            // Every node built by CriarNodes passes through here, so _Total ends as the count of
            // all nested items and serves as the progress divisor.
            _Total++;
            TreeNode[] NewNodes = new TreeNode[Nodes.Length + 1];

            if (Nodes.Length > 0)
                Nodes.CopyTo(NewNodes, 0);

            NewNodes[NewNodes.Length - 1] = Node;
            Nodes = NewNodes;
        }
        /// <summary>
        /// Executa o evento de extrair icone
        /// </summary>
        /// <param name="Caminho">Caminho fisico de um arquivo</param>
        /// <returns></returns>
        private TreeNode ExtrairIcone(string Caminho)
        {
            // With no handler, the node text is just the name, with no icon.
            if (_ExtrairIcone != null)
                return _ExtrairIcone(Caminho, _TreeView.ContextMenuStrip);
            return new TreeNode(Path.GetFileName(Caminho));
        }
        #endregion
    }
}
