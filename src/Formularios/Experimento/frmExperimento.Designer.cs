using CALTETEC.Constantes.Idiomas;
using CALTETEC.Constantes.Idiomas.Formularios.Calculos;
using System;
using System.Windows.Forms;

namespace CALTETEC.Formularios.Experimento
{
    partial class frmExperimento
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (this.IsDisposed) return; // Mono disposes a closed MDI child twice.
            if (disposing)
            {
                while (tvCalculos.Nodes.Count > 0)
                {
                    CALTETEC.Classes.Calculos.clTreeNode Node = (CALTETEC.Classes.Calculos.clTreeNode)tvCalculos.Nodes[0];
                    tvCalculos.Nodes.Remove(Node);
                    Node.Dispose();
                    Node = null;
                }
                this._Shake.Dispose();
                this._Shake = null;
            }
            if (disposing && (components != null)) {
                _ReferenciasRecalcular.Clear();
                _ReferenciasRecalcular = null;
                _PlotagensResetar.Clear();
                _PlotagensResetar = null;
                _AbrirConfiguracoes.Clear();
                _AbrirConfiguracoes = null;
                _MudarNomeReferencia.Clear();
                _MudarNomeReferencia = null;
                _AcaoSincronaParametros.Clear();
                _AcaoSincronaParametros = null;
                _Configurando = null;
                _RecriarVinculos.Clear();
                _RecriarVinculos = null;
                if (spriteBatch != null) {
                    spriteBatch.Dispose();
                    spriteBatch = null;
                }
                _Analise = null;
                _GerenciaEventos = null;
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer

        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmExperimento));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer3 = new System.Windows.Forms.SplitContainer();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.bSalvarAnalise = new System.Windows.Forms.ToolStripButton();
            this.tvCalculos = new System.Windows.Forms.TreeView();
            this.hScrollBar1 = new System.Windows.Forms.HScrollBar();
            this.ctrlXNAControl1 = new CALTETEC.Controles.Grafico.ctrlXNAControl();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.bExportarExcel = new Button();
            this.lbRelatorio = new Label();
            this.pbLogoDramevan = new PictureBox();
            this.listView1 = new ListView();
            this.cbRelatorio = new ComboBox();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.splitContainer3.Panel1.SuspendLayout();
            this.splitContainer3.Panel2.SuspendLayout();
            this.splitContainer3.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbLogoDramevan)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(4);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer3);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.hScrollBar1);
            this.splitContainer1.Panel2.Controls.Add(this.ctrlXNAControl1);
            this.splitContainer1.Panel2.Resize += new System.EventHandler(this.splitContainer1_Panel2_Resize);
            this.splitContainer1.Size = new System.Drawing.Size(981, 518);
            this.splitContainer1.SplitterDistance = 206;
            this.splitContainer1.SplitterWidth = 5;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer3
            // 
            this.splitContainer3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer3.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.splitContainer3.IsSplitterFixed = true;
            this.splitContainer3.Location = new System.Drawing.Point(0, 0);
            this.splitContainer3.Margin = new System.Windows.Forms.Padding(4);
            this.splitContainer3.Name = "splitContainer3";
            this.splitContainer3.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer3.Panel1
            // 
            this.splitContainer3.Panel1.Controls.Add(this.toolStrip1);
            // 
            // splitContainer3.Panel2
            // 
            this.splitContainer3.Panel2.Controls.Add(this.tvCalculos);
            this.splitContainer3.Size = new System.Drawing.Size(206, 518);
            this.splitContainer3.SplitterDistance = 26;
            this.splitContainer3.SplitterWidth = 5;
            this.splitContainer3.TabIndex = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.bSalvarAnalise});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(206, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // bSalvarAnalise
            // 
            this.bSalvarAnalise.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.bSalvarAnalise.Image = CALTETEC.Properties.Resources.saveHS;
            this.bSalvarAnalise.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.bSalvarAnalise.Name = "bSalvarAnalise";
            this.bSalvarAnalise.Size = new System.Drawing.Size(23, 22);
            this.bSalvarAnalise.Text = "Salvar Análise";
            this.bSalvarAnalise.Click += new System.EventHandler(this.bSalvarAnalise_Click);
            // 
            // tvCalculos
            // 
            this.tvCalculos.AllowDrop = true;
            this.tvCalculos.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvCalculos.ItemHeight = 24;
            this.tvCalculos.Location = new System.Drawing.Point(0, 0);
            this.tvCalculos.Margin = new System.Windows.Forms.Padding(4);
            this.tvCalculos.Name = "tvCalculos";
            this.tvCalculos.Size = new System.Drawing.Size(206, 487);
            this.tvCalculos.TabIndex = 0;
            this.tvCalculos.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.tvCalculos_NodeMouseDoubleClick);
            this.tvCalculos.DragLeave += new System.EventHandler(this.tvCalculos_DragLeave);
            this.tvCalculos.DragDrop += new System.Windows.Forms.DragEventHandler(this.tvCalculos_DragDrop);
            this.tvCalculos.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.tvCalculos_AfterSelect);
            this.tvCalculos.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tvCalculos_MouseMove);
            this.tvCalculos.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvCalculos_MouseDown);
            this.tvCalculos.DragEnter += new System.Windows.Forms.DragEventHandler(this.tvCalculos_DragEnter);
            this.tvCalculos.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvCalculos_KeyDown);
            this.tvCalculos.DragOver += new System.Windows.Forms.DragEventHandler(this.tvCalculos_DragOver);
            // 
            // hScrollBar1
            // 
            this.hScrollBar1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.hScrollBar1.LargeChange = 1;
            this.hScrollBar1.Location = new System.Drawing.Point(0, 501);
            this.hScrollBar1.Name = "hScrollBar1";
            this.hScrollBar1.Size = new System.Drawing.Size(770, 17);
            this.hScrollBar1.TabIndex = 1;
            this.hScrollBar1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBar1_Scroll);
            // 
            // ctrlXNAControl1
            // 
            this.ctrlXNAControl1.BackColor = System.Drawing.Color.CornflowerBlue;
            this.ctrlXNAControl1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.ctrlXNAControl1.Location = new System.Drawing.Point(0, 0);
            this.ctrlXNAControl1.Margin = new System.Windows.Forms.Padding(5);
            this.ctrlXNAControl1.Name = "ctrlXNAControl1";
            this.ctrlXNAControl1.Size = new System.Drawing.Size(765, 496);
            this.ctrlXNAControl1.TabIndex = 0;
            this.ctrlXNAControl1.DeviceReset += new CALTETEC.Controles.Grafico.ctrlXNAControl.GraphicsDeviceDelegate(this.ctrlXNAControl1_DeviceReset);
            this.ctrlXNAControl1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.ctrlXNAControl1_MouseMove);
            this.ctrlXNAControl1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ctrlXNAControl1_MouseDown);
            this.ctrlXNAControl1.OnFrameRender += new CALTETEC.Controles.Grafico.ctrlXNAControl.GraphicsDeviceDelegate(this.ctrlXNAControl1_OnFrameRender);
            this.ctrlXNAControl1.DeviceResetting += new CALTETEC.Controles.Grafico.ctrlXNAControl.EmptyEventHandler(this.ctrlXNAControl1_DeviceResetting);
            this.ctrlXNAControl1.Resize += new System.EventHandler(this.ctrlXNAControl1_Resize);
            this.ctrlXNAControl1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.ctrlXNAControl1_MouseUp);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Margin = new System.Windows.Forms.Padding(4);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.splitContainer1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.bExportarExcel);
            this.splitContainer2.Panel2.Controls.Add(this.lbRelatorio);
            this.splitContainer2.Panel2.Controls.Add(this.pbLogoDramevan);
            this.splitContainer2.Panel2.Controls.Add(this.listView1);
            this.splitContainer2.Panel2.Controls.Add(this.cbRelatorio);
            this.splitContainer2.Size = new System.Drawing.Size(981, 692);
            this.splitContainer2.SplitterDistance = 518;
            this.splitContainer2.SplitterWidth = 5;
            this.splitContainer2.TabIndex = 2;
            // 
            // bExportarExcel
            // 
            this.bExportarExcel.Location = new System.Drawing.Point(11, 63);
            this.bExportarExcel.Margin = new System.Windows.Forms.Padding(4);
            this.bExportarExcel.Name = "bExportarExcel";
            this.bExportarExcel.Size = new System.Drawing.Size(100, 28);
            this.bExportarExcel.TabIndex = 4;
            this.bExportarExcel.Text = "Exportar";
            this.bExportarExcel.UseVisualStyleBackColor = true;
            this.bExportarExcel.Click += new System.EventHandler(this.button1_Click);
            // 
            // lbRelatorio
            // 
            this.lbRelatorio.AutoSize = true;
            this.lbRelatorio.Location = new System.Drawing.Point(7, 10);
            this.lbRelatorio.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
            this.lbRelatorio.Name = "lbRelatorio";
            this.lbRelatorio.Size = new System.Drawing.Size(69, 17);
            this.lbRelatorio.TabIndex = 3;
            this.lbRelatorio.Text = "Relatório:";
            // 
            // pbLogoDramevan
            // 
            this.pbLogoDramevan.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.pbLogoDramevan.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pbLogoDramevan.Image = ((System.Drawing.Image)(resources.GetObject("pbLogoDramevan.Image")));
            this.pbLogoDramevan.InitialImage = ((System.Drawing.Image)(resources.GetObject("pbLogoDramevan.InitialImage")));
            this.pbLogoDramevan.Location = new System.Drawing.Point(4, 98);
            this.pbLogoDramevan.Margin = new System.Windows.Forms.Padding(4);
            this.pbLogoDramevan.Name = "pbLogoDramevan";
            this.pbLogoDramevan.Size = new System.Drawing.Size(272, 66);
            this.pbLogoDramevan.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pbLogoDramevan.TabIndex = 2;
            this.pbLogoDramevan.TabStop = false;
            // 
            // listView1
            // 
            this.listView1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.listView1.FullRowSelect = true;
            this.listView1.Location = new System.Drawing.Point(280, 2);
            this.listView1.Margin = new System.Windows.Forms.Padding(4);
            this.listView1.Name = "listView1";
            this.listView1.Size = new System.Drawing.Size(700, 165);
            this.listView1.TabIndex = 1;
            this.listView1.UseCompatibleStateImageBehavior = false;
            this.listView1.View = System.Windows.Forms.View.Details;
            // 
            // cbRelatorio
            // 
            this.cbRelatorio.FormattingEnabled = true;
            this.cbRelatorio.Location = new System.Drawing.Point(11, 30);
            this.cbRelatorio.Margin = new System.Windows.Forms.Padding(4);
            this.cbRelatorio.Name = "cbRelatorio";
            this.cbRelatorio.Size = new System.Drawing.Size(259, 24);
            this.cbRelatorio.TabIndex = 0;
            this.cbRelatorio.SelectedIndexChanged += new System.EventHandler(this.cbRelatorio_SelectedIndexChanged);
            // 
            // frmExperimento
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(981, 692);
            this.Controls.Add(this.splitContainer2);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.Margin = new System.Windows.Forms.Padding(4);
            this.Name = "frmExperimento";
            this.Text = "Teste";
            this.Deactivate += new System.EventHandler(this.frmExperimento_Deactivate);
            this.Shown += new System.EventHandler(this.frmExperimento_Shown);
            this.Activated += new System.EventHandler(this.frmExperimento_Activated);
            this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.frmExperimento_KeyUp);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmExperimento_FormClosing);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer3.Panel1.ResumeLayout(false);
            this.splitContainer3.Panel1.PerformLayout();
            this.splitContainer3.Panel2.ResumeLayout(false);
            this.splitContainer3.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbLogoDramevan)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        internal System.Windows.Forms.TreeView tvCalculos;
        internal CALTETEC.Controles.Grafico.ctrlXNAControl ctrlXNAControl1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.ComboBox cbRelatorio;
        private System.Windows.Forms.ListView listView1;
        private PictureBox pbLogoDramevan;
        private Label lbRelatorio;
        private Button bExportarExcel;
        private SplitContainer splitContainer3;
        private ToolStrip toolStrip1;
        private ToolStripButton bSalvarAnalise;
        private HScrollBar hScrollBar1;
    }
}
