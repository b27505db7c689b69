/*
 * A WinForms panel that configures a range calculation drawn by a pltFaixa plot. The user picks a
 * reference signal and a channel, then either one value (single segment) or start and end
 * time/value pairs (multiple segments). Choosing a reference subscribes to its GraficoChanged
 * event and refills the channel list. Choosing a channel hands that channel's signal to the plot
 * and turns plotting on or off. In the other direction, the plot raises AtualizarValor, which
 * writes into nudValorU; the _Atualizando flag stops that write from being sent back to the plot.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using CALTETEC.Constantes.Idiomas;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Interfaces;

namespace CALTETEC.Classes.Calculos.Basicos.Faixa
{
    internal class ctrlFaixa : ctrlBase
    {
        #region declarações

        /// <summary>
        /// Re-entrancy guard for the two menu check handlers: setting Checked on one menu raises
        /// CheckChanged on the other, and this flag makes that nested call return early.
        /// </summary>
        private bool _Selecionando;
        /// <summary>
        /// Range whose plot is subscribed for AtualizarValor; replaced by the three-argument
        /// constructor and released in Dispose.
        /// </summary>
        private clFaixa _Faixa;
        /// <summary>
        /// Current reference signal; its GraficoChanged is subscribed only while it is held here,
        /// and unsubscribed when it is replaced or on Dispose.
        /// </summary>
        private ISinal _ExperimentoReferencia;
        private Type[] _Tipos;
        /// <summary>
        /// Snapshot of the range's _SeguimentoUnico taken when the control wraps an existing
        /// clFaixa.
        /// </summary>
        internal bool _UnicoSeguimentoTemp;
        /// <summary>
        /// True only while SetValorUnico writes nudValorU, so nudValorU_ValueChanged skips pushing
        /// that same value back to the plot.
        /// </summary>
        private bool _Atualizando;

        #endregion
        #region construtores

        public ctrlFaixa()
        {
            InitializeComponent();
            _Faixa = new clFaixa();
            _Nome = "";
            tgNome.Text = "";
            // NumericUpDown throws when Value falls outside Minimum..Maximum, so the range is
            // widened to accept whatever the plot reports.
            nudValorU.Maximum = decimal.MaxValue;
            nudValorU.Minimum = decimal.MinValue;
        }

        /// <summary>
        /// Keeps the name in both the label and the _Nome field.
        /// </summary>
        public ctrlFaixa(string Nome, Formularios.frmPrincipal FormularioPrincipal) : this()
        {
            tgNome.Text = Nome;
            _Nome = Nome;
            _Formulario = FormularioPrincipal;
        }

        /// <summary>
        /// Subscribes to the plot's AtualizarValor and seeds the numeric box with the single
        /// range's ValorI before restoring the segment mode.
        /// </summary>
        public ctrlFaixa(string Nome, Formularios.frmPrincipal FormularioPrincipal, clFaixa Faixa) : this(Nome, FormularioPrincipal)
        {
            _Faixa = Faixa;
            if (_Faixa != null && _Faixa._Plotagem != null)
            {
                ((CALTETEC.Classes.Calculos.Basicos.Faixa.pltFaixa)_Faixa._Plotagem).AtualizarValor += new CALTETEC.Classes.Calculos.Basicos.Faixa.pltFaixa.AtualizarValorHandler(this.ctrlFaixa_AtualizarValor);
                this.SetValorUnico(_Faixa._FaixaUnica.ValorI);
            }
            this.SeguimentoUnico = Faixa._SeguimentoUnico;
            _UnicoSeguimentoTemp = Faixa._SeguimentoUnico;
        }

        #endregion

        #region propriedades

        /// <summary>
        /// The setter only checks one menu; the CheckChanged handlers uncheck the other. Setting
        /// false goes through the multiple-segment handler, which also starts a new range on the
        /// plot.
        /// </summary>
        public bool SeguimentoUnico
        {
            get
            {
                return mUnicoSegmento.Checked;
            }
            set
            {
                if (value)
                    mUnicoSegmento.Checked = true;
                else
                    mMultiplosSegmentos.Checked = true;
            }
        }

        public clFaixa.s_Faixa FaixaUnica
        {
            get
            {
                return _Faixa.FaixaUnica;
            }
        }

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

        /// <summary>
        /// An out-of-range index falls back to the first item (3 items, value 5 gives 0). With no
        /// items, the selection is left unchanged.
        /// </summary>
        public int IndexCanalSelecionado
        {
            get
            {
                return cCanal.SelectedIndex;
            }
            set
            {
                if (value < cCanal.Items.Count)
                    cCanal.SelectedIndex = value;
                else if (cCanal.Items.Count > 0)
                    cCanal.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Text "&lt;localized canal word&gt; 2" becomes "2" once the word is removed and the text
        /// trimmed, so the result is 2. Any parse failure returns 0; the setter writes the same
        /// format.
        /// </summary>
        public int Canal
        {
            get
            {
                try
                {
                    string Canal = cCanal.Text.Replace(Idiomas.RetornaMensagem("canal", typeof(Constantes.Gerais)), "").Trim();
                    return (int.Parse(Canal));
                }
                catch { }
                return (0);
            }
            set
            {
                string Canal = (Idiomas.RetornaMensagem("canal", typeof(Constantes.Gerais)) + " " + value.ToString());
                cCanal.Text = Canal;
            }
        }

        #endregion

        #region eventos

        #region menuLateral

        /// <summary>
        /// Keeps exactly one mode checked: checking single unchecks multiple, and unchecking single
        /// while multiple is also unchecked re-checks single.
        /// </summary>
        private void mUnicoSeguimento_CheckChanged(Controles.MenuLateral.ctrlMenuLateral MenuLateral, bool Checked)
        {
            if (!_Carregando)
            {
                if (_Selecionando)
                    return;
                _Selecionando = true;
                if (Checked)
                    mMultiplosSegmentos.Checked = false;
                else if (!mMultiplosSegmentos.Checked)
                    mUnicoSegmento.Checked = true;
                _Selecionando = false;
            }
        }

        /// <summary>
        /// Same exclusion as the single-segment handler. Every call that passes the guard, with
        /// Checked true or false, then starts a new range on the plot and enables the four
        /// time/value fields.
        /// </summary>
        private void mMultiplosSeguimentos_CheckChanged(Controles.MenuLateral.ctrlMenuLateral MenuLateral, bool Checked)
        {
            if (_Selecionando || _Carregando)
                return;
            _Selecionando = true;
            if (Checked)
                mUnicoSegmento.Checked = false;
            else if (!mUnicoSegmento.Checked)
                mMultiplosSegmentos.Checked = true;
            _Selecionando = false;
            ((CALTETEC.Classes.Calculos.Basicos.Faixa.pltFaixa)_ItemAnalise._Plotagem).NovaFaixa();
            tTempoInicial.Enabled = tTempoFinal.Enabled = tValorInicial.Enabled = tValorFinal.Enabled = true;
            tTempoInicial.Focus();
        }

        #endregion
        #region plotagem

        /// <summary>
        /// Invoke runs the update on the control's UI thread. The Horizontal format shows e.Valor;
        /// any other format shows e.Tempo.
        /// </summary>
        private void ctrlFaixa_AtualizarValor(object sender, pltFaixa.EventoAtualizar e)
        {
            if (e.Tipo == Constantes.Enumeracoes.e_FormatoCalculoFaixa.Horizontal)
                this.Invoke(new TextoGeralHandler(this.SetValorUnico), e.Valor);
            else
                this.Invoke(new TextoGeralHandler(this.SetValorUnico), e.Tempo);
        }

        #endregion

        #region botoesGerais

        /// <summary>
        /// Casts the float to decimal and raises _Atualizando around the write so the ValueChanged
        /// echo is ignored.
        /// </summary>
        private void SetValorUnico(float Valor)
        {
            _Atualizando = true;
            nudValorU.Value = (decimal)Valor;
            nudValorU.Refresh();
            _Atualizando = false;
        }

        /// <summary>
        /// bConcluir is enabled only while one of the four time/value boxes has focus.
        /// </summary>
        private void Tempo_Valor_Leave(object sender, EventArgs e)
        {
            bConcluir.Enabled = false;
        }

        private void Tempo_Valor_Enter(object sender, EventArgs e)
        {
            bConcluir.Enabled = true;
        }

        /// <summary>
        /// ValorInicial true targets the initial fields and false the final ones; the same rule
        /// holds for SetTempo and SetValorSeguimento.
        /// </summary>
        internal void SetValor(string Valor, bool ValorInicial)
        {
            if (ValorInicial)
                tValorInicial.Text = Valor;
            else
                tValorFinal.Text = Valor;
        }

        internal void SetTempo(string Tempo, bool ValorInicial)
        {
            if (ValorInicial)
                tTempoInicial.Text = Tempo;
            else
                tTempoFinal.Text = Tempo;
        }

        /// <summary>
        /// X goes to the time box and Y to the value box of the chosen end.
        /// </summary>
        internal void SetValorSeguimento(string ValorX, string ValorY, bool ValorInicial)
        {
            if (ValorInicial)
            {
                tTempoInicial.Text = ValorX;
                tValorInicial.Text = ValorY;
            }
            else
            {
                tTempoFinal.Text = ValorX;
                tValorFinal.Text = ValorY;
            }
        }

        /// <summary>
        /// Only user edits reach the plot; writes made by SetValorUnico are filtered out by
        /// _Atualizando.
        /// </summary>
        private void nudValorU_ValueChanged(object sender, EventArgs e)
        {
            if (!_Atualizando)
            {
                pltFaixa Plotagem = (pltFaixa)_ItemAnalise._Plotagem;
                Plotagem.SetValue((float)nudValorU.Value);
            }
        }

        #endregion

        #region combo box

        /// <summary>
        /// The work is queued on the experiment form instead of running inline.
        /// </summary>
        private void cCanal_SelectedIndexChanged(object sender, EventArgs e)
        {
            _ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(SelecionandoCanal);
        }

        private void cReferencia_SelectedIndexChanged(object sender, EventArgs e)
        {
            _ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(SelecionandoReferencia);
        }

        /// <summary>
        /// An empty reference text selects the last item and returns; that selection raises
        /// SelectedIndexChanged, which queues this method again with a name. The method then swaps
        /// the GraficoChanged subscription, resolves the node by name and rebuilds the channel
        /// list. Selecting channel 0 queues SelecionandoCanal. If no node is found, the channel
        /// list stays empty.
        /// </summary>
        private void SelecionandoReferencia()
        {
            TreeView TreeView = _ItemAnalise.TreeView;
            if (TreeView != null)
            {
                if (cReferencia.Text == "" || cReferencia.Text == null)
                {
                    if (cReferencia.Items.Count > 0)
                    {
                        cReferencia.SelectedIndex = (cReferencia.Items.Count - 1);
                        return;
                    }
                }
                if (_ExperimentoReferencia != null)
                {
                    _ExperimentoReferencia.GraficoChanged -= _ExperimentoReferencia_GraficoChanged;
                    _ExperimentoReferencia = null;
                }
                _ExperimentoReferencia = (ISinal)_ItemAnalise.SelecionarNode(TreeView.Nodes, cReferencia.Text);
                cCanal.Items.Clear();
                if (_ExperimentoReferencia != null)
                {
                    _ExperimentoReferencia.GraficoChanged += _ExperimentoReferencia_GraficoChanged;
                    List<int> Canal = _ExperimentoReferencia.Canal;
                    foreach (int i in Canal)
                    {
                        cCanal.Items.Add(Idiomas.RetornaMensagem("canal", typeof(Constantes.Gerais)) + " " + Convert.ToString(i));
                    }
                    if (cCanal.Items.Count > 0)
                        cCanal.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Sends the selected channel's signal to the plot and tells the reference to select the
        /// same graph, which can raise GraficoChanged back into this control. Plotting is enabled,
        /// and the plot's control set as the temporary principal, only when the plot ends up with a
        /// non-null Referencia.
        /// </summary>
        private void SelecionandoCanal()
        {
            if (_ExperimentoReferencia != null && !_Carregando)
            {
                pltFaixa Plotagem = (pltFaixa)_ItemAnalise._Plotagem;
                Plotagem.SetReferencia(_ExperimentoReferencia.RetornarSinal(cCanal.SelectedIndex));
                Plotagem.IndexCanalReferencia = cCanal.SelectedIndex;
                _ExperimentoReferencia.SelecionarGrafico(cCanal.SelectedIndex);
                if (Plotagem.Referencia != null)
                {
                    _ItemAnalise.Plotar = true;
                    _ItemAnalise.FormularioExperimento.SetarPrincipalTemp(Plotagem.Referencia.ControleBase);
                }
                else
                    _ItemAnalise.Plotar = false;
            }
        }

        #endregion

        /// <summary>
        /// Fills the reference list with compatible signal names found in the tree and selects the
        /// last one, which starts the reference/channel chain.
        /// </summary>
        protected override void ItemAnaliseSetado()
        {
            if (_ItemAnalise != null)
            {
                TreeView t = _ItemAnalise.TreeView;
                if (t != null)
                {
                    string[] Nomes = new string[0];
                    this.LocalizarCompativeisImplementaSinal(ref Nomes, t.Nodes);
                    foreach (string item in Nomes)
                    {
                        cReferencia.Items.Add(item);
                    }
                    if (Nomes.Length > 0)
                    {
                        cReferencia.SelectedIndex = cReferencia.Items.Count - 1;
                    }
                }
            }
        }

        /// <summary>
        /// Keeps the channel combo in step with the reference's graph; the inequality check stops a
        /// loop with SelecionandoCanal.
        /// </summary>
        private void _ExperimentoReferencia_GraficoChanged(int Index)
        {
            if (Index != cCanal.SelectedIndex)
                cCanal.SelectedIndex = Index;
        }

        /// <summary>
        /// Disables and empties the four time/value fields and the range list.
        /// </summary>
        internal void SetFaixa()
        {
            tTempoFinal.Enabled = tTempoInicial.Enabled = tValorFinal.Enabled = tValorInicial.Enabled = false;
            tTempoFinal.Text = tTempoInicial.Text = tValorFinal.Text = tValorInicial.Text = "";
            lFaixas.Items.Clear();
        }

        /// <summary>
        /// Unsubscribes from the reference and the plot so neither holds a reference to this
        /// control or calls into it after disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_ExperimentoReferencia != null)
                {
                    _ExperimentoReferencia.GraficoChanged -= _ExperimentoReferencia_GraficoChanged;
                    _ExperimentoReferencia = null;
                }
                if (_Faixa != null && _Faixa._Plotagem != null)
                {
                    ((CALTETEC.Classes.Calculos.Basicos.Faixa.pltFaixa)_Faixa._Plotagem).AtualizarValor -= new CALTETEC.Classes.Calculos.Basicos.Faixa.pltFaixa.AtualizarValorHandler(this.ctrlFaixa_AtualizarValor);
                }
                _Faixa = null;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region componentes

        /// <summary>
        /// Designer layout: both mode menus start unchecked, the multiple-segment menu starts
        /// hidden, and the handlers above are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.mUnicoSegmento = new CALTETEC.Controles.MenuLateral.ctrlMenuLateral();
            this.nudValorU = new System.Windows.Forms.NumericUpDown();
            this.label1 = new System.Windows.Forms.Label();
            this.mMultiplosSegmentos = new CALTETEC.Controles.MenuLateral.ctrlMenuLateral();
            this.bConcluir = new System.Windows.Forms.Button();
            this.lFaixas = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.tValorFinal = new System.Windows.Forms.TextBox();
            this.tTempoFinal = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.tValorInicial = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tTempoInicial = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.cReferencia = new System.Windows.Forms.ComboBox();
            this.cCanal = new System.Windows.Forms.ComboBox();
            this.label8 = new System.Windows.Forms.Label();
            this.panel2.SuspendLayout();
            this.mGeral.Painel.SuspendLayout();
            this.mGeral.SuspendLayout();
            this.mUnicoSegmento.Painel.SuspendLayout();
            this.mUnicoSegmento.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudValorU)).BeginInit();
            this.mMultiplosSegmentos.Painel.SuspendLayout();
            this.mMultiplosSegmentos.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.AutoScroll = true;
            this.panel2.Controls.Add(this.mMultiplosSegmentos);
            this.panel2.Controls.Add(this.mUnicoSegmento);
            this.panel2.Controls.SetChildIndex(this.mGeral, 0);
            this.panel2.Controls.SetChildIndex(this.mUnicoSegmento, 0);
            this.panel2.Controls.SetChildIndex(this.mMultiplosSegmentos, 0);
            // 
            // mGeral
            // 
            this.mGeral.MaiorLargura = 92;
            this.mGeral.Painel.AutoScroll = false;
            this.mGeral.Painel.Controls.Add(this.cCanal);
            this.mGeral.Painel.Controls.Add(this.label8);
            this.mGeral.Painel.Controls.Add(this.cReferencia);
            this.mGeral.Painel.Controls.Add(this.label7);
            this.mGeral.Painel.Size = new System.Drawing.Size(202, 92);
            this.mGeral.Size = new System.Drawing.Size(202, 122);
            // 
            // tgNome
            // 
            this.tgNome.Size = new System.Drawing.Size(133, 20);
            // 
            // mUnicoSegmento
            // 
            this.mUnicoSegmento.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mUnicoSegmento.BackColor2 = System.Drawing.Color.White;
            this.mUnicoSegmento.Checked = false;
            this.mUnicoSegmento.CorBordaDragOver = System.Drawing.Color.Gold;
            this.mUnicoSegmento.CorBordaMouseCima = System.Drawing.Color.FromArgb(128, 128, 255);
            this.mUnicoSegmento.CorDragOver = System.Drawing.Color.Khaki;
            this.mUnicoSegmento.CorDragOver2 = System.Drawing.Color.White;
            this.mUnicoSegmento.CorMouseCima = System.Drawing.Color.LightSteelBlue;
            this.mUnicoSegmento.CorMouseCima2 = System.Drawing.Color.White;
            this.mUnicoSegmento.Dock = System.Windows.Forms.DockStyle.Top;
            this.mUnicoSegmento.Expandido = false;
            this.mUnicoSegmento.Location = new System.Drawing.Point(0, 122);
            this.mUnicoSegmento.MaiorLargura = 32;
            this.mUnicoSegmento.MenorLargura = 27;
            this.mUnicoSegmento.MostrarCheckBox = true;
            this.mUnicoSegmento.MostrarSinal = true;
            this.mUnicoSegmento.Name = "mUnicoSegmento";
            this.mUnicoSegmento.Painel.AutoScroll = true;
            this.mUnicoSegmento.Painel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mUnicoSegmento.Painel.Controls.Add(this.nudValorU);
            this.mUnicoSegmento.Painel.Controls.Add(this.label1);
            this.mUnicoSegmento.Painel.Location = new System.Drawing.Point(0, 30);
            this.mUnicoSegmento.Painel.Name = "panel1";
            this.mUnicoSegmento.Painel.Size = new System.Drawing.Size(202, 32);
            this.mUnicoSegmento.Painel.TabIndex = 0;
            this.mUnicoSegmento.Painel.Visible = false;
            this.mUnicoSegmento.SelecaoSimples = false;
            this.mUnicoSegmento.Size = new System.Drawing.Size(202, 27);
            this.mUnicoSegmento.TabIndex = 2;
            this.mUnicoSegmento.Text = "Unico Segmento";
            this.mUnicoSegmento.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.mUnicoSegmento.CheckChanged += new CALTETEC.Controles.MenuLateral.ctrlMenuLateral.CheckChangedHandler(this.mUnicoSeguimento_CheckChanged);
            // 
            // nudValorU
            // 
            this.nudValorU.DecimalPlaces = 2;
            this.nudValorU.Location = new System.Drawing.Point(42, 5);
            this.nudValorU.Name = "nudValorU";
            this.nudValorU.Size = new System.Drawing.Size(80, 20);
            this.nudValorU.TabIndex = 1;
            this.nudValorU.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.nudValorU.ValueChanged += new System.EventHandler(this.nudValorU_ValueChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label1.Location = new System.Drawing.Point(2, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(34, 13);
            this.label1.TabIndex = 0;
            this.label1.Text = "Valor:";
            // 
            // mMultiplosSegmentos
            // 
            this.mMultiplosSegmentos.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mMultiplosSegmentos.BackColor2 = System.Drawing.Color.White;
            this.mMultiplosSegmentos.Checked = false;
            this.mMultiplosSegmentos.CorBordaDragOver = System.Drawing.Color.Gold;
            this.mMultiplosSegmentos.CorBordaMouseCima = System.Drawing.Color.FromArgb(128, 128, 255);
            this.mMultiplosSegmentos.CorDragOver = System.Drawing.Color.Khaki;
            this.mMultiplosSegmentos.CorDragOver2 = System.Drawing.Color.White;
            this.mMultiplosSegmentos.CorMouseCima = System.Drawing.Color.LightSteelBlue;
            this.mMultiplosSegmentos.CorMouseCima2 = System.Drawing.Color.White;
            this.mMultiplosSegmentos.Dock = System.Windows.Forms.DockStyle.Top;
            this.mMultiplosSegmentos.Expandido = false;
            this.mMultiplosSegmentos.Location = new System.Drawing.Point(0, 149);
            this.mMultiplosSegmentos.MaiorLargura = 311;
            this.mMultiplosSegmentos.MenorLargura = 27;
            this.mMultiplosSegmentos.MostrarCheckBox = true;
            this.mMultiplosSegmentos.MostrarSinal = true;
            this.mMultiplosSegmentos.Name = "mMultiplosSegmentos";
            this.mMultiplosSegmentos.Painel.AutoScroll = true;
            this.mMultiplosSegmentos.Painel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mMultiplosSegmentos.Painel.Controls.Add(this.bConcluir);
            this.mMultiplosSegmentos.Painel.Controls.Add(this.lFaixas);
            this.mMultiplosSegmentos.Painel.Controls.Add(this.tValorFinal);
            this.mMultiplosSegmentos.Painel.Controls.Add(this.tTempoFinal);
            this.mMultiplosSegmentos.Painel.Controls.Add(this.label6);
            this.mMultiplosSegmentos.Painel.Controls.Add(this.label4);
            this.mMultiplosSegmentos.Painel.Controls.Add(this.tValorInicial);
            this.mMultiplosSegmentos.Painel.Controls.Add(this.label5);
            this.mMultiplosSegmentos.Painel.Controls.Add(this.tTempoInicial);
            this.mMultiplosSegmentos.Painel.Controls.Add(this.label3);
            this.mMultiplosSegmentos.Painel.Location = new System.Drawing.Point(0, 30);
            this.mMultiplosSegmentos.Painel.Name = "panel1";
            this.mMultiplosSegmentos.Painel.Size = new System.Drawing.Size(202, 311);
            this.mMultiplosSegmentos.Painel.TabIndex = 0;
            this.mMultiplosSegmentos.Painel.Visible = false;
            this.mMultiplosSegmentos.SelecaoSimples = false;
            this.mMultiplosSegmentos.Size = new System.Drawing.Size(202, 27);
            this.mMultiplosSegmentos.TabIndex = 3;
            this.mMultiplosSegmentos.Text = "Multiplos Segmentos";
            this.mMultiplosSegmentos.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            this.mMultiplosSegmentos.Visible = false;
            this.mMultiplosSegmentos.CheckChanged += new CALTETEC.Controles.MenuLateral.ctrlMenuLateral.CheckChangedHandler(this.mMultiplosSeguimentos_CheckChanged);
            // 
            // bConcluir
            // 
            this.bConcluir.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.bConcluir.Location = new System.Drawing.Point(66, 110);
            this.bConcluir.Name = "bConcluir";
            this.bConcluir.Size = new System.Drawing.Size(75, 23);
            this.bConcluir.TabIndex = 4;
            this.bConcluir.Text = "Concluir";
            this.bConcluir.UseVisualStyleBackColor = true;
            // 
            // lFaixas
            // 
            this.lFaixas.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.lFaixas.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader3,
            this.columnHeader2,
            this.columnHeader4});
            this.lFaixas.Location = new System.Drawing.Point(5, 139);
            this.lFaixas.Name = "lFaixas";
            this.lFaixas.Size = new System.Drawing.Size(191, 167);
            this.lFaixas.TabIndex = 3;
            this.lFaixas.UseCompatibleStateImageBehavior = false;
            this.lFaixas.View = System.Windows.Forms.View.Details;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Tempo Inicial";
            this.columnHeader1.Width = 80;
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Valor Inicial";
            this.columnHeader3.Width = 80;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Tempo Final";
            this.columnHeader2.Width = 80;
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Valor Final";
            this.columnHeader4.Width = 80;
            // 
            // tValorFinal
            // 
            this.tValorFinal.Enabled = false;
            this.tValorFinal.Location = new System.Drawing.Point(81, 84);
            this.tValorFinal.Name = "tValorFinal";
            this.tValorFinal.Size = new System.Drawing.Size(65, 20);
            this.tValorFinal.TabIndex = 1;
            this.tValorFinal.Leave += new System.EventHandler(this.Tempo_Valor_Leave);
            this.tValorFinal.Enter += new System.EventHandler(this.Tempo_Valor_Enter);
            // 
            // tTempoFinal
            // 
            this.tTempoFinal.Enabled = false;
            this.tTempoFinal.Location = new System.Drawing.Point(81, 32);
            this.tTempoFinal.Name = "tTempoFinal";
            this.tTempoFinal.Size = new System.Drawing.Size(65, 20);
            this.tTempoFinal.TabIndex = 1;
            this.tTempoFinal.Leave += new System.EventHandler(this.Tempo_Valor_Leave);
            this.tTempoFinal.Enter += new System.EventHandler(this.Tempo_Valor_Enter);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label6.Location = new System.Drawing.Point(2, 87);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(59, 13);
            this.label6.TabIndex = 0;
            this.label6.Text = "Valor Final:";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label4.Location = new System.Drawing.Point(2, 35);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 13);
            this.label4.TabIndex = 0;
            this.label4.Text = "Tempo Final:";
            // 
            // tValorInicial
            // 
            this.tValorInicial.Enabled = false;
            this.tValorInicial.Location = new System.Drawing.Point(81, 58);
            this.tValorInicial.Name = "tValorInicial";
            this.tValorInicial.Size = new System.Drawing.Size(65, 20);
            this.tValorInicial.TabIndex = 1;
            this.tValorInicial.Leave += new System.EventHandler(this.Tempo_Valor_Leave);
            this.tValorInicial.Enter += new System.EventHandler(this.Tempo_Valor_Enter);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label5.Location = new System.Drawing.Point(2, 61);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(64, 13);
            this.label5.TabIndex = 0;
            this.label5.Text = "Valor Inicial:";
            // 
            // tTempoInicial
            // 
            this.tTempoInicial.Enabled = false;
            this.tTempoInicial.Location = new System.Drawing.Point(81, 6);
            this.tTempoInicial.Name = "tTempoInicial";
            this.tTempoInicial.Size = new System.Drawing.Size(65, 20);
            this.tTempoInicial.TabIndex = 1;
            this.tTempoInicial.Leave += new System.EventHandler(this.Tempo_Valor_Leave);
            this.tTempoInicial.Enter += new System.EventHandler(this.Tempo_Valor_Enter);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label3.Location = new System.Drawing.Point(2, 9);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(73, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "Tempo Inicial:";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label7.Location = new System.Drawing.Point(2, 37);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(62, 13);
            this.label7.TabIndex = 0;
            this.label7.Text = "Referência:";
            // 
            // cReferencia
            // 
            this.cReferencia.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cReferencia.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cReferencia.FormattingEnabled = true;
            this.cReferencia.Location = new System.Drawing.Point(70, 34);
            this.cReferencia.Name = "cReferencia";
            this.cReferencia.Size = new System.Drawing.Size(126, 21);
            this.cReferencia.TabIndex = 5;
            this.cReferencia.SelectedIndexChanged += new System.EventHandler(this.cReferencia_SelectedIndexChanged);
            // 
            // cCanal
            // 
            this.cCanal.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.cCanal.FormattingEnabled = true;
            this.cCanal.Location = new System.Drawing.Point(70, 61);
            this.cCanal.Name = "cCanal";
            this.cCanal.Size = new System.Drawing.Size(126, 21);
            this.cCanal.TabIndex = 8;
            this.cCanal.SelectedIndexChanged += new System.EventHandler(this.cCanal_SelectedIndexChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.ForeColor = System.Drawing.Color.LemonChiffon;
            this.label8.Location = new System.Drawing.Point(3, 64);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(37, 13);
            this.label8.TabIndex = 9;
            this.label8.Text = "Canal:";
            // 
            // ctrlFaixa
            // 
            this.Name = "ctrlFaixa";
            this.panel2.ResumeLayout(false);
            this.mGeral.Painel.ResumeLayout(false);
            this.mGeral.Painel.PerformLayout();
            this.mGeral.ResumeLayout(false);
            this.mGeral.PerformLayout();
            this.mUnicoSegmento.Painel.ResumeLayout(false);
            this.mUnicoSegmento.Painel.PerformLayout();
            this.mUnicoSegmento.ResumeLayout(false);
            this.mUnicoSegmento.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudValorU)).EndInit();
            this.mMultiplosSegmentos.Painel.ResumeLayout(false);
            this.mMultiplosSegmentos.Painel.PerformLayout();
            this.mMultiplosSegmentos.ResumeLayout(false);
            this.mMultiplosSegmentos.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.ComponentModel.IContainer components;
        private CALTETEC.Controles.MenuLateral.ctrlMenuLateral mUnicoSegmento;
        private CALTETEC.Controles.MenuLateral.ctrlMenuLateral mMultiplosSegmentos;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tTempoInicial;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox tTempoFinal;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox tValorFinal;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tValorInicial;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ListView lFaixas;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ComboBox cReferencia;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button bConcluir;
        private System.Windows.Forms.NumericUpDown nudValorU;
        private System.Windows.Forms.ComboBox cCanal;
        private System.Windows.Forms.Label label8;

        #endregion

        /// <summary>
        /// Handler para realizar a troca das variaveis de tempo e de valor de forma sincrona.
        /// </summary>
        private delegate void TextoGeralHandler(float Valor);
    }
}
