/*
 * Copies every ListView row into an Excel worksheet cell by cell, showing a progress form while it
 * writes and making Excel visible at the end. Both Exportar overloads run PreencherExcel. It
 * returns the row just after the last one written, so a later export can continue below.
 */
using System.Windows.Forms;
using Ex = Microsoft.Office.Interop.Excel;

namespace CALTETEC.Dados_Excel.Exportar
{
    class ExportarPicosVales : ExcelBase
    {
        public ExportarPicosVales(ListView LVResultado)
            : base(LVResultado)
        { }

        protected override int PreencherExcel(int LinhaInicial)
        {
            CALTETEC.Formularios.Excel.frmCarregandoExcel Status = new CALTETEC.Formularios.Excel.frmCarregandoExcel();
            Status.Show();

            // BaseCarregamento is 1% of the item count, and Carregamento is the next progress
            // threshold. For example, 500 items give steps of 5, so progress updates at i = 5, 10,
            // 15 with values 1%, 2% and 3%.
            float BaseCarregamento = 0, Carregamento = BaseCarregamento = _LVResultado.Items.Count * 0.01f;

            // A start row of 0 means a fresh sheet: headers go in row 1 and data starts in row 2.
            // Any other start row appends data with no headers.
            if (LinhaInicial == 0)
            {
                for (int j = 0; j < _LVResultado.Columns.Count; j++)
                {
                    _ws.Cells[1, j + 1] = _LVResultado.Columns[j].Text;
                }

                LinhaInicial = LinhaInicial+2;
            }

            for (int i = 0; i < _LVResultado.Items.Count; i++)
            {
                for (int j = 0; j < _LVResultado.Items[i].SubItems.Count; j++)
                {
                    _ws.Cells[LinhaInicial, j + 1] = _LVResultado.Items[i].SubItems[j].Text;
                }

                if (i >= Carregamento)
                {
                    Status.SetValue(100f / _LVResultado.Items.Count * i);
                    Carregamento += BaseCarregamento;
                }

                LinhaInicial++;
            }

            Status.Close();

            _app.Visible = true;
            return LinhaInicial;
        }
        public override int Exportar(int LinhaInicial)
        {
            return PreencherExcel(LinhaInicial);
        }
        public override int Exportar()
        {
            return PreencherExcel(0);
        }
    }
}
