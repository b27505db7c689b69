/*
 * Lets the user pick a reference signal and one of its channels, then points the shared comparison
 * trace's memory segment at that channel's data. The constructor fills the reference list, and
 * picking a reference fills the channel list. Picking a channel queues Selecionando on the
 * experiment form's synchronous action queue. Selecionando first releases any previous segment,
 * then attaches the new one and raises Selecionado. AtualizarValores can be called from any
 * thread: it marshals to the UI thread and shows the trace's single-range value.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using CALTETEC.Classes;
using CALTETEC.Formularios;
using CALTETEC.Classes.Calculos;
using Reflexao = System.Reflection;

namespace CALTETEC.Classes.Calculos.Ferramentas.Comparar
{
    internal partial class ctrlTracado : UserControl
    {
        public event UsoGeralHandler Remover;
        public event UsoGeralHandler Selecionado;
        /// <summary>
        /// Supplies ItemAnalise, which is used to look up tree nodes by name and to reach the
        /// experiment form.
        /// </summary>
        ctrlBase _Configuracao;
        /// <summary>
        /// Trace object owned by this control: it is created in the constructor and disposed in
        /// Dispose.
        /// </summary>
        pltComparar.c_Tracados _Tracado;


        public delegate void UsoGeralHandler(ctrlTracado sender);
        private delegate void UsoGeralVazioHandler();

        /// <summary>
        /// Any exception thrown by a subscriber is swallowed, so a failing handler never reaches
        /// the caller.
        /// </summary>
        private void InvokeRemover()
        {
            try
            {
                if (Remover != null)
                {
                    Remover(this);
                }
            }
            catch { }
        }//
        /// <summary>
        /// Same pattern as InvokeRemover: handler exceptions are swallowed.
        /// </summary>
        private void InvokeSelecionado()
        {
            try
            {
                if (Selecionado != null)
                {
                    Selecionado(this);
                }
            }
            catch { }
        }//

        public ctrlTracado()
        {
            InitializeComponent();
        }//
        /// <summary>
        /// Configurar as variáveis para utilização
        /// </summary>
        /// <param name="Referencias">Sinais de referência</param>
        /// <param name="Configuracao">Configuração para receber o sinal selecionado</param>
        /// <param name="ControleBase">Controle base do traçado</param>
        public ctrlTracado(string[] Referencias, ctrlBase Configuracao, clTreeNode ControleBase)
            :
            this()
        {
            // A null array leaves the reference combo empty, so no channel can be chosen later.
            if (Referencias != null)
            {
                for (int Local = 0; Local < Referencias.Length; Local++)
                {
                    this.cTracado.Items.Add(Referencias[Local]);
                }
            }
            _Configuracao = Configuracao;
            _Tracado = new pltComparar.c_Tracados(ControleBase);
            // Back-reference so the trace can reach the control that owns it.
            _Tracado._Controle = this;
        }//
        public Color CorLabels
        {
            set
            {
                label1.ForeColor = value;
            }
        }//
        public pltComparar.c_Tracados Tracado
        {
            get { return _Tracado; }
        }//
        /// <summary>
        /// Configurar o nome para poder verificar qual controle é o responsável pelo evento
        /// </summary>
        public void SetName()
        {
            // Copies the control's Name into the trace so that event handlers can tell which
            // control a trace belongs to; call it after Name has been set.
            _Tracado.Nome = this.Name;
        }//

        private void cTracado_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The channel list is rebuilt from scratch on every reference change, so stale
            // channels never remain.
            cCanal.Items.Clear();
            if (_Configuracao != null)
            {
                // Looks the reference up by its displayed text; if the node is not an ISinal, the
                // channel list stays empty.
                object Tracado = _Configuracao.ItemAnalise.SelecionarNode(_Configuracao.ItemAnalise.TreeView.Nodes, cTracado.Text);
                if (Tracado is global::CALTETEC.Interfaces.ISinal)
                {
                    global::CALTETEC.Interfaces.ISinal Sinal = (global::CALTETEC.Interfaces.ISinal)Tracado;
                    for (int Local = 0; Local < Sinal.Canal.Count; Local++)
                    {
                        // Each item is the localized "canal" word, a space, then the channel
                        // number; Selecionando depends on this exact format to parse the number
                        // back.
                        cCanal.Items.Add(CALTETEC.Constantes.Idiomas.Idiomas.RetornaMensagem("canal", typeof(CALTETEC.Constantes.Gerais)) + " " + Sinal.Canal[Local].ToString());
                    }
                    if (cCanal.Items.Count > 0)
                    {
                        // Setting the index raises cCanal_SelectedIndexChanged, so a new reference
                        // immediately loads its first channel.
                        cCanal.SelectedIndex = 0;
                    }
                }
            }
            cCanal.Enabled = (cCanal.Items.Count > 0);
        }//

        private void cCanal_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The work is not done inside the event handler; it is queued on the experiment form's
            // synchronous action list and runs there.
            _Configuracao.ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(
                new global::CALTETEC.Formularios.Experimento.frmExperimento.UsoGeralHandler(Selecionando));
        }//
        private void Selecionando()
        { //ao selecionar o time
            // Detach any segment already in use before attaching a new one, even when no valid
            // channel is selected.
            ResetarTracado();
            if (cCanal.Items.Count > 0 && cCanal.SelectedIndex >= 0)
            {
                // Strips the localized word and trims what is left; for example, an item whose
                // text is that word plus " 2" yields channel 2.
                int Canal = int.Parse(cCanal.Text.Replace(CALTETEC.Constantes.Idiomas.Idiomas.RetornaMensagem("canal", typeof(CALTETEC.Constantes.Gerais)), "").Trim());
                CALTETEC.Interfaces.ISinal Item = (CALTETEC.Interfaces.ISinal)_Configuracao.ItemAnalise.SelecionarNode(_Configuracao.ItemAnalise.TreeView.Nodes, cTracado.Text);
                if (Item != null)
                {//ocorreu a leitura correta do item a ser lido
                    // Marks the trace as fed by external data, and reading of referenced signals
                    // is turned off while it holds another signal's segment.
                    _Tracado.Externo = true;
                    _Tracado.Plotagem.TrechoMemoria = Item.RetornarSinalPeloCanal(Canal).TrechoMemoria;
                    _Tracado.Plotagem.AtualizarReferenciados = false;
                    InvokeSelecionado();
                }
            }
        }//
        /// <summary>
        /// Retira o tMemoria caso ele esteja sendo utilizado
        /// </summary>
        private void ResetarTracado()
        {
            // Undoes what Selecionando sets: referenced updating is re-enabled on the experiment
            // plot only when a segment was attached, and Externo is always cleared.
            if (_Tracado != null)
            { //
                if (_Tracado.Plotagem.TrechoMemoria != null)
                {
                    _Tracado.Plotagem.PlotagemExperimento.AtualizarReferenciados = true;
                    _Tracado.Plotagem.TrechoMemoria = null;
                }
                _Tracado.Externo = false;
            }
        }//
        public void AtualizarValores()
        {
            // Re-enters itself on the UI thread and returns, so tValor is only written by the
            // thread that owns it.
            if (this.InvokeRequired)
            {//invocar um método sincrono para pegar novamente os dados
                this.Invoke(new UsoGeralVazioHandler(AtualizarValores));
                return;
            }
            // With no trace, range or single range available, the box shows zero in the same
            // "#,##0.00" format.
            if (_Tracado != null && _Tracado._Faixa != null && _Tracado._Faixa.FaixaUnica != null)
            {
                tValor.Text = _Tracado._Faixa.FaixaUnica.ValorI.ToString("#,##0.00");
            }
            else
            {
                tValor.Text = Convert.ToSingle(0).ToString("#,##0.00");
            }
        }//
    }//class
}
