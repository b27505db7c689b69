/*
 * Base for tool nodes in the experiment tree. These nodes are marked as principal, have no icon
 * and an empty default name, and their settings panel hides the back, next and cancel buttons.
 */
using CALTETEC.Constantes;
using static CALTETEC.Constantes.Enumeracoes;
using CALTETEC.Formularios;
using CALTETEC.Formularios.Experimento;
using System.Drawing;

namespace CALTETEC.Classes.Calculos.Ferramentas
{
    internal class clFerramentas : clTreeNode
    {
        public clFerramentas()
            : base("", null, null, e_TipoCalculo.TipoFerramenta)
        {
        }
        public clFerramentas(string Texto, frmPrincipal FormularioPrincipal, frmExperimento FormularioExperimento, e_TipoCalculo Tipo)
            : base(Texto, FormularioPrincipal, FormularioExperimento, Tipo)
        {
            this._Principal = true;
        }

        public override Image GetIcone()
        {
            return null;
        }

        /// <summary>
        /// A subclass must assign _Configuracoes before calling this.
        /// </summary>
        internal override void MostrarConfiguracoes()
        {
            this._Configuracoes.RecuarVisible = false;
            this._Configuracoes.AvancarVisible = false;
            this._Configuracoes.CancelarVisible = false;
            base.MostrarConfiguracoes();
        }

        /// <summary>
        /// The node is passed to AdicionarExcluirNode whether or not the settings were cancelled.
        /// </summary>
        protected override void EsconderConfiguracoes(bool Cancelado)
        {
            base.EsconderConfiguracoes(Cancelado);
            this.FormularioExperimento.AdicionarExcluirNode(this);
        }

        public override string GetNomePadrao()
        {
            return "";
        }
        public override void Excluir()
        {
        }
    }
}
