/*
 * A side panel that holds a list of trace rows, each feeding one trace into a comparison plot.
 * Once an analysis item is set, the control takes that item's plot and registers
 * AdicionandoNovoTracado as a synchronous action on the experiment form. Each call builds a
 * ctrlTracado from the names of compatible tree nodes, stacks it in the inner panel of mTracados,
 * subscribes to its events and passes its Tracado to the plot. Removed rows are detached and
 * queued, then disposed by a one-second timer or by Dispose, and selection changes are forwarded
 * to the plot.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using CALTETEC.Controles;
using CALTETEC.Classes.Calculos.Basicos;
using CALTETEC.Controles.Grafico;
using CALTETEC.Controles.MenuLateral;
using CALTETEC.Classes.Calculos.Basicos.Faixa;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using System.Drawing.Drawing2D;
using CALTETEC.Classes.Calculos.Basicos.Selecao;
using System.Windows.Forms;
using CALTETEC.Formularios;
using CALTETEC.Formularios.Experimento;

namespace CALTETEC.Classes.Calculos.Ferramentas.Comparar
{
    internal partial class ctrlComparar : ctrlBase
    {
        Type[] _Tipos = { typeof(clExperimento), typeof(clSelecao) };
        /// <summary>
        /// Appended to each new row's Name so rows get distinct names; starting at 1, the first row
        /// ends in "1" and the second in "2".
        /// </summary>
        private int _Incremento = 1;
        /// <summary>
        /// Assigned in ItemAnaliseSetado and dereferenced when rows are added or selected, so a
        /// non-null analysis item must be set before either happens.
        /// </summary>
        pltComparar _Plotagem;

        #region dispose tratado
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is stopped and unhooked before the queue is drained, so no Tick can
                // run against a list that is about to become null.
                if (_Removerdor != null)
                {
                    _Removerdor.Stop();
                    _Removerdor.Tick -= new EventHandler(_Removerdor_Tick);
                    _Removerdor.Dispose();
                    _Removerdor = null;
                }

                if (_ControlesRemover != null)
                {
                    // Takes the same lock as the Tick handler and xiTracado_Remover, so the queue
                    // is not changed while it is drained.
                    lock (_ControlesRemover)
                    {
                        Control toRemove;
                        while (_ControlesRemover.Count > 0)
                        {
                            toRemove = _ControlesRemover[0];
                            _ControlesRemover.RemoveAt(0);
                            toRemove.Dispose();
                            toRemove = null;
                        }
                    }

                    _ControlesRemover = null;
                }
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
        #endregion

        #region Construtores
        public ctrlComparar()
        {
            InitializeComponent();
            _Nome = "";
            tgNome.Text = "";
            mTracados.Expandido = false;
            mTracados.Expandido = true;
            _Configurando = false;
            _ControlesRemover = new List<Control>();
            // This is a Windows Forms timer, so Tick runs on the UI thread; queued rows are
            // disposed about a second after removal at most.
            _Removerdor = new Timer();
            _Removerdor.Interval = 1000;
            _Removerdor.Tick += new EventHandler(_Removerdor_Tick);
            _Removerdor.Start();
        }

        private bool _Configurando;
        public bool Configurando
        {
            get
            {
                return _Configurando;
            }
            set
            {
                _Configurando = value;
            }
        }

        public ctrlComparar(string Nome, frmPrincipal FormularioPrincipal):this()
        {
            tgNome.Text = Nome;
            _Nome = Nome;
            this._Formulario = FormularioPrincipal;
        }

        public ctrlComparar(string Nome, frmPrincipal FormularioPrincipal, clFaixa Faixa)
            : this(Nome, FormularioPrincipal)
        {

        }
        /// <summary>
        /// Returns early on a null item and leaves _Plotagem as it was; the cast throws if the
        /// item's plot is not a pltComparar.
        /// </summary>
        protected override void ItemAnaliseSetado()
        {
            if (_ItemAnalise == null)
                return;
            var arvore = _ItemAnalise.TreeView;
            this._Plotagem = (pltComparar)_ItemAnalise._Plotagem;
            _ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(AdicionandoNovoTracado);
            _ItemAnalise.FormularioExperimento.AdicionarAcaoSincrona(AdicionandoNovoTracado);
        }

        #endregion

        private void bNovoTracado_Click(object sender, EventArgs e)
        {
        }

        private void panel2_SizeChanged(object sender, EventArgs e)
        {
            // Sizes the list to the space below mTracados, keeping a 50-pixel margin; with a
            // Height of 400 and a Top of 96 this gives 254. Setting Expandido again applies the
            // new size.
            mTracados.MaiorLargura = panel2.Height - mTracados.Top - 50;
            mTracados.Expandido = true;
        }

        #region Multixxx

        /// <summary>
        /// Determina que existe um novo traçado a ser plotado.
        /// Cria uma série para o mesmo e permite que se adicione outros procedimentos
        /// aos marcadores principais.
        /// </summary>
        public void AdicionandoNovoTracado()
        {
            // The cast requires the menu's second child to be a Panel; rows are added to it.
            Panel pTrs = (Panel)mTracados.Controls[1];
            string[] nomes = new string[] { };
            // nomes starts empty and is filled by reference from the nodes of the analysis item's
            // tree.
            LocalizarCompativeisImplementaSinal(ref nomes, _ItemAnalise.TreeView.Nodes);
            ctrlTracado xiTracado = new ctrlTracado(nomes,
                                                    this,
                                                    _ItemAnalise
                                               );
            #region Configurando Dimensões do xiTracado + Novo Nome
            xiTracado.Name += _Incremento.ToString();
            xiTracado.SetName();
            _Incremento += 1;

            xiTracado.BorderStyle = BorderStyle.FixedSingle;
            xiTracado.Width = mTracados.Width - 10;
            xiTracado.Left = 3;
            xiTracado.Top = 3;

            if (pTrs.Controls.Count > 0)
            {
                // Offsets the row below the last child; with a Top of 3 and a Height of 40, the
                // new Top is 3 + 3 + 40 = 46.
                xiTracado.Top += (pTrs.Controls[pTrs.Controls.Count - 1].Top + xiTracado.Height);
                xiTracado.Width = pTrs.Controls[0].Width;
            }

            xiTracado.Anchor |= AnchorStyles.Right;
            // After SetChildIndex puts the row at index 0, it is docked last, so Top-docked rows
            // stack beneath the earlier ones.
            xiTracado.Dock = DockStyle.Top;
            #endregion

            #region Adicionando Métodos chamados pelo xiTracado
            xiTracado.Remover += this.xiTracado_Remover;
            xiTracado.Selecionado += this.xiTracado_Selecionado;
            #endregion

            #region Adicionado xiTracado ao Painel
            xiTracado.CorLabels = Color.LemonChiffon;
            pTrs.Controls.Add(xiTracado);
            pTrs.Controls.SetChildIndex(xiTracado, 0);
            #endregion

            _Plotagem.AdicionarTracado(xiTracado.Tracado);

            // When this call brings the panel to two rows, the row now at index 0, the one just
            // added, is disabled.
            if (pTrs.Controls.Count == 2)
            {
                pTrs.Controls[0].Enabled = false;
            }

            pTrs.Invalidate();
        }

        private List<Control> _ControlesRemover;
        private Timer _Removerdor;

        void _Removerdor_Tick(object sender, EventArgs e)
        {
            try
            {

                lock (_ControlesRemover)
                {
                    if (_ControlesRemover != null)
                    {
                        // Each control is taken off the list before it is disposed, so it is
                        // disposed only once.
                        while (_ControlesRemover.Count > 0)
                        {
                            Control toDispose = _ControlesRemover[0];
                            _ControlesRemover.RemoveAt(0);
                            toDispose.Dispose();
                            toDispose = null;
                        }
                    }
                }
            }
            catch { }
        }

        /// <summary>
        /// Remove um traçado. A função onde o traçado é removido, não é responsável
        /// por remover as informações referentes a plotagem do mesmo. Tal controle
        /// :::Já poderia ser feito dentro da própria classe do traçado, mas em partes mais antigas do código
        /// isso não é possível:::
        /// </summary>
        /// <param name="sender">Traçado</param>
        void xiTracado_Remover(ctrlTracado sender)
        {
            // Disposal is left to the timer, so the row is not disposed while its own Remover
            // event is still being raised. Unhooking the handler stops the same row from being
            // queued twice.
            lock (_ControlesRemover)
            {
                sender.Remover -= this.xiTracado_Remover;
                Panel pTrs = (Panel)mTracados.Controls[1];
                pTrs.Controls.Remove(sender);
                _ControlesRemover.Add(sender);
            }
        }

        void xiTracado_Selecionado(ctrlTracado sender)
        {
            _Plotagem.SelecaoMudada();
        }
        #endregion
    }
}
