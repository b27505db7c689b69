using CALTETEC.Classes.Calculos.Basicos.Tacograma;

namespace CALTETEC.Classes.Calculos.Basicos.Area
{
    /// <summary>
    /// Settings panel of clArea: ctrlTacograma's choice of reference signal and channel. A channel
    /// change passes the chosen signal to pltArea and recalculates.
    /// </summary>
    internal class ctrlArea : ctrlTacograma
    {
        public ctrlArea(string Nome, CALTETEC.Formularios.frmPrincipal FormularioPrincipal)
            : base(Nome, FormularioPrincipal, null)
        {
        }

        /// <summary>
        /// While true, changes of reference and channel are applied at once instead of being
        /// queued on the experiment form.
        /// </summary>
        public bool Configurando
        {
            get { return _Carregando; }
            set { _Carregando = value; }
        }

        /// <summary>
        /// Nome do cálculo de referência ("" quando nenhum foi escolhido)
        /// </summary>
        public string Referencia
        {
            get { return cReferencia.Text; }
            set { cReferencia.Text = value; }
        }

        /// <summary>
        /// Ocorre quando o usuario seleciona um canal de referencia.
        /// </summary>
        protected override void SelecionandoCanais()
        {
            if (_ItemAnalise == null || _ExperimentoReferencia == null)
            {
                return;
            }
            pltArea Plotagem = (pltArea)_ItemAnalise._Plotagem;
            Plotagem.SetReferencia(_ExperimentoReferencia.RetornarSinalPeloCanal(Canal));
            _ItemAnalise.Plotar = Plotagem.Referencia != null;
            _ItemAnalise.FormularioExperimento.SetarPrincipalTemp(_ItemAnalise);
            if (Plotagem.Referencia != null)
            {
                Plotagem.Calcular();
            }
        }
    }
}
