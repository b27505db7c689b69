/*
 * Keeps a list of 24x24, 32-bit experiment icons keyed by name, where each name in the base list
 * sits at the same index as its image in the ImageList. Indexes returned by Add or
 * RetornarIndexImagem can therefore be used directly as image indexes.
 */
namespace CALTETEC.Classes.Calculos
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.Windows.Forms;

    internal class ListaIconesCalculos : CollectionBase
    {
        /// <summary>
        /// The image at each index belongs to the name at the same index in base.List.
        /// </summary>
        private ImageList _ListaImagens;

        public ListaIconesCalculos()
        {
            this._ListaImagens = new ImageList();
            this._ListaImagens.ColorDepth = ColorDepth.Depth32Bit;
            this._ListaImagens.ImageSize = new Size(0x18, 0x18);
        }

        public int Add(Image Imagem, string NomeExperimento)
        {
            // If the name is already present, its existing index is returned and the new image is
            // ignored, so "Teste " added after "teste" returns 0.
            int num = this.RetornarIndexImagem(NomeExperimento);
            if (num == -1)
            {
                base.List.Add(NomeExperimento);
                this._ListaImagens.Images.Add(Imagem);
                num = base.List.Count - 1;
            }
            return num;
        }

        public int RetornarIndexImagem(string NomeExperimento)
        {
            int num = 0;
            foreach (string str in base.List)
            {
                // Names match regardless of case and of surrounding spaces.
                if (str.ToLower().Trim() == NomeExperimento.ToLower().Trim())
                {
                    return num;
                }
                num++;
            }
            return -1;
        }

        public ImageList ListaImagens
        {
            get
            {
                return this._ListaImagens;
            }
        }
    }
}
