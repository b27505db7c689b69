/*
 * Edits the time ranges of the selections held by a pltSelecao and picks the signal and channel
 * that the plot uses as its reference. Choosing a reference in cReferencia fills cCanal from that
 * ISinal's channels. Choosing a channel queues SelecionandoCanal on the experiment form, which
 * sets the reference plot. cSelecoes lists one entry per selection, and the two time editors show
 * the start and end of the chosen one. Changes flow both ways: editor edits are pushed to the
 * plot, and plot events update the combo and editors. The _SetandoFaixa flag is raised around
 * every programmatic update so the control and editor handlers don't echo those changes back.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CALTETEC.Classes;
using CALTETEC.Constantes;
using CALTETEC.Constantes.Idiomas;
using Microsoft.Xna.Framework;
using CALTETEC.Interfaces;

namespace CALTETEC.Classes.Calculos.Basicos.Selecao
{
    partial class ctrlSelecao : ctrlBase
    {
        #region Construtor

        /// <summary>
        /// Builds the designer controls and resets name, reference and times to empty or zero, with
        /// the side menu collapsed.
        /// </summary>
        public ctrlSelecao()
        {
            InitializeComponent();

            // ISinal is the only type in the reference type list.
            _TiposReferencia = new Type[] { typeof(ISinal) };

            ctrlSeguimentoUnica.Expandido = false;

            tbTempoInicial.Tempo = 0;
            tbTempoFinal.Tempo = 0;

            _Nome = "";
            tgNome.Text = "";
            _Referencia = "";
            _SetandoFaixa = false;
            _IndexUnidade = -1;
        }

        /// <summary>
        /// Subscribes to the events of every existing selection and of the plot; Dispose in the
        /// designer file removes these same subscriptions.
        /// </summary>
        public ctrlSelecao(String Nome, CALTETEC.Formularios.frmPrincipal FormularioPrincipal, pltSelecao pltSelecao):
        this()
        {
            tgNome.Text = Nome;
            _Nome = Nome;
            _Formulario = FormularioPrincipal;

            _pltSelecao = pltSelecao;

            if (_pltSelecao != null)
            {
                for (int i = 0; i < pltSelecao.Selecoes.Count; i++)
                {
                    // Entries are the 1-based position followed by RetornarDados. AtualizarCombo
                    // later cuts the text at " -" to recover that number, so entries must contain
                    // it.
                    cSelecoes.Items.Add(Convert.ToString(i + 1) + pltSelecao.Selecoes[i].RetornarDados);
                    pltSelecao.Selecoes[i].ValorAlterado += new clSelecao.c_Selecao.ValorAlteradoHandler(ctrlSelecao_ValorAlterado);
                    pltSelecao.Selecoes[i].FaixaSetada += new clSelecao.c_Selecao.FaixaSetadaHandler(ctrlSelecao_FaixaSetada);
                }

                _pltSelecao.FaixaSelecionada += new pltSelecao.FaixaGeralHandler(_pltSelecao_FaixaSelecionada);
                _pltSelecao.FaixaMovida += new pltSelecao.FaixaGeralHandler(_pltSelecao_FaixaMovida);
            }
            ctrlSeguimentoUnica.Expandido = true;

            if (cSelecoes.Items.Count > 0)
            {
                // Selecting the first entry runs cSelecoes_SelectedIndexChanged, which selects
                // that range on the plot and loads its times into the editors.
                cSelecoes.SelectedIndex = 0;
            }

            // Remove is enabled only when more than one selection exists.
            bRemover.Enabled = _pltSelecao.Selecoes.Count > 1;
        }

        #endregion

        #region Variaveis

        /// <summary>
        /// The signal found for the text in cReferencia; it stays null until a compatible node is
        /// found.
        /// </summary>
        ISinal _Experimento;
        /// <summary>
        /// Start and end of the range, kept ordered by InverterSeNecessario so the start is never
        /// greater than the end.
        /// </summary>
        float _FaixaInicial, _FaixaFinal;
        string  _Referencia;
        int _IndexUnidade;

        /// <summary>
        /// True while code itself is writing the editors or the selection combo, so their change
        /// handlers return early instead of reacting again.
        /// </summary>
        bool _SetandoFaixa;

        pltSelecao _pltSelecao;

        Type[] _TiposReferencia;

        #endregion

        #region Propriedades

        public String Referencia
        {
            get
            {
                return _Referencia; 
            }
            set
            {
                cReferencia.Text = value;
                _Referencia = value;
            }
        }

        public float FaixaInicial
        {
            get
            {
                return _FaixaInicial;
            }
            set
            {
                _FaixaInicial = value;
            }
        }

        public float FaixaFinal
        {
            get
            {
                return _FaixaFinal;
            }
            set
            {
                _FaixaFinal = value;
            }
        }

        /// <summary>
        /// Strips the localized "canal" word from the combo text and parses what remains. For
        /// example, message M and text "M 3" give "3", so the result is 3. Any parse failure
        /// returns 0.
        /// </summary>
        public int Canal
        {
            get
            {
                try
                {
                    string sCanal = cCanal.Text.Replace(Idiomas.RetornaMensagem("canal", typeof(Gerais)), "").Trim();
                    return int.Parse(sCanal);
                }
                catch
                { }

                return 0;
            }
            set
            {
                string sCanal = Idiomas.RetornaMensagem("canal", typeof(Gerais)) + " " + value.ToString();
                cCanal.Text = sCanal;
            }
        }

        /// <summary>
        /// Returns -1 when no channel is selected.
        /// </summary>
        public int IndexCanalSelecionado
        {
            get
            {
                return cCanal.SelectedIndex;
            }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// Negative values are clamped to 0. The flag makes tbTempos_onTempoChanged ignore this
        /// write, so the value isn't pushed back to the plot.
        /// </summary>
        internal void SetValorFaixaFinal(float Valor)
        {
            if (Valor < 0)
            {
                Valor = 0;
            }

            _SetandoFaixa = true;

            _FaixaFinal = Valor;
            tbTempoFinal.Tempo = Valor;

            _SetandoFaixa = false;
        }

        internal void SetValorFaixaInicial(float Valor)
        {
            if (Valor < 0)
            {
                Valor = 0;
            }

            _SetandoFaixa = true;

            _FaixaInicial = Valor;
            tbTempoInicial.Tempo = Valor;

            _SetandoFaixa = false;
        }

        /// <summary>
        /// Fills cReferencia with the compatible names found in the analysis item's tree.
        /// LocalizarCompativeisImplementaSinal fills the array passed by ref, and selecting the
        /// first name runs cReferencia_SelectedIndexChanged.
        /// </summary>
        protected override void ItemAnaliseSetado()
        {
            if (_ItemAnalise == null)
            {
                return;
            }

            TreeView _tvItemSelecionado = _ItemAnalise.TreeView;

            if (_tvItemSelecionado != null)
            {
                string[] _Compativeis = new string[0];

                LocalizarCompativeisImplementaSinal(ref _Compativeis, _tvItemSelecionado.Nodes);

                foreach (String _Item in _Compativeis)
                {
                    cReferencia.Items.Add(_Item);
                }

                if (_Compativeis.Length > 0)
                {
                    cReferencia.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Resolves the chosen name to a tree node cast to ISinal and lists one "canal N" entry per
        /// channel it reports. If the tree is null, the previous _Experimento is kept.
        /// </summary>
        private void cReferencia_SelectedIndexChanged(object sender, EventArgs e)
        {
            cCanal.Items.Clear();

            TreeView _tvItemSelecionado = _ItemAnalise.TreeView;

            if (_tvItemSelecionado != null)
            {
                _Experimento = (ISinal)_ItemAnalise.SelecionarNode(_tvItemSelecionado.Nodes,
                    cReferencia.Text);
            }

            if (_Experimento != null)
            {
                _Referencia = cReferencia.Text;

                List<int> _ItensAplicaveis = _Experimento.Canal;

                foreach (int _Index in _ItensAplicaveis)
                {
                    cCanal.Items.Add(Idiomas.RetornaMensagem("canal", typeof(Gerais)) + " " + Convert.ToString(_Index));
                }

                if (cCanal.Items.Count > 0)
                {
                    // Selecting the first channel runs cCanal_SelectedIndexChanged, which queues
                    // the reference-plot update.
                    cCanal.SelectedIndex = 0;
                }
            }
        }

        private void cCanal_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelecionandoCanal is not run here; it is handed to the experiment form through
            // AdicionarAcaoSincrona.
            _ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(new CALTETEC.Formularios.Experimento.frmExperimento.UsoGeralHandler(SelecionandoCanal));
        }

        /// <summary>
        /// Skipped while _Carregando is set. Plotar follows whether a reference plot exists for the
        /// chosen channel. If no selection exists yet, clicking Nova creates the first one.
        /// </summary>
        void SelecionandoCanal()
        {
            if (_Experimento != null && !_Carregando)
            {
                ((pltSelecao)_ItemAnalise._Plotagem).SetarPlotagemReferencia(_Experimento.RetornarSinalPeloCanal(Canal));

                if (((pltSelecao)_ItemAnalise._Plotagem).PlotagemReferencia != null)
                {
                    _ItemAnalise.Plotar = true;
                }
                else
                {
                    _ItemAnalise.Plotar = false;
                }
            }

            if (_pltSelecao.Selecoes.Count == 0)
            {
                bNova.PerformClick();
            }
        }

        /// <summary>
        /// Asks the plot for a new selection and numbers its entry by the new count. For example,
        /// with 2 selections the new count is 3, giving "3" + data. Nova and the combo stay
        /// disabled until HabilitarBotoes or Remove re-enables them.
        /// </summary>
        private void bNova_Click(object sender, EventArgs e)
        {
            if (_pltSelecao != null)
            {
                clSelecao.c_Selecao _Sel = _pltSelecao.NovaSelecao();
                cSelecoes.Items.Add(_pltSelecao.Selecoes.Count.ToString() + _Sel.RetornarDados);
                cSelecoes.SelectedIndex = cSelecoes.Items.Count - 1;

                _Sel.ValorAlterado += new clSelecao.c_Selecao.ValorAlteradoHandler(ctrlSelecao_ValorAlterado);
                _Sel.FaixaSetada += new clSelecao.c_Selecao.FaixaSetadaHandler(ctrlSelecao_FaixaSetada);

                bNova.Enabled = false;
                cSelecoes.Enabled = false;
            }
        }

        /// <summary>
        /// Shared handler for both editors. It orders the range, writes the ordered values back to
        /// both editors, and pushes the start (true) or end (false) to the plot for the editor that
        /// changed. Both are pushed when a swap happened: with start 5 and a new end of 2, the
        /// range becomes 2..5 and both are sent.
        /// </summary>
        private void tbTempos_onTempoChanged(object sender, Controles.ctrlTempo.EventoValueChanged e)
        {            
            lock (this)
            {
                if (_SetandoFaixa)
                {
                    return;
                }

                _SetandoFaixa = true;
                bool _Inverteu = false;

                _Inverteu = InverterSeNecessario();

                // Writing Tempo here can raise ValueChanged again; the flag set above makes that
                // nested call return at once.
                tbTempoInicial.Tempo = _FaixaInicial;

                if ((tbTempoInicial == sender) || _Inverteu)
                {
                    _pltSelecao.AtualizarTempo(tbTempoInicial.Tempo, _pltSelecao.Selecoes[cSelecoes.SelectedIndex], true);
                }

                tbTempoFinal.Tempo = _FaixaFinal;

                if ((tbTempoFinal == sender) || _Inverteu)
                {
                    _pltSelecao.AtualizarTempo(tbTempoFinal.Tempo, _pltSelecao.Selecoes[cSelecoes.SelectedIndex], false);
                }

                AtualizarCombo();
                _SetandoFaixa = false;
            }
        }

        /// <summary>
        /// Orders the range the same way as the change handler and writes it to the editors, but
        /// sends nothing to the plot.
        /// </summary>
        void SetarFaixas()
        {
            InverterSeNecessario();

            tbTempoInicial.Tempo = _FaixaInicial;

            tbTempoFinal.Tempo = _FaixaFinal;
        }

        /// <summary>
        /// Reads both editors and stores them into the fields, swapped when the end is less than
        /// the start. Equal times are not swapped. The editors themselves are left unchanged.
        /// </summary>
        bool InverterSeNecessario()
        {
            bool _Inverteu = tbTempoFinal.Tempo < tbTempoInicial.Tempo;
            if (_Inverteu)
            {
                _FaixaFinal = tbTempoInicial.Tempo;
                _FaixaInicial = tbTempoFinal.Tempo;
                return true;
            }
            else
            {
                _FaixaFinal = tbTempoFinal.Tempo;
                _FaixaInicial = tbTempoInicial.Tempo;
                return false;
            }
        }

        void ctrlSelecao_ValorAlterado(clSelecao.c_Selecao sender, clSelecao.c_Selecao.EventoValorMudado e)
        {
            _SetandoFaixa = true;
            AtualizarNumerics();
            _SetandoFaixa = false;
        }

        /// <summary>
        /// Tells the plot that this selection's first range was set, then refreshes the entry text.
        /// </summary>
        void ctrlSelecao_FaixaSetada(clSelecao.c_Selecao sender, clSelecao.c_Selecao.EventoFaixaSetada e)
        {
            _pltSelecao.Faixa1Setada(sender);

            AtualizarCombo();
        }

        void _pltSelecao_FaixaMovida(clSelecao.c_Selecao Selecao)
        {
            AtualizarCombo();
        }

        /// <summary>
        /// Rebuilds every entry with new numbers 1..n, so numbering closes up after a removal. For
        /// example, when the second of 3 is removed, the old third entry becomes "2".
        /// </summary>
        void CarregarSelecoes()
        {
            cSelecoes.Items.Clear();

            if (_pltSelecao != null)
            {
                for (int i = 0; i < _pltSelecao.Selecoes.Count; i++)
                {
                    cSelecoes.Items.Add(Convert.ToString(i + 1) + _pltSelecao.Selecoes[i].RetornarDados);
                }
            }
        }

        /// <summary>
        /// Replaces the selected entry with its number plus fresh RetornarDados. The new item is
        /// inserted before the old one, the old one at _Index + 1 is removed, and the index is
        /// reselected, all with the flag raised. For example, at index 1 with text "2 - ...", the
        /// kept prefix is "2".
        /// </summary>
        void AtualizarCombo()
        {
            _SetandoFaixa = true;

            int _Index;
            _Index = cSelecoes.SelectedIndex;
            clSelecao.c_Selecao _Selecao = _pltSelecao.Selecoes[_Index];
            string _Nome = cSelecoes.Text.Substring(0, cSelecoes.Text.IndexOf(" -")).Trim();
            cSelecoes.Items.Insert(_Index, _Nome + _Selecao.RetornarDados);
            cSelecoes.Items.RemoveAt(_Index + 1);
            cSelecoes.SelectedIndex = _Index;

            _SetandoFaixa = false;
        }

        /// <summary>
        /// Matches the plot's selection by searching the entry texts for its RetornarDados, so the
        /// first matching entry wins. The flag stops cSelecoes_SelectedIndexChanged from calling
        /// SelecionarFaixa back on the plot.
        /// </summary>
        void _pltSelecao_FaixaSelecionada(clSelecao.c_Selecao Selecao)
        {
            _SetandoFaixa = true;

            for (int i = 0; i < cSelecoes.Items.Count; i++)
            {
                if (cSelecoes.Items[i].ToString().IndexOf(Selecao.RetornarDados) != -1)
                {
                    cSelecoes.SelectedIndex = i;
                    AtualizarNumerics();
                    break;
                }
            }

            _SetandoFaixa = false;
        }

        /// <summary>
        /// Runs only for user-driven changes with a valid index. It selects the range on the plot,
        /// loads its times, and enables Remove when more than one entry exists.
        /// </summary>
        private void cSelecoes_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (_SetandoFaixa)
            {
                return;
            }

            if (cSelecoes.SelectedIndex == -1)
            {
                return;
            }

            _SetandoFaixa = true;

            if (_pltSelecao != null)
            {
                _pltSelecao.SelecionarFaixa(cSelecoes.SelectedIndex);
                AtualizarNumerics();
                bRemover.Enabled = cSelecoes.Items.Count > 1;
            }

            _SetandoFaixa = false;
        }

        /// <summary>
        /// The start time comes from Faixa1 and the end time from Faixa2, each read from
        /// FaixaUnica.TempoI. The flag is cleared on exit even if a caller had set it.
        /// </summary>
        void AtualizarNumerics()
        {
            if (_pltSelecao == null)
            {
                return;
            }
            
            _SetandoFaixa = true;
            tbTempoInicial.Tempo = _pltSelecao.Selecoes[cSelecoes.SelectedIndex].Faixa1.FaixaUnica.TempoI;
            tbTempoFinal.Tempo = _pltSelecao.Selecoes[cSelecoes.SelectedIndex].Faixa2.FaixaUnica.TempoI;
            _SetandoFaixa = false;
        }

        /// <summary>
        /// Removes the selected entry and selection, renumbers the list, and detaches mouse events
        /// from both ranges before disposing the selection. It then reselects the same index, or
        /// the last one if the removed entry was last. For example, removing index 2 of 3 selects
        /// index 1.
        /// </summary>
        private void bRemover_Click(object sender, EventArgs e)
        {
            bNova.Enabled = true;
            cSelecoes.Enabled = true;

            bRemover.Enabled = cSelecoes.Items.Count > 1;
            int _Index = cSelecoes.SelectedIndex;
            clSelecao.c_Selecao _Selecao = _pltSelecao.Selecoes[_Index];
            cSelecoes.Items.RemoveAt(_Index);

            _pltSelecao.Selecoes.Remove(_Selecao);
            CarregarSelecoes();

            _Selecao.Faixa1.DesvincularEventosMouse();
            _Selecao.Faixa2.DesvincularEventosMouse();
            _Selecao.Dispose();
            _Selecao = null;

            // With the flag cleared, the following SelectedIndex change runs
            // cSelecoes_SelectedIndexChanged fully and selects the range on the plot.
            _SetandoFaixa = false;

            if (_Index >= cSelecoes.Items.Count)
            {
                cSelecoes.SelectedIndex = cSelecoes.Items.Count - 1;
            }
            else
            {
                cSelecoes.SelectedIndex = _Index;
            }
        }

        /// <summary>
        /// Goes through the button so removal follows the same path as a click.
        /// </summary>
        public void RemoverSelecaoCorrente()
        {
            bRemover.PerformClick();
        }

        /// <summary>
        /// Re-enables what bNova_Click disabled.
        /// </summary>
        public void HabilitarBotoes()
        {
            bNova.Enabled = true;
            cSelecoes.Enabled = true;
        }
        #endregion
    }
}
