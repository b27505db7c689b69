/*
 * Defines the Comparar tool node. It builds a pltComparar plot, shows a ctrlComparar settings
 * panel, binds mouse events through the event manager, and caches its localized default name when
 * created.
 */
using System;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Formularios;
using CALTETEC.Constantes;
using static CALTETEC.Constantes.Enumeracoes;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Controles.Grafico;

namespace CALTETEC.Classes.Calculos.Ferramentas.Comparar
{
    internal class clComparar : clFerramentas
    {
        private String _NomePadrao = clComparar.NomePadrao();

        /// <summary>
        /// Creates no plot, unlike the constructor below.
        /// </summary>
        public clComparar()
            : base("", null, null, e_TipoCalculo.Comparar)
        {
        }
        public clComparar(string Texto, frmPrincipal FormularioPrincipal, frmExperimento FormularioExperimento)
            : base(Texto, FormularioPrincipal, FormularioExperimento, e_TipoCalculo.Comparar)
        {
            this._Plotagem = new pltComparar(this);
        }

        public override String GetNomePadrao()
        {
            return this._NomePadrao;
        }
        public static String NomePadrao()
        {
            return Idiomas.RetornaMensagem("basicocomparar", typeof(NomesCalculos));
        }

        internal override void MostrarConfiguracoes()
        {
            // _Configuracoes is assigned before the base call because
            // clFerramentas.MostrarConfiguracoes hides buttons on it; ItemAnalise is set while
            // Configurando is true.
            ctrlComparar Configuracoes = new ctrlComparar(this.Text, this._FormularioPrincipal);
            Configuracoes.Configurando = true;
            Configuracoes.ItemAnalise = this;
            Configuracoes.Configurando = false;
            this._Configuracoes = Configuracoes;
            base.MostrarConfiguracoes();
        }

        public override void SetarClasseEventosMouse(clGerenciaEventos Gerenciador)
        {
            base.SetarClasseEventosMouse(Gerenciador);
            VincularEventosMouse();
        }
        /// <summary>
        /// Only asks the plot to check for a scale change against the reference, and always reports
        /// that no reset is needed.
        /// </summary>
        public override bool PrecisaResetar(String NomeReferencia)
        {
            pltComparar Analise = (pltComparar)this._Plotagem;
            Analise.VerificarMudancaEscala(NomeReferencia);
            return false;
        }

        /// <summary>
        /// Unbinds mouse events and disposes the plot without calling base.Dispose.
        /// </summary>
        public override void Excluir()
        {
            DesvincularEventosMouse();
            this._Plotagem.Dispose();
            this._Plotagem = null;
        }
        /// <summary>
        /// The null check lets Dispose run after Excluir has already released the plot.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (this._Plotagem != null)
                this._Plotagem.Dispose();
            this._Plotagem = null;
        }
    }
}
