/*
 * Shows a dialog listing a collection of marks as rows of time, text and a localized yes/no drug
 * flag. The user can edit one mark, remove the selected marks, or ask the owner to add one. List
 * rows and collection items stay index-aligned: row i shows item i, and every edit or removal uses
 * that shared index. Edits change the item objects through frmDadosMarcacao, then the row is
 * refreshed and onAtualizarMarcacoes is raised. Adding hides the dialog and raises
 * onAdicionarMarcacao; the owner then adds the mark to the same collection and calls
 * FaixaAdicionada with its index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CALTETEC.Classes.Marcacoes;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Constantes;
using CALTETEC.Formularios.Experimento;

namespace CALTETEC.Classes.Calculos.Basicos.Experimento
{
    internal class frmMarcacoes : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView lvMarcacoes;
        private System.Windows.Forms.Button bFechar;
        private System.Windows.Forms.Button bAdicionar;
        private System.Windows.Forms.Button bRemover;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.Button bAlterar;

        private ColecaoDeMarcacoes _Marcacoes;
        private e_Acao _Acao;
        public event frmExperimento.UsoGeralHandler onAtualizarMarcacoes;
        public event frmExperimento.UsoGeralHandler onAdicionarMarcacao;

        /// <summary>
        /// On an explicit dispose, onAtualizarMarcacoes subscribers are detached and the collection
        /// reference is dropped before the designer components are released.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                this.onAtualizarMarcacoes = null;
                this._Marcacoes = null;
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lvMarcacoes = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.bFechar = new System.Windows.Forms.Button();
            this.bAdicionar = new System.Windows.Forms.Button();
            this.bRemover = new System.Windows.Forms.Button();
            this.bAlterar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lvMarcacoes
            // 
            this.lvMarcacoes.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvMarcacoes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
            this.lvMarcacoes.FullRowSelect = true;
            this.lvMarcacoes.LabelWrap = false;
            this.lvMarcacoes.Location = new System.Drawing.Point(12, 12);
            this.lvMarcacoes.Name = "lvMarcacoes";
            this.lvMarcacoes.Size = new System.Drawing.Size(530, 238);
            this.lvMarcacoes.TabIndex = 0;
            this.lvMarcacoes.UseCompatibleStateImageBehavior = false;
            this.lvMarcacoes.View = System.Windows.Forms.View.Details;
            this.lvMarcacoes.SelectedIndexChanged += new System.EventHandler(this.lvMarcacoes_SelectedIndexChanged);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Tempo";
            this.columnHeader1.Width = 90;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Descrição";
            this.columnHeader2.Width = 350;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Droga";
            // 
            // bFechar
            // 
            this.bFechar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bFechar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bFechar.Location = new System.Drawing.Point(467, 256);
            this.bFechar.Name = "bFechar";
            this.bFechar.Size = new System.Drawing.Size(75, 23);
            this.bFechar.TabIndex = 1;
            this.bFechar.Text = "Fechar";
            this.bFechar.UseVisualStyleBackColor = true;
            this.bFechar.Click += new System.EventHandler(this.bFechar_Click);
            // 
            // bAdicionar
            // 
            this.bAdicionar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bAdicionar.Location = new System.Drawing.Point(12, 256);
            this.bAdicionar.Name = "bAdicionar";
            this.bAdicionar.Size = new System.Drawing.Size(75, 23);
            this.bAdicionar.TabIndex = 2;
            this.bAdicionar.Text = "Adicionar";
            this.bAdicionar.UseVisualStyleBackColor = true;
            this.bAdicionar.Click += new System.EventHandler(this.bAdicionar_Click);
            // 
            // bRemover
            // 
            this.bRemover.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bRemover.Location = new System.Drawing.Point(174, 256);
            this.bRemover.Name = "bRemover";
            this.bRemover.Size = new System.Drawing.Size(75, 23);
            this.bRemover.TabIndex = 2;
            this.bRemover.Text = "Remover";
            this.bRemover.UseVisualStyleBackColor = true;
            this.bRemover.Click += new System.EventHandler(this.bRemover_Click);
            // 
            // bAlterar
            // 
            this.bAlterar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bAlterar.Location = new System.Drawing.Point(93, 256);
            this.bAlterar.Name = "bAlterar";
            this.bAlterar.Size = new System.Drawing.Size(75, 23);
            this.bAlterar.TabIndex = 2;
            this.bAlterar.Text = "Alterar";
            this.bAlterar.UseVisualStyleBackColor = true;
            this.bAlterar.Click += new System.EventHandler(this.bAlterar_Click);
            // 
            // frmMarcacoes
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bFechar;
            this.ClientSize = new System.Drawing.Size(554, 291);
            this.Controls.Add(this.bRemover);
            this.Controls.Add(this.bAlterar);
            this.Controls.Add(this.bAdicionar);
            this.Controls.Add(this.bFechar);
            this.Controls.Add(this.lvMarcacoes);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmMarcacoes";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Marcações";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The result defaults to Cancel, and Alterar and Remover stay disabled until
        /// lvMarcacoes_SelectedIndexChanged sees a selection.
        /// </summary>
        public frmMarcacoes()
        {
            InitializeComponent();
            this.DialogResult = DialogResult.Cancel;
            this.bRemover.Enabled = false;
            this.bAlterar.Enabled = false;
        }
        /// <summary>
        /// The collection is stored before CarregarMarcacoes runs because loading reads it; the
        /// parameterless constructor leaves the list empty.
        /// </summary>
        public frmMarcacoes(ColecaoDeMarcacoes Marcacoes)
            : this()
        {
            this._Marcacoes = Marcacoes;
            CarregarMarcacoes();
        }

        /// <summary>
        /// Exceptions thrown by subscribers are swallowed so a failing handler cannot escape the
        /// button click that raised the event.
        /// </summary>
        private void InvokeAtualizarMarcacoes()
        {
            try
            {
                if (this.onAtualizarMarcacoes != null)
                    this.onAtualizarMarcacoes.Invoke();
            }
            catch
            {
            }
        }
        private void InvokeAdicionarMarcacao()
        {
            try
            {
                if (this.onAdicionarMarcacao != null)
                    this.onAdicionarMarcacao.Invoke();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears and rebuilds every row in collection order, which keeps row indices equal to
        /// collection indices; with no collection the list is left as it is.
        /// </summary>
        private void CarregarMarcacoes()
        {
            if (this._Marcacoes != null)
            {
                this.lvMarcacoes.Items.Clear();
                for (int i = 0; i < this._Marcacoes.Count; i++)
                {
                    ListViewItem Novo = new ListViewItem(UsoGeral.FormatarTempo(this._Marcacoes[i].Tempo, true));
                    Novo.SubItems.Add(this._Marcacoes[i].Texto);
                    Novo.SubItems.Add(this._Marcacoes[i].Droga ? Idiomas.RetornaMensagem("sim", typeof(Gerais)) : Idiomas.RetornaMensagem("nao", typeof(Gerais)));
                    this.lvMarcacoes.Items.Add(Novo);
                }
            }
        }

        private void bFechar_Click(object sender, EventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// Reads the first selected index; the button is enabled only when exactly one row is
        /// selected. After OK only the text and drug columns are refreshed, not the time column.
        /// </summary>
        private void bAlterar_Click(object sender, EventArgs e)
        {
            int i = this.lvMarcacoes.SelectedIndices[0];
            frmDadosMarcacao DadosMarcacao = new frmDadosMarcacao(this._Marcacoes[i]);
            if (DadosMarcacao.ShowDialog() == DialogResult.OK)
            {
                this.lvMarcacoes.Items[i].SubItems[1].Text = this._Marcacoes[i].Texto;
                this.lvMarcacoes.Items[i].SubItems[2].Text = this._Marcacoes[i].Droga ? Idiomas.RetornaMensagem("sim", typeof(Gerais)) : Idiomas.RetornaMensagem("nao", typeof(Gerais));
                this.InvokeAtualizarMarcacoes();
            }
        }
        private void bRemover_Click(object sender, EventArgs e)
        {
            String Pergunta = Idiomas.RetornaMensagem("perguntaremovermarcacao", typeof(Gerais));
            String Titulo = Idiomas.RetornaMensagem("tituloperguntaremovermarcacao", typeof(Gerais));

            if (MessageBox.Show(Pergunta, Titulo, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // Always removes the first selected row, deleting the collection item at that
                // row's index before the row itself so both shift together. Example: with rows 1
                // and 3 selected, item and row 1 go first, then the old row 3 becomes row 2 and is
                // removed next.
                while (this.lvMarcacoes.SelectedItems.Count > 0)
                {
                    this._Marcacoes.RemoveAt(this.lvMarcacoes.SelectedItems[0].Index);
                    this.lvMarcacoes.Items.Remove(this.lvMarcacoes.SelectedItems[0]);
                }
                this.InvokeAtualizarMarcacoes();
            }
        }
        /// <summary>
        /// Hides instead of closing so the form and its subscribers survive until the owner calls
        /// FaixaAdicionada.
        /// </summary>
        private void bAdicionar_Click(object sender, EventArgs e)
        {
            this.InvokeAdicionarMarcacao();
            this.Visible = false;
        }

        private void lvMarcacoes_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.bAlterar.Enabled = (this.lvMarcacoes.SelectedItems.Count == 1);
            this.bRemover.Enabled = (this.lvMarcacoes.SelectedItems.Count > 0);
        }

        /// <summary>
        /// Reloads all rows first so the new item has a row, then opens the edit dialog for it;
        /// IndexNovo must be a valid index in the updated collection.
        /// </summary>
        public void FaixaAdicionada(Int32 IndexNovo)
        {
            this.CarregarMarcacoes();
            frmDadosMarcacao DadosMarcacao = new frmDadosMarcacao(this._Marcacoes[IndexNovo]);
            if (DadosMarcacao.ShowDialog() == DialogResult.OK)
            {
                this.lvMarcacoes.Items[IndexNovo].SubItems[1].Text = this._Marcacoes[IndexNovo].Texto;
                this.lvMarcacoes.Items[IndexNovo].SubItems[2].Text = this._Marcacoes[IndexNovo].Droga ? Idiomas.RetornaMensagem("sim", typeof(Gerais)) : Idiomas.RetornaMensagem("nao", typeof(Gerais));
                this.InvokeAtualizarMarcacoes();
            }
        }

        private enum e_Acao
        {
            Adicionar,
            Alterar,
            Remover
        }
    }
}
