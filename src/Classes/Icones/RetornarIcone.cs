/*
 * Gets the shell's small and large icons for a file path by calling SHGetFileInfo from shell32
 * through P/Invoke, turning each returned icon handle into a System.Drawing.Icon.
 */
using System;
using Microsoft.VisualBasic;
using System.Runtime.InteropServices;
using System.IO;
using System.Security.Permissions;
using System.Drawing;

namespace CALTETEC.Classes.Icones
{
    static class RetornarIcone
    {
        /// <summary>
        /// SHGFI_ICON asks for an icon handle in hIcon; the size flag picks large (0, the default)
        /// or small.
        /// </summary>
        private const uint SHGFI_ICON = 0x000000100;     
        private const uint SHGFI_LARGEICON = 0x000000000;
        private const uint SHGFI_SMALLICON = 0x000000001;

        /// <summary>
        /// Mirrors the Win32 SHFILEINFO layout, with fixed 260- and 80-character buffers, so the
        /// shell can fill it in place.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
            private struct SHFILEINFO
        {
            public IntPtr hIcon;
            public IntPtr iIcon;
            public uint dwAttributes;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 260)]
            public string szDisplayName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 80)]
            public string szTypeName;
        };

        [DllImport("shell32.dll")]
        private static extern IntPtr SHGetFileInfo(
                                       string pszPath,
                                       uint dwFileAttributes,
                                       ref SHFILEINFO psfi,
                                       uint cbSizeFileInfo,
                                       uint uFlags);

        private static System.Drawing.Icon ObtemIconeArquivo(string nomeArquivo, uint tamanho)
        {
            System.Drawing.Icon objArquivoEncontrado = null;
            RetornarIcone.SHFILEINFO objInfoArquivo = new SHFILEINFO();

            try
            {
                // The icon is built only when the call returns exactly 1; any other return or
                // exception yields null.
                if (RetornarIcone.SHGetFileInfo(nomeArquivo, 0, ref objInfoArquivo, (uint)Marshal.SizeOf(objInfoArquivo), tamanho).ToInt32() == 1)
                {
                    objArquivoEncontrado = System.Drawing.Icon.FromHandle(objInfoArquivo.hIcon);
                }
            }
            catch
            {
            }

            return objArquivoEncontrado;
        }

        /// <summary>
        /// Returns an empty array when the path has no extension or the extension lookup throws.
        /// Otherwise, it returns two entries, small icon first and large second, either of which
        /// can be null.
        /// </summary>
        public static Icon[] Extrair(string Caminho)
        {
            string ext = "";
            Icon icoG = null, icoP = null;
            Icon[] icos = new Icon[0];

            try
            {
                ext = System.IO.Path.GetExtension(Caminho);
                if (ext != "")
                {
                    icoG = RetornarIcone.ObtemIconeArquivo(Caminho, SHGFI_SMALLICON | SHGFI_ICON);
                    icoP = RetornarIcone.ObtemIconeArquivo(Caminho, SHGFI_LARGEICON | SHGFI_ICON);
                    icos = new Icon[2];
                    icos[0] = icoG;
                    icos[1] = icoP;
                }
            }
            catch
            {
                icoG = null;
                icoP = null;
            }

            return icos;
        }
    }
}
