/*
 * A side panel that configures a contraction or relaxation calculation on experiment data and
 * passes its settings to the pltContracao plot it shares with the analysis item. Once the analysis
 * item is set, the panel fills its combo boxes from the experiment tree (signals, trecho and total
 * averages, ranges) and subscribes to the plot's events. Each user change sets the flag field
 * _ProcessoCalculos to choose how much work to redo, then calls Calcular. Calcular either queues
 * Calculando on the experiment form or runs it at once, and Calculando copies every control value
 * into the plot before running the chosen steps. While _Carregando is set, handlers either skip
 * recalculation or run their work directly instead of queueing it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Formularios;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Classes;
using CALTETEC.Classes.Calculos.Basicos.Selecao;
using CALTETEC.Classes.Calculos.Basicos.Media;
using CALTETEC.Interfaces;
using CALTETEC.Constantes;
using Idiomas = CALTETEC.Constantes.Idiomas;
using CALTETEC.Classes.Calculos.Basicos.Faixa;

namespace CALTETEC.Classes.Calculos.Forca.Contracao
{
    /// <summary>
    /// Panel for the contraction calculation built on ctrlBase; it reads _ItemAnalise, _Carregando,
    /// _Nome, _Formulario, tgNome and mGeral without declaring them here.
    /// </summary>
    internal class ctrlContracao : CALTETEC.Classes.Calculos.ctrlBase
    {
        /// <summary>
        /// Bit flags choosing which extra steps Calculando runs; each value is a distinct power of
        /// two, so they combine with |. The value 0 means only the plain _Plotagem.Calcular pass,
        /// with no drug processing and no search for maximum points.
        /// </summary>
        [Flags]
        private enum e_ProcessosCalculo
        {
            LocalizarPontosMaximosMinimos=0x1,
            CalcularTodosTrechos=0x2,
            ProcessarDrogas=0x4
        }
        #region Atributos
        /// <summary>
        /// Tipos de itens compatíveis com o cálculo
        /// </summary>
        Type[] _Tipos;
        /// <summary>
        /// objeto de controle da plotagem do gráfico resultante da contração
        /// </summary>
        pltContracao _Plotagem;
        /// <summary>
        /// Armazena uma referência a curva principal
        /// </summary>
        private clTreeNode _Referencia;
        /// <summary>
        /// Armazena a curva de controle
        /// </summary>
        private clTreeNode _CurvaControle;
        /// <summary>
        /// Armazena se está calculando ou não
        /// </summary>
        private bool _Calculando;
        /// <summary>
        /// Each handler sets this before calling Calcular, and Calculando reads it when it actually
        /// runs, not when Calcular is called. Calculando never clears it, so a later Calcular call
        /// that no handler prepared reuses the last value.
        /// </summary>
        e_ProcessosCalculo _ProcessoCalculos;
        #endregion
        #region Construtores
        /// <summary>
        /// Builds the designer controls and registers the two compatible item types. It fills the
        /// contraction/relaxation combo with _Carregando set, so the SelectedIndexChanged that the
        /// fill raises reaches Calcular and returns early.
        /// </summary>
        public ctrlContracao() : base()
        {
            InitializeComponent();
            _Nome = "";
            tgNome.Text = "";
            _Tipos = new Type[] { typeof(Basicos.Experimento.clExperimento), typeof(Basicos.Selecao.clSelecao) };
            mAdequacaoSigmoide.Expandido = false;
            mAdequacaoSigmoide.Expandido = true;
            mConfiguracoes.Expandido = false;
            mConfiguracoes.Expandido = true;
            mAparencia.Expandido = false;
            // The drug table button and the baseline combo start disabled; _Plotagem_IndexChanged
            // and chbLinhaBasal_CheckedChanged enable them later.
            bTabelaDrogas.Enabled = false;
            cmbLinhaBasal.Enabled = false;
            this._Carregando = true;
            CarregarComboCalcular();
            _Carregando = false;
        }
        /// <summary>
        /// Chains to the default constructor, then sets the title text, the stored name and the
        /// main form.
        /// </summary>
        public ctrlContracao(String Nome, frmPrincipal FormularioPrincipal) : this()
        {
            this.tgNome.Text = Nome;
            this._Nome = Nome;
            this._Formulario = FormularioPrincipal;
        }
        public ctrlContracao(String Nome, frmPrincipal FormularioPrincipal, clFaixa Faixa) : this(Nome, FormularioPrincipal)
        {
        }
        #endregion 
        #region Propriedades
        /// <summary>
        /// Armazena o nome da referência principal selecionada
        /// </summary>
        /// <returns>Retorna a referência a informação</returns>
        public String Referencia
        {
            get
            {
                return cReferencia.Text;
            }
            set
            {
                // Setting Text on this DropDownList combo selects the matching item if one exists,
                // which fires cReferencia_SelectedIndexChanged and reloads the channels.
                cReferencia.Text = value;
            }
        }
        /// <summary>
        /// Armazena o número do canal selecionado pelo usuário
        /// </summary>
        public int Canal
        {
            get
            {
                // Gets the number from text such as "<canal word> 3" by removing the localized
                // word, which leaves "3". Text that does not parse, including an empty combo,
                // falls into the catch and yields 0.
                try
                {
                    String T = cCanal.Text.Replace(Idiomas.Idiomas.RetornaMensagem("canal", typeof(Gerais)), "").Trim();
                    return int.Parse(T);
                }
                catch { }
                return 0;
            }
            set
            {
                // Builds the same "<word> <n>" form that the getter strips, so 2 becomes "<word>
                // 2". cCanal is not a DropDownList, so the text is stored even when no item
                // matches.
                String T = Idiomas.Idiomas.RetornaMensagem("canal", typeof(Gerais)) + " " + value.ToString();
                this.cCanal.Text = T;
            }
        }
        /// <summary>
        /// Armazena se é realizado o cálculo de contração ou o calculo de relaxamento
        /// </summary>
        public bool CalcularContracao
        {
            get
            {
                // Compares against the localized label from the same RetornaMensagem key that
                // CarregarComboCalcular uses. Any other text, including an empty one, reads as
                // relaxation.
                return (cmbContracaoRelaxamento.Text == Idiomas.Idiomas.RetornaMensagem("contracao", typeof(Gerais)));
            }
            set
            {
                if (value)
                    cmbContracaoRelaxamento.Text = Idiomas.Idiomas.RetornaMensagem("contracao", typeof(Gerais));
                else
                    cmbContracaoRelaxamento.Text = Idiomas.Idiomas.RetornaMensagem("relaxamento", typeof(Gerais));
            }
        }
        /// <summary>
        /// Armazena o tipo de contração a ser plotado no gráfico, se é relativa ou máxima
        /// </summary>
        public clContracao.e_TiposContracao TipoContracao
        {
            get
            {
                // Only the state of rbRelativa is checked; whenever it is unchecked the result is
                // Maxima.
                if (rbRelativa.Checked)
                    return clContracao.e_TiposContracao.Relativa;
                else
                    return clContracao.e_TiposContracao.Maxima;
            }
            set
            {
                // Any other enum value leaves both radio buttons as they are.
                switch (value)
                {
                    case clContracao.e_TiposContracao.Maxima:
                        rbContracaoMaxima.Checked = true;
                        break;
                    case clContracao.e_TiposContracao.Relativa:
                        rbRelativa.Checked = true;
                        break;
                }
            }
        }
        /// <summary>
        /// Armazena se a curva é para plotar segmentada
        /// </summary>
        public bool UmaCurvaPorTrecho
        {
            get
            {
                return cbCadaTrecho.Checked;
            }
            set
            {
                cbCadaTrecho.Checked = value;
            }
            
        }
        /// <summary>
        /// Armazena o controle de curva usado como referência em contração relativas
        /// </summary>
        public String NomeReferenciaCurvaControle
        {
            get
            {
                return cbReferenciaControle.Text;
            }
            set
            {
                cbReferenciaControle.Text = value;
            }
        }
        public int CanalCurvaControle
        {
            get
            {
                // Same parsing as Canal, applied to cbCanalControle; it yields 0 when the text has
                // no number.
                try
                {
                    String T = cbCanalControle.Text.Replace(Idiomas.Idiomas.RetornaMensagem("canal", typeof(Gerais)), "").Trim();
                    return int.Parse(T);
                }
                catch { }
                return 0;
            }
            set
            {
                String T = Idiomas.Idiomas.RetornaMensagem("canal", typeof(Gerais)) + " " + value.ToString();
                this.cbCanalControle.Text = T;
            }
        }
        /// <summary>
        /// Armazena se deve-se utilizar a linha basal
        /// </summary>
        public bool UsarLinhaBasal
        {
            get
            {
                return this.chbLinhaBasal.Checked;
            }
            set
            {
                this.chbLinhaBasal.Checked = value;
            }
        }
        /// <summary>
        /// Armazena o nome da linha basal selecionada
        /// </summary>
        public String NomeLinhaBasal
        {
            get
            {
                return this.cmbLinhaBasal.Text;
            }
            set
            {
                this.cmbLinhaBasal.Text = value;
            }
        }
        /// <summary>
        /// Armazena o comprimento da curva quando esta apresenta um valor maior que o intervalo (Valores percentuais)
        /// </summary>
        public int ComprimentoCurva
        {
            get
            {
                return tbComprimentoCurva.Value;
            }
            set
            {
                // Clamps to the track bar range before assigning, because TrackBar.Value throws
                // for values outside Minimum..Maximum. With the designer range of 0 to 100, 150
                // becomes 100.
                if (value < tbComprimentoCurva.Minimum)
                    value = tbComprimentoCurva.Minimum;
                else if (value > tbComprimentoCurva.Maximum)
                    value = tbComprimentoCurva.Maximum;
                tbComprimentoCurva.Value = value;

            }
        }
        /// <summary>
        /// Armazena o nivel de suavização da curva plotada (valores de porcentagem)
        /// </summary>
        public int SuavizacaoCurva
        {
            get
            {
                return tbSuavizacao.Value;
            }
            set
            {
                // Same clamp for tbSuavizacao, whose designer range is 0 to 1000; for example, -5
                // becomes 0.
                if (value < tbSuavizacao.Minimum)
                    value = tbSuavizacao.Minimum;
                else if (value > tbSuavizacao.Maximum)
                    value = tbSuavizacao.Maximum;
                tbSuavizacao.Value = value;
            }
        }        
        #endregion
        #region Funções
        /// <summary>
        /// Informa se o item da analise foi setado, e a partir dai realiza configurações adicionais
        /// </summary>
        protected override void ItemAnaliseSetado()
        {
            // Runs once the analysis item is known. It takes the item's plot and subscribes to the
            // plot's two events, which Dispose later removes. It then fills the reference and
            // baseline pickers from the tree and lists one sigmoid entry per plot curve, checked
            // when that curve is plotted as the response.
            if (this._ItemAnalise == null)
                return;
            TreeView Tv = _ItemAnalise.TreeView;
            this._Plotagem = (pltContracao)_ItemAnalise._Plotagem;
            _Plotagem.IndexChanged += new pltContracao.IntGeralHandler(_Plotagem_IndexChanged);
            _Plotagem.DrogasProcessadas += new pltContracao.GeralHanlder(_Plotagem_DrogasProcessadas);

            if (Tv != null)
            {
                LocalizarCompativeisSelecao(Tv);
                LocalizarCompativeisLinhaBasal(Tv);
                // Items are appended without clearing the list, so list index c matches curve
                // index c only while the list started empty. MudarSigmoidesSelecionadas relies on
                // that index match.
                for (int c = 0; c < _Plotagem.Curvas.Count; c++)
                {
                    lvSigmoides.Items.Add(Idiomas.Idiomas.RetornaMensagem("sigmoide", typeof(Gerais)) + " " + (c + 1));
                    if (_Plotagem.Curvas[c].PlotarCurvaComoResposta)
                        lvSigmoides.Items[lvSigmoides.Items.Count - 1].Checked = true;
                }
            }
        }

        /// <summary>
        /// Carrega as tabelas do TreeView que são compatíveis com as exigidas para calculo
        /// </summary>
        /// <param name="TV">Árvore com as informações das séries realizadas</param>
        private void LocalizarCompativeisSelecao(TreeView TV)
        {
            // Offers every name that LocalizarCompativeisImplementaSinal collects to both the main
            // and the control reference combos. It then adds to the main combo only those averages
            // whose type is Trecho.
            String[] S = new string[] { };
            /*Localiza a curva ao qual se refere, e carrega todas as séries existentes nela*/
            clTreeNode N = null;
            /*Localiza todos os itens do tipo SINAL para carregar o picker com a referência principal*/
            LocalizarCompativeisImplementaSinal(ref S, TV.Nodes);
            foreach (String T in S)
            {
                cReferencia.Items.Add(T);
                cbReferenciaControle.Items.Add(T);
            }
            /*Localiza a média no tipo TRECHO que é a regência a ser trabalhada, e coloca no picker para não permitir 
             * que o usuario escolha itens errados*/
            S = new string[] { };
            // The array is reset before the second search, so the average names do not mix with
            // the signal names collected above.
            LocalizarCompativeis(ref S, TV.Nodes, typeof(clMedia));
            
            foreach (String T in S)
            {
                N = _ItemAnalise.FormularioExperimento.SelecionarNode(TV.Nodes, T);
                if ((N != null) && ((N as clMedia).TipoMedia == clMedia.e_TiposMedia.Trecho))//Adiciona apenas médias de trechos
                    cReferencia.Items.Add(T);
            }
            // Selecting the last entry fires cReferencia_SelectedIndexChanged, so when a trecho
            // average exists it is chosen over the signals listed before it.
            if(cReferencia.Items.Count>0)
                cReferencia.SelectedIndex = cReferencia.Items.Count - 1;
            
        }
        
        /// <summary>
        /// Carrga todas as faixas e médias totais como linhas basais a serem selecionadas pelo usuário
        /// </summary>
        /// <param name="TV"></param>
        private void LocalizarCompativeisLinhaBasal(TreeView TV)
        {
            // Baseline choices are every range followed by every total-type average, and total
            // averages are also offered as control references. Trecho averages are excluded here.
            String[] S = new string[] { };
            clTreeNode N = null;
            LocalizarCompativeis(ref S, TV.Nodes, typeof(clFaixa));
            //adiciona todas as faixas do experimento para que se possa usar uma faixa como basal
            foreach (String T in S)
                cmbLinhaBasal.Items.Add(T);
            
            S = new string[] { };
            LocalizarCompativeis(ref S, TV.Nodes, typeof(clMedia));
            
            foreach (String T in S)
            {
                N = _ItemAnalise.FormularioExperimento.SelecionarNode(TV.Nodes, T);
                if ((N != null) && ((N as clMedia).TipoMedia == clMedia.e_TiposMedia.Total))//Adiciona apenas médias totais
                {
                    cmbLinhaBasal.Items.Add(T);
                    cbReferenciaControle.Items.Add(T);
                }
            }
            // Selecting index 0 fires cmbLinhaBasal_SelectedIndexChanged, which recomputes the
            // baseline value.
            if (cmbLinhaBasal.Items.Count > 0)
                cmbLinhaBasal.SelectedIndex = 0;
            N = null;
            S = null;
        }
        /// <summary>
        /// Carrega com as informações no combo de escolha do calculo
        /// </summary>
        private void CarregarComboCalcular()
        {
            // The combo is Sorted in the designer, so index 0 holds whichever localized label
            // sorts first, not necessarily contraction.
            cmbContracaoRelaxamento.Items.Clear();
            cmbContracaoRelaxamento.Items.Add(Idiomas.Idiomas.RetornaMensagem("contracao", typeof(Gerais)));
            cmbContracaoRelaxamento.Items.Add(Idiomas.Idiomas.RetornaMensagem("relaxamento", typeof(Gerais)));
            cmbContracaoRelaxamento.SelectedIndex = 0;
        }


        /// <summary>
        /// Handles a change of the selected curve on the plot. A value above 0 enables the drug
        /// button, and its EnabledChanged handler enables the coefficient controls. It then copies
        /// the curve's A, B and C into the up-down boxes under _Carregando, so their ValueChanged
        /// handlers sync the sliders without recalculating.
        /// </summary>
        void _Plotagem_IndexChanged(int Valor)
        {
            bTabelaDrogas.Enabled = (Valor>0);
            if (bTabelaDrogas.Enabled)
            {
                _Carregando = true;
                // The boxes hold two decimals, but nudA_ValueChanged truncates to int for the
                // slider: a CoefA of 12.75 shows 12.75 in the box and 12 on the slider.
                nudA.Value = (decimal)_Plotagem.CurvaSelecionada.CoefA;
                nudB.Value = (decimal)_Plotagem.CurvaSelecionada.CoefB;
                nudC.Value = (decimal)_Plotagem.CurvaSelecionada.CoefC;
                _Carregando = false;
            }

        }

        /// <summary>
        /// After the plot reprocesses drugs, the sigmoid list is rebuilt with one checked item per
        /// curve. Each Checked assignment raises ItemChecked, which queues
        /// MudarSigmoidesSelecionadas unless _Carregando is set.
        /// </summary>
        void _Plotagem_DrogasProcessadas()
        {
            lvSigmoides.Items.Clear();
            for (int c = 0; c < _Plotagem.Curvas.Count; c++)
            {
                lvSigmoides.Items.Add(Idiomas.Idiomas.RetornaMensagem("sigmoide", typeof(Gerais)) + " " + (c + 1));
                lvSigmoides.Items[lvSigmoides.Items.Count - 1].Checked = true;                    
            }
        }

        /// <summary>
        /// The parameterless form always queues the work on the experiment form.
        /// </summary>
        public void Calcular()
        {
            Calcular(true);
        }
        /// <summary>
        /// Does nothing while loading or before an analysis item exists. With Sincrona true,
        /// Calculando is handed to the experiment form's AdicionarAcaoSincrona as a delegate;
        /// otherwise it runs at once on the calling thread.
        /// </summary>
        public void Calcular(bool Sincrona)
        {
            if ((_Carregando) || (_ItemAnalise == null))
                return;
            if (Sincrona)
                _ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(new frmExperimento.UsoGeralHandler(Calculando));
            else
                Calculando();
        }
        /// <summary>
        /// Copies the coefficients, the appearance values, the per-segment choice, the contraction
        /// or relaxation choice, the type and the baseline checkbox into the plot on every run.
        /// Each run therefore sees the current value of every control, whichever control started
        /// it.
        /// </summary>
        private void Calculando()
        {
            _Calculando = true;
            _Plotagem.CoefA = (double)nudA.Value;
            _Plotagem.CoefB = (double)nudB.Value;
            _Plotagem.CoefC = (double)nudC.Value;
            _Plotagem.ComprimentoCurva = this.tbComprimentoCurva.Value;
            _Plotagem.Suavizacao = this.tbSuavizacao.Value;
            _Plotagem.CadaTrecho = this.cbCadaTrecho.Checked;
            _Plotagem.CalcularContracao = CalcularContracao;
            if (rbContracaoMaxima.Checked)
                _Plotagem.Tipo = clContracao.e_TiposContracao.Maxima;
            else
                _Plotagem.Tipo = clContracao.e_TiposContracao.Relativa;

            _Plotagem.UsarFaixaBasal = this.chbLinhaBasal.Checked;
            // Drug processing runs first, before any curve is marked or calculated.
            if ((_ProcessoCalculos & e_ProcessosCalculo.ProcessarDrogas) == e_ProcessosCalculo.ProcessarDrogas) 
                _Plotagem.ProcessarDrogas();
            // Curves are marked to search for their maximum points only when
            // LocalizarPontosMaximosMinimos is set without ProcessarDrogas. For example,
            // SetarLinhaBasal's flags 0x1|0x2 mark them, while chbCadaTrecho's 0x2|0x4 do not.
            if (((_ProcessoCalculos&e_ProcessosCalculo.LocalizarPontosMaximosMinimos)==e_ProcessosCalculo.LocalizarPontosMaximosMinimos) &&((_ProcessoCalculos&e_ProcessosCalculo.ProcessarDrogas)!=e_ProcessosCalculo.ProcessarDrogas))
            {
                foreach (pltContracao.clCurva C in _Plotagem.Curvas)
                    C.LocalizarPontosMaximos = true;
            }
            
            // CalcularTodosTrechos selects CalcularTodos. With flags of 0, as the coefficient and
            // track bar handlers set, only Calcular runs.
            if ((_ProcessoCalculos & e_ProcessosCalculo.CalcularTodosTrechos) == e_ProcessosCalculo.CalcularTodosTrechos)
                _Plotagem.CalcularTodos();
            else
                _Plotagem.Calcular();
            _Calculando = false;
            // Resetar runs once at the end of every pass, after _Calculando has been cleared.
            _Plotagem.Resetar();
        }
        /// <summary>
        /// Edits a copy: each drug of the selected curve is cloned into DrogasTemp, and frmTabela
        /// edits that list. Only on OK is the curve's list replaced with clones of the edited
        /// entries and the curve flagged to search for its maximum points; Cancel leaves the curve
        /// untouched.
        /// </summary>
        private void bTabelaDrogas_Click(object sender, EventArgs e)
        {            

            frmTabela ft;
            List<clContracao.clDrogas> DrogasTemp=new List<clContracao.clDrogas>();
            foreach (clContracao.clDrogas C in _Plotagem.CurvaSelecionada.Drogas)
                DrogasTemp.Add(C.Clone());
            
            
            ft = new frmTabela(DrogasTemp);
            if (ft.ShowDialog() == DialogResult.OK)
            {
                _Plotagem.CurvaSelecionada.LocalizarPontosMaximos = true;
                this._Plotagem.CurvaSelecionada.Drogas.Clear();
                foreach (clContracao.clDrogas D in DrogasTemp)
                    _Plotagem.CurvaSelecionada.Drogas.Add(D.Clone());
                // Recalculates with whatever _ProcessoCalculos still holds from the previous run,
                // since this handler does not set it.
                this.Calcular();
            }                
            
        }
        /// <summary>
        /// All three sliders and up-down boxes follow the drug button's Enabled state, so
        /// coefficients can be edited only while a curve with an index above 0 is selected.
        /// </summary>
        private void bTabelaDrogas_EnabledChanged(object sender, EventArgs e)
        {
            tckbA.Enabled=nudA.Enabled=bTabelaDrogas.Enabled;
            tckbB.Enabled=nudC.Enabled=bTabelaDrogas.Enabled;
            tckbC.Enabled = nudB.Enabled = bTabelaDrogas.Enabled;
        }


        /// <summary>
        /// The slider and the box for each coefficient mirror each other. Moving the slider sets
        /// the box, whose ValueChanged then finds equal values and does nothing, so only this
        /// handler recalculates, with flags 0.
        /// </summary>
        private void tckbA_Scroll(object sender, EventArgs e)
        {
            if (nudA.Value != (decimal)tckbA.Value)
            {
                nudA.Value = (decimal)tckbA.Value;
                if (!Carregando)
                {
                    this._ProcessoCalculos = 0;
                    this.Calcular();
                }
            }
        }
        /// <summary>
        /// Same slider-to-box mirroring for coefficient B.
        /// </summary>
        private void tckbB_Scroll(object sender, EventArgs e)
        {
            if (nudB.Value != (decimal)tckbB.Value)
            {
                nudB.Value = (decimal)tckbB.Value;
                if (!_Carregando)
                {
                    this._ProcessoCalculos = 0;
                    this.Calcular();
                }
            }
        }
        /// <summary>
        /// Same slider-to-box mirroring for coefficient C.
        /// </summary>
        private void tckbC_Scroll(object sender, EventArgs e)
        {
            if (nudC.Value != (decimal)tckbC.Value)
            {
                nudC.Value = (decimal)tckbC.Value;
                if (!_Carregando)
                {
                    this._ProcessoCalculos = 0;
                    this.Calcular();
                }
            }
        }
        /// <summary>
        /// The designer wires both appearance track bars, length and smoothing, to this handler.
        /// Flags 0 are enough because Calculando reads both values anyway.
        /// </summary>
        private void tbComprimentoCurva_Scroll(object sender, EventArgs e)
        {
            this._ProcessoCalculos = 0;
            this.Calcular();
        }
        /// <summary>
        /// Box to slider: the decimal is truncated to int, so 12.75 sets 12. A programmatic
        /// TrackBar.Value change raises no Scroll event, so the mirroring stops here.
        /// </summary>
        private void nudA_ValueChanged(object sender, EventArgs e)
        {
            if ((decimal)tckbA.Value != nudA.Value)
            {
                tckbA.Value = (int)nudA.Value;
                if (!_Carregando)
                {
                    this._ProcessoCalculos = 0;
                    this.Calcular();
                }
            }
        }
        /// <summary>
        /// Same box-to-slider mirroring for coefficient B.
        /// </summary>
        private void nudB_ValueChanged(object sender, EventArgs e)
        {
            if ((decimal)tckbB.Value != nudB.Value)
            {
                tckbB.Value = (int)nudB.Value;
                if (!_Carregando)
                {
                    this._ProcessoCalculos = 0;
                    this.Calcular();
                }
            }
        }
        /// <summary>
        /// Same box-to-slider mirroring for coefficient C.
        /// </summary>
        private void nudC_ValueChanged(object sender, EventArgs e)
        {
            if ((decimal)tckbC.Value != nudC.Value)
            {
                tckbC.Value = (int)nudC.Value;
                if (!_Carregando)
                {
                    this._ProcessoCalculos = 0;
                    this.Calcular();
                }
            }
        }
        /// <summary>
        /// Only rbRelativa is wired to this handler, but checking Máxima unchecks Relativa and so
        /// fires it too. The control-curve group is enabled only for Relativa. When Relativa has no
        /// control reference yet, selecting index 0 starts the setup in
        /// cbReferenciaControle_SelectedIndexChanged, and the return leaves any calculation to that
        /// path.
        /// </summary>
        private void rbAbsolutaRelativa_CheckedChanged(object sender, EventArgs e)
        {
             if (!_Carregando)
            {
                _ProcessoCalculos = e_ProcessosCalculo.CalcularTodosTrechos;
                gbCurvaControle.Enabled = rbRelativa.Checked;
                if (rbRelativa.Checked)
                {
                    if (cbReferenciaControle.SelectedIndex < 0 && cbReferenciaControle.Items.Count > 0)
                    {
                        this.cbReferenciaControle.SelectedIndex = 0;
                        return;
                    }                    
                    Calcular();
                }
                else
                    Calcular();
            } 
        }

        //Combos dos calculos

        private void cReferencia_SelectedIndexChanged(object sender, EventArgs e)
        {
            // While loading, the reference is processed at once. Otherwise SelecionandoReferencia
            // is queued on the experiment form, and nothing happens when there is no analysis
            // item.
            if (_Carregando)
                SelecionandoReferencia();
            else
            {
                if (_ItemAnalise != null)
                    _ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(new frmExperimento.UsoGeralHandler(SelecionandoReferencia));
            }
        }
        /// <summary>
        /// Localiza o canal selecionado para plotagem, caso ele seja validado, ele será incluído criando uma curva no gráfico
        /// e calculando a atividade
        /// </summary>
        private void cCanal_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same loading/queue split for the main channel, ending in SelecionandoCanal.
            if (_Carregando)
                SelecionandoCanal();
            else
            {
                if (_ItemAnalise != null)
                    _ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(new frmExperimento.UsoGeralHandler(SelecionandoCanal));
            }
        }
        /// <summary>
        /// Clears the control curve and its channel list, then looks up the chosen name in the
        /// tree. A signal enables the channel combo and selects its first channel, which continues
        /// in cbCanalControle_SelectedIndexChanged. A node of exact type clMedia has no channels,
        /// so it goes to the plot with channel 0 and is calculated at once.
        /// </summary>
        private void cbReferenciaControle_SelectedIndexChanged(object sender, EventArgs e)
        {
            _CurvaControle = null;
            this.cbCanalControle.Items.Clear();
            TreeView TV = _ItemAnalise.TreeView;
            clTreeNode N = null;
            if (TV != null)
            {
                N = _ItemAnalise.SelecionarNode(TV.Nodes, cbReferenciaControle.Text);
                if (N != null)
                {
                    _CurvaControle = N;
                    if (N is ISinal)
                    {
                        cbCanalControle.Enabled = true;
                        List<int> Li = (N as ISinal).Canal;
                        foreach (int I in Li)
                            cbCanalControle.Items.Add(Idiomas.Idiomas.RetornaMensagem("canal", typeof(Gerais)) + " " + Convert.ToString(I));
                        if (cbCanalControle.Items.Count > 0)
                            cbCanalControle.SelectedIndex = 0;
                    }
                    else if (N.GetType() == typeof(clMedia))//Forçar fazer contração relativa atráves de uma média, caso não tenha canal(Usado quando não se tem o valor em data grid)
                    {
                        cbCanalControle.Enabled = false;
                        cbCanalControle.Text = "";
                        _Plotagem.SetCurvaControle(_CurvaControle, 0);
                        Calcular();
                    }
                }

            }

        }
        /// <summary>
        /// Same loading/queue split for the control channel, ending in SelecionandoCanalControle.
        /// </summary>
        private void cbCanalControle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_Carregando)
                SelecionandoCanalControle();
            else
            {
                if (_ItemAnalise != null)
                    _ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(new frmExperimento.UsoGeralHandler(SelecionandoCanalControle));
            }
        }
        /// <summary>
        /// Switching between contraction and relaxation searches for maximum points again and
        /// recalculates all segments. During construction, Calcular returns early because
        /// _Carregando is set.
        /// </summary>
        private void cmbContracaoRelaxamento_SelectedIndexChanged(object sender, EventArgs e)
        {
            _ProcessoCalculos = e_ProcessosCalculo.LocalizarPontosMaximosMinimos | e_ProcessosCalculo.CalcularTodosTrechos;
            Calcular();
        }

        /// <summary>
        /// Outside loading, the baseline update is queued on the experiment form; during loading it
        /// runs directly.
        /// </summary>
        private void cmbLinhaBasal_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!_Carregando)
                _ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(new frmExperimento.UsoGeralHandler(SetarLinhaBasal));
            else
                SetarLinhaBasal();
        }
        /// <summary>
        /// Toggling one curve per segment reprocesses the drugs and all segments: flags are cleared
        /// and then set to 0x2|0x4.
        /// </summary>
        private void chbCadaTrecho_CheckedChanged(object sender, EventArgs e)
        {
            _ProcessoCalculos = 0;
            _ProcessoCalculos |= e_ProcessosCalculo.CalcularTodosTrechos | e_ProcessosCalculo.ProcessarDrogas;
            this.Calcular();
        }
        /// <summary>
        /// The baseline combo is usable only while the checkbox is checked. The baseline is
        /// recomputed either way, because SetarLinhaBasal always ends with Calcular.
        /// </summary>
        private void chbLinhaBasal_CheckedChanged(object sender, EventArgs e)
        {
            cmbLinhaBasal.Enabled = chbLinhaBasal.Checked;
            if (!_Carregando)
                _ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(new frmExperimento.UsoGeralHandler(SetarLinhaBasal)); 
            else
                SetarLinhaBasal();
        }
        #endregion




        /// <summary>
        /// Clears the current reference and deselects the plot curve (-1), then looks up
        /// cReferencia's text in the tree. If the name does not resolve, _Referencia stays null and
        /// the channel list stays empty.
        /// </summary>
        private void SelecionandoReferencia()
        {
            _Referencia = null;
            _Plotagem.SelecionarCurva(-1);
            this.cCanal.Items.Clear();
            /*Localiza a curva ao qual se refere, e carrega todas as séries existentes nela*/
            TreeView Tv = _ItemAnalise.TreeView;
            clTreeNode N = null;
            if (Tv != null)
            {
                N = _ItemAnalise.SelecionarNode(Tv.Nodes, cReferencia.Text);
                if (N != null)
                {
                    _Referencia = N;
                    // GetType() == typeof(clMedia) matches that exact type only, not subclasses;
                    // such a reference has no channel to choose.
                    if (N.GetType() == typeof(clMedia))
                    {
                        this.cCanal.Enabled = false;
                        this.cCanal.Text = "";
                    }
                    else
                        this.cCanal.Enabled = true;
                }
            }
            if (_Referencia != null)
            {
                // A signal reference lists its channels, and selecting the first one continues in
                // cCanal_SelectedIndexChanged. An exact clMedia reference is handed straight to
                // the plot.
                if (_Referencia is ISinal)
                {
                    List<int> Li = (_Referencia as ISinal).Canal;
                    foreach (int I in Li)
                        cCanal.Items.Add(Idiomas.Idiomas.RetornaMensagem("canal", typeof(Gerais)) + " " + Convert.ToString(I));
                    if (cCanal.Items.Count > 0)
                        cCanal.SelectedIndex = 0;
                }
                else if (_Referencia.GetType() == typeof(clMedia))//Forçar fazer contração relativa atráves de uma média, caso não tenha canal(Usado quando não se tem o valor em data grid)
                {
                    _Plotagem.SetReferencia(_Referencia);
                }
            }
        }
        /// <summary>
        /// Applies the selected channel. The plot's channel is first reset to -1, so a reference
        /// that is not a signal leaves it at -1. For a signal, it sets the channel and the
        /// reference, tells the signal which graph index to show, and marks the item for plotting.
        /// </summary>
        private void SelecionandoCanal()
        {
            if (_ItemAnalise == null)
                return;
            pltContracao P = (pltContracao)_ItemAnalise._Plotagem;
            P.CanalSelecionado = -1;
            if ((_Referencia != null) && (_Referencia is ISinal))
            {
                P.CanalSelecionado = Canal;
                P.SetReferencia(_Referencia);
                (_Referencia as ISinal).SelecionarGrafico(this.cCanal.SelectedIndex);
                if(P!=null)
                    _ItemAnalise.Plotar = true;
                else
                    _ItemAnalise.Plotar = false;  
                // Recalculation is skipped during loading to avoid the double load. The exception
                // is an item that is configured but in error state, which is recalculated even
                // while loading.
                if ((!_Carregando)||((_ItemAnalise.Estatus == Constantes.Enumeracoes.e_EstatusCalculo.Erro)&&(_ItemAnalise.Configurado)))//Não vai calcular durante a carga pois todos os itens serão carregados duas vezes, colocando uma carga desnecessária
                {
                    this._ProcessoCalculos = 0;
                    this._ProcessoCalculos |= e_ProcessosCalculo.CalcularTodosTrechos;
                    this.Calcular();
                }
                // After the channel is applied, this item is passed to SetarPrincipalTemp on the
                // experiment form.
                ItemAnalise.FormularioExperimento.SetarPrincipalTemp(ItemAnalise);
            }
        }
        /// <summary>
        /// Needs a control curve and a selected channel. The plot then gets the control curve with
        /// the parsed channel number (CanalCurvaControle, 0 when unparsable), and all segments are
        /// recalculated.
        /// </summary>
        private void SelecionandoCanalControle()
        {
            if (_CurvaControle == null)
                return;
            if (cbCanalControle.SelectedIndex >= 0)
            {
                _Plotagem.SetCurvaControle(_CurvaControle, CanalCurvaControle);
                this._ProcessoCalculos = e_ProcessosCalculo.CalcularTodosTrechos;
                Calcular();
            }
        }
        private void SetarLinhaBasal()
        {
            // The flags 0x1|0x2 are set first, so the Calcular at the end searches for maxima and
            // recalculates every segment.
            this._ProcessoCalculos = e_ProcessosCalculo.LocalizarPontosMaximosMinimos | e_ProcessosCalculo.CalcularTodosTrechos;//Linha basal altera todos os cálculos, então vai ter de refazer todos
            // When checked, a range supplies FaixaUnica.ValorI and a total average supplies its
            // first result, or 0 when it has none. When unchecked, ValorBasal keeps its previous
            // value, and Calculando copies the unchecked box into UsarFaixaBasal.
            if (chbLinhaBasal.Checked)
            {
                clTreeNode N = _ItemAnalise.SelecionarNode(_ItemAnalise.TreeView.Nodes, cmbLinhaBasal.Text);
                if (N != null)
                {
                    if (N.GetType() == typeof(clFaixa))
                        _Plotagem.ValorBasal = (N as clFaixa).FaixaUnica.ValorI;
                    else if (N.GetType() == typeof(clMedia))
                        if ((N as clMedia).Resultados.Count > 0)
                            _Plotagem.ValorBasal = (float)(N as clMedia).Resultados[0];
                        else
                            _Plotagem.ValorBasal = 0.0f;
               }
            }
            // Runs whether or not the baseline is used, so unchecking it also triggers a full
            // recalculation.
            Calcular();
        }

        /// <summary>
        /// Outside loading, each check change queues a sync of all sigmoid check states; during
        /// loading nothing is applied.
        /// </summary>
        private void lvSigmoides_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            if (!_Carregando)
                _ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(new frmExperimento.UsoGeralHandler(MudarSigmoidesSelecionadas));
        }
        /// <summary>
        /// Copies each check state to the curve with the same index. Items beyond the curve count
        /// are ignored, and a curve is written only when its value differs.
        /// </summary>
        private void MudarSigmoidesSelecionadas()
        {
            for (int c = 0; c < lvSigmoides.Items.Count; c++)
            {
                if (c < _Plotagem.Curvas.Count)
                    if (_Plotagem.Curvas[c].PlotarCurvaComoResposta != lvSigmoides.Items[c].Checked)
                        _Plotagem.Curvas[c].PlotarCurvaComoResposta = lvSigmoides.Items[c].Checked;
            }
        }

        #region Eventos não Positivo


        /// <summary>
        /// Handlers are removed only when _Plotagem was set, which happens in ItemAnaliseSetado; a
        /// panel that never got an analysis item has nothing to remove.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The plot outlives this panel, so the handlers are detached to keep the plot from
            // calling into a disposed control.
            if ((disposing)&&(_Plotagem!=null))
            {
                _Plotagem.IndexChanged -= new pltContracao.IntGeralHandler(_Plotagem_IndexChanged);
                _Plotagem.DrogasProcessadas -= new pltContracao.GeralHanlder(_Plotagem_DrogasProcessadas);
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #region Designer
        private IContainer components;
        private CALTETEC.Controles.MenuLateral.ctrlMenuLateral mAdequacaoSigmoide;
        private ComboBox cReferencia;
        private Label label7;
        private ComboBox cCanal;
        private Label label5;
        private Button bTabelaDrogas;
        private TrackBar tckbC;
        private TrackBar tckbB;
        private TrackBar tckbA;
        private NumericUpDown nudC;
        private NumericUpDown nudB;
        private NumericUpDown nudA;
        private Label label4;
        private Label label3;
        private Label label1;
        private CALTETEC.Controles.MenuLateral.ctrlMenuLateral mConfiguracoes;
        private RadioButton rbContracaoMaxima;
        private RadioButton rbRelativa;
        private GroupBox gbCurvaControle;
        private ComboBox cbCanalControle;
        private ComboBox cbReferenciaControle;
        private Label label8;
        private Label label6;
        private TrackBar tbComprimentoCurva;
        private Label label9;
        private TrackBar tbSuavizacao;
        private Label label10;
        private CheckBox cbCadaTrecho;
        private ComboBox cmbContracaoRelaxamento;
        private CALTETEC.Controles.MenuLateral.ctrlMenuLateral mAparencia;
        private CheckBox chbLinhaBasal;
        private ComboBox cmbLinhaBasal;
        private ListView lvSigmoides;
        private ColumnHeader columnHeader1;

        /// <summary>
        /// Designer layout: the sigmoid fit, settings and appearance sections are ctrlMenuLateral
        /// panels docked at the top of panel2 beside mGeral, and each input is wired to its handler
        /// here. Both appearance track bars share tbComprimentoCurva_Scroll, and rbContracaoMaxima
        /// has no handler of its own. The coefficient sliders range from -100 to 200 and start at
        /// 200, disabled.
        /// </summary>
        private void InitializeComponent()
        {
            this.mAdequacaoSigmoide = new CALTETEC.Controles.MenuLateral.ctrlMenuLateral();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.nudC = new System.Windows.Forms.NumericUpDown();
            this.nudB = new System.Windows.Forms.NumericUpDown();
            this.nudA = new System.Windows.Forms.NumericUpDown();
            this.tckbC = new System.Windows.Forms.TrackBar();
            this.tckbB = new System.Windows.Forms.TrackBar();
            this.tckbA = new System.Windows.Forms.TrackBar();
            this.bTabelaDrogas = new System.Windows.Forms.Button();
            this.label7 = new System.Windows.Forms.Label();
            this.cReferencia = new System.Windows.Forms.ComboBox();
            this.cCanal = new System.Windows.Forms.ComboBox();
            this.label5 = new System.Windows.Forms.Label();
            this.mConfiguracoes = new CALTETEC.Controles.MenuLateral.ctrlMenuLateral();
            this.lvSigmoides = new System.Windows.Forms.ListView();
            this.columnHeader1 = ((System.Windows.Forms.ColumnHeader)(new System.Windows.Forms.ColumnHeader()));
            this.cmbLinhaBasal = new System.Windows.Forms.ComboBox();
            this.chbLinhaBasal = new System.Windows.Forms.CheckBox();
            this.cmbContracaoRelaxamento = new System.Windows.Forms.ComboBox();
            this.gbCurvaControle = new System.Windows.Forms.GroupBox();
            this.cbCanalControle = new System.Windows.Forms.ComboBox();
            this.cbReferenciaControle = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.rbRelativa = new System.Windows.Forms.RadioButton();
            this.rbContracaoMaxima = new System.Windows.Forms.RadioButton();
            this.cbCadaTrecho = new System.Windows.Forms.CheckBox();
            this.tbSuavizacao = new System.Windows.Forms.TrackBar();
            this.tbComprimentoCurva = new System.Windows.Forms.TrackBar();
            this.label10 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.mAparencia = new CALTETEC.Controles.MenuLateral.ctrlMenuLateral();
            this.panel2.SuspendLayout();
            this.mGeral.Painel.SuspendLayout();
            this.mGeral.SuspendLayout();
            this.mAdequacaoSigmoide.Painel.SuspendLayout();
            this.mAdequacaoSigmoide.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudA)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tckbC)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tckbB)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tckbA)).BeginInit();
            this.mConfiguracoes.Painel.SuspendLayout();
            this.mConfiguracoes.SuspendLayout();
            this.gbCurvaControle.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbSuavizacao)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbComprimentoCurva)).BeginInit();
            this.mAparencia.Painel.SuspendLayout();
            this.mAparencia.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.mAparencia);
            this.panel2.Controls.Add(this.mAdequacaoSigmoide);
            this.panel2.Controls.Add(this.mConfiguracoes);
            this.panel2.Size = new System.Drawing.Size(254, 566);
            this.panel2.Controls.SetChildIndex(this.mGeral, 0);
            this.panel2.Controls.SetChildIndex(this.mConfiguracoes, 0);
            this.panel2.Controls.SetChildIndex(this.mAdequacaoSigmoide, 0);
            this.panel2.Controls.SetChildIndex(this.mAparencia, 0);
            // 
            // mGeral
            // 
            this.mGeral.MaiorLargura = 94;
            this.mGeral.Painel.Controls.Add(this.cCanal);
            this.mGeral.Painel.Controls.Add(this.label5);
            this.mGeral.Painel.Controls.Add(this.cReferencia);
            this.mGeral.Painel.Controls.Add(this.label7);
            this.mGeral.Painel.Size = new System.Drawing.Size(233, 94);
            this.mGeral.Size = new System.Drawing.Size(233, 124);
            // 
            // tgNome
            // 
            this.tgNome.Location = new System.Drawing.Point(57, 8);
            this.tgNome.Size = new System.Drawing.Size(169, 22);
            // 
            // mAdequacaoSigmoide
            // 
            this.mAdequacaoSigmoide.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mAdequacaoSigmoide.BackColor2 = System.Drawing.Color.White;
            this.mAdequacaoSigmoide.Checked = false;
            this.mAdequacaoSigmoide.CorBordaDragOver = System.Drawing.Color.Gold;
            this.mAdequacaoSigmoide.CorBordaMouseCima = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.mAdequacaoSigmoide.CorDragOver = System.Drawing.Color.Khaki;
            this.mAdequacaoSigmoide.CorDragOver2 = System.Drawing.Color.White;
            this.mAdequacaoSigmoide.CorMouseCima = System.Drawing.Color.LightSteelBlue;
            this.mAdequacaoSigmoide.CorMouseCima2 = System.Drawing.Color.White;
            this.mAdequacaoSigmoide.Dock = System.Windows.Forms.DockStyle.Top;
            this.mAdequacaoSigmoide.Expandido = true;
            this.mAdequacaoSigmoide.Location = new System.Drawing.Point(0, 534);
            this.mAdequacaoSigmoide.MaiorLargura = 266;
            this.mAdequacaoSigmoide.Margin = new System.Windows.Forms.Padding(4);
            this.mAdequacaoSigmoide.MenorLargura = 27;
            this.mAdequacaoSigmoide.MostrarCheckBox = false;
            this.mAdequacaoSigmoide.MostrarSinal = true;
            this.mAdequacaoSigmoide.Name = "mAdequacaoSigmoide";
            // 
            // mAdequacaoSigmoide.Painel
            // 
            this.mAdequacaoSigmoide.Painel.AutoScroll = true;
            this.mAdequacaoSigmoide.Painel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mAdequacaoSigmoide.Painel.Controls.Add(this.label4);
            this.mAdequacaoSigmoide.Painel.Controls.Add(this.label3);
            this.mAdequacaoSigmoide.Painel.Controls.Add(this.label1);
            this.mAdequacaoSigmoide.Painel.Controls.Add(this.nudC);
            this.mAdequacaoSigmoide.Painel.Controls.Add(this.nudB);
            this.mAdequacaoSigmoide.Painel.Controls.Add(this.nudA);
            this.mAdequacaoSigmoide.Painel.Controls.Add(this.tckbC);
            this.mAdequacaoSigmoide.Painel.Controls.Add(this.tckbB);
            this.mAdequacaoSigmoide.Painel.Controls.Add(this.tckbA);
            this.mAdequacaoSigmoide.Painel.Controls.Add(this.bTabelaDrogas);
            this.mAdequacaoSigmoide.Painel.Location = new System.Drawing.Point(0, 30);
            this.mAdequacaoSigmoide.Painel.Margin = new System.Windows.Forms.Padding(4);
            this.mAdequacaoSigmoide.Painel.Name = "panel1";
            this.mAdequacaoSigmoide.Painel.Size = new System.Drawing.Size(233, 266);
            this.mAdequacaoSigmoide.Painel.TabIndex = 0;
            this.mAdequacaoSigmoide.Painel.Visible = false;
            this.mAdequacaoSigmoide.SelecaoSimples = true;
            this.mAdequacaoSigmoide.Size = new System.Drawing.Size(233, 296);
            this.mAdequacaoSigmoide.TabIndex = 2;
            this.mAdequacaoSigmoide.Text = "Adequação Sigmóide";
            this.mAdequacaoSigmoide.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label4.Location = new System.Drawing.Point(191, 32);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(17, 17);
            this.label4.TabIndex = 3;
            this.label4.Text = "C";
            // 
            // label3
            // 
            this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label3.Location = new System.Drawing.Point(120, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(17, 17);
            this.label3.TabIndex = 3;
            this.label3.Text = "B";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label1.Location = new System.Drawing.Point(13, 33);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(17, 17);
            this.label1.TabIndex = 3;
            this.label1.Text = "A";
            // 
            // nudC
            // 
            this.nudC.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nudC.DecimalPlaces = 2;
            this.nudC.Enabled = false;
            this.nudC.Location = new System.Drawing.Point(137, 233);
            this.nudC.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.nudC.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.nudC.Name = "nudC";
            this.nudC.Size = new System.Drawing.Size(90, 22);
            this.nudC.TabIndex = 2;
            this.nudC.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.nudC.ValueChanged += new System.EventHandler(this.nudC_ValueChanged);
            // 
            // nudB
            // 
            this.nudB.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nudB.DecimalPlaces = 2;
            this.nudB.Enabled = false;
            this.nudB.Location = new System.Drawing.Point(70, 233);
            this.nudB.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.nudB.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.nudB.Name = "nudB";
            this.nudB.Size = new System.Drawing.Size(92, 22);
            this.nudB.TabIndex = 2;
            this.nudB.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.nudB.ValueChanged += new System.EventHandler(this.nudB_ValueChanged);
            // 
            // nudA
            // 
            this.nudA.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nudA.DecimalPlaces = 2;
            this.nudA.Enabled = false;
            this.nudA.Location = new System.Drawing.Point(5, 233);
            this.nudA.Maximum = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.nudA.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.nudA.Name = "nudA";
            this.nudA.Size = new System.Drawing.Size(90, 22);
            this.nudA.TabIndex = 2;
            this.nudA.Value = new decimal(new int[] {
            200,
            0,
            0,
            0});
            this.nudA.ValueChanged += new System.EventHandler(this.nudA_ValueChanged);
            // 
            // tckbC
            // 
            this.tckbC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tckbC.Enabled = false;
            this.tckbC.Location = new System.Drawing.Point(181, 49);
            this.tckbC.Maximum = 200;
            this.tckbC.Minimum = -100;
            this.tckbC.Name = "tckbC";
            this.tckbC.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tckbC.Size = new System.Drawing.Size(56, 178);
            this.tckbC.TabIndex = 1;
            this.tckbC.Value = 200;
            this.tckbC.Scroll += new System.EventHandler(this.tckbC_Scroll);
            // 
            // tckbB
            // 
            this.tckbB.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.tckbB.Enabled = false;
            this.tckbB.Location = new System.Drawing.Point(109, 49);
            this.tckbB.Maximum = 200;
            this.tckbB.Minimum = -100;
            this.tckbB.Name = "tckbB";
            this.tckbB.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tckbB.Size = new System.Drawing.Size(56, 178);
            this.tckbB.TabIndex = 1;
            this.tckbB.Value = 200;
            this.tckbB.Scroll += new System.EventHandler(this.tckbB_Scroll);
            // 
            // tckbA
            // 
            this.tckbA.Enabled = false;
            this.tckbA.Location = new System.Drawing.Point(6, 49);
            this.tckbA.Maximum = 200;
            this.tckbA.Minimum = -100;
            this.tckbA.Name = "tckbA";
            this.tckbA.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.tckbA.Size = new System.Drawing.Size(56, 178);
            this.tckbA.TabIndex = 1;
            this.tckbA.Value = 200;
            this.tckbA.Scroll += new System.EventHandler(this.tckbA_Scroll);
            // 
            // bTabelaDrogas
            // 
            this.bTabelaDrogas.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.bTabelaDrogas.Location = new System.Drawing.Point(5, 6);
            this.bTabelaDrogas.Name = "bTabelaDrogas";
            this.bTabelaDrogas.Size = new System.Drawing.Size(219, 23);
            this.bTabelaDrogas.TabIndex = 0;
            this.bTabelaDrogas.Text = "Tabela de drogas";
            this.bTabelaDrogas.UseVisualStyleBackColor = true;
            this.bTabelaDrogas.Click += new System.EventHandler(this.bTabelaDrogas_Click);
            this.bTabelaDrogas.EnabledChanged += new System.EventHandler(this.bTabelaDrogas_EnabledChanged);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label7.Location = new System.Drawing.Point(2, 37);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(81, 17);
            this.label7.TabIndex = 0;
            this.label7.Text = "Referência:";
            // 
            // cReferencia
            // 
            this.cReferencia.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cReferencia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cReferencia.FormattingEnabled = true;
            this.cReferencia.Location = new System.Drawing.Point(89, 34);
            this.cReferencia.Name = "cReferencia";
            this.cReferencia.Size = new System.Drawing.Size(138, 24);
            this.cReferencia.TabIndex = 5;
            this.cReferencia.SelectedIndexChanged += new System.EventHandler(this.cReferencia_SelectedIndexChanged);
            // 
            // cCanal
            // 
            this.cCanal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cCanal.FormattingEnabled = true;
            this.cCanal.Location = new System.Drawing.Point(89, 61);
            this.cCanal.Name = "cCanal";
            this.cCanal.Size = new System.Drawing.Size(138, 24);
            this.cCanal.TabIndex = 12;
            this.cCanal.SelectedIndexChanged += new System.EventHandler(this.cCanal_SelectedIndexChanged);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label5.Location = new System.Drawing.Point(3, 64);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(48, 17);
            this.label5.TabIndex = 13;
            this.label5.Text = "Canal:";
            // 
            // mConfiguracoes
            // 
            this.mConfiguracoes.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mConfiguracoes.BackColor2 = System.Drawing.Color.White;
            this.mConfiguracoes.Checked = false;
            this.mConfiguracoes.CorBordaDragOver = System.Drawing.Color.Gold;
            this.mConfiguracoes.CorBordaMouseCima = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.mConfiguracoes.CorDragOver = System.Drawing.Color.Khaki;
            this.mConfiguracoes.CorDragOver2 = System.Drawing.Color.White;
            this.mConfiguracoes.CorMouseCima = System.Drawing.Color.LightSteelBlue;
            this.mConfiguracoes.CorMouseCima2 = System.Drawing.Color.White;
            this.mConfiguracoes.Dock = System.Windows.Forms.DockStyle.Top;
            this.mConfiguracoes.Expandido = true;
            this.mConfiguracoes.Location = new System.Drawing.Point(0, 124);
            this.mConfiguracoes.MaiorLargura = 380;
            this.mConfiguracoes.Margin = new System.Windows.Forms.Padding(4);
            this.mConfiguracoes.MenorLargura = 27;
            this.mConfiguracoes.MostrarCheckBox = false;
            this.mConfiguracoes.MostrarSinal = true;
            this.mConfiguracoes.Name = "mConfiguracoes";
            // 
            // mConfiguracoes.Painel
            // 
            this.mConfiguracoes.Painel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mConfiguracoes.Painel.Controls.Add(this.lvSigmoides);
            this.mConfiguracoes.Painel.Controls.Add(this.cmbLinhaBasal);
            this.mConfiguracoes.Painel.Controls.Add(this.chbLinhaBasal);
            this.mConfiguracoes.Painel.Controls.Add(this.cmbContracaoRelaxamento);
            this.mConfiguracoes.Painel.Controls.Add(this.gbCurvaControle);
            this.mConfiguracoes.Painel.Controls.Add(this.rbRelativa);
            this.mConfiguracoes.Painel.Controls.Add(this.rbContracaoMaxima);
            this.mConfiguracoes.Painel.Controls.Add(this.cbCadaTrecho);
            this.mConfiguracoes.Painel.Location = new System.Drawing.Point(0, 30);
            this.mConfiguracoes.Painel.Margin = new System.Windows.Forms.Padding(4);
            this.mConfiguracoes.Painel.Name = "panel1";
            this.mConfiguracoes.Painel.Size = new System.Drawing.Size(233, 380);
            this.mConfiguracoes.Painel.TabIndex = 0;
            this.mConfiguracoes.Painel.Visible = false;
            this.mConfiguracoes.SelecaoSimples = false;
            this.mConfiguracoes.Size = new System.Drawing.Size(233, 410);
            this.mConfiguracoes.TabIndex = 3;
            this.mConfiguracoes.Text = "Configurações";
            this.mConfiguracoes.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // lvSigmoides
            // 
            this.lvSigmoides.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lvSigmoides.CheckBoxes = true;
            this.lvSigmoides.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1});
            this.lvSigmoides.Location = new System.Drawing.Point(5, 213);
            this.lvSigmoides.Name = "lvSigmoides";
            this.lvSigmoides.Size = new System.Drawing.Size(222, 159);
            this.lvSigmoides.TabIndex = 18;
            this.lvSigmoides.UseCompatibleStateImageBehavior = false;
            this.lvSigmoides.View = System.Windows.Forms.View.Details;
            this.lvSigmoides.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.lvSigmoides_ItemChecked);
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Sigmóides";
            this.columnHeader1.Width = 146;
            // 
            // cmbLinhaBasal
            // 
            this.cmbLinhaBasal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbLinhaBasal.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbLinhaBasal.FormattingEnabled = true;
            this.cmbLinhaBasal.Location = new System.Drawing.Point(5, 186);
            this.cmbLinhaBasal.Name = "cmbLinhaBasal";
            this.cmbLinhaBasal.Size = new System.Drawing.Size(222, 24);
            this.cmbLinhaBasal.TabIndex = 17;
            this.cmbLinhaBasal.SelectedIndexChanged += new System.EventHandler(this.cmbLinhaBasal_SelectedIndexChanged);
            // 
            // chbLinhaBasal
            // 
            this.chbLinhaBasal.AutoSize = true;
            this.chbLinhaBasal.ForeColor = System.Drawing.Color.LemonChiffon;
            this.chbLinhaBasal.Location = new System.Drawing.Point(5, 163);
            this.chbLinhaBasal.Name = "chbLinhaBasal";
            this.chbLinhaBasal.Size = new System.Drawing.Size(103, 21);
            this.chbLinhaBasal.TabIndex = 16;
            this.chbLinhaBasal.Text = "Linha basal";
            this.chbLinhaBasal.UseVisualStyleBackColor = true;
            this.chbLinhaBasal.CheckedChanged += new System.EventHandler(this.chbLinhaBasal_CheckedChanged);
            // 
            // cmbContracaoRelaxamento
            // 
            this.cmbContracaoRelaxamento.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbContracaoRelaxamento.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbContracaoRelaxamento.FormattingEnabled = true;
            this.cmbContracaoRelaxamento.Location = new System.Drawing.Point(5, 6);
            this.cmbContracaoRelaxamento.Name = "cmbContracaoRelaxamento";
            this.cmbContracaoRelaxamento.Size = new System.Drawing.Size(222, 24);
            this.cmbContracaoRelaxamento.Sorted = true;
            this.cmbContracaoRelaxamento.TabIndex = 15;
            this.cmbContracaoRelaxamento.SelectedIndexChanged += new System.EventHandler(this.cmbContracaoRelaxamento_SelectedIndexChanged);
            // 
            // gbCurvaControle
            // 
            this.gbCurvaControle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbCurvaControle.Controls.Add(this.cbCanalControle);
            this.gbCurvaControle.Controls.Add(this.cbReferenciaControle);
            this.gbCurvaControle.Controls.Add(this.label8);
            this.gbCurvaControle.Controls.Add(this.label6);
            this.gbCurvaControle.Enabled = false;
            this.gbCurvaControle.ForeColor = System.Drawing.Color.LemonChiffon;
            this.gbCurvaControle.Location = new System.Drawing.Point(6, 79);
            this.gbCurvaControle.Name = "gbCurvaControle";
            this.gbCurvaControle.Size = new System.Drawing.Size(221, 78);
            this.gbCurvaControle.TabIndex = 1;
            this.gbCurvaControle.TabStop = false;
            this.gbCurvaControle.Text = "Curva controle";
            // 
            // cbCanalControle
            // 
            this.cbCanalControle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbCanalControle.FormattingEnabled = true;
            this.cbCanalControle.Location = new System.Drawing.Point(93, 46);
            this.cbCanalControle.Name = "cbCanalControle";
            this.cbCanalControle.Size = new System.Drawing.Size(115, 24);
            this.cbCanalControle.TabIndex = 12;
            this.cbCanalControle.SelectedIndexChanged += new System.EventHandler(this.cbCanalControle_SelectedIndexChanged);
            // 
            // cbReferenciaControle
            // 
            this.cbReferenciaControle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cbReferenciaControle.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbReferenciaControle.FormattingEnabled = true;
            this.cbReferenciaControle.Location = new System.Drawing.Point(93, 19);
            this.cbReferenciaControle.Name = "cbReferenciaControle";
            this.cbReferenciaControle.Size = new System.Drawing.Size(115, 24);
            this.cbReferenciaControle.TabIndex = 5;
            this.cbReferenciaControle.SelectedIndexChanged += new System.EventHandler(this.cbReferenciaControle_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label8.Location = new System.Drawing.Point(6, 49);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(48, 17);
            this.label8.TabIndex = 13;
            this.label8.Text = "Canal:";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label6.Location = new System.Drawing.Point(6, 22);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(81, 17);
            this.label6.TabIndex = 0;
            this.label6.Text = "Referência:";
            // 
            // rbRelativa
            // 
            this.rbRelativa.AutoSize = true;
            this.rbRelativa.ForeColor = System.Drawing.Color.LemonChiffon;
            this.rbRelativa.Location = new System.Drawing.Point(88, 56);
            this.rbRelativa.Name = "rbRelativa";
            this.rbRelativa.Size = new System.Drawing.Size(80, 21);
            this.rbRelativa.TabIndex = 0;
            this.rbRelativa.Text = "Relativa";
            this.rbRelativa.UseVisualStyleBackColor = true;
            this.rbRelativa.CheckedChanged += new System.EventHandler(this.rbAbsolutaRelativa_CheckedChanged);
            // 
            // rbContracaoMaxima
            // 
            this.rbContracaoMaxima.AutoSize = true;
            this.rbContracaoMaxima.Checked = true;
            this.rbContracaoMaxima.ForeColor = System.Drawing.Color.LemonChiffon;
            this.rbContracaoMaxima.Location = new System.Drawing.Point(6, 56);
            this.rbContracaoMaxima.Name = "rbContracaoMaxima";
            this.rbContracaoMaxima.Size = new System.Drawing.Size(76, 21);
            this.rbContracaoMaxima.TabIndex = 0;
            this.rbContracaoMaxima.TabStop = true;
            this.rbContracaoMaxima.Text = "Máxima";
            this.rbContracaoMaxima.UseVisualStyleBackColor = true;
            // 
            // cbCadaTrecho
            // 
            this.cbCadaTrecho.AutoSize = true;
            this.cbCadaTrecho.ForeColor = System.Drawing.Color.LemonChiffon;
            this.cbCadaTrecho.Location = new System.Drawing.Point(6, 33);
            this.cbCadaTrecho.Name = "cbCadaTrecho";
            this.cbCadaTrecho.Size = new System.Drawing.Size(222, 21);
            this.cbCadaTrecho.TabIndex = 14;
            this.cbCadaTrecho.Text = "Cada trecho possui uma curva";
            this.cbCadaTrecho.UseVisualStyleBackColor = true;
            this.cbCadaTrecho.CheckedChanged += new System.EventHandler(this.chbCadaTrecho_CheckedChanged);
            // 
            // tbSuavizacao
            // 
            this.tbSuavizacao.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbSuavizacao.Location = new System.Drawing.Point(4, 91);
            this.tbSuavizacao.Maximum = 1000;
            this.tbSuavizacao.Name = "tbSuavizacao";
            this.tbSuavizacao.Size = new System.Drawing.Size(118, 56);
            this.tbSuavizacao.TabIndex = 2;
            this.tbSuavizacao.Value = 500;
            this.tbSuavizacao.Scroll += new System.EventHandler(this.tbComprimentoCurva_Scroll);
            // 
            // tbComprimentoCurva
            // 
            this.tbComprimentoCurva.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbComprimentoCurva.Location = new System.Drawing.Point(4, 27);
            this.tbComprimentoCurva.Maximum = 100;
            this.tbComprimentoCurva.Name = "tbComprimentoCurva";
            this.tbComprimentoCurva.Size = new System.Drawing.Size(118, 56);
            this.tbComprimentoCurva.TabIndex = 2;
            this.tbComprimentoCurva.Scroll += new System.EventHandler(this.tbComprimentoCurva_Scroll);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Enabled = false;
            this.label10.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label10.Location = new System.Drawing.Point(2, 75);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(85, 17);
            this.label10.TabIndex = 0;
            this.label10.Text = "Suavização:";
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Enabled = false;
            this.label9.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label9.Location = new System.Drawing.Point(2, 11);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(134, 17);
            this.label9.TabIndex = 0;
            this.label9.Text = "Comprimento curva:";
            // 
            // mAparencia
            // 
            this.mAparencia.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mAparencia.BackColor2 = System.Drawing.Color.White;
            this.mAparencia.Checked = false;
            this.mAparencia.CorBordaDragOver = System.Drawing.Color.Gold;
            this.mAparencia.CorBordaMouseCima = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.mAparencia.CorDragOver = System.Drawing.Color.Khaki;
            this.mAparencia.CorDragOver2 = System.Drawing.Color.White;
            this.mAparencia.CorMouseCima = System.Drawing.Color.LightSteelBlue;
            this.mAparencia.CorMouseCima2 = System.Drawing.Color.White;
            this.mAparencia.Dock = System.Windows.Forms.DockStyle.Top;
            this.mAparencia.Expandido = false;
            this.mAparencia.Location = new System.Drawing.Point(0, 830);
            this.mAparencia.MaiorLargura = 139;
            this.mAparencia.Margin = new System.Windows.Forms.Padding(4);
            this.mAparencia.MenorLargura = 27;
            this.mAparencia.MostrarCheckBox = false;
            this.mAparencia.MostrarSinal = true;
            this.mAparencia.Name = "mAparencia";
            // 
            // mAparencia.Painel
            // 
            this.mAparencia.Painel.AutoScroll = true;
            this.mAparencia.Painel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mAparencia.Painel.Controls.Add(this.label9);
            this.mAparencia.Painel.Controls.Add(this.tbSuavizacao);
            this.mAparencia.Painel.Controls.Add(this.label10);
            this.mAparencia.Painel.Controls.Add(this.tbComprimentoCurva);
            this.mAparencia.Painel.Location = new System.Drawing.Point(0, 30);
            this.mAparencia.Painel.Margin = new System.Windows.Forms.Padding(4);
            this.mAparencia.Painel.Name = "panel1";
            this.mAparencia.Painel.Size = new System.Drawing.Size(233, 139);
            this.mAparencia.Painel.TabIndex = 0;
            this.mAparencia.Painel.Visible = false;
            this.mAparencia.SelecaoSimples = false;
            this.mAparencia.Size = new System.Drawing.Size(233, 27);
            this.mAparencia.TabIndex = 4;
            this.mAparencia.Text = "Aparência";
            this.mAparencia.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // ctrlContracao
            // 
            this.Name = "ctrlContracao";
            this.Size = new System.Drawing.Size(254, 626);
            this.panel2.ResumeLayout(false);
            this.mGeral.Painel.ResumeLayout(false);
            this.mGeral.Painel.PerformLayout();
            this.mGeral.ResumeLayout(false);
            this.mGeral.PerformLayout();
            this.mAdequacaoSigmoide.Painel.ResumeLayout(false);
            this.mAdequacaoSigmoide.Painel.PerformLayout();
            this.mAdequacaoSigmoide.ResumeLayout(false);
            this.mAdequacaoSigmoide.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudA)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tckbC)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tckbB)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tckbA)).EndInit();
            this.mConfiguracoes.Painel.ResumeLayout(false);
            this.mConfiguracoes.Painel.PerformLayout();
            this.mConfiguracoes.ResumeLayout(false);
            this.mConfiguracoes.PerformLayout();
            this.gbCurvaControle.ResumeLayout(false);
            this.gbCurvaControle.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tbSuavizacao)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tbComprimentoCurva)).EndInit();
            this.mAparencia.Painel.ResumeLayout(false);
            this.mAparencia.Painel.PerformLayout();
            this.mAparencia.ResumeLayout(false);
            this.mAparencia.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }
    #endregion
}
