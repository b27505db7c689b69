/*
 * Edits a list of clContracao.clDrogas in a grid that is bound to that same list through a
 * BindingSource. The constructor adds five columns by hand, each bound to a property by name, and
 * then binds the list. bOK commits pending edits and returns OK, while bCancelar drops the edit in
 * progress and returns Cancel.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CALTETEC.Classes.Calculos.Forca.Contracao;
using CALTETEC.Constantes;
using CALTETEC.Constantes.Idiomas;

namespace CALTETEC.Formularios
{
    /// <summary>
    /// Tabela de drogas de uma curva de contração. As linhas editam, acrescentam e removem itens
    /// da própria lista recebida; quem chama passa cópias e só as usa quando ShowDialog devolve
    /// OK.
    /// </summary>
    internal class frmTabela : Form
    {
        private DataGridView dgvDrogas;
        private BindingSource bsDrogas;
        private Button bOK;
        private Button bCancelar;

        public frmTabela(List<clContracao.clDrogas> Drogas)
        {
            InitializeComponent();

            // Must come before binding; otherwise the grid would also add a column for every
            // public property.
            dgvDrogas.AutoGenerateColumns = false;
            AdicionarColuna(new DataGridViewCheckBoxColumn(), "Usar", "Usar");
            AdicionarColuna(new DataGridViewTextBoxColumn(), "Descricao", Idiomas.RetornaMensagem("droga", typeof(Gerais)));
            AdicionarColuna(new DataGridViewTextBoxColumn(), "Concentracao", Idiomas.RetornaMensagem("concentracao", typeof(Gerais)));
            AdicionarColuna(new DataGridViewTextBoxColumn(), "Tempo", Idiomas.RetornaMensagem("tempo", typeof(Gerais)));
            AdicionarColuna(new DataGridViewCheckBoxColumn(), "Manual", "Manual");
            // Index 1 is the Descricao column, which takes the remaining width.
            dgvDrogas.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            bsDrogas.DataSource = Drogas;
            dgvDrogas.DataSource = bsDrogas;

            bCancelar.Text = Idiomas.RetornaMensagem("cancelar", typeof(Gerais));
        }

        private void AdicionarColuna(DataGridViewColumn Coluna, string Propriedade, string Titulo)
        {
            Coluna.DataPropertyName = Propriedade;
            // The column Name matches the property name, so a column can be looked up by property.
            Coluna.Name = Propriedade;
            Coluna.HeaderText = Titulo;
            dgvDrogas.Columns.Add(Coluna);
        }

        private void dgvDrogas_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // A value that is not a number stays in the cell until the user fixes it.
            MessageBox.Show(e.Exception.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            e.Cancel = true;
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            // Returns false when the cell value can't be committed, which leaves the dialog open
            // for correction.
            if (!dgvDrogas.EndEdit())
                return;
            // Commits the current row to the list, including a row the user has just added.
            bsDrogas.EndEdit();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void bCancelar_Click(object sender, EventArgs e)
        {
            // Discards only the cell being edited; rows already committed stay changed in the
            // list.
            dgvDrogas.CancelEdit();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            this.dgvDrogas = new System.Windows.Forms.DataGridView();
            this.bsDrogas = new System.Windows.Forms.BindingSource();
            this.bOK = new System.Windows.Forms.Button();
            this.bCancelar = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDrogas)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsDrogas)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvDrogas
            // 
            this.dgvDrogas.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvDrogas.AllowUserToAddRows = true;
            this.dgvDrogas.AllowUserToDeleteRows = true;
            this.dgvDrogas.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDrogas.Location = new System.Drawing.Point(12, 12);
            this.dgvDrogas.Name = "dgvDrogas";
            this.dgvDrogas.Size = new System.Drawing.Size(460, 220);
            this.dgvDrogas.TabIndex = 0;
            this.dgvDrogas.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvDrogas_DataError);
            // 
            // bOK
            // 
            this.bOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bOK.Location = new System.Drawing.Point(316, 240);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 1;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bCancelar
            // 
            this.bCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancelar.Location = new System.Drawing.Point(397, 240);
            this.bCancelar.Name = "bCancelar";
            this.bCancelar.Size = new System.Drawing.Size(75, 23);
            this.bCancelar.TabIndex = 2;
            this.bCancelar.Text = "Cancelar";
            this.bCancelar.UseVisualStyleBackColor = true;
            this.bCancelar.Click += new System.EventHandler(this.bCancelar_Click);
            // 
            // frmTabela
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancelar;
            this.ClientSize = new System.Drawing.Size(484, 272);
            this.Controls.Add(this.dgvDrogas);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bCancelar);
            this.MinimizeBox = false;
            this.Name = "frmTabela";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Drogas";
            ((System.ComponentModel.ISupportInitialize)(this.dgvDrogas)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bsDrogas)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
