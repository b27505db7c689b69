/*
 * Fetches Windows shell icons for files through shell32's SHGetFileInfo and collects them into two
 * 32-bit ImageLists, one for small and one for large images. posIndice keeps the two lists in
 * step, so one index addresses the same entry in both. AddIcone fetches both sizes for a file and
 * returns an IconeAssociado carrying its extension and index. GetIcone looks extensions up in the
 * Icones table.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Drawing;
using System.Collections;

namespace CALTETEC.Classes.Icones
{
    public class IconInformations
    {
        /// <summary>
        /// Recupera o handle para um objeto associado a um nome de um arquivo.
        /// O Icone retornado é uma imagem de 16*16
        /// </summary>
        public const uint SHGFI_ICON = 0x00000100;

        /// <summary>
        /// Recupera o handle para um objeto associado a um nome de um arquivo
        /// Ícone de 32 * 32
        /// </summary>
        public const uint SHGFI_LARGEICON = 0x00000000; // 'Ícone grande'

        /// <summary>
        /// Recupera o handle para um objeto associado a um nome de um arquivo
        /// Ícone de 16 * 16
        /// </summary>
        public const uint SHGFI_SMALLICON = 0x00000001; // 'Ícone pequeno'

        // Interop Signature for DLL Import
        [DllImport("shell32.dll")]
        public static extern IntPtr SHGetFileInfo (
            string pszPath,
            uint dwFileAttributes,
            ref SHFILEINFO psfi,
            uint cbSizeFileInfo,
            uint uFlags);

        /// <summary>
        /// Marshal.SizeOf of this struct is passed as cbSizeFileInfo. The two strings are
        /// marshalled as fixed buffers of 260 and 80 characters.
        /// </summary>
        public struct SHFILEINFO
        {
            public IntPtr hIcon;
            public IntPtr iIcon;
            public uint dwAttributes;
            [MarshalAs (UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs (UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        }

        /// <summary>
        /// Icones maps an extension to its IconeAssociado. posIndice is the index the next image
        /// will take in both lists.
        /// </summary>
        public Hashtable Icones;
        private int posIndice;
        public System.Windows.Forms.ImageList imagensPequenas;
        public System.Windows.Forms.ImageList imagensGrandes;
        
        
        public IconInformations ()
        {
            Icones = new Hashtable ();

            imagensPequenas = new System.Windows.Forms.ImageList ();
            imagensGrandes = new System.Windows.Forms.ImageList ();

            imagensPequenas.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            imagensGrandes.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
        }

        /// <summary>
        /// tamanho is passed as the shell flags. 257 is SHGFI_ICON | SHGFI_SMALLICON, and 256 is
        /// SHGFI_ICON | SHGFI_LARGEICON. Null is returned unless the call returns exactly 1, and
        /// also when an exception is thrown.
        /// </summary>
        public static Icon ObtemIconeArquivo (string nomeArquivo, uint tamanho)
        {
            Icon iconeParaRetorno = null;
            SHFILEINFO shfi = new SHFILEINFO ();

            try
            {
                if (SHGetFileInfo (nomeArquivo, 0, ref shfi, (uint) Marshal.SizeOf (shfi), tamanho).ToInt32 () == 1)
                {
                    iconeParaRetorno = System.Drawing.Icon.FromHandle (shfi.hIcon);
                }
            }
            catch
            {
            }
            return iconeParaRetorno;
        }
        /// <summary>
        /// The same bitmap goes into both lists, and posIndice advances so custom images and file
        /// icons share one index range.
        /// </summary>
        public void AdicionarImagem (Bitmap Imagem)
        {
            imagensGrandes.Images.Add(Imagem);
            imagensPequenas.Images.Add(Imagem);

            posIndice++;
        }
        /// <summary>
        /// A name without an extension returns null at once, and an extension found by GetIcone is
        /// returned without loading anything. For example, after two AdicionarImagem calls
        /// posIndice is 2, so the next new icon is given index 2, its position in both lists.
        /// </summary>
        public IconeAssociado AddIcone (string nomeCompletoArquivo)
        {
            IconeAssociado iconeRetorno = null;
            string extensao = "";

            Icon iconeArquivosPequenos = null;
            Icon iconeArquivosGrandes = null;

            try
            {
                extensao = System.IO.Path.GetExtension (nomeCompletoArquivo);

                if (extensao != "")
                {
                    iconeRetorno = GetIcone (extensao);

                    if (iconeRetorno != null)
                    {
                        return iconeRetorno;
                    }

                    iconeArquivosPequenos = ObtemIconeArquivo (nomeCompletoArquivo, 257);
                    iconeArquivosGrandes = ObtemIconeArquivo (nomeCompletoArquivo, 256);

                    iconeRetorno = new IconeAssociado (extensao, posIndice);

                    imagensGrandes.Images.Add (iconeArquivosGrandes);
                    // Each list's ImageSize is set from the icon just added.
                    imagensGrandes.ImageSize = new System.Drawing.Size (iconeArquivosGrandes.Width, iconeArquivosGrandes.Height);

                    imagensPequenas.Images.Add (iconeArquivosPequenos);
                    imagensPequenas.ImageSize = new System.Drawing.Size (iconeArquivosPequenos.Width, iconeArquivosPequenos.Height);

                    posIndice++;
                }
            }
            catch
            {
            }
            // Any exception is swallowed. iconeRetorno is then returned as it stood, which is null
            // if the failure came before the IconeAssociado was built.
            return iconeRetorno;
        }

        /// <summary>
        /// A Hashtable returns null for a missing key, and casting that null is allowed. An
        /// exception from the lookup, such as one for a null key, also yields null.
        /// </summary>
        public IconeAssociado GetIcone (string extensao)
        {
            IconeAssociado IconeAssociado = null;
            
            try
            {
                IconeAssociado = (IconeAssociado) Icones [extensao];
            }
            catch
            {
            }
            return IconeAssociado;
        }
    }
}
