/*
 * Resamples a chosen channel of a reference signal at a new rate in Hz, drawn by the pltInterpolar
 * plot of the bound analysis item. ItemAnaliseSetado fills cReferencia and selects its last entry.
 * That selection loads cCanal, whose first entry in turn shows the channel's acquisition rate,
 * passes the channel to the plot and starts the filter. Changing nudTaxa also restarts the filter.
 * While Configurando is true every recalculation is skipped, and clearing it restores
 * _TaxaOriginal for items not yet configured.
 */
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Formularios;
using CALTETEC.Interfaces;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace CALTETEC.Classes.Calculos.Basicos.Interpolar
{
    partial class ctrlInterpolar : ctrlBase
    {
        #region Constantes / Atributos
        private Type[] _Tipos;
        /// <summary>
        /// While true, Calcular returns at once, so loading settings does not start the filter for
        /// each property set.
        /// </summary>
        private bool _Configurando;
        private pltInterpolar _Plotagem;
        ISinal _ExperimentoReferencia;
        /// <summary>
        /// Rate last worked out from the reference channel's sample interval or set through
        /// TaxaReamostragem; it is written back into nudTaxa when configuration ends.
        /// </summary>
        private decimal _TaxaOriginal;
        #endregion

        #region Construtores
        public ctrlInterpolar()
        {
            InitializeComponent();
            _Nome = "";
            tgNome.Text = "";
            _Tipos = new System.Type[] { typeof(ISinal) };
            mInterpolacao.Expandido = false;
            mInterpolacao.Expandido = true;
            // With 0 the rate is 1/0 = infinity, so _TaxaOriginal keeps its value and the label
            // shows the float infinity text.
            EscreverTaxa(0);
        }
        /// <summary>
        /// Construtor que cria os controles básicos da interface de interpolação
        /// </summary>
        /// <param name="Nome">Nome do Controle</param>
        /// <param name="FormularioPrincipal">Formulario principal que incluiu o controle</param>
        public ctrlInterpolar(string Nome, frmPrincipal FormularioPrincipal)
            : this()
        {
            tgNome.Text = Nome;
            _Nome = Nome;
            _Formulario = FormularioPrincipal;
        }
        #endregion

        #region Propriedades
        /// <summary>
        /// Nome da referência à qual o sinal interpolado será igualado.
        /// </summary>
        public string Referencia
        {
            get
            {
                return cReferencia.Text;
            }
            set
            {
                cReferencia.Text = value;
            }
        }
        public bool Configurando
        {
            get
            {
                return _Configurando;
            }
            set
            {
                // Cleared before the check so the Calcular below is not skipped; setting nudTaxa
                // may also fire ValueChanged, and with it a second Calcular. A _TaxaOriginal
                // outside nudTaxa's 1–1000 range makes the assignment throw.
                _Configurando = value;
                if (!_Configurando)
                {
                    if (_ItemAnalise != null && !_ItemAnalise.Configurado)
                    {
                        nudTaxa.Value = _TaxaOriginal;
                        Calcular();
                    }
                }
            }
        }
        public decimal TaxaReamostragem
        {
            get
            {
                return nudTaxa.Value;
            }
            set
            {
                // Setting nudTaxa fires ValueChanged, which recalculates unless Configurando is
                // true; the same value also becomes the one restored when configuration ends.
                nudTaxa.Value = value;
                _TaxaOriginal = value;
            }
        }
        public int Canal
        {
            get
            {
                try
                {
                    // Removes the localized channel word and parses the rest, e.g. "Canal 3" gives
                    // 3; any failure, including empty text, returns 0.
                    string canal = cCanal.Text.Replace(Idiomas.RetornaMensagem("canal", typeof(Constantes.Gerais)), "").Trim();
                    return int.Parse(canal);
                }
                catch { }
                return 0;
            }
            set
            {
                // Uses the same "word number" format as the cCanal items, so the text matches an
                // existing entry.
                string canal = Idiomas.RetornaMensagem("canal", typeof(Constantes.Gerais)) + " " + value.ToString();
                cCanal.Text = canal;
            }
        }
        #endregion

        #region Controle de itens
        /// <summary>
        /// Esta função do ctrlBase é chamada assim que o item da análise é associado ao controle.
        /// </summary>
        protected override void ItemAnaliseSetado()
        {
            if(_ItemAnalise == null){
                return;
            }
            System.Windows.Forms.TreeView tv = _ItemAnalise.TreeView;
            _Plotagem = (pltInterpolar)_ItemAnalise._Plotagem;
            if (tv != null)
            {  
                //Localiza os sinais compatíveis com o filtro
                string[] nomes = new string[0];
                // nomes is filled through ref from the tree's nodes, then copied into cReferencia.
                LocalizarCompativeisImplementaSinal(ref nomes,tv.Nodes);
                foreach (string nome in nomes)
                {
                    cReferencia.Items.Add(nome);
                }
                if (nomes.Length > 0)
                {
                    // Selecting the last reference fires cReferencia_SelectedIndexChanged, which
                    // loads that reference's channels.
                    cReferencia.SelectedIndex = cReferencia.Items.Count - 1;
                }
            }
        }
        #endregion

        private void cReferencia_SelectedIndexChanged(object sender, EventArgs e)
        {
            cCanal.Items.Clear();
            //Pegando o item de referência
            System.Windows.Forms.TreeView tv = _ItemAnalise.TreeView;
            if (tv != null)
            {
                // With no tree, the previously selected reference is kept.
                _ExperimentoReferencia = (ISinal)_ItemAnalise.SelecionarNode(tv.Nodes, cReferencia.Text);
            }
            if (_ExperimentoReferencia != null)
            {
                pltSinal p;
                List<System.Int32> canais = _ExperimentoReferencia.Canal;
                foreach (int canal in canais)
                {
                    p = _ExperimentoReferencia.RetornarSinalPeloCanal(canal);
                    // Lists only channels that have at least one memory segment and whose first
                    // segment is not flagged Calculado.
                    if (p != null && p.TrechoMemoria != null && p.TrechoMemoria.Count > 0 && !p.TrechoMemoria[0].Calculado)
                    {
                        cCanal.Items.Add(Idiomas.RetornaMensagem("canal", typeof(Constantes.Gerais)) + " " + Convert.ToString(canal));
                    }
                }
                if (cCanal.Items.Count > 0)
                {
                    // Selecting the first channel fires cCanal_SelectedIndexChanged, which reads
                    // its rate and starts the filter.
                    cCanal.SelectedIndex = 0;
                }
            }
        }
		
        #region Manipulação das coisas
        private void EscreverTaxa(float Interval)
        {
            // Interval arrives in milliseconds and becomes a rate in Hz: 25 ms gives 0.025 s, then
            // 40 Hz. Zero gives infinity, which is left out of _TaxaOriginal.
            Interval = Interval / 1000; //Trasnformando em segundos
            Interval = 1 / Interval;
            if (!float.IsInfinity(Interval))
            {
                _TaxaOriginal = (decimal)Interval;
            }
            lTaxaAquisicao.Text = Idiomas.RetornaMensagem("taxaaquisicaohz", typeof(Constantes.Gerais)) + Interval.ToString("0.###");
        }
        private void Calcular()
        {
            if (_Configurando || _Plotagem == null)
            {
                return;
            }
            // The plot filters with the rate currently shown in nudTaxa, not with _TaxaOriginal.
            _Plotagem.IniciarFiltro(nudTaxa.Value);
        }
        #endregion

        private void nudTaxa_ValueChanged(object sender, EventArgs e)
        {
            Calcular();
        }

        private void cCanal_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_ItemAnalise == null)
            {
                return;
            }
            System.Windows.Forms.TreeView tv = _ItemAnalise.TreeView;
            if (tv != null)
            {

                //Trasnferindo as informações necessárias
                pltSinal ps = _ExperimentoReferencia.RetornarSinalPeloCanal(this.Canal);
                // The first memory segment's Interval stands for the whole channel; with no
                // segments the rate is written as 0 ms.
                if (ps.TrechoMemoria.Count > 0)
                {
                    EscreverTaxa(ps.TrechoMemoria[0].Interval);
                }
                else
                {
                    EscreverTaxa(0);
                }
                // The reference is handed over before Calcular, so the filter runs on the newly
                // selected channel; nudTaxa keeps its value here.
                _Plotagem.SetReferencia(_ExperimentoReferencia.RetornarSinalPeloCanal(this.Canal));
                Calcular();


            }
            else
            {
                // Without a tree only the rate label is reset; the plot's reference stays as it
                // was.
                EscreverTaxa(0);
            }
        }
    }
}
