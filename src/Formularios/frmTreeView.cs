/*
 * A modal picker that shows a copy of a caller's TreeView, preselects a node matching a given
 * path, and returns the path of the node the user chooses. The constructor stores the source tree
 * and path, and then Copiar clones the tree, collapses it and highlights the match that
 * SelecionarNode finds. The Selecionar button is enabled only for nodes whose ImageIndex is above
 * zero. Confirming stores the selected FullPath in CaminhoTreeNode and closes with OK, while
 * cancelling keeps the incoming path.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace CALTETEC.Formularios
{
    public class frmTreeView : Form
    {
        private IContainer components;
        private TreeView treeView1;
        private Button bCancelar;
        private Button bSelecionar;
        /// <summary>
        /// Source tree, whose nodes are only cloned here.
        /// </summary>
        private TreeView _Lista;
        /// <summary>
        /// Holds the path to preselect on entry, and is replaced by the chosen node's path only
        /// after OK.
        /// </summary>
        private string _CaminhoTreeNode;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent()
        {
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.bCancelar = new System.Windows.Forms.Button();
            this.bSelecionar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            |System.Windows.Forms.AnchorStyles.Left) 
            |System.Windows.Forms.AnchorStyles.Right)));
            this.treeView1.Location = new System.Drawing.Point(12, 12);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(430, 349);
            this.treeView1.TabIndex = 0;
            this.treeView1.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseDoubleClick);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            // 
            // bCancelar
            // 
            this.bCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancelar.Location = new System.Drawing.Point(367, 367);
            this.bCancelar.Name = "bCancelar";
            this.bCancelar.Size = new System.Drawing.Size(75, 23);
            this.bCancelar.TabIndex = 1;
            this.bCancelar.Text = "Cancelar";
            this.bCancelar.UseVisualStyleBackColor = true;
            this.bCancelar.Click += new System.EventHandler(this.bCancelar_Click);
            // 
            // bSelecionar
            // 
            this.bSelecionar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bSelecionar.Location = new System.Drawing.Point(12, 367);
            this.bSelecionar.Name = "bSelecionar";
            this.bSelecionar.Size = new System.Drawing.Size(75, 23);
            this.bSelecionar.TabIndex = 2;
            this.bSelecionar.Text = "Selecionar";
            this.bSelecionar.UseVisualStyleBackColor = true;
            this.bSelecionar.Click += new System.EventHandler(this.bSelecionar_Click);
            // 
            // frmTreeView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(454, 402);
            this.Controls.Add(this.bSelecionar);
            this.Controls.Add(this.bCancelar);
            this.Controls.Add(this.treeView1);
            this.Name = "frmTreeView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Selecione o experimento";
            this.ResumeLayout(false);

        }

        public frmTreeView()
        {
            InitializeComponent();           
        }

        public frmTreeView(TreeView Lista, string CaminhoTreeNodeSelecionado) : this()
        {
            _Lista = Lista;
            _CaminhoTreeNode = CaminhoTreeNodeSelecionado;
            Copiar();
        }


        private void Copiar()
        {
            if (_Lista == null)
                return;

            this.treeView1.ImageList = _Lista.ImageList;

            TreeNode aux1;
            //Copiando...
            foreach (TreeNode node in _Lista.Nodes)
            {
                // Cloning is needed because a TreeNode already in another tree can't be added
                // here; Clone also copies the whole subtree.
                aux1 = (TreeNode)node.Clone();
                this.treeView1.Nodes.Add(aux1);
            }
            treeView1.CollapseAll();


            // The button stays disabled unless a preselected match is found.
            bSelecionar.Enabled = false;
            if (_CaminhoTreeNode != null && _CaminhoTreeNode != "")
            {
                TreeNode aux2 = this.SelecionarNode(treeView1.Nodes, _CaminhoTreeNode);
                if (aux2 != null)
                {
                    treeView1.SelectedNode = aux2;
                    bSelecionar.Enabled = true;
                    aux2.BackColor = Color.Cyan;
                }
            }

        }

        internal string CaminhoTreeNode
        {
            get { return _CaminhoTreeNode; }
        }

        private TreeNode SelecionarNode(TreeNodeCollection Nodes, string FullPath)
        {
            TreeNode NR = null;

            foreach(TreeNode aux in Nodes)
            {
                // Comparison is case-insensitive, so "Raiz\Exp1" matches "raiz\exp1".
                if (FullPath.ToLower() == aux.FullPath.ToLower())
                {
                    return aux;
                }

                // Depth-first search: each node is tested before its children, so the first match
                // in tree order wins.
                if (aux.Nodes.Count > 0)
                {
                    NR = SelecionarNode(aux.Nodes, FullPath);
                    if (NR != null)
                        return NR;
                }
            }

            return NR;
        }

        private void bCancelar_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void bSelecionar_Click(object sender, EventArgs e)
        {
            _CaminhoTreeNode = treeView1.SelectedNode.FullPath;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // An ImageIndex of 0, or the unset -1, makes a node unselectable.
            bSelecionar.Enabled = (treeView1.SelectedNode.ImageIndex > 0);
        }

        private void treeView1_NodeMouseDoubleClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // PerformClick does nothing while the button is disabled, so double-clicking an
            // unselectable node is ignored.
            bSelecionar.PerformClick();
        }
    }
}
