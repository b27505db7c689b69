/*
 * Converts the names of the file-type enumeration to display text and back by swapping underscores
 * and spaces, and declares delegate signatures for reporting progress, progress-bar style and
 * status text.
 */
using System;
using System.Windows.Forms;
using CALTETEC.Constantes;

namespace CALTETEC.Classes.AbrirArquivos.Carregar
{
    static class Suporte
    {
        public delegate void ProgressaoHandler(int Valor);
        public delegate void EstiloProgressaoHanlder(ProgressBarStyle  Estilo);

        public delegate void EscreverEstatusHandler(string Texto);

        #region Estaticos
        public static string[] RetornarTipos()
        {
            string[] Tipos = Enum.GetNames(typeof(Enumeracoes.e_TipoArquivos));
            for (int x = 0; x < Tipos.Length; x++)
            {
                Tipos[x] = Tipos[x].Replace("_", " ");
            }
            return Tipos;
        }

        public static Enumeracoes.e_TipoArquivos RetornarTipo(string Nome)
        {
            // This reverses RetornarTipos, so the display name "A B" parses as A_B. Enum.Parse
            // throws ArgumentException for text that names no member.
            return (Enumeracoes.e_TipoArquivos)Enum.Parse(typeof(Enumeracoes.e_TipoArquivos), Nome.Replace(" ", "_"));
        }
        #endregion
    }
}
