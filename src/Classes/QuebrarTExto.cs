/*
 * Word-wraps text into lines that fit a pixel width. Words split on spaces are appended one at a
 * time, each candidate line is measured with TextRenderer in the given font, and the finished
 * lines are returned in order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace CALTETEC.Classes
{
    static class QuebrarTexto
    {
        public static List<string> Quebrar(string Texto, int LarguraEspaco, Font Fonte)
        {
            string AuxiliarTexto = Texto;

            string[] Palavras = AuxiliarTexto.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
            List<string> Retorno = new List<string>();
            int PalavraAtual = 0;
            string Juncao = "";

            // Empty or all-space text yields an empty list rather than one blank line.
            if (Palavras.Length == 0)
            {
                return Retorno;
            }

            do
            {
                string Anterior = Juncao;

                if (Juncao == "")
                {
                    Juncao = Palavras[PalavraAtual];
                }
                else
                {
                    Juncao += " " + Palavras[PalavraAtual];
                }

                Size Tamano =  TextRenderer.MeasureText(Juncao, Fonte);

                // On overflow the previous line is closed and the same word is retried on an empty
                // line, since PalavraAtual is not advanced. A lone word wider than LarguraEspaco
                // still gets its own line.
                if (Tamano.Width > LarguraEspaco && Anterior != "")
                {
                    Retorno.Add(Anterior);
                    Juncao = "";
                    continue;
                }

                PalavraAtual++;
            } while (PalavraAtual < Palavras.Length);

            Retorno.Add(Juncao);

            return Retorno;
        }
    }
}
