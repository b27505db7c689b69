namespace CALTETEC.Classes.Icones
{
	/// <summary>
	/// Classe utilizada na exibição de Icones referentes ao Item.
	/// </summary>
	public class IconeAssociado
	{
        /// <summary>
        /// Extensão associada ao icone
        /// </summary>
        public string Extensao;
        /// <summary>
        /// Indice do Icone no ImageList Referente.
        /// </summary>
        public int indiceIcone;

        /// <summary>
        /// Construtor da classe Icone Associado
        /// </summary>
        /// <param name="Extensao">Extensão associada ao icone</param>
        /// <param name="indiceIcone">Indice do Icone no ImageList Referente.</param>
        public IconeAssociado(string Extensao, int indiceIcone)
        {
            // indiceIcone is an index into the ImageList that shows these items; Extensao is the
            // file extension mapped to it.
            this.Extensao = Extensao;
            this.indiceIcone = indiceIcone;
        }
	}
}
