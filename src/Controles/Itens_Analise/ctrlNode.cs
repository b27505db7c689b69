#region Using
using System.Windows.Forms;
using CALTETEC.Classes.Calculos;

#endregion

namespace CALTETEC.Controles.Itens_Analise
{
    /// <summary>
    /// Node de item de analise
    /// </summary>
    internal class ctrlNode : TreeNode 
    {
        #region Variáveis
        /// <summary>
        /// Each node owns its own Analise instance, created together with the node.
        /// </summary>
        internal Analise Calculos;
        private bool _Pasta;
        #endregion

        #region Construtor            
        /// <summary>
        /// Cria uma nova instancia de ctrlNode.
        /// </summary>
        /// <param name="Texto">O texto do node.</param>
        /// <param name="Pasta">Informa se este é uma pasta.</param>
        public ctrlNode(string Texto, bool Pasta)
            : base(Texto)
        {
            Calculos = new Analise();
            // Fixed at construction; there is no setter for Pasta.
            _Pasta = Pasta;
        }
        #endregion

        #region Aparentes
        /// <summary>
        /// Informa se este nodo representa uma pasta.
        /// </summary>
        public bool Pasta
        {
            get { return _Pasta; }
        }
        #endregion               
    }
}
