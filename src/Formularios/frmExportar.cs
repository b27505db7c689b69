/*
 * Lists by name the top-level nodes of the experiment's tvCalculos that match the given type and
 * implement IResultado, all checked at first. On OK each checked name is looked up again with
 * SelecionarNode, its results are loaded into the hidden lvResultado and exported.
 * ExcelBase.Encadear is shared static state, set during the loop and always reset in finally.
 */
using System;
using System.Windows.Forms;
using CALTETEC.Classes.Calculos;
using CALTETEC.Constantes;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Interfaces;
using static CALTETEC.Constantes.Enumeracoes;

namespace CALTETEC.Formularios
{
    /// <summary>
    /// Lista os cálculos de um tipo na análise e exporta para o Excel os resultados dos marcados,
    /// um depois do outro: a linha que cada exportação devolve é a linha inicial da seguinte.
    /// </summary>
    internal class frmExportar : Form
    {
        /// <summary>
        /// The experiment whose tree is read in the constructor and searched again on OK.
        /// </summary>
        private frmExperimento _Experimento;

        private CheckedListBox clbCalculos;
        private ListView lvResultado;
        private Button bOK;
        private Button bCancelar;

        public frmExportar(frmExperimento Experimento, e_TipoCalculo Tipo)
        {
            InitializeComponent();
            _Experimento = Experimento;

            // Only root nodes are scanned; child nodes never appear in the list.
            foreach (TreeNode Node in _Experimento.tvCalculos.Nodes)
            {
                clTreeNode Calculo = Node as clTreeNode;
                if (Calculo != null && Calculo.Tipo == Tipo && Calculo is IResultado)
                    clbCalculos.Items.Add(Calculo.Text, true);
            }
            // With no matching calculation OK stays disabled.
            bOK.Enabled = clbCalculos.Items.Count > 0;
            bCancelar.Text = Idiomas.RetornaMensagem("cancelar", typeof(Gerais));
        }

        private void bOK_Click(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            try
            {
                // Starts at 0; if the first export returns 12, the second starts at row 12.
                int Linha = 0;
                foreach (object Item in clbCalculos.CheckedItems)
                {
                    // Items are matched by their text, so two calculations with the same name both
                    // resolve to the node SelecionarNode finds for that text.
                    IResultado Resultado = _Experimento.SelecionarNode(_Experimento.tvCalculos.Nodes, Item.ToString()) as IResultado;
                    if (Resultado == null)
                        continue;
                    Resultado.BuscarResultados(lvResultado, true);
                    Linha = Resultado.ExportarExcel(lvResultado, Linha);
                    // Set after each export, so every export after the first runs with Encadear
                    // true.
                    CALTETEC.Dados_Excel.ExcelBase.Encadear = true;
                }
            }
            catch (Exception Erro)
            {
                // On error the dialog stays open; exports already done are not undone.
                Cursor = Cursors.Default;
                MessageBox.Show(Erro.Message, Idiomas.RetornaMensagem("erro", typeof(Gerais)), MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            finally
            {
                // Runs on success, error and return alike, so Encadear never stays true after this
                // method.
                CALTETEC.Dados_Excel.ExcelBase.Encadear = false;
            }
            Cursor = Cursors.Default;
            DialogResult = DialogResult.OK;
            Close();
        }

        private void bCancelar_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void InitializeComponent()
        {
            this.clbCalculos = new System.Windows.Forms.CheckedListBox();
            this.lvResultado = new System.Windows.Forms.ListView();
            this.bOK = new System.Windows.Forms.Button();
            this.bCancelar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // clbCalculos
            // 
            this.clbCalculos.CheckOnClick = true;
            this.clbCalculos.FormattingEnabled = true;
            this.clbCalculos.Location = new System.Drawing.Point(12, 12);
            this.clbCalculos.Name = "clbCalculos";
            this.clbCalculos.Size = new System.Drawing.Size(260, 184);
            this.clbCalculos.TabIndex = 0;
            // 
            // lvResultado
            // 
            this.lvResultado.Name = "lvResultado";
            this.lvResultado.View = System.Windows.Forms.View.Details;
            this.lvResultado.Visible = false;
            // 
            // bOK
            // 
            this.bOK.Location = new System.Drawing.Point(116, 204);
            this.bOK.Name = "bOK";
            this.bOK.Size = new System.Drawing.Size(75, 23);
            this.bOK.TabIndex = 1;
            this.bOK.Text = "OK";
            this.bOK.UseVisualStyleBackColor = true;
            this.bOK.Click += new System.EventHandler(this.bOK_Click);
            // 
            // bCancelar
            // 
            this.bCancelar.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.bCancelar.Location = new System.Drawing.Point(197, 204);
            this.bCancelar.Name = "bCancelar";
            this.bCancelar.Size = new System.Drawing.Size(75, 23);
            this.bCancelar.TabIndex = 2;
            this.bCancelar.Text = "Cancelar";
            this.bCancelar.UseVisualStyleBackColor = true;
            this.bCancelar.Click += new System.EventHandler(this.bCancelar_Click);
            // 
            // frmExportar
            // 
            this.AcceptButton = this.bOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.bCancelar;
            this.ClientSize = new System.Drawing.Size(284, 236);
            this.Controls.Add(this.clbCalculos);
            this.Controls.Add(this.lvResultado);
            this.Controls.Add(this.bOK);
            this.Controls.Add(this.bCancelar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportar";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Exportar";
            this.ResumeLayout(false);
        }
    }
}
