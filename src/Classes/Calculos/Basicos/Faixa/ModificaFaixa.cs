/*
 * Builds a four-vertex marker square 10 units wide, centred on a point in the z = 0 plane and
 * coloured opaque gold. Its vertices stay public in Ponto so callers can draw them or move them.
 * Only their alpha can change afterwards, through ControleTranparenciaTamanho.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CALTETEC.Classes.Calculos.Basicos.Faixa
{
    class ModificaFaixa
    {
        public VertexPositionColor[] Ponto = new VertexPositionColor[4];

        public ModificaFaixa()
        {
            Microsoft.Xna.Framework.Graphics.Color _corFaixa = Microsoft.Xna.Framework.Graphics.Color.Gold;
            // Gold is rebuilt with alpha forced to 255, so every vertex starts fully opaque.
            _corFaixa = new Microsoft.Xna.Framework.Graphics.Color(_corFaixa.R, _corFaixa.G, _corFaixa.B, (byte)255);

            Ponto[0] = new VertexPositionColor(new Vector3(0, 0, 0), _corFaixa);
            Ponto[1] = new VertexPositionColor(new Vector3(0, 0, 0), _corFaixa);
            Ponto[2] = new VertexPositionColor(new Vector3(0, 0, 0), _corFaixa);
            Ponto[3] = new VertexPositionColor(new Vector3(0, 0, 0), _corFaixa);
        }
        public ModificaFaixa(float x, float y): this()
        {
            // Corners go in the order (x-5,y+5), (x+5,y+5), (x-5,y-5), (x+5,y-5); for x=10, y=20
            // that gives (5,25), (15,25), (5,15), (15,15).
            Ponto[0].Position = new Vector3(x - 5, y + 5, 0);
            Ponto[1].Position = new Vector3(x + 5, y + 5, 0);
            Ponto[2].Position = new Vector3(x - 5, y - 5, 0);
            Ponto[3].Position = new Vector3(x + 5, y - 5, 0);
        }
        public void ControleTranparenciaTamanho(byte alpha)
        {
            // Each vertex keeps its RGB and takes the new alpha; positions are not touched.
            Ponto[0].Color = new Microsoft.Xna.Framework.Graphics.Color(Ponto[0].Color.R, Ponto[0].Color.G, Ponto[0].Color.B, alpha);
            Ponto[1].Color = new Microsoft.Xna.Framework.Graphics.Color(Ponto[1].Color.R, Ponto[1].Color.G, Ponto[1].Color.B, alpha);
            Ponto[2].Color = new Microsoft.Xna.Framework.Graphics.Color(Ponto[2].Color.R, Ponto[2].Color.G, Ponto[2].Color.B, alpha);
            Ponto[3].Color = new Microsoft.Xna.Framework.Graphics.Color(Ponto[3].Color.R, Ponto[3].Color.G, Ponto[3].Color.B, alpha);
        }
    }
}
