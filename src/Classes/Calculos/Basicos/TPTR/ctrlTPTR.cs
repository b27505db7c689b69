/*
 * Edits the settings of a TPTR analysis item. Setting the item fills cReferencia with the
 * peak/valley nodes of the tree, and picking one fills cCanal with that signal's channels. Picking
 * a channel sends the reference and channel to the pltTPTR plot and fills cbLimiteInferior with
 * the range nodes bound to the same reference and channel. The percentage/direction rows in
 * lvValores are mirrored index for index into the plot's _Valores list. While _Carregando is
 * false, user changes are queued on the experiment form, either as synchronous actions or as
 * recalculations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Collections;
using System.Resources;
using CALTETEC.Controles;
using CALTETEC.Interfaces;
using CALTETEC.Classes.Calculos.Basicos.Faixa;
using CALTETEC.Classes.Calculos.Basicos.PicosVales;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Constantes;

namespace CALTETEC.Classes.Calculos.Basicos.TPTR
{
    partial class ctrlTPTR : ctrlBase
    {
        /// <summary>
        /// Reference signal currently chosen; the control listens to its GraficoChanged only while
        /// it holds it, unsubscribing before replacing it and in Dispose.
        /// </summary>
        private ISinal _ExperimentoReferencia;

        /// <summary>
        /// Strips the localized channel word from the combo text and parses the rest, so text made
        /// of that word, a space and 3 yields 3; any parse failure returns 0, and the setter writes
        /// the same word-space-number form.
        /// </summary>
        public int Canal
        {
            get
            {
                try
                {
                    string Str = cCanal.Text.Replace(Idiomas.RetornaMensagem("canal", typeof(Constantes.Gerais)), "").Trim();
                    return int.Parse(Str);
                }
                catch
                {
                }
                return 0;
            }
            set
            {
                string Str = Idiomas.RetornaMensagem("canal", typeof(Constantes.Gerais)) + " " + value.ToString();
                this.cCanal.Text = Str;
            }
        }

        /// <summary>
        /// The getter reads the reference's own tree-node text rather than the combo, returning an
        /// empty string when no reference is held; the setter only writes the combo text.
        /// </summary>
        public string NomeReferencia
        {
            get
            {
                if (this._ExperimentoReferencia != null)
                {
                    return this._ExperimentoReferencia.Plotagem.ControleBase.Text;
                }
                return "";
            }
            set
            {
                this.cReferencia.Text = value;
            }
        }

        public string ReferenciaBase
        {
            get
            {
                return cbLimiteInferior.Text;
            }
            set
            {
                cbLimiteInferior.Text = value;
            }
        }

        /// <summary>
        /// Grafico is declared equal to Faixa, so both have value 0 and compare equal, while Vale
        /// is 1.
        /// </summary>
        public enum e_TipoLimiteInferior
        {
            Faixa,
            Vale,
            Grafico = Faixa
        };

        /// <summary>
        /// Updated by cbLimiteInferior_SelectedIndexChanged from the chosen lower-limit text.
        /// </summary>
        private e_TipoLimiteInferior _TipoLimiteInferior;
        public e_TipoLimiteInferior TipoLimiteInferior
        {
            set
            {
                _TipoLimiteInferior = value;
            }
            get
            {
                return _TipoLimiteInferior;
            }
        }

        /// <summary>
        /// Taken from the analysis item in ItemAnaliseSetado; its _Valores list must stay aligned
        /// row for row with lvValores.
        /// </summary>
        pltTPTR _Plotagem;

        public string UnidadeConversao
        {
            get
            {
                return cbUnidadeConversao.Text;
            }
            set
            {
                cbUnidadeConversao.Text = value;
            }
        }

        /// <summary>
        /// Converts between float and the decimal of nudFator; setting a value outside that
        /// control's Minimum/Maximum (defaults 0 to 100) throws ArgumentOutOfRangeException.
        /// </summary>
        public float FatorConversao
        {
            get
            {
                return (float)nudFator.Value;
            }
            set
            {
                nudFator.Value = (decimal)value;
            }
        }

        /// <summary>
        /// _Carregando is raised while the name is cleared. Forcing Expandido to false first makes
        /// the final assignment a change from false to true, so the values panel always ends
        /// expanded.
        /// </summary>
        public ctrlTPTR()
        {
            InitializeComponent();
            this._Carregando = true;
            this._Nome = "";
            this.tgNome.Text = "";
            this._Carregando = false;
            if (this.mValores.Expandido)
            {
                this.mValores.Expandido = false;
            }
            this.mValores.Expandido = true;
            this.CarregarReferenciaPorcentagem();
            this.CarregarUnidades();
        }

        /// <summary>
        /// Runs the parameterless constructor first, then assigns the item while _Carregando is
        /// true, so this class's selection handlers raised meanwhile run their work directly
        /// instead of queuing it.
        /// </summary>
        public ctrlTPTR(string Nome, CALTETEC.Formularios.frmPrincipal FormularioPrincipal, clTreeNode ControleBase)
            : this()
        {
            this._Carregando = true;
            this.tgNome.Text = Nome;
            this._Nome = Nome;
            this._Formulario = FormularioPrincipal;
            this.ItemAnalise = ControleBase;
            this._Carregando = false;
        }

        /// <summary>
        /// Adds every value of the Unidades resources for the current culture, falling back to
        /// parent cultures, then sorts the list; the set is closed once read.
        /// </summary>
        private void CarregarUnidades()
        {
            ResourceManager Resx = new ResourceManager(typeof(Constantes.Unidades));
            ResourceSet ResxSet = Resx.GetResourceSet(System.Windows.Forms.Application.CurrentCulture, true, true);
            IDictionaryEnumerator dEnumerator = ResxSet.GetEnumerator();

            while (dEnumerator.MoveNext())
            {
                cbUnidadeConversao.Items.Add(dEnumerator.Value.ToString());
            }

            if (ResxSet != null)
            {
                ResxSet.Close();
                ResxSet.Dispose();
            }

            ResxSet = null;
            Resx = null;

            cbUnidadeConversao.Sorted = true;
        }


        /// <summary>
        /// Returns early when the item is null. Otherwise it collects every clPicosVales node name
        /// in the tree and selects the first, which fires cReferencia_SelectedIndexChanged and
        /// starts the reference, channel and lower-limit chain.
        /// </summary>
        protected override void ItemAnaliseSetado()
        {
            if (this._ItemAnalise == null)
            {
                return;
            }

            this._Plotagem = (pltTPTR)this._ItemAnalise._Plotagem;

            TreeView ArtArfaTotal;
            ArtArfaTotal = this._ItemAnalise.TreeView;

            if (ArtArfaTotal != null)
            {
                string[] NomesPicosVales = new string[0];
                LocalizarCompativeis(ref NomesPicosVales, ArtArfaTotal.Nodes, typeof(clPicosVales));

                foreach (string Str in NomesPicosVales)
                {
                    this.cReferencia.Items.Add(Str);
                }
                if (NomesPicosVales.Length > 0)
                {
                    cReferencia.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Descending comes first and ascending second, so index 0 makes descending the default.
        /// </summary>
        private void CarregarReferenciaPorcentagem()
        {
            this.cbReferenciaPorcentagem.Items.Add(Idiomas.RetornaMensagem("descida", typeof(CALTETEC.Constantes.Gerais)));
            this.cbReferenciaPorcentagem.Items.Add(Idiomas.RetornaMensagem("subida", typeof(CALTETEC.Constantes.Gerais)));
            this.cbReferenciaPorcentagem.SelectedIndex = 0;
        }

        private void bAdicionar_Click(object sender, EventArgs e)
        {
            // The combo text is matched against the localized ascending word in the string
            // overload, so the choice becomes a direction there.
            this.AdicionarValor((float)this.nudPorcentagem.Value, this.cbReferenciaPorcentagem.Text);
        }

        private void bRemover_Click(object sender, EventArgs e)
        {
            string Msg1, Msg2;
            Msg1 = Idiomas.RetornaMensagem("perguntaremovervalortptr", typeof(Constantes.Gerais));
            Msg2 = Idiomas.RetornaMensagem("remover", typeof(Constantes.Gerais));


            if (MessageBox.Show(Msg1, Msg2, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                if (lvValores.SelectedItems.Count > 0)
                {
                    // Each pass removes the first selected row from _Valores by its index before
                    // removing the row itself, keeping both lists aligned; SelectedItems shrinks
                    // each time, so index 0 is always the next row.
                    while (lvValores.SelectedItems.Count > 0)
                    {
                        this._Plotagem._Valores.RemoveAt(lvValores.SelectedItems[0].Index);
                        lvValores.Items.Remove(lvValores.SelectedItems[0]);
                    }
                        // One recalculation is queued after all removals rather than one per row.
                        Calcular();
                    
                }
            }
        }

        private void cReferencia_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Outside loading, the work is deferred to the experiment form's synchronous action
            // queue; during loading it runs at once.
            if (!this._Carregando)
            {
                this._ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(this.SelecionandoReferencia);
                return;
            }
            this.SelecionandoReferencia();
        }

        private void cCanal_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this._Carregando)
            {
                this._ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(this.SelecionandoCanais);
                return;
            }
            this.SelecionandoCanais();
        }

        private void lvValores_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Removal is only possible while at least one row is selected.
            bRemover.Enabled = lvValores.SelectedItems.Count > 0;
        }

        /// <summary>
        /// Rebuilds the channel list for the named reference. The old reference is unsubscribed
        /// first so handlers never pile up. Selecting index 0 fires cCanal_SelectedIndexChanged,
        /// and the new subscription lets chart changes on the reference move cCanal.
        /// </summary>
        private void SelecionandoReferencia()
        {
            this.cCanal.Items.Clear();

            TreeView ArtArfaTotal;
            ArtArfaTotal = this._ItemAnalise.TreeView;

            if (this._ExperimentoReferencia != null)
            {
                this._ExperimentoReferencia.GraficoChanged -= new frmExperimento.ParametrosIntGeralHandler(this._ExperimentoReferencia_GraficoChanged);
            }
            if (ArtArfaTotal != null)
            {
                _ExperimentoReferencia = (ISinal)this._ItemAnalise.SelecionarNode(ArtArfaTotal.Nodes, this.cReferencia.Text);
            }

            if (this._ExperimentoReferencia != null)
            {

                List<int> lstCanal = _ExperimentoReferencia.Canal;
                foreach (int Canal in lstCanal)
                {
                    this.cCanal.Items.Add(Idiomas.RetornaMensagem("canal", typeof(Constantes.Gerais)) + " " +
                        Convert.ToString(Canal));
                }
                if (this.cCanal.Items.Count > 0)
                {
                    this.cCanal.SelectedIndex = 0;
                }

                this._ExperimentoReferencia.GraficoChanged += new frmExperimento.ParametrosIntGeralHandler(this._ExperimentoReferencia_GraficoChanged);
            }
        }

        /// <summary>
        /// Expects _ExperimentoReferencia to be set, since it is dereferenced without a check.
        /// </summary>
        private void SelecionandoCanais()
        {
            if (this._ItemAnalise == null)
            {
                return;
            }

            this._ItemAnalise.FormularioExperimento.SetarPrincipalTemp(this._ExperimentoReferencia.Plotagem.ControleBase);


            ((pltTPTR)(this._ItemAnalise._Plotagem))._IndexCanalReferencia = cCanal.SelectedIndex;
            ((pltTPTR)(this._ItemAnalise._Plotagem)).SetReferencia(this._ExperimentoReferencia);
            // Selects the same channel's chart on the reference signal.
            this._ExperimentoReferencia.SelecionarGrafico(cCanal.SelectedIndex);


            TreeView ArtArfaTotal;
            ArtArfaTotal = this._ItemAnalise.TreeView;
            // Only clFaixa nodes whose reference node text equals this reference's and whose
            // channel index equals the selected one are listed; the first match is then selected,
            // which updates the plot's lower limit.
            this.cbLimiteInferior.Items.Clear();

            if (ArtArfaTotal != null)
            {
                string[] NomesPicosVales = new string[0];
                LocalizarCompativeis(ref NomesPicosVales, ArtArfaTotal.Nodes, typeof(clFaixa));

                foreach (string StrPicosVales in NomesPicosVales)
                {
                    clFaixa clAuxFaixa = (clFaixa)(this._ItemAnalise.SelecionarNode(ArtArfaTotal.Nodes, StrPicosVales));
                    if (clAuxFaixa != null)
                    {
                        if (((pltFaixa)clAuxFaixa._Plotagem).Referencia.ControleBase.Text ==
                            this._ExperimentoReferencia.Plotagem.ControleBase.Text &&
                            clAuxFaixa.IndexCanalReferencia == cCanal.SelectedIndex)
                        {
                            this.cbLimiteInferior.Items.Add(StrPicosVales);
                        }
                    }
                }
                if (this.cbLimiteInferior.Items.Count > 0)
                {
                    this.cbLimiteInferior.SelectedIndex = 0;
                }
            }
        }

        private void _ExperimentoReferencia_GraficoChanged(int Index)
        {
            // Moves the combo only when the index differs, so an already matching channel causes
            // no further selection handling.
            if (Index != cCanal.SelectedIndex)
            {
                cCanal.SelectedIndex = Index;
            }
        }

        /// <summary>
        /// Maps the direction flag to the localized word and delegates to the string overload.
        /// </summary>
        public void AdicionarValor(float Valor, bool Subida)
        {
            string Ref2;
            Ref2 = Idiomas.RetornaMensagem("subida", typeof(CALTETEC.Constantes.Gerais));
            if (!Subida) Ref2 = Idiomas.RetornaMensagem("descida", typeof(CALTETEC.Constantes.Gerais));

            this.AdicionarValor(Valor, Ref2);
        }

        /// <summary>
        /// Skips a pair whose value text and direction both match an existing row. Otherwise it
        /// finds an insertion index: before the first row of the same direction with a larger
        /// value, before a descending row not larger than the value when adding ascending, or at
        /// the end. An empty list gives index 0. Example with rows 10 ascending, 30 ascending, 20
        /// descending: adding 15 descending passes 10 and 30 and stops at 20, so it goes in at
        /// index 2.
        /// </summary>
        public void AdicionarValor(float Valor, string Referencia)
        {
            int NegocioIndex;

            for (int i = 0; i < this.lvValores.Items.Count; i++)
            {
                if (this.lvValores.Items[i].Text == Valor.ToString() &&
                    this.lvValores.Items[i].SubItems[1].Text == Referencia)
                {
                    return; // Valor já cadastrado
                }
            }

            bool BoolRefValor = Referencia == Idiomas.RetornaMensagem("subida", typeof(CALTETEC.Constantes.Gerais));

            NegocioIndex = 0;
            string Ref1 = Idiomas.RetornaMensagem("subida", typeof(CALTETEC.Constantes.Gerais));
            string Ref2 = Idiomas.RetornaMensagem("descida", typeof(CALTETEC.Constantes.Gerais));

            for (int i = 0; i < this.lvValores.Items.Count; i++)
            {
                NegocioIndex = i;
                // Row text came from float ToString in the current culture, so parsing it back
                // uses the same format.
                if (float.Parse(this.lvValores.Items[i].Text) > Valor)
                {
                    if (Referencia == this.lvValores.Items[i].SubItems[1].Text)
                    {
                        break;
                    }
                }
                else
                {
                    if (this.lvValores.Items[i].SubItems[1].Text == Ref2)
                    {
                        if (BoolRefValor)
                        {
                            break;
                        }
                    }
                }
                if (i == this.lvValores.Items.Count - 1)
                {
                    NegocioIndex++;
                    break;
                }
            }

            ListViewItem PontasValesAssociados = new ListViewItem(new string[] { Valor.ToString(), Referencia });

            this.lvValores.Items.Insert(NegocioIndex, PontasValesAssociados);

            // During loading only the row is added; _Valores and recalculation are skipped.
            if (!this._Carregando)
            {
                this._Plotagem._Valores.Insert(NegocioIndex, new pltTPTR.cl_Valores(Valor, BoolRefValor));
                Calcular();
            }
        }

        /// <summary>
        /// Queues the analysis item as an ICalculo on the experiment form, except while loading.
        /// </summary>
        public void Calcular()
        {
            if (!this._Carregando)
            {
                this._ItemAnalise.FormularioExperimento.AdicionarCalcular(this._ItemAnalise as ICalculo);
            }
        }

        private void cbLimiteInferior_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Text equal to the localized valleys word means Vale. Any other text means Faixa,
            // even when no node by that name is found; the plot's lower limit is only updated when
            // one is.
            if (this.cbLimiteInferior.Text != Idiomas.RetornaMensagem("vales", typeof(CALTETEC.Constantes.Gerais)))
            {
                this._TipoLimiteInferior = e_TipoLimiteInferior.Faixa;

                Object Obj;
                Obj = this._ItemAnalise.FormularioExperimento.SelecionarNode(this._ItemAnalise.TreeView.Nodes,
                    this.cbLimiteInferior.Text);
                if (Obj != null)
                {
                    ((pltTPTR)this._ItemAnalise._Plotagem).SetLimiteInferior((pltFaixa)((clFaixa)Obj)._Plotagem);
                }
            }
            else
            {
                this._TipoLimiteInferior = e_TipoLimiteInferior.Vale;
            }
        }

        /// <summary>
        /// Only refreshes the displayed results for this item; no recalculation is queued.
        /// </summary>
        private void nudFator_ValueChanged(object sender, EventArgs e)
        {
            if (!this._Carregando)
            {
                this._ItemAnalise.FormularioExperimento.MostrarResultadoCalculos(this._ItemAnalise.Text);
            }
        }

        /// <summary>
        /// Refreshes the displayed results the same way as a factor change, only outside loading.
        /// </summary>
        private void cbUnidadeConversao_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!this._Carregando)
            {
                this._ItemAnalise.FormularioExperimento.MostrarResultadoCalculos(this._ItemAnalise.Text);
            }
        }
    }
}
