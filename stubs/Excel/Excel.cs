// Stand-in for Microsoft Office Excel automation (Microsoft.Office.Interop.Excel): Excel is a host
// program that can't be had here. Only the members the project calls exist. The workbooks keep the
// cells they are given, and making the Application visible writes every worksheet as a
// tab-separated text file (excel-<guid>.tsv in the temp folder) instead of showing a window; the
// path is written on standard output.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        private readonly Workbooks _Workbooks;

        public Application()
        {
            _Workbooks = new Workbooks();
        }

        public Workbooks Workbooks
        {
            get { return _Workbooks; }
        }

        /// <summary>
        /// Setting true writes the cells of all workbooks to a new file each time.
        /// </summary>
        public bool Visible
        {
            set
            {
                if (value)
                    GravarArquivo();
            }
        }

        private void GravarArquivo()
        {
            StringBuilder Texto = new StringBuilder();
            bool Primeira = true;
            foreach (Workbook wb in _Workbooks.Lista)
            {
                foreach (Worksheet ws in wb.Worksheets.Lista)
                {
                    if (!Primeira)
                        Texto.Append(Environment.NewLine);
                    Primeira = false;
                    ws.Escrever(Texto);
                }
            }

            string Caminho = Path.Combine(Path.GetTempPath(), "excel-" + Guid.NewGuid().ToString() + ".tsv");
            File.WriteAllText(Caminho, Texto.ToString(), Encoding.UTF8);
            Console.WriteLine(Caminho);
        }
    }

    public class Workbooks
    {
        internal readonly List<Workbook> Lista = new List<Workbook>();

        /// <summary>
        /// Adds a workbook with one empty worksheet, whatever the template argument.
        /// </summary>
        public Workbook Add(object Template)
        {
            Workbook wb = new Workbook();
            Lista.Add(wb);
            return wb;
        }
    }

    public class Workbook
    {
        private readonly Sheets _Worksheets;

        public Workbook()
        {
            _Worksheets = new Sheets();
            _Worksheets.Lista.Add(new Worksheet());
        }

        public Sheets Worksheets
        {
            get { return _Worksheets; }
        }
    }

    public class Sheets
    {
        internal readonly List<Worksheet> Lista = new List<Worksheet>();

        /// <summary>
        /// 1-based, as in Excel.
        /// </summary>
        public object this[object Index]
        {
            get { return Lista[Convert.ToInt32(Index) - 1]; }
        }
    }

    public class Worksheet
    {
        private readonly SortedDictionary<int, SortedDictionary<int, object>> _Celulas = new SortedDictionary<int, SortedDictionary<int, object>>();
        private readonly Range _Cells;

        public Worksheet()
        {
            _Cells = new Range(this, 1, 1);
        }

        /// <summary>
        /// Cells[row, col] = value (1-based) stores the value in the cell.
        /// </summary>
        public Range Cells
        {
            get { return _Cells; }
        }

        internal void GravarCelula(int Linha, int Coluna, object Valor)
        {
            if (Linha < 1 || Coluna < 1)
                throw new ArgumentOutOfRangeException("Linha", "As células começam em 1.");

            SortedDictionary<int, object> LinhaCelulas;
            if (!_Celulas.TryGetValue(Linha, out LinhaCelulas))
            {
                LinhaCelulas = new SortedDictionary<int, object>();
                _Celulas.Add(Linha, LinhaCelulas);
            }
            LinhaCelulas[Coluna] = Valor;
        }

        /// <summary>
        /// Rows 1 to the last used one, each from column 1 to its last used cell, tab-separated;
        /// an unused row is an empty line.
        /// </summary>
        internal void Escrever(StringBuilder Texto)
        {
            int UltimaLinha = 0;
            foreach (int l in _Celulas.Keys)
                UltimaLinha = l;

            for (int l = 1; l <= UltimaLinha; l++)
            {
                SortedDictionary<int, object> LinhaCelulas;
                if (_Celulas.TryGetValue(l, out LinhaCelulas))
                {
                    int UltimaColuna = 0;
                    foreach (int c in LinhaCelulas.Keys)
                        UltimaColuna = c;

                    for (int c = 1; c <= UltimaColuna; c++)
                    {
                        if (c > 1)
                            Texto.Append('\t');
                        object Valor;
                        if (LinhaCelulas.TryGetValue(c, out Valor) && Valor != null)
                            Texto.Append(Valor.ToString());
                    }
                }
                Texto.Append(Environment.NewLine);
            }
        }
    }

    public class Range
    {
        private readonly Worksheet _Planilha;
        private readonly int _Linha, _Coluna;

        internal Range(Worksheet Planilha, int Linha, int Coluna)
        {
            _Planilha = Planilha;
            _Linha = Linha;
            _Coluna = Coluna;
        }

        /// <summary>
        /// Indexes relative to this range's top-left cell; writing stores the value in that cell.
        /// </summary>
        public object this[object RowIndex, object ColumnIndex]
        {
            set
            {
                _Planilha.GravarCelula(_Linha + Convert.ToInt32(RowIndex) - 1, _Coluna + Convert.ToInt32(ColumnIndex) - 1, value);
            }
        }
    }
}
