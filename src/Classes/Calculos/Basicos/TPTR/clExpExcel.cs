/*
 * Copies every row of a result ListView into the worksheet supplied by ExcelBase, shows a progress
 * form while writing, and makes the Excel application visible at the end. Both Exportar overloads
 * return the row after the last one written, so later exports can continue on the same sheet.
 */
using CALTETEC.Dados_Excel;
using System.Windows.Forms;
using CALTETEC.Formularios.Excel;

namespace CALTETEC.Classes.Calculos.Basicos.TPTR
{
    internal class clExpExcel : ExcelBase
    {
        public clExpExcel(ListView LVResultado)
            : base(LVResultado)
        {
        }

        protected override int PreencherExcel(int LinhaInicial)
        {
            float Valor = 0, ValorParcial = 0;

            frmCarregandoExcel frmCarregando = new frmCarregandoExcel();
            frmCarregando.Show();

            // The progress step is 1% of the row count: with 500 rows Valor is 5, so the bar
            // updates at rows 5, 10, 15 and so on.
            ValorParcial = Valor = this._LVResultado.Items.Count * 0.01F;

            // A start row of 0 means a new sheet: headers go in row 1 and data begins at row 2,
            // because Excel cells are 1-based.
            if (LinhaInicial == 0)
            {
                for (int i = 0; i < this._LVResultado.Columns.Count; i++)
                {
                    this._ws.Cells[1, i + 1] = this._LVResultado.Columns[i].Text;
                }
               
                LinhaInicial += 2;
            }
            
            for (int i = 0; i < this._LVResultado.Items.Count; i++)
            {
                for (int j = 0; j < this._LVResultado.Items[i].SubItems.Count; j++)
                {
                    this._ws.Cells[LinhaInicial, j + 1] = this._LVResultado.Items[i].SubItems[j].Text;
                }

                if (i >= ValorParcial) { frmCarregando.SetValue(100.0F / this._LVResultado.Items.Count * i); ValorParcial += Valor; }

                LinhaInicial++;
            }
            frmCarregando.Close();

            this._app.Visible = true;

            return LinhaInicial;
        }

        public override int Exportar(int LinhaInicial)
        {
            return this.PreencherExcel(LinhaInicial);
        }
        public override int Exportar()
        {
            return this.PreencherExcel(0);
        }
    }
}
