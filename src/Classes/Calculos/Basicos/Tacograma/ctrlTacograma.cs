/*
 * Provides the panel controls that let the user pick a reference experiment and one of its
 * channels for a tacogram item, then passes that choice to the item's pltTacograma and starts its
 * calculation. When the analysis item is set, compatible experiment names from the item's tree
 * view fill cReferencia and the last one is selected. That selection fills cCanal with the
 * reference's channels and selects the first, which loads that channel's signal into the plot.
 * While _Carregando is true these steps run at once instead of being queued on the experiment
 * form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using CALTETEC.Interfaces;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Classes.Plotagem;
using CALTETEC.Classes.Calculos.Basicos.Tacograma;

namespace CALTETEC.Classes.Calculos.Basicos.Tacograma
{
    internal class ctrlTacograma : ctrlBase
    {
        clTacograma _Tacograma;
        pltTacograma _PlotagemTacograma;
        protected ISinal _ExperimentoReferencia;

        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.ComboBox cReferencia;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.ComboBox cCanal;
        private System.Windows.Forms.Label label1;
  
        public ctrlTacograma()
        {
            InitializeComponent();
            // _Carregando stays true during setup so that combo-box events fired meanwhile run
            // their work directly instead of queuing it.
            _Carregando = true;
            _Nome = "";
            tgNome.Text = "";
            _Carregando = false;
        }
        public ctrlTacograma(string Nome, CALTETEC.Formularios.frmPrincipal FormularioPrincipal, clTacograma Tacograma)
            : this()
        {
            _Carregando = true;
            tgNome.Text = Nome;
            _Nome = Nome;
            _Formulario = FormularioPrincipal;
            // ItemAnalise is assigned while _Carregando is still true, so any reference and
            // channel selection it starts runs synchronously.
            ItemAnalise = Tacograma;
            _Carregando = false;
        }
        protected override void ItemAnaliseSetado()
        {
            if (_ItemAnalise == null)
            {
                return;
            }
            TreeView tvExperimentos = _ItemAnalise.TreeView;
            _Tacograma = _ItemAnalise as clTacograma;
            if (_Tacograma != null)
            {
                _PlotagemTacograma = _Tacograma.Plotagem as pltTacograma;
            }
            if (tvExperimentos != null)
            {
                string[] Compativeis = new string[] { };
                // The array is filled through ref, and the names are appended to whatever
                // cReferencia already holds.
                this.LocalizarCompativeisImplementaSinal(ref Compativeis, tvExperimentos.Nodes);
                
                foreach (string NomeExperimento in Compativeis)
                {
                    cReferencia.Items.Add(NomeExperimento);                    
                }
                // Choosing the last entry raises SelectedIndexChanged, which leads to
                // SelecionandoReferencia. With no compatible experiments nothing is selected and
                // the channel list stays empty.
                if (Compativeis.Length > 0)
                {
                    this.cReferencia.SelectedIndex = cReferencia.Items.Count - 1;
                }
            }
        }
         /// <summary>
        /// Retorna ou define o canal selecionado.
        /// </summary>
        public int Canal
        {
            get
            {
                // The setter writes the localized word, a space and the number. Removing the word
                // and trimming leaves "3" for channel 3, which parses to 3. Text that does not
                // parse, including an empty box, yields 0.
                try
                {
                    string Texto = cCanal.Text.Replace(CALTETEC.Constantes.Idiomas.Idiomas.RetornaMensagem("canal", typeof(CALTETEC.Constantes.Gerais)), "").Trim();
                    return Int32.Parse(Texto);
                }
                catch { }
                return 0;
            }
            set
            {
                string Texto = CALTETEC.Constantes.Idiomas.Idiomas.RetornaMensagem("canal", typeof(CALTETEC.Constantes.Gerais)) + " " + (value).ToString();
                cCanal.Text = Texto;
            }
        }
        public string NomeReferencia
        {
            get
            {
                if (_ExperimentoReferencia != null)
                {
                    return _ExperimentoReferencia.Plotagem.ControleBase.Text;
                }
                else
                {
                    return "";
                }
            }
            set
            {
                this.cReferencia.Text = value;
            }
        }
        void cReferencia_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mudar o experimento não pode ser feito direto, deve ser feito na Thread principal.
            // em modo de apresentação
            if (!_Carregando)
            {
                this._ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(SelecionandoReferencia);
            }
            else
            {
                // While loading, the work runs at once inside the handler instead of being queued.
                SelecionandoReferencia();
            }
        }
        private void cCanal_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Mudar o experimento não pode ser feito direto, deve ser feito na Thread principal.
            // em modo de apresentação
            if (!_Carregando)
            {
                this._ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(SelecionandoCanais);
            }
            else
            {
                SelecionandoCanais();
            }
        }
        /// <summary>
        /// Ocorre quando o usuario seleciona um sinal de referencia.
        /// </summary>
        void SelecionandoReferencia()
        {
            cCanal.Items.Clear();
            TreeView tvExperimentos = _ItemAnalise.TreeView;
            if (tvExperimentos != null)
            {
                // The node is looked up by the combo text and cast to ISinal. Without a tree view
                // the previous reference is kept.
                _ExperimentoReferencia = (ISinal)_ItemAnalise.SelecionarNode(tvExperimentos.Nodes, cReferencia.Text);
            }
            if (_ExperimentoReferencia != null)
            {// listar as referencias possiveis que tem o mesmo canal.
                List<int> Canais = _ExperimentoReferencia.Canal;
                foreach (int Canal in Canais)
                {
                    cCanal.Items.Add(CALTETEC.Constantes.Idiomas.Idiomas.RetornaMensagem("canal", typeof(CALTETEC.Constantes.Gerais)) + " " + System.Convert.ToString(Canal));
                }
                // Selecting the first channel raises cCanal's SelectedIndexChanged, which carries
                // on into SelecionandoCanais.
                if (cCanal.Items.Count > 0)
                {
                    this.cCanal.SelectedIndex = 0;
                }
            }
        }
        /// <summary>
        /// Ocorre quando o usuario seleciona um canal de referencia.
        /// </summary>
        protected virtual void SelecionandoCanais()
        {
            if (_ItemAnalise == null)
            {
                return;
            }
            ((pltTacograma)_ItemAnalise._Plotagem).SetReferencia(_ExperimentoReferencia.RetornarSinalPeloCanal(Canal));
            // SetReferencia ignores a null signal, so a channel that returns nothing leaves the
            // previous reference data in the plot.
            if (((pltTacograma)_ItemAnalise._Plotagem).Referencia != null)
            {
                _ItemAnalise.Plotar = true;
            }
            else
            {
                _ItemAnalise.Plotar = false;
            }
            _ItemAnalise.FormularioExperimento.SetarPrincipalTemp(_ItemAnalise);
            // User changes always recalculate. During loading, a calculation happens only when the
            // tacogram is not yet Configurado.
            if (!_Carregando || (_Tacograma != null && !_Tacograma.Configurado))
            {
                Calcular();
            }
        }
        private void Calcular()
        {
            // _PlotagemTacograma is set only when the item is a clTacograma; otherwise nothing is
            // computed.
            if (_PlotagemTacograma != null)
            {
                _PlotagemTacograma.Calcular();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// cReferencia uses DropDownList, so only listed experiment names can be chosen. cCanal
        /// keeps the default style, and the Canal property parses its text.
        /// </summary>
        private void InitializeComponent()
        {
            this.cReferencia = new System.Windows.Forms.ComboBox();
            this.label7 = new System.Windows.Forms.Label();
            this.cCanal = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.mGeral.Painel.SuspendLayout();
            this.mGeral.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            // 
            // mGeral
            // 
            this.mGeral.MaiorLargura = 104;
            // 
            // mGeral.Painel
            // 
            this.mGeral.Painel.AutoScroll = false;
            this.mGeral.Painel.Controls.Add(this.label7);
            this.mGeral.Painel.Controls.Add(this.cCanal);
            this.mGeral.Painel.Controls.Add(this.label1);
            this.mGeral.Painel.Controls.Add(this.cReferencia);
            this.mGeral.Painel.Size = new System.Drawing.Size(202, 104);
            this.mGeral.Size = new System.Drawing.Size(202, 134);
            // 
            // tgNome
            // 
            this.tgNome.Size = new System.Drawing.Size(108, 22);
            // 
            // cReferencia
            // 
            this.cReferencia.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cReferencia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cReferencia.FormattingEnabled = true;
            this.cReferencia.Location = new System.Drawing.Point(91, 34);
            this.cReferencia.Name = "cReferencia";
            this.cReferencia.Size = new System.Drawing.Size(82, 24);
            this.cReferencia.TabIndex = 10;
            this.cReferencia.SelectedIndexChanged += new System.EventHandler(this.cReferencia_SelectedIndexChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label7.Location = new System.Drawing.Point(4, 37);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(81, 17);
            this.label7.TabIndex = 8;
            this.label7.Text = "Referência:";
            // 
            // cCanal
            // 
            this.cCanal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cCanal.FormattingEnabled = true;
            this.cCanal.Location = new System.Drawing.Point(72, 61);
            this.cCanal.Name = "cCanal";
            this.cCanal.Size = new System.Drawing.Size(82, 24);
            this.cCanal.TabIndex = 9;
            this.cCanal.SelectedIndexChanged += new System.EventHandler(this.cCanal_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label1.Location = new System.Drawing.Point(5, 64);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(48, 17);
            this.label1.TabIndex = 11;
            this.label1.Text = "Canal:";
            // 
            // ctrlTacograma
            // 
            this.Name = "ctrlTacograma";
            this.panel2.ResumeLayout(false);
            this.mGeral.Painel.ResumeLayout(false);
            this.mGeral.Painel.PerformLayout();
            this.mGeral.ResumeLayout(false);
            this.mGeral.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
