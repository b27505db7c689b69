/*
 * A WinForms panel where the user picks a reference signal, one of its channels, a filter type and
 * its limits, and hands them to the analysis item's pltFiltros plot. ItemAnaliseSetado fills the
 * reference list, choosing a reference lists its usable channels, and choosing a channel points
 * the plot at that signal and rewrites the rate labels and limit maximums from its sample
 * interval. Changes to the filter type or either limit end in Calcular, which does nothing while
 * Configurando is true or no plot is set, so callers can set several properties and clear
 * Configurando to get one calculation.
 */
using System;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Constantes;
using static CALTETEC.Constantes.Enumeracoes;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Formularios;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Interfaces;
using System.Windows.Forms;

namespace CALTETEC.Classes.Calculos.Basicos.Filtros
{
    internal partial class ctrlFiltros : ctrlBase
    {
        Type[] _Tipos;
        /// <summary>
        /// While true, Calcular returns at once, so property and event changes made during setup do
        /// not start filtering.
        /// </summary>
        Boolean _Configurando;        
        pltFiltros _Plotagem;
        e_Filtros _TipoFiltro;
        /// <summary>
        /// Reference chosen in cReferencia; stays null until a matching tree node is found, and is
        /// left unchanged when there is no tree.
        /// </summary>
        ISinal _ExperimentoReferencia;               

        public ctrlFiltros()
        {
            InitializeComponent();
            _Nome = "";
            tgNome.Text = "";
            _Tipos = new Type[] { typeof(ISinal) };
            
            this.CarregarFiltros();

            mFiltros.Expandido = false;
            mFiltros.Expandido = true;

            // With 0 the rate becomes infinite, so only the labels are written and the limit
            // controls keep their designer values.
            EscreverTaxa(0);
        }

        public ctrlFiltros(String Nome, frmPrincipal FormularioPrincipal) : 
            this()
        {
            tgNome.Text = Nome;
            _Nome = Nome;
            _Formulario = FormularioPrincipal;
        }

        #region Propriedades

        public String Referencia
        {
            get { return cReferencia.Text; }
            set { cReferencia.Text = value; }
        }

        public Boolean Configurando
        {
            get
            {
                return this._Configurando;
            }
            set
            {
                this._Configurando = value;
                // Leaving configuration mode runs one calculation, but only when the analysis item
                // reports it is not yet configured.
                if (!this._Configurando && _ItemAnalise != null && !_ItemAnalise.Configurado)
                    this.Calcular();
            }
        }

        public e_Filtros TipoFiltro
        {
            get { return _TipoFiltro; }
            set
            {
                _TipoFiltro = value;
                // Setting Text on the DropDownList selects the matching localized item, which
                // fires cTipoFiltro_SelectedIndexChanged and reads _TipoFiltro back from that
                // text.
                cTipoFiltro.Text = Idiomas.RetornaMensagem(value.ToString(), typeof(Gerais));
            }
        }

        public Double Frequencia1
        {
            get { return Double.Parse(nudLimiteInferior.Value.ToString()); }
            set
            {
                decimal Valor = (decimal)value;
                // Clamped first because NumericUpDown.Value throws ArgumentOutOfRangeException
                // outside Minimum and Maximum.
                if (Valor > nudLimiteInferior.Maximum)
                    Valor = nudLimiteInferior.Maximum;
                else if (Valor < nudLimiteInferior.Minimum)
                    Valor = nudLimiteInferior.Minimum;

                nudLimiteInferior.Value = Valor;
            }
        }

        public Double Frequencia2
        {
            get { return Double.Parse(nudLimiteSuperior.Value.ToString()); }
            set 
            {
                decimal Valor = (decimal)value;
                if (Valor > nudLimiteSuperior.Maximum)
                    Valor = nudLimiteSuperior.Maximum;
                else if (Valor < nudLimiteSuperior.Minimum)
                    Valor = nudLimiteSuperior.Minimum;

                nudLimiteSuperior.Value = Valor;
            }
        }

        public int Canal
        {
            get
            {
                try
                {
                    // Strips the localized channel word and parses the rest, so the setter's "word
                    // + space + number" text gives back the number; empty or unparsable text
                    // yields 0.
                    String Canal = cCanal.Text.Replace(Idiomas.RetornaMensagem("canal", typeof(Gerais)), "").Trim();
                    return int.Parse(Canal);
                }
                catch { }
                return 0;
            }
            set
            {
                String Canal = Idiomas.RetornaMensagem("canal", typeof(Gerais)) + " " + value.ToString();
                cCanal.Text = Canal;
            }
        }

        #endregion

        protected override void ItemAnaliseSetado()
        {
            if (_ItemAnalise == null)
                return;

            TreeView tView = _ItemAnalise.TreeView;
            _Plotagem = (pltFiltros)_ItemAnalise._Plotagem;
            if (tView != null)
            {
                String[] Itens = new String[] { };
                // Collects the names of tree nodes that implement ISinal; choosing the last one
                // fires cReferencia_SelectedIndexChanged, which fills the channel list.
                this.LocalizarCompativeisImplementaSinal(ref Itens, tView.Nodes);
                foreach (String Item in Itens)
                    cReferencia.Items.Add(Item);
                if (Itens.Length > 0)
                    cReferencia.SelectedIndex = cReferencia.Items.Count - 1;
            }
        }

        private void cReferencia_SelectedIndexChanged(object sender, EventArgs e)
        {
            cCanal.Items.Clear();

            TreeView tView = _ItemAnalise.TreeView;
            if (tView != null)
                _ExperimentoReferencia = (ISinal)_ItemAnalise.SelecionarNode(tView.Nodes, cReferencia.Text);

            if (_ExperimentoReferencia != null)
            {
                // Only channels whose first memory segment exists and is not marked Calculado are
                // offered; selecting the first one fires cCanal_SelectedIndexChanged.
                foreach (int Canal in _ExperimentoReferencia.Canal)
                {
                    pltSinal Sinal = _ExperimentoReferencia.RetornarSinalPeloCanal(Canal);
                    if (Sinal != null && Sinal.TrechoMemoria != null && Sinal.TrechoMemoria.Count > 0 && !Sinal.TrechoMemoria[0].Calculado)
                    {
                        cCanal.Items.Add(Idiomas.RetornaMensagem("canal", typeof(Gerais)) + " " + Convert.ToString(Canal));
                    }
                }
                if (cCanal.Items.Count > 0)
                    cCanal.SelectedIndex = 0;
            }
        }

        private void CarregarFiltros()
        {
            cTipoFiltro.Items.Clear();
            // The combo is Sorted, so item order differs from enum order; the handler maps the
            // text back through clFiltros.RetornarFiltro rather than using the index.
            String[] Filtros = Enum.GetNames(typeof(e_Filtros));

            for (int i = 0; i < Filtros.Length; i++)
            {
                cTipoFiltro.Items.Add(Idiomas.RetornaMensagem(Filtros[i], typeof(Gerais)));
            }

            cTipoFiltro.Text = Idiomas.RetornaMensagem("passabaixa", typeof(Gerais));
        }

        /// <summary>
        /// Takes the sample interval in milliseconds. Example: 10 ms gives 0.01 s, a 100 Hz rate
        /// and a 50 Hz limit label, and both maximums become about 49.99.
        /// </summary>
        private void EscreverTaxa(float Interval)
        {
            Interval /= 1000; //converte para segundos
            Interval = 1f/Interval; //calcula taxa de amostragem em Hz
            lTaxaAquisicao.Text = Idiomas.RetornaMensagem("taxaaquisicaohz", typeof(Gerais)) + Interval.ToString("0.###");
            Interval /= 2; //divide por 2, já que a frequencia de corte não pode ser maior que a frequencia de Nyquist
            lMFLS.Text = lMFLI.Text = "< " + Interval.ToString("0.###") + " Hz";

            if (!Single.IsInfinity(Interval))
            {
                //não deixa setar no maximum para não se tornar inválido
                Interval -= 0.01f;
                // The order matters. First the Value is moved to the old Maximum. When the new
                // Maximum is lower, the control then clamps the Value down to it. The last line then
                // moves the Value up when the new Maximum is higher. Each change raises
                // ValueChanged and so also Calcular.
                nudLimiteSuperior.Value = nudLimiteSuperior.Maximum;
                nudLimiteInferior.Value = nudLimiteInferior.Maximum;
                nudLimiteSuperior.Maximum = nudLimiteInferior.Maximum = (decimal)Interval;
                nudLimiteSuperior.Value = nudLimiteInferior.Value = nudLimiteInferior.Maximum;
            }
        }        

        private void Calcular()
        {
            this.Calcular(false);
        }

        /// <summary>
        /// Must match the signature of pltFiltros.IniciarFiltro so that method can be wrapped and
        /// queued with its three arguments.
        /// </summary>
        delegate void CalcularSincronoHandler(e_Filtros TipoFiltro, double LimiteInferior, double LimiteSuperior);

        private void Calcular(Boolean Sincrono)
        {
            if (_Configurando || _Plotagem == null)
                return;

            // The default path starts the filter on the plot directly; the synchronous path hands
            // the call and its arguments to the experiment form.
            if (!Sincrono)
                _Plotagem.IniciarFiltro(_TipoFiltro, Double.Parse(nudLimiteInferior.Value.ToString()), Double.Parse(nudLimiteSuperior.Value.ToString()));
            else
            {
                frmExperimento frmExp = _ItemAnalise.FormularioExperimento;
                CalcularSincronoHandler Acao = new CalcularSincronoHandler(_Plotagem.IniciarFiltro);
                frmExp.AdicionarAcaoSincronaParametros(Acao, _TipoFiltro,  Double.Parse(nudLimiteInferior.Value.ToString()), Double.Parse(nudLimiteSuperior.Value.ToString()));
            }
        }

        private void cTipoFiltro_SelectedIndexChanged(object sender, EventArgs e)
        {
            _TipoFiltro = clFiltros.RetornarFiltro(cTipoFiltro.Text);
            lMFLI.Visible = true;

            if (_ExperimentoReferencia != null)
            {
                pltSinal Sinal = _ExperimentoReferencia.RetornarSinalPeloCanal(this.Canal);
                if (Sinal != null && Sinal.TrechoMemoria.Count > 0)
                {                    
                    // The rate is rewritten before the switch, so the media case below can still
                    // raise the lower maximum that EscreverTaxa has just set.
                    this.EscreverTaxa(Sinal.TrechoMemoria[0].Interval);
                }
                else
                    this.EscreverTaxa(0);

                // Restores two decimals in case a previous media selection had set zero.
                nudLimiteInferior.DecimalPlaces = 2;
            }

            switch (_TipoFiltro)
            {
                case e_Filtros.passabaixa:
                case e_Filtros.passaalta:
                    lLimiteInferior.Text = Idiomas.RetornaMensagem("frequenciadecorte", typeof(Gerais));
                    nudLimiteSuperior.Enabled = lLimiteSuperior.Enabled = false;
                    break;
                case e_Filtros.passafaixa:
                case e_Filtros.cortafaixa:
                    lLimiteInferior.Text = Idiomas.RetornaMensagem("frequenciadecorteinferior", typeof(Gerais));
                    lLimiteSuperior.Text = Idiomas.RetornaMensagem("frequenciadecortesuperior", typeof(Gerais));
                    nudLimiteSuperior.Enabled = lLimiteSuperior.Enabled = true;
                    break;
                case e_Filtros.media:
                    // For media the lower box holds a point count: integers only, no upper bound,
                    // and no frequency label.
                    lLimiteInferior.Text = Gerais.qndpontos + ":";
                    nudLimiteInferior.Enabled = true;
                    nudLimiteSuperior.Enabled = lLimiteSuperior.Enabled = false;                    
                    lMFLI.Visible = false;
                    nudLimiteInferior.Maximum = decimal.MaxValue;
                    nudLimiteInferior.DecimalPlaces = 0;
                    break;
            }

            this.Calcular();
        }

        private void nudLimites_ValueChanged(object sender, EventArgs e)
        {
            // Even point counts are not used: the value is replaced by the plot's Frequencia1,
            // which raises ValueChanged again, and Calcular is not called for the even value.
            if (_TipoFiltro == e_Filtros.media && (nudLimiteInferior.Value % 2 == 0)) 
                nudLimiteInferior.Value = (decimal)_Plotagem.Frequencia1;
            else
                this.Calcular();
        }

        private void cCanal_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_ItemAnalise == null) return;

            TreeView tView = _ItemAnalise.TreeView;
            if (tView != null)
            {
                pltSinal ExperimentoReferencia = _ExperimentoReferencia.RetornarSinalPeloCanal(this.Canal);

                // Uses the first segment's interval as the channel's sample interval; without
                // segments the rate is treated as 0 and the limits are left unchanged.
                if (ExperimentoReferencia.TrechoMemoria.Count > 0)
                    this.EscreverTaxa(ExperimentoReferencia.TrechoMemoria[0].Interval);
                else
                    this.EscreverTaxa(0);

                // Points the plot at the selected channel's signal before calculating, so the
                // filter runs on the new channel.
                _Plotagem.SetReferencia(_ExperimentoReferencia.RetornarSinalPeloCanal(this.Canal));
                this.Calcular();
                return;
            }

            this.EscreverTaxa(0);
        }

        private void chbRemoverTransiente_CheckedChanged(object sender, EventArgs e)
        {
            frmExperimento frmExp = _ItemAnalise.FormularioExperimento;
            // The remove-transient flag is queued on the experiment form as a synchronous action
            // with the checkbox state.
            frmExp.AdicionarAcaoSincronaParametros(new frmExperimento.ParametrosBoolGeralHandler(_Plotagem.SetarRemoverFaixaTransiente), chbRemoverTransiente.Checked);

            // When unchecked, the filter is queued after the flag action so that it reruns with
            // the transient kept.
            if (!chbRemoverTransiente.Checked)
                this.Calcular(true);
        }
    }
}
