/*
 * Holds one vertical red line for the XNA renderer, made of two vertices at the same X running
 * from Base to Topo. It also holds two band-height slots that can be filled and changed by index.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;

namespace CALTETEC.Classes.Plotagem.Calculos.Basicos
{
    class DelimitadorFaixa
    {
        public VertexPositionColor[] Delimitador = new VertexPositionColor[2];
        public AlturaFaixa[] AlturaFaixas = new AlturaFaixa[2];

        public bool Selecionado;

        public DelimitadorFaixa()
        {
            Delimitador[0] = new VertexPositionColor(new Vector3(0, 0, 0), Color.Red);
            Delimitador[1] = new VertexPositionColor(new Vector3(0, 0, 0), Color.Red);
        }

        public DelimitadorFaixa(float PosicaoX, float Base, float Topo)
            : this()
        {
            CalcularMedidas(PosicaoX, Base, Topo);
        }

        /// <summary>
        /// The index must be 0 or 1. Filling a slot also sets its FlagExiste; CountFaixas always
        /// returns 2, whether or not the slots are filled.
        /// </summary>
        public void AddAlturaFaixa(float altura, int posicao)
        {
            AlturaFaixas[posicao].Altura = altura;
            AlturaFaixas[posicao].FlagExiste = true;
        }

        public int CountFaixas()
        {
            return AlturaFaixas.Length;
        }

        public void AlteraAlturaFaixa(float novaAltura, int indice)
        {
            AlturaFaixas[indice].Altura = novaAltura;
        }

        /// <summary>
        /// VertexPositionColor is a struct, so this changes the array elements in place.
        /// </summary>
        private void CalcularMedidas(float X, float Base, float Topo)
        {
            Delimitador[0].Position.X = X;
            Delimitador[0].Position.Y = Base;

            Delimitador[1].Position.X = X;
            Delimitador[1].Position.Y = Topo;
        }
    }
}
