/*
 * Lets the user pick an experiment from the main form's experiment tree and then choose which of
 * its channels to use, shown as checkable items. The experiment is picked either through a
 * tree-picker dialog or by dragging a tree node onto a read-only text box. Both ways, and the
 * CaminhoNode setter, go through ProcessarExperimento, which stores the node path, shows its last
 * segment, and rebuilds the channel list from the open project. Canal reads and writes checked
 * channels as 1-based numbers, so setting it matters only after a selection has filled the list.
 */
using CALTETEC.Classes.AbrirArquivos;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Formularios;
using System;
using System.Windows.Forms;
 
namespace CALTETEC.Classes.Calculos.Basicos.Experimento
{
    class ctrlExperimento : ctrlBase
    {
        /// <summary>
        /// Full path of the selected tree node, backslash-separated; after any selection it is
        /// empty rather than null.
        /// </summary>
        string _CaminhoNode;

        public ctrlExperimento()
        {
            InitializeComponent();
            this._Nome="";
            this.tgNome.Text="";
            this._CaminhoNode="";
        }

        public ctrlExperimento(string Nome, frmPrincipal FormularioPrincipal) : this()
        {
            this.tgNome.Text = Nome;
            this._Nome = Nome;
            this._Formulario = FormularioPrincipal;
        }

        /// <summary>
        /// Setting runs the whole selection, clearing and refilling the channel list, so assigning
        /// the same path again still drops any checked channels.
        /// </summary>
        internal string CaminhoNode
        {
            get
            {
                return this._CaminhoNode; 
            } 
            set
            {
                ProcessarExperimento(value);
            }
        }
        
        /// <summary>
        /// Returns the last backslash-separated segment, e.g. "A\B\Exp1" gives "Exp1"; a path with
        /// no backslash is returned whole.
        /// </summary>
        internal string NomeExperimento
        {
            get
            {
                if (_CaminhoNode == null)
                {
                    return "";
                }
                string[] aDados = _CaminhoNode.Split("\\".ToCharArray());
                if (aDados.Length > 0)
	            {
                    return aDados[aDados.Length-1];
	            }
                return "";
            }
        }

        /// <summary>
        /// Item index 0 is channel 1, so the getter adds one to each checked index and returns the
        /// numbers in CheckedItems order.
        /// </summary>
        internal System.Collections.Generic.List<int> Canal
        {
            get
            {
                System.Collections.Generic.List<int> Canais = new System.Collections.Generic.List<int>();
                for (int i = 0; i < this.lCanais.CheckedItems.Count; i++)
	            {
                    Canais.Add(this.lCanais.CheckedItems[i].Index + 1);
	            }
                return Canais;
            } 
            set 
            {
                // The setter only checks items and never unchecks any already checked.
                if (value == null)
                {
                    return;
                }
                for (int i = 0; i < value.Count; i++)
                {                    
                    // Skips numbers above the item count, e.g. channel 5 when only 4 items exist.
                    if (this.lCanais.Items.Count > value[i] - 1)
                    {
                        lCanais.Items[value[i] - 1].Checked = true;
                    }                    
                }
            }
        }

        private void bSelecionarExperimento_Click(object sender, EventArgs e)
        {
            // The dialog opens on the main form's experiment tree with the current path, so the
            // form must have been given through the two-argument constructor.
            frmTreeView frmTree = new frmTreeView(_Formulario.tvExperimentos,_CaminhoNode);
            if (frmTree.ShowDialog() == DialogResult.OK)
            {
                ProcessarExperimento(frmTree.CaminhoTreeNode);
            }            
        }
               
        private void tExperimento_DragEnter(object sender, DragEventArgs e)
        {
            // Data that is not a TreeNode leaves Effect at its default, so such drops are refused.
            if (e.Data.GetDataPresent(typeof(System.Windows.Forms.TreeNode)))
            {
                TreeNode node = (System.Windows.Forms.TreeNode)e.Data.GetData(typeof(System.Windows.Forms.TreeNode));
                //verificar se o item selecionado e um dos possiveis possiveis arquivos de experimento
                if (node.ImageIndex > 0)
                {
                    e.Effect = DragDropEffects.Copy;
                    return;
                }
                e.Effect = DragDropEffects.None;
            }
        }
        
        private void tExperimento_DragDrop(object sender, DragEventArgs e)
        {
            // Only drops that DragEnter marked as Copy are handled; the node's FullPath becomes
            // the new path.
            if (e.Effect == DragDropEffects.Copy)
            {
                if (e.Data.GetDataPresent(typeof(System.Windows.Forms.TreeNode)))
                {
                    TreeNode node = (System.Windows.Forms.TreeNode)e.Data.GetData(typeof(System.Windows.Forms.TreeNode));
                    e.Effect = DragDropEffects.None;
                    ProcessarExperimento(node.FullPath); 
                }
            }
        }

        private void ProcessarExperimento(string CaminhoNode)
        {
            // Cleared first so a path with no file data leaves an empty list instead of the
            // previous channels.
            this.lCanais.Items.Clear();
            if (CaminhoNode == null || CaminhoNode.Trim()=="")
	        {
                _CaminhoNode = "";
	        }
            else
            {
                _CaminhoNode = CaminhoNode;
            } 
            
            tExperimento.Text = NomeExperimento;
            // The lookup gets the raw argument, not the normalized field; a null result leaves the
            // list empty.
            DadosArquivo Dados = _Formulario._ProjetoAberto.Experimentos.RetornarDadosArquivo(CaminhoNode);
            if (Dados != null)
	        {
                for (int i = 1; i <= Dados.TotalCanais; i++)
                {
                    // Each item is the localized word for channel followed by its 1-based number,
                    // e.g. channel 3 of 3.
                    lCanais.Items.Add(Idiomas.RetornaMensagem("canal", typeof(Constantes.Gerais)) + " " + i.ToString());                        
                }
	        }
        }

        #region "componentes"
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button bSelecionarExperimento;
        private System.Windows.Forms.TextBox tExperimento;
        private System.Windows.Forms.ListView lCanais;
        private System.Windows.Forms.ColumnHeader columnHeader1;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// tExperimento is read-only and accepts drops, so its text changes only through a
        /// selection.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.lCanais = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)  (new System.Windows.Forms.ColumnHeader()));
            this.bSelecionarExperimento = new System.Windows.Forms.Button();
            this.tExperimento = new System.Windows.Forms.TextBox();
            this.panel2.SuspendLayout();
            this.mGeral.Painel.SuspendLayout();
            this.mGeral.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            // 
            // mGeral
            // 
            this.mGeral.MaiorLargura = 245;
            // 
            // mGeral.Painel
            // 
            this.mGeral.Painel.Controls.Add(this.groupBox1);
            this.mGeral.Painel.Size = new System.Drawing.Size(202, 245);
            this.mGeral.Size = new System.Drawing.Size(202, 275);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.lCanais);
            this.groupBox1.Controls.Add(this.bSelecionarExperimento);
            this.groupBox1.Controls.Add(this.tExperimento);
            this.groupBox1.ForeColor = System.Drawing.Color.LemonChiffon;
            this.groupBox1.Location = new System.Drawing.Point(5, 34);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(191, 199);
            this.groupBox1.TabIndex = 2;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Experimentos";
            // 
            // lCanais
            // 
            this.lCanais.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lCanais.CheckBoxes = true;
            this.lCanais.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lCanais.Location = new System.Drawing.Point(6, 45);
            this.lCanais.Name = "lCanais";
            this.lCanais.Size = new System.Drawing.Size(179, 148);
            this.lCanais.TabIndex = 2;
            this.lCanais.UseCompatibleStateImageBehavior = false;
            this.lCanais.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Canais";
            this.columnHeader1.Width = 149;
            // 
            // bSelecionarExperimento
            // 
            this.bSelecionarExperimento.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bSelecionarExperimento.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bSelecionarExperimento.ForeColor = System.Drawing.SystemColors.ControlText;
            this.bSelecionarExperimento.Location = new System.Drawing.Point(154, 17);
            this.bSelecionarExperimento.Name = "bSelecionarExperimento";
            this.bSelecionarExperimento.Size = new System.Drawing.Size(31, 23);
            this.bSelecionarExperimento.TabIndex = 1;
            this.bSelecionarExperimento.Text = "...";
            this.bSelecionarExperimento.UseVisualStyleBackColor = true;
            this.bSelecionarExperimento.Click += new System.EventHandler(this.bSelecionarExperimento_Click);
            // 
            // tExperimento
            // 
            this.tExperimento.AllowDrop = true;
            this.tExperimento.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.tExperimento.Location = new System.Drawing.Point(6, 19);
            this.tExperimento.Name = "tExperimento";
            this.tExperimento.ReadOnly = true;
            this.tExperimento.Size = new System.Drawing.Size(142, 20);
            this.tExperimento.TabIndex = 0;
            this.tExperimento.DragDrop += new System.Windows.Forms.DragEventHandler(this.tExperimento_DragDrop);
            this.tExperimento.DragEnter += new System.Windows.Forms.DragEventHandler(this.tExperimento_DragEnter);
            // 
            // ctrlExperimento
            // 
            this.Name = "ctrlExperimento";
            this.panel2.ResumeLayout(false);
            this.mGeral.Painel.ResumeLayout(false);
            this.mGeral.Painel.PerformLayout();
            this.mGeral.ResumeLayout(false);
            this.mGeral.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion        
    }
}
