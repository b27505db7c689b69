using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CALTETEC.Classes.Plotagem.Calculos.Basicos
{
    /// <summary>
    /// Classe que configura as propriedades da área aproximada das faixas das duas outras cursosres
    /// </summary>
    internal class AreaProximaFaixa
    {
        /// <summary>
        /// Pontos a serem plotados na tela para criar o nosso fundo de sazão.
        /// </summary>
        public VertexPositionColor[] Ponto = new VertexPositionColor[4];

        /// <summary>
        /// Construtor armazenando os valores padrões das coordenadas do fundo de sazão
        /// </summary>
        public AreaProximaFaixa()
        {
            Color Cor = Color.LightSeaGreen;
            // Alpha 50 of 255 makes the band mostly transparent so the plot underneath stays
            // visible.
            Cor = new Color(Cor.R, Cor.G, Cor.B, 50);
            Ponto[0] = new VertexPositionColor(new Vector3(0, 0, 0), Cor);
            Ponto[1] = new VertexPositionColor(new Vector3(0, 0, 0), Cor);
            Ponto[2] = new VertexPositionColor(new Vector3(0, 0, 0), Cor);
            Ponto[3] = new VertexPositionColor(new Vector3(0, 0, 0), Cor);
        }

        /// <summary>
        /// Construtor da classe configurando a posição da área aproximada
        /// </summary>
        public AreaProximaFaixa(float x, float y) : this()
        {
            // The band is 20 units wide starting at x, and its Y extends to plus and minus 10000
            // so it covers any visible height. The vertices go top-left, top-right, bottom-left,
            // bottom-right, which is the order a two-triangle strip needs.
            Ponto[0].Position = new Vector3(x, 10000, 0);
            Ponto[1].Position = new Vector3(x + 20f, 10000, 0);
            Ponto[2].Position = new Vector3(x, -10000, 0);
            Ponto[3].Position = new Vector3(x + 20f, -10000, 0);
        }

        /// <summary>
        /// Only alpha changes; the colour of each vertex is kept.
        /// </summary>
        public void ControleTranparencia(byte alpha)
        {
            Ponto[0].Color = new Color(Ponto[0].Color.R, Ponto[0].Color.G, Ponto[0].Color.B, alpha);
            Ponto[1].Color = new Color(Ponto[1].Color.R, Ponto[1].Color.G, Ponto[1].Color.B, alpha);
            Ponto[2].Color = new Color(Ponto[2].Color.R, Ponto[2].Color.G, Ponto[2].Color.B, alpha);
            Ponto[3].Color = new Color(Ponto[3].Color.R, Ponto[3].Color.G, Ponto[3].Color.B, alpha);
        }
    }
}
