// Stand-in for XNA Game Studio 3.x (Microsoft.Xna.Framework): a renderer can't be had here; the math types compute for real, the graphics calls draw nothing.
// This file: textures, sprite batch and sprite font of Microsoft.Xna.Framework.Graphics.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Textures keep only a size and a fill color, and SpriteBatch only checks its arguments and
    /// the Begin/End order, so nothing reaches the screen, unlike XNA.
    /// </summary>
    [Flags]
    public enum TextureUsage
    {
        None = 0
    }

    public enum ImageFileFormat
    {
        Bmp = 0,
        Jpg = 1,
        Png = 3
    }

    public enum SpriteBlendMode
    {
        None = 0,
        AlphaBlend = 1,
        Additive = 2
    }

    [Flags]
    public enum SpriteEffects
    {
        None = 0,
        FlipHorizontally = 1,
        FlipVertically = 256
    }

    /// <summary>
    /// Textura sem memória de vídeo: guarda só largura e altura; SetData não guarda os dados.
    /// </summary>
    public class Texture2D : GraphicsResource
    {
        private int _Largura;
        private int _Altura;
        private Color _CorPreenchimento;

        /// <summary>
        /// numberLevels, usage and format are ignored here, while XNA builds the mip levels and
        /// pixel layout from them.
        /// </summary>
        public Texture2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, TextureUsage usage, SurfaceFormat format)
            : base(graphicsDevice)
        {
            if (width <= 0)
                throw new ArgumentOutOfRangeException("width");
            if (height <= 0)
                throw new ArgumentOutOfRangeException("height");
            _Largura = width;
            _Altura = height;
        }

        public int Width
        {
            get { return _Largura; }
        }

        public int Height
        {
            get { return _Altura; }
        }

        /// <summary>
        /// Cor com que Save preenche a imagem.
        /// </summary>
        internal Color CorPreenchimento
        {
            get { return _CorPreenchimento; }
            set { _CorPreenchimento = value; }
        }

        /// <summary>
        /// The data is dropped after the null check; XNA copies it into the texture.
        /// </summary>
        public void SetData<T>(T[] data) where T : struct
        {
            if (data == null)
                throw new ArgumentNullException("data");
        }

        /// <summary>
        /// Grava uma imagem do tamanho da textura, preenchida com uma só cor (System.Drawing).
        /// </summary>
        public void Save(string filename, ImageFileFormat format)
        {
            if (filename == null)
                throw new ArgumentNullException("filename");

            System.Drawing.Imaging.ImageFormat Formato;
            // Formats other than Bmp and Png fall through to Jpeg, and the file holds only the
            // fill color, not the texture pixels that XNA's Save writes.
            switch (format)
            {
                case ImageFileFormat.Bmp:
                    Formato = System.Drawing.Imaging.ImageFormat.Bmp;
                    break;
                case ImageFileFormat.Png:
                    Formato = System.Drawing.Imaging.ImageFormat.Png;
                    break;
                default:
                    Formato = System.Drawing.Imaging.ImageFormat.Jpeg;
                    break;
            }

            using (System.Drawing.Bitmap Imagem = new System.Drawing.Bitmap(_Largura, _Altura, System.Drawing.Imaging.PixelFormat.Format32bppArgb))
            {
                using (System.Drawing.Graphics Grafico = System.Drawing.Graphics.FromImage(Imagem))
                {
                    byte Alfa = format == ImageFileFormat.Png ? _CorPreenchimento.A : (byte)255;
                    Grafico.Clear(System.Drawing.Color.FromArgb(Alfa, _CorPreenchimento.R, _CorPreenchimento.G, _CorPreenchimento.B));
                }
                Imagem.Save(filename, Formato);
            }
        }
    }

    public class ResolveTexture2D : Texture2D
    {
        public ResolveTexture2D(GraphicsDevice graphicsDevice, int width, int height, int numberLevels, SurfaceFormat format)
            : base(graphicsDevice, width, height, numberLevels, TextureUsage.None, format)
        {
        }
    }

    /// <summary>
    /// Fonte sem glifos: cada caractere mede LarguraCaractere x AlturaLinha pixels.
    /// </summary>
    public sealed class SpriteFont
    {
        private const float LarguraCaractere = 7f;
        private const float AlturaLinha = 14f;

        internal SpriteFont()
        {
        }

        public Vector2 MeasureString(string text)
        {
            if (text == null)
                throw new ArgumentNullException("text");
            string[] Linhas = text.Split('\n');
            int MaiorLinha = 0;
            foreach (string Linha in Linhas)
            {
                int Tamanho = Linha.TrimEnd('\r').Length;
                if (Tamanho > MaiorLinha)
                    MaiorLinha = Tamanho;
            }
            // Example: "ab\ncde" gives 3 × 7 = 21 wide by 2 × 14 = 28 high; XNA measures real
            // glyph widths and line spacing instead.
            return new Vector2(MaiorLinha * LarguraCaractere, Linhas.Length * AlturaLinha);
        }
    }

    /// <summary>
    /// SpriteBatch que não desenha: confere Begin/End e os argumentos como o XNA.
    /// </summary>
    public class SpriteBatch : GraphicsResource
    {
        private bool _Iniciado;

        public SpriteBatch(GraphicsDevice graphicsDevice)
            : base(graphicsDevice)
        {
            if (graphicsDevice == null)
                throw new ArgumentNullException("graphicsDevice");
        }

        public void Begin()
        {
            Begin(SpriteBlendMode.AlphaBlend);
        }

        public void Begin(SpriteBlendMode blendMode)
        {
            if (_Iniciado)
                throw new InvalidOperationException("Begin cannot be called again until End has been successfully called.");
            _Iniciado = true;
        }

        public void End()
        {
            if (!_Iniciado)
                throw new InvalidOperationException("Begin must be called successfully before End can be called.");
            _Iniciado = false;
        }

        private void ConferirDesenho(Texture2D texture)
        {
            if (texture == null)
                throw new ArgumentNullException("texture");
            if (!_Iniciado)
                throw new InvalidOperationException("Begin must be called successfully before a Draw can be called.");
        }

        private void ConferirTexto(SpriteFont spriteFont, string text)
        {
            if (spriteFont == null)
                throw new ArgumentNullException("spriteFont");
            if (text == null)
                throw new ArgumentNullException("text");
            if (!_Iniciado)
                throw new InvalidOperationException("Begin must be called successfully before a Draw can be called.");
        }

        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color)
        {
            ConferirDesenho(texture);
        }

        public void Draw(Texture2D texture, Vector2 position, Color color)
        {
            ConferirDesenho(texture);
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, Vector2 scale, SpriteEffects effects, float layerDepth)
        {
            ConferirDesenho(texture);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            ConferirTexto(spriteFont, text);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            ConferirTexto(spriteFont, text);
        }
    }
}
