/*
 * Holds one green XNA vertex at depth 1 that starts at (0, 8300); the second constructor runs the
 * first and then moves it to the given x and y.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CALTETEC.Classes.Plotagem.Calculos.Basicos
{
    internal class MarcaProximaFaixa
    {
        #region Estrutura
        public VertexPositionColor[] _Ponto = new VertexPositionColor[1];
        #endregion

        #region Construtor
        public MarcaProximaFaixa()
        {
            _Ponto[0] = new VertexPositionColor(new Vector3(0, 8300, 1), Color.Green);
        }
        public MarcaProximaFaixa(float x, float y)
            : this()
        {
            _Ponto[0].Position = new Vector3(x, y, 1);
        }
        #endregion
    }
}
