/*
 * Settings panel for a peak-and-valley calculation: the user picks a reference signal, a channel
 * and reference ranges, and switches peaks, valleys, their mean and their frequencies on or off.
 * Every choice is passed to the shared pltPicosVales plot, which does the computing. Selections
 * cascade: picking a reference fills the channel list, picking a channel fills both range lists,
 * and picking a range sets the plot's peak or valley range. The inherited _Carregando flag keeps
 * handlers from starting work while lists are filled from code. Outside loading, work is queued
 * through the experiment form's AdicionarAcaoSincrona, and Calculando copies the whole UI state
 * into the plot before each calculation.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using CALTETEC.Classes.Calculos.Basicos.Faixa;

using CALTETEC.Constantes;
using CALTETEC.Constantes.Idiomas;
using static CALTETEC.Constantes.Enumeracoes;

using CALTETEC.Interfaces;

namespace CALTETEC.Classes.Calculos.Basicos.PicosVales
{
    partial class ctrlPicosVales : ctrlBase
    {
        #region Propriedades
        /// <summary>
        /// Plot object taken from _PicosVales._Plotagem. Every calculation, reset and range change
        /// goes through it, so it must be set before any handler runs with _Carregando false.
        /// </summary>
        private pltPicosVales _PlotagemPicosVales;
        private clPicosVales _PicosVales;

        /// <summary>
        /// Signal chosen in cReferencia, resolved by SelecionandoReferencia. It supplies the
        /// channel list and is the signal each candidate range's reference is compared against.
        /// </summary>
        private ISinal _ExperimentoReferencia;
        
        /// <summary>
        /// Plots of the range nodes picked for peaks and valleys, exposed by PlotFaixaPicos and
        /// PlotFaixaVales. The calculation itself uses the matching entry of
        /// _PlotagemPicosVales._FaixasPlotar.
        /// </summary>
        private pltFaixa _PlotFaixaPicos;
        private pltFaixa _PlotFaixaVales;
        #endregion
        
        public ctrlPicosVales()
        {
            // The designer must build the child controls before the loaders below fill them.
            InitializeComponent();

            // Filling the combos sets SelectedIndex, which raises their change handlers. With the
            // flag set, those handlers return or skip their work, so nothing is queued before an
            // analysis item exists.
            _Carregando = true;
            _Nome = "";
            tgNome.Text = "";
            CarregarTiposMedia();
            CarregarUnidades();
            CarregarUnidadeFaixa();
            
            _Carregando = false;

            // Menus are collapsed only after loading.
            mPicos.Expandido = false;
            mVales.Expandido = false;
            mMedia.Expandido = false;

            // The designer leaves this box unchecked, so this raises
            // chkbFaixaAutomatica_CheckedChanged. That enables the minimum-frequency inputs and
            // disables the range combos. Its Calcular call returns early because _Carregando or
            // _ItemAnalise blocks it.
            chkbFaixaAutomatica.Checked = true;
            // Lifts the designer's upper bound, so FrequenciaFaixa accepts any value from the
            // minimum upward.
            nudMenorFreqFaixa.Maximum = Decimal.MaxValue;
        }
        public ctrlPicosVales(String Nome, CALTETEC.Formularios.frmPrincipal FormularioPrincipal, clPicosVales PicosVales)
            : this()
        {
            // Chains to the parameterless constructor first, then reloads under the flag. Combo
            // changes caused by setting ItemAnalise therefore run in their direct, unqueued form.
            _Carregando = true;
            tgNome.Text = Nome;
            _Nome = Nome;
            _Formulario = FormularioPrincipal;
            _PicosVales = PicosVales;
            // Casts through object so the stored plot can be typed as pltPicosVales. An
            // incompatible plot throws InvalidCastException here.
            _PlotagemPicosVales = (pltPicosVales)(object)_PicosVales._Plotagem;

            ItemAnalise = PicosVales;

            _Carregando = false;
        }

        protected override void ItemAnaliseSetado()
        {
            // Fills cReferencia with the names of tree nodes found by
            // LocalizarCompativeisImplementaSinal. Selecting the first one raises
            // cReferencia_SelectedIndexChanged, which starts the reference, channel and range
            // cascade. Nothing is selected when no node is found.
            if (_ItemAnalise == null) return;

            TreeView Tv = _ItemAnalise.TreeView;
            if (Tv != null)
            {
                string[] Encontrados = new string[0];
                LocalizarCompativeisImplementaSinal(ref Encontrados, Tv.Nodes);
                foreach (String E in Encontrados)
                    cReferencia.Items.Add(E);
                    
                if (Encontrados.Length > 0)
                    cReferencia.SelectedIndex = 0;
            }
        }

        #region Propriedades Setaveis
        /// <summary>
        /// Calcular os picos dos sinais
        /// </summary>
        public bool CalcularPicos
        {
            // The three menu check states are the source of truth. Calculando reads them each time
            // it runs.
            get { return mPicos.Checked; }
            set { mPicos.Checked = value; }
        }
        /// <summary>
        /// Calcular os vales dos sinais
        /// </summary>
        public bool CalcularVales
        {
            get { return mVales.Checked; }
            set { mVales.Checked = value; }
        }
        /// <summary>
        /// Calcular da média dos picos e vales dos sinais
        /// </summary>
        public bool CalcularMedia
        {
            get { return mMedia.Checked; }
            set { mMedia.Checked = value; }
        }
        /// <summary>
        /// Calcular a frequência dos picos dos sinais
        /// </summary>
        public bool CalcularFrequenciaPicos
        {
            get { return cBCalcFreqPico.Checked; }
            set { cBCalcFreqPico.Checked = value; }
        }
        /// <summary>
        /// Calcular a frequência dos vales dos sinais
        /// </summary>
        public bool CalcularFrequenciaVales
        {
            get { return cBCalcFreqVale.Checked; }
            set { cBCalcFreqVale.Checked = value; }
        }

        /// <summary>
        /// Plotagem da faixa selecionada para calcular os picos
        /// </summary>
        public pltFaixa PlotFaixaPicos
        {
            get { return _PlotFaixaPicos; }
            set { _PlotFaixaPicos = value; }
        }
        /// <summary>
        /// Nome da faixa selecionada para calcular os picos
        /// </summary>
        public String FaixaRefPicos
        {
            get { return cRefFaixaPicos.Text; }
            set { cRefFaixaPicos.Text = value; }
        }

        /// <summary>
        /// Plotagem da faixa selecionada para calcular os vales
        /// </summary>
        public pltFaixa PlotFaixaVales
        {
            get { return _PlotFaixaVales; }
            set { _PlotFaixaVales = value; }
        }
        /// <summary>
        /// Nome da faixa selecionada para calcular os vales
        /// </summary>
        public String FaixaRefVales
        {
            get { return cRefFaixaVales.Text; }
            set { cRefFaixaVales.Text = value; }
        }

        /// <summary>
        /// Nº do canal do sinal em que os parâmetros devem ser calculados
        /// </summary>
        public int Canal
        {
            get
            {
                try
                {
                    // Strips the localized channel word and parses the rest. For example, the
                    // label, a space and 3 reduce to "3" and then to 3. Empty text, or any text
                    // that doesn't parse, falls into the catch and gives 0.
                    string c = cCanal.Text.Replace(Idiomas.RetornaMensagem("canal", typeof(Gerais)), "").Trim();
                    return Int32.Parse(c);
                }
                catch { }
                return 0;
            }
            set
            {
                // Builds the same "label space number" text that SelecionandoReferencia puts in
                // the list, so a value written here reads back unchanged.
                String t = Idiomas.RetornaMensagem("canal", typeof(Gerais)) + " ";
                String c = t + value.ToString();
                cCanal.Text = c;
            }
        }
        /// <summary>
        /// Sinal que os cálculos vão ser extraidos
        /// </summary>
        public String NomeReferencia
        {
            // Reads the resolved signal's control text, not the combo. It returns an empty string
            // until SelecionandoReferencia has resolved a signal.
            get { return _ExperimentoReferencia != null ? _ExperimentoReferencia.Plotagem.ControleBase.Text : ""; }
            set { cReferencia.Text = value; }
        }
        /// <summary>
        /// Tipo de cálculo de média
        /// </summary>
        public e_TipoMedia TipoMedia
        {
            get
            {
                // Maps the displayed text back to the enum by localizing each enum name in turn.
                // The first name whose message equals the text wins. Text with no match, such as
                // an empty selection, gives Aritmetica.
                string[] nomes = Enum.GetNames(typeof(e_TipoMedia));

                for (int cont = 0; cont < nomes.Length; cont++)
                {
                    if (Idiomas.RetornaMensagem(nomes[cont].ToLower(), typeof(Gerais)) == cTipoMedia.Text)
                    {
                        return (CALTETEC.Constantes.Enumeracoes.e_TipoMedia)Enum.Parse(typeof(CALTETEC.Constantes.Enumeracoes.e_TipoMedia), nomes[cont]);
                    }
                }
                return e_TipoMedia.Aritmetica;
            }
            set { cTipoMedia.Text = Idiomas.RetornaMensagem(value.ToString().ToLower(), typeof(Gerais)); }
        }
        /// <summary>
        /// Unidade da frequência dos picos e vales
        /// </summary>
        public e_UnidadeFrequencia UnidadeFrequencia
        {
            get 
            {
                // Same reverse lookup as TipoMedia, using the Unidades messages and only the peaks
                // unit combo. When nothing matches, the result is hz.
                string[] nomes = Enum.GetNames(typeof(e_UnidadeFrequencia));

                for (int cont = 0; cont < nomes.Length; cont++)
                {
                    if (Idiomas.RetornaMensagem(nomes[cont].ToLower(), typeof(Unidades)) == cUnidadeFrequenciaPicos.Text)
                    {
                        return (CALTETEC.Constantes.Enumeracoes.e_UnidadeFrequencia)Enum.Parse(typeof(CALTETEC.Constantes.Enumeracoes.e_UnidadeFrequencia), nomes[cont]);
                    }
                }
                return e_UnidadeFrequencia.hz;
            }
            set { cUnidadeFrequenciaPicos.Text = Idiomas.RetornaMensagem(value.ToString().ToLower(), typeof(Unidades)); }
        }

        public bool FaixaAutomatica
        {
            get { return chkbFaixaAutomatica.Checked; }
            set { chkbFaixaAutomatica.Checked = value; }
        }
        public decimal FrequenciaFaixa
        {
            get { return nudMenorFreqFaixa.Value; }
            set 
            {
                // NumericUpDown.Value throws outside Minimum..Maximum, so out-of-range values are
                // ignored silently instead.
                if (value >= nudMenorFreqFaixa.Minimum && value <= nudMenorFreqFaixa.Maximum)
                    nudMenorFreqFaixa.Value = value;
            }
        }
        public bool UnidadeFrequenciaFaixa
        {
            // True means index 0, which CarregarUnidadeFaixa loads as "Hz"; false means index 1,
            // "bpm". No selection (-1) reads as false. The setter changes the index only when it
            // differs.
            get { return cmbUnidade.SelectedIndex == 0; }
            set 
            {
                if (value && cmbUnidade.SelectedIndex != 0)
                    cmbUnidade.SelectedIndex = 0;
                else if (!value && cmbUnidade.SelectedIndex != 1)
                    cmbUnidade.SelectedIndex = 1;
            }
        }
        #endregion
      
        #region Carregamentos
        /// <summary>
        /// Carrega os tipos de média de picos e vales dos sinais.
        /// </summary>
        private void CarregarTiposMedia()
        {
            // Items follow enum declaration order, each shown as its localized message. The
            // TipoMedia property matches on that text, not on the index.
            cTipoMedia.Items.Clear();
            string[] nomes = Enum.GetNames(typeof(e_TipoMedia));

            for (int cont = 0; cont < nomes.Length; cont++)
            {
                cTipoMedia.Items.Add(Idiomas.RetornaMensagem(nomes[cont].ToLower(), typeof(Gerais)));
            }
            cTipoMedia.SelectedIndex = 0;
        }

        private void CarregarUnidades()
        {
            cUnidadeFrequenciaPicos.Items.Clear();

            // Localized Hz and bpm entries. The UnidadeFrequencia getter relies on these texts
            // matching the localized enum names.
            cUnidadeFrequenciaPicos.Items.Add(Idiomas.RetornaMensagem("hz", typeof(Unidades)));
            cUnidadeFrequenciaPicos.Items.Add(Idiomas.RetornaMensagem("bpm", typeof(Unidades)));
            cUnidadeFrequenciaPicos.SelectedIndex = 0;
        }
        private void CarregarUnidadeFaixa()
        {
            // Fixed, unlocalized texts. Only their positions matter, because
            // UnidadeFrequenciaFaixa reads and writes the index alone.
            cmbUnidade.Items.Add("Hz");
            cmbUnidade.Items.Add("bpm");
            cmbUnidade.SelectedIndex = 0;
        }
        #endregion

        #region Eventos de Mudança de Opção
        private void cReferenciaFaixaPico_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Outside loading, the work is queued on the experiment form. During loading it is
            // called directly, but SelecionarReferenciaPicos returns at once while _Carregando is
            // set.
            if (!_Carregando)
                _ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(new CALTETEC.Formularios.Experimento.frmExperimento.UsoGeralHandler(SelecionarReferenciaPicos));
            else
                SelecionarReferenciaPicos();
        }
        private void cRefFaixaVales_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_Carregando)
                _ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(new CALTETEC.Formularios.Experimento.frmExperimento.UsoGeralHandler(SelecionarReferenciaVales));
            else
                SelecionarReferenciaVales();
        }
        private void cReferencia_SelectedIndexChanged(object sender, EventArgs e)
        {
            // During loading, SelecionandoReferencia still runs directly. It fills the channel
            // list but skips clearing the plot.
            if (!_Carregando)
                _ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(new CALTETEC.Formularios.Experimento.frmExperimento.UsoGeralHandler(SelecionandoReferencia));
            else
                SelecionandoReferencia();
        }
        private void cCanal_SelectedIndexChanged(object sender, EventArgs e)
        {
            if(!_Carregando)
                _ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(new CALTETEC.Formularios.Experimento.frmExperimento.UsoGeralHandler(SelecionandoCanais));
            else
                SelecionandoCanais();
        }

        private void mPicos_CheckChanged(Controles.MenuLateral.ctrlMenuLateral MenuLateral, bool Checked)
        {
            // Only picos or vales unchecked, when Calculando next runs, clears the mean, because
            // the mean needs both sets of points.
            if (_Carregando) return;
            
            mPicos.Checked = Checked;
            if (!mPicos.Checked || !mVales.Checked)
                 mMedia.Checked = false;
 
            // Turning peaks off clears their points right away. Turning them on queues a full
            // recalculation through Calcular.
            _PlotagemPicosVales.CalcularPicos = mPicos.Checked;
            if (!mPicos.Checked)
                _PlotagemPicosVales.ZerarPontos(pltPicosVales.e_TipoResetar.Pico);
            else
                Calcular();
        }
        private void mVales_CheckChanged(Controles.MenuLateral.ctrlMenuLateral MenuLateral, bool Checked)
        {
            if (_Carregando) return;
            
            mVales.Checked = Checked;
            if (!mPicos.Checked || !mVales.Checked)
                 mMedia.Checked = false;

            _PlotagemPicosVales.CalcularVales = mVales.Checked;
            if (!mVales.Checked)
                _PlotagemPicosVales.ZerarPontos(pltPicosVales.e_TipoResetar.Vale);
            else
                Calcular();

            // Refreshes the result display immediately, so a cleared valley set shows without
            // waiting for a calculation.
            _PicosVales.FormularioExperimento.MostrarResultadoCalculos(_PicosVales.Nome);
        }
        private void mMedia_CheckChanged(Controles.MenuLateral.ctrlMenuLateral MenuLateral, bool Checked)
        {
            if (_Carregando) return;

            // Raises the flag while it forces picos and vales on. Any check-change handler raised
            // by those writes then returns early, so one recalculation runs instead of three.
            _Carregando = true;

            mMedia.Checked = Checked;
            if (Checked)
            {
                mVales.Checked = true;
                mPicos.Checked = true;
            }

            _Carregando = false;

            // Calculando re-reads all three menus, so the forced picos and vales states also reach
            // the plot.
            _PlotagemPicosVales.CalcularMedias = mMedia.Checked;
            if (!mMedia.Checked)
                _PlotagemPicosVales.ZerarPontos(pltPicosVales.e_TipoResetar.Media);
            else
                Calcular();

            _PicosVales.FormularioExperimento.MostrarResultadoCalculos(_PicosVales.Nome);
        }

        private void cBCalcFreqPico_CheckedChanged(object sender, EventArgs e)
        {
            if (_Carregando) return;

            Calcular();
        }
        private void cBCalcFreqVale_CheckedChanged(object sender, EventArgs e)
        {
            if (_Carregando) return;

            Calcular();
        }
        #endregion

        /// <summary>
        /// Primeira vez que os valores do cálculo são calculados
        /// </summary>
        public void PrimeiroCalculo()
        {
            if (_PlotagemPicosVales != null)
            {
                // Expands both menus and resolves the reference outside loading, which also clears
                // the plot.
                mPicos.Expandido = true;
                mVales.Expandido = true;
                
                SelecionandoReferencia();

                // These flags are copied again by Calculando when the queued job runs.
                _PlotagemPicosVales.CalcularPicos = CalcularPicos;
                _PlotagemPicosVales.CalcularVales = CalcularVales;
                _PlotagemPicosVales.CalcularFreqPicos = CalcularFrequenciaPicos;
                _PlotagemPicosVales.CalcularFreqVales = CalcularFrequenciaVales;
  
                Calcular();
            }
        }

        /// <summary>
        /// Carrega as Faixas de Referência de Picos selecionadas para o calcúlo.
        /// </summary>
        private void SelecionarReferenciaPicos()
        {
            // Looks up the range node by its display name and keeps its plot only when the node is
            // a clFaixa.
            if (_Carregando || cRefFaixaPicos.Text == "") return;

            TreeView Tv = _ItemAnalise.TreeView;
            if (Tv != null && cRefFaixaPicos.Text != "" && cRefFaixaPicos.Text != null)
            {
                object Teste = _ItemAnalise.SelecionarNode(Tv.Nodes, cRefFaixaPicos.Text);
                if (Teste.GetType() == typeof(clFaixa))
                    _PlotFaixaPicos = (pltFaixa)((clFaixa)Teste)._Plotagem;


                // Swaps the peak range while holding the plot's lock. The old range's events are
                // removed before the swap and re-created after the recalculation or reset.
                lock (_PlotagemPicosVales)
                {
                    _PlotagemPicosVales.RemoverEventosFaixas();
                    // The combo index doubles as an index into _FaixasPlotar. This holds only
                    // because SelecionandoCanais adds each range to the plot and to both combos in
                    // the same loop.
                    _PlotagemPicosVales._FaixaPico = _PlotagemPicosVales._FaixasPlotar[cRefFaixaPicos.SelectedIndex];
                    _PlotagemPicosVales.CalcularPicos = mPicos.Checked;
                }

                if (mPicos.Checked)
                    Calcular();
                else
                    _PlotagemPicosVales.ZerarPontos(pltPicosVales.e_TipoResetar.Pico);

                _PlotagemPicosVales.CriarEventosFaixas();
                _PicosVales.FormularioExperimento.MostrarResultadoCalculos(_PicosVales.Nome);
            }
        }
        /// <summary>
        /// Carrega as Faixas de Referência de Vales selecionadas para o calcúlo.
        /// </summary>
        private void SelecionarReferenciaVales()
        {
            if (_Carregando || cRefFaixaVales.Text == "") return;

            TreeView Tv = _ItemAnalise.TreeView;
            if (Tv != null)
            {
                object Teste = _ItemAnalise.SelecionarNode(Tv.Nodes, cRefFaixaVales.Text);
                // Valley counterpart of SelecionarReferenciaPicos, done without taking the plot's
                // lock. It looks the node up twice.
                if (Teste.GetType() == typeof(clFaixa))
                    _PlotFaixaVales = (pltFaixa)((clFaixa)_ItemAnalise.SelecionarNode(Tv.Nodes, cRefFaixaVales.Text))._Plotagem;


                _PlotagemPicosVales.RemoverEventosFaixas();
                // Index alignment with _FaixasPlotar is needed here too.
                _PlotagemPicosVales._FaixaVale = _PlotagemPicosVales._FaixasPlotar[cRefFaixaVales.SelectedIndex];
                _PlotagemPicosVales.CalcularVales = mVales.Checked;
                if (mVales.Checked)
                    Calcular();
                else
                    _PlotagemPicosVales.ZerarPontos(pltPicosVales.e_TipoResetar.Vale);

                _PlotagemPicosVales.CriarEventosFaixas();
                _PicosVales.FormularioExperimento.MostrarResultadoCalculos(_PicosVales.Nome);
            }
        }

        /// <summary>
        /// Seleciona o sinal a ser usado para o cálculo.
        /// </summary>
        private void SelecionandoReferencia()
        {
            // Clearing the channel list first means a reference with no channels leaves nothing
            // selected.
            if (!_Carregando)
                _PlotagemPicosVales.Limpar();
            cCanal.Items.Clear();

            TreeView Tv = _ItemAnalise.TreeView;
            if (Tv != null)
            {
                // If the tree is null, the previous reference is kept.
                _ExperimentoReferencia = (ISinal)_ItemAnalise.SelecionarNode(Tv.Nodes, cReferencia.Text);
            }
            if (_ExperimentoReferencia != null)
            {
                List<int> Canal = _ExperimentoReferencia.Canal;
                foreach (int Ch in Canal)
                    cCanal.Items.Add(Idiomas.RetornaMensagem("canal", typeof(Gerais)) + " " + Convert.ToString(Ch));

                // Selecting the first channel raises cCanal_SelectedIndexChanged, which reloads
                // the range lists for that channel.
                if (cCanal.Items.Count > 0)
                    cCanal.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Seleciona o Canal a ser usado e carrega os nós de faixas de referência.
        /// </summary>
        private void SelecionandoCanais()
        {
            if (_ItemAnalise == null) return;

            if (!_Carregando)
            {
                // Outside loading, drops the plot's ranges and points it at the signal for the
                // chosen channel, parsed by the Canal property.
                _PlotagemPicosVales.LimparFaixas();
                _PlotagemPicosVales.SetReferencia(_ExperimentoReferencia.RetornarSinalPeloCanal(Canal));
            }

            _ItemAnalise.FormularioExperimento.SetarPrincipalTemp(_ItemAnalise);   

            TreeView Tv = _ItemAnalise.TreeView;
            // Both range combos are emptied, so they lose their selection until a range is picked
            // again.
            cRefFaixaPicos.Items.Clear();
            cRefFaixaVales.Items.Clear();
            if (Tv != null)
            {
                string[] Encontrados = new string[0];
                LocalizarCompativeis(ref Encontrados, Tv.Nodes, typeof(clFaixa));
                foreach (String E in Encontrados)
                {
                    clFaixa Ah = (clFaixa)_ItemAnalise.SelecionarNode(Tv.Nodes, E);
                    // Keeps only ranges whose reference control text equals the chosen signal's,
                    // so the lists offer only ranges drawn on this signal.
                    if (Ah != null && ((pltFaixa)Ah._Plotagem).Referencia.ControleBase.Text == _ExperimentoReferencia.Plotagem.ControleBase.Text)
                    {
                        _PlotagemPicosVales.AdicionarFaixa((pltFaixa)Ah._Plotagem);
                        cRefFaixaPicos.Items.Add(E);
                        cRefFaixaVales.Items.Add(E);
                    }
                }
            }
        }

        private void cTipoMedia_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_Carregando)
            {
                // Sets the plot's mean type right away. The recalculation is queued, and
                // CalculandoMedia then queues Calculando through Calcular, so the work takes two
                // queued steps.
                _PlotagemPicosVales.TipoMedia = TipoMedia;
                _ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(new CALTETEC.Formularios.Experimento.frmExperimento.UsoGeralHandler(CalculandoMedia));
            }
        }
        private void CalculandoMedia()
        {
            Calcular();
        }
        private void cUnidadeFrequenciaPicos_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Calcular checks _Carregando itself, so this handler needs no guard.
            Calcular();
        }

        private void Calcular()
        {
            // No-op while loading or before an analysis item is set; otherwise the work runs later
            // through the form's queue.
            if (_Carregando || _ItemAnalise == null) return;

            _ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(new CALTETEC.Formularios.Experimento.frmExperimento.UsoGeralHandler(Calculando));
        }

        private void Calculando()
        {
            // Copies every UI choice just before computing, so a queued run always uses the state
            // current at run time, not at queue time.
            _PlotagemPicosVales.CalcularPicos = mPicos.Checked;
            _PlotagemPicosVales.CalcularVales = mVales.Checked;
            _PlotagemPicosVales.CalcularMedias = mMedia.Checked;
            _PlotagemPicosVales.CalcularFreqPicos = cBCalcFreqPico.Checked;
            _PlotagemPicosVales.CalcularFreqVales = cBCalcFreqVale.Checked;
            _PlotagemPicosVales.UnidadeFrequencias = UnidadeFrequencia;
            _PlotagemPicosVales.FaixaAutomatica = chkbFaixaAutomatica.Checked;
            // True when the range unit combo is at index 0 ("Hz").
            _PlotagemPicosVales.FrequenciaFaixaHz = UnidadeFrequenciaFaixa;
            _PlotagemPicosVales.MenorFrequenciaFaixa = nudMenorFreqFaixa.Value;
            _PlotagemPicosVales.Calcular();
            _PicosVales.FormularioExperimento.MostrarResultadoCalculos(_PicosVales.Nome);
        }

        private void chkbFaixaAutomatica_CheckedChanged(object sender, EventArgs e)
        {
            // Automatic mode disables the manual range pickers and enables the minimum frequency
            // and its unit. Unchecking it does the reverse.
            cRefFaixaPicos.Enabled = cRefFaixaVales.Enabled = !chkbFaixaAutomatica.Checked;
            nudMenorFreqFaixa.Enabled = cmbUnidade.Enabled = chkbFaixaAutomatica.Checked;
            Calcular();
        }
        private void nudMenorFreqFaixa_ValueChanged(object sender, EventArgs e)
        {
            Calcular();
        }

        private void cmbUnidade_SelectedIndexChanged(object sender, EventArgs e)
        {
            Calcular();
        }
    }
}
