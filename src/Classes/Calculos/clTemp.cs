/*
 * A minimal tree node of type Temporario with no forms attached, an empty default name, no icon
 * and a delete action that does nothing.
 */
namespace CALTETEC.Classes.Calculos
{
    class clTemp : clTreeNode
    {
        public clTemp(string Texto)
            : base(Texto, null, null, Constantes.Enumeracoes.e_TipoCalculo.Temporario)
        {
            // The base constructor already sets this to true; it is set again here explicitly.
            _MultiplasInsercoes = true;
        }

        public override string GetNomePadrao()
        {
            return "";
        }

        public override void Excluir()
        {

        }

        public override System.Drawing.Image GetIcone()
        {
            return null;
        }
    }
}
