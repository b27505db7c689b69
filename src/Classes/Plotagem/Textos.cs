using System;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace CALTETEC.Classes.Plotagem
{
    /// <summary>
    /// Array de textos para ser plotado
    /// </summary>
    internal class Textos : IDisposable
    {
        /// <summary>
        /// One placed label: where it is drawn, its measured size, and the rotation angle and
        /// origin passed to DrawString.
        /// </summary>
        internal class Texto
        {
            internal Vector2 Posicao, PosicaoOriginal, Tamanho;
            internal String Text;
            internal float Rotacao;
            internal Vector2 PosicaoRotacao;
            internal Texto(Vector2 Posicao, string Texto)
            {
                this.Posicao = Posicao;
                // A separate copy is kept so later moves of Posicao leave the first placement
                // readable.
                PosicaoOriginal = new Vector2(Posicao.X, Posicao.Y);
                Tamanho = new Vector2();
                PosicaoRotacao = Posicao;
            }
        }
        /// <summary>
        /// Fixed-size pool; slots are reused rather than reallocated, and only indexes below
        /// _PosicaoArray hold current labels.
        /// </summary>
        internal Texto[] _Textos;
        private int _PosicaoArray;
        private System.Drawing.SolidBrush _Cor;
        private Color _CorSprite;
        private SpriteFont _Fonte;
        private bool _FonteCriada;

        /// <summary>
        /// Configura o tamanho do array de textos
        /// </summary>
        /// <param name="Tamanho">Quantidade máxima de textos</param>
        internal Textos(int Tamanho)
        {
            // Every slot is filled up front so Add can write fields in place without a null check.
            _Textos = new Texto[Tamanho];
            Cor = Color.Black;
            for (int Local = 0; Local < _Textos.Length; Local++)
            {
                _Textos[Local] = new Texto(new Vector2(), "");
            }
        }
        /// <summary>
        /// Configura um array para contartilhar com outra informação
        /// </summary>
        internal Textos()
            :
            this(20)
        {
            _Fonte = null;
        }//
        /// <summary>
        /// Posição do array que deve ser colocado o próximo texto
        /// </summary>
        public int PosicaoArray
        {
            get { return _PosicaoArray; }
        }//property 
        /// <summary>
        /// Cor dos textos
        /// </summary>
        internal Color Cor
        {
            get { return _CorSprite; }
            set
            {
                // The old GDI brush is released before a new one replaces it, so repeated colour
                // changes do not leak handles.
                if (_Cor != null)
                {
                    _Cor.Dispose();
                }
                _CorSprite = value;
                // Only R, G and B are copied, so the brush is always opaque whatever alpha the
                // sprite colour has.
                System.Drawing.Color Cor = System.Drawing.Color.FromArgb(_CorSprite.R, _CorSprite.G, _CorSprite.B);
                _Cor = new System.Drawing.SolidBrush(Cor);
            }
        }//property
        public SpriteFont Fonte
        {
            get { return _Fonte; }
        }//
        public bool FonteCriada
        {
            get { return _FonteCriada; }
        }//
        /// <summary>
        /// Criar fonte
        /// </summary>
        /// <param name="ControleGrafico">Controle gráfico com o ContentManager para criar a fonte de caracteres</param>
        public void CriarFonte(CALTETEC.Controles.Grafico.ctrlXNAControl ControleGrafico)
        {
            if (ControleGrafico == null)
            {
                return;
            }
            //criar efonte
            _Fonte = ControleGrafico._ContentManager.Load<SpriteFont>("Content\\Arial");
            _FonteCriada = true;
        }//
        /// <summary>
        /// Limpar o texto para liberar memória
        /// </summary>
        internal void Clear()
        {
            // After this the pool has zero slots, so every later Add returns a zero size until a
            // new instance is made.
            _Textos = new Texto[0];
            _PosicaoArray = 0;
        }//
        /// <summary>
        /// Zerar a posição para começar a colocar textos novamente
        /// </summary>
        internal void Resetar()
        {
            // Keeps the slots and their old contents; they are overwritten by the next Adds.
            _PosicaoArray = 0;
        }//
        /// <summary>
        /// Destroi a fonte utilizada
        /// </summary>
        public void ResetarFonte()
        {
            _FonteCriada = false;
            _Fonte = null;
        }//
        /// <summary>
        /// Adiciona um texto
        /// </summary>
        /// <param name="str">String a ser escrita</param>
        /// <param name="Posicao">Posição do texto (inferior esquerdo)</param>
        /// <returns>Tamanho do texto adicionado</returns>
        internal Vector2 Add(string str, Vector2 Posicao)
        {
            // When the pool is full the text is dropped and a zero size returned, so callers
            // cannot tell this from an empty string.
            if (_Textos.Length <= _PosicaoArray)
            { //não pode adicionar o texto pois ultrapassão o array
                return new Vector2();
            }
            // Requires CriarFonte to have run first; with no font this throws.
            Vector2 Tam = _Fonte.MeasureString(str);
            // Components are assigned one by one to mutate the existing slot; Rotacao and
            // PosicaoRotacao are not touched and keep earlier values.
            _Textos[_PosicaoArray].Posicao.X = Posicao.X;
            _Textos[_PosicaoArray].Posicao.Y = Posicao.Y;
            _Textos[_PosicaoArray].Text = str;
            _Textos[_PosicaoArray].Tamanho = Tam;
            _PosicaoArray++;
            return Tam;
        }//
        
        /// <summary>
        /// Colocar o texto na tela
        /// </summary>
        /// <param name="spritBatch">SpriteBatch utilizado para desenhar</param>
        /// <param name="Bordas">Bordas da área de plotagem</param>
        /// <param name="Width">Largura da área de plotagem</param>
        internal void Render(SpriteBatch spritBatch, ClasseBase.s_Bordas Bordas, int Width)
        {
            if (_Fonte == null)
            {
                return;
            }
            // Right limit of the plot area; for example Width 800 with a right border of 120 gives
            // 680.
            int Direita = Width - Bordas.Direita;
            float Posicao = 0;
            for (int Local = 0; Local < _PosicaoArray; Local++)
            {
                Posicao = _Textos[Local].Posicao.X;
                // Stops at the first label past the limit rather than skipping it, which assumes
                // labels were added left to right by X.
                if (Posicao > Direita)
                {//sai da função pois alcançou a legenda
                    return;
                }
                // Strictly greater, so a label exactly on the left border is hidden here but drawn
                // by the two-argument overload.
                if (Posicao > Bordas.Esquerda)
                {//desenha na tela
                    spritBatch.DrawString(_Fonte, _Textos[Local].Text, _Textos[Local].Posicao,
                                               _CorSprite,
                                               _Textos[Local].Rotacao, _Textos[Local].PosicaoRotacao,
                                               1, SpriteEffects.None, 0);
                }
            }
        }//
        /// <summary>
        /// Colocar o texto na tela
        /// </summary>
        /// <param name="spritBatch">SpriteBatch utilizado para desenhar</param>
        internal void Render(SpriteBatch spritBatch)
        {
            // No font or border check here; callers must have created the font.
            for (int Local = 0; Local < _PosicaoArray; Local++)
            {
                spritBatch.DrawString(_Fonte, _Textos[Local].Text, _Textos[Local].Posicao,
                                              _CorSprite,
                                              _Textos[Local].Rotacao, _Textos[Local].PosicaoRotacao,
                                              1, SpriteEffects.None, 0);
            }
        }//
        /// <summary>
        /// Colocar o texto na tela
        /// </summary>
        /// <param name="spritBatch">SpriteBatch utilizado para desenhar</param>
        /// <param name="Bordas">Bordas da área de plotagem</param>
        internal void Render(SpriteBatch spritBatch, ClasseBase.s_Bordas Bordas)
        {
            for (int Local = 0; Local < _PosicaoArray; Local++)
            {
                // Only the left edge is checked; labels past the right side are still drawn.
                if (_Textos[Local].Posicao.X >= Bordas.Esquerda)
                {//dentro do espaço válido
                    spritBatch.DrawString(_Fonte, _Textos[Local].Text, _Textos[Local].Posicao,
                                                  _CorSprite,
                                                  _Textos[Local].Rotacao, _Textos[Local].PosicaoRotacao,
                                                  1, SpriteEffects.None, 0);
                }
            }
        }//

        public void Dispose()
        {
            _Textos = null;
            _Fonte = null;
            // Throws if called twice, because _Cor is null after the first call.
            _Cor.Dispose();
            _Cor = null;
        }//
    }//class
}//nas
