/*
 * Dialog that edits the plot settings of an experiment signal: time and value per grid division,
 * trace style and which plot elements to draw. When given an Experimento.pltSinal it copies that
 * object's settings into the controls and enables OK; otherwise OK stays disabled. The caller
 * reads the choices back through the properties after the dialog closes. The Plotar group can be
 * folded away to shrink the window, which happens on load.
 */
using System;
using System.Windows.Forms;

using CALTETEC.Constantes.Idiomas;

using CALTETEC.Classes.Calculos.Basicos;

using CALTETEC.Constantes;

namespace CALTETEC.Formularios.Calculos
{
    partial class frmConfigExperimento : Form
    {
        /// <summary>
        /// Opens with default values and with OK disabled.
        /// </summary>
        public frmConfigExperimento() : this(null)
        { 
        }

        public frmConfigExperimento(Classes.Calculos.Basicos.Experimento.pltSinal PlotagemExperimento)
        {
            InitializeComponent();

            this.bOK.Enabled = false;

            // Trace items: index 0 means line plotting, as both the PlotarEmLinha mapping below
            // and the Tracado property assume.
            this.cTracado.Items.Add(Idiomas.RetornaMensagem("tracado1", typeof(CALTETEC.Constantes.Idiomas.Formularios.Calculos.Experimento)));
            this.cTracado.Items.Add(Idiomas.RetornaMensagem("tracado2", typeof(CALTETEC.Constantes.Idiomas.Formularios.Calculos.Experimento)));
            this.cTracado.SelectedIndex = 0;

            if (PlotagemExperimento != null)
            {
                this.bOK.Enabled = true;
                
                // Tempo takes milliseconds; the time control starts in milliseconds, so the value
                // shows unchanged.
                this.tbTempo.Tempo = PlotagemExperimento.Grades.TempoDivisao;
                // A value outside the designer range of 0.001 to 1,000,000,000 makes NumericUpDown
                // throw ArgumentOutOfRangeException.
                this.nudValorDivisao.Value = (decimal)PlotagemExperimento.Grades.ValorDivisao;

                if (PlotagemExperimento.PlotarEmLinha)
                        this.cTracado.SelectedIndex = 0;
                else
                    this.cTracado.SelectedIndex = 1;

                this.chbGridVertical.Checked = PlotagemExperimento.Grades.PlotarGradeVertical;
                this.chbGridHorizontal.Checked = PlotagemExperimento.Grades.PlotarGradeHorizontal;
                this.chbEscalaHorizontal.Checked = PlotagemExperimento.PlotarTextoVertical;
                this.chbEscalaVertical.Checked = PlotagemExperimento.PlotarTextoHorizontal;
                this.chbUnidadeMedida.Checked = PlotagemExperimento.PlotarUnidadeMedida;
                this.chbBordas.Checked = PlotagemExperimento.Grades.PlotarBordas;
                this.chbLinhaZero.Checked = PlotagemExperimento.PlotarLinhaZero;
                this.chbMarcacoes.Checked = PlotagemExperimento.PlotarMarcacoes;
                this.chbPausas.Checked = PlotagemExperimento.PlotarPausas;
                this.chbOutros.Checked = PlotagemExperimento.PlotarOutros;
            }
        }

        /// <summary>
        /// Always in milliseconds, whatever unit the user picked in the time control.
        /// </summary>
        public float TempoPorDivisao
        {
            get
            {
                return this.tbTempo.Tempo;
            }
        }

        public float ValorDivisao
        {
            get
            {
                return (float)this.nudValorDivisao.Value;
            }
        }

        /// <summary>
        /// True when the first trace item, line plotting, is selected.
        /// </summary>
        public bool Tracado
        {
            get
            {
                return (this.cTracado.SelectedIndex == 0);
            }
        }

        /// <summary>
        /// Each Plotar property reads or writes one checkbox directly; when the dialog is shown
        /// with ShowDialog, Close only hides it, so the caller can still read them after it
        /// returns.
        /// </summary>
        public bool PlotarGridVertical
        {
            get
            {
                return this.chbGridVertical.Checked;
            }
            set
            {
                this.chbGridVertical.Checked = value;
            }
        }
        public bool PlotarGridHorizontal
        {
            get
            {
                return this.chbGridHorizontal.Checked;
            }
            set
            {
                this.chbGridHorizontal.Checked = value;
            }
        }
        public bool PlotarEscalaVertical
        {
            get
            {
                return this.chbEscalaVertical.Checked;
            }
            set
            {
                this.chbEscalaVertical.Checked = value;
            }
        }
        public bool PlotarEscalaHorizontal
        {
            get
            {
                return this.chbEscalaHorizontal.Checked;
            }
            set
            {
                this.chbEscalaHorizontal.Checked = value;
            }
        }
        public bool PlotarUnidadeVertical
        {
            get
            {
                return this.chbUnidadeMedida.Checked;
            }
            set
            {
                this.chbUnidadeMedida.Checked = value;
            }
        }
        public bool PlotarBordas
        {
            get
            {
                return this.chbBordas.Checked;
            }
            set
            {
                this.chbBordas.Checked = value;
            }
        }
        public bool PlotarLinhaZero
        {
            get
            {
                return this.chbLinhaZero.Checked;
            }
            set
            {
                this.chbLinhaZero.Checked = value;
            }
        }
        public bool PlotarMarcacoes
        {
            get
            {
                return this.chbMarcacoes.Checked;
            }
            set
            {
                this.chbMarcacoes.Checked = value;
            }
        }
        public bool PlotarPausas
        {
            get
            {
                return this.chbPausas.Checked;
            }
            set
            {
                this.chbPausas.Checked = value;
            }
        }
        public bool PlotarOutros
        {
            get
            {
                return this.chbOutros.Checked;
            }
            set
            {
                this.chbOutros.Checked = value;
            }
        }
        private void bCancelar_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
        /// <summary>
        /// Only reachable when the constructor enabled the button; the OK result tells the caller
        /// to read the properties.
        /// </summary>
        private void bOK_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        /// <summary>
        /// Starts true to match the designer, where the group is visible and the form has its full
        /// height, so the collapse on Load takes effect.
        /// </summary>
        private bool _PlotagensVisiveis = true;
        /// <summary>
        /// Switches between the expanded window (MaximumSize, 258 by 296) showing the Plotar group
        /// and the compact one (MinimumSize, 258 by 157) without it, and sets the button caption to
        /// the localized 'menos' or 'mais'. A call asking for the current state does nothing.
        /// </summary>
        private void MostrarEsconderPlotagens(bool Mostrar)
        {
            if (this._PlotagensVisiveis != Mostrar)
            {
                this._PlotagensVisiveis = Mostrar;
                if (Mostrar)
                {
                    this.Size = new System.Drawing.Size(this.MaximumSize.Width, this.MaximumSize.Height);
                    this.bPlotagem.Text = Idiomas.RetornaMensagem("menos", typeof(Gerais));
                }
                else
                {
                    this.Size = new System.Drawing.Size(this.MinimumSize.Width, this.MinimumSize.Height);
                    this.bPlotagem.Text = Idiomas.RetornaMensagem("mais", typeof(Gerais));
                }
                this.gbDadosPlotar.Visible = Mostrar;
            }
        }
        /// <summary>
        /// The dialog always opens collapsed.
        /// </summary>
        private void frmConfigExperimento_Load(object sender, EventArgs e)
        {
            MostrarEsconderPlotagens(false);
        }
        /// <summary>
        /// Uses the group's visibility as the current state, so each click flips it.
        /// </summary>
        private void bPlotagem_Click(object sender, EventArgs e)
        {
            MostrarEsconderPlotagens(!this.gbDadosPlotar.Visible);
        }
    }
}
