/*
 * Copies a ListView into the Excel worksheet and application held by ExcelBase, showing a loading
 * form while the rows are written, and returns the next free row so a later export can append
 * below.
 */
using System;
using System.Linq;
using CALTETEC.Dados_Excel;
using System.Windows.Forms;

namespace CALTETEC.Classes.Calculos.Forca.Contracao
{
  internal class ExportarContracao : ExcelBase
  {
    public ExportarContracao(ListView LVResultado) : base(LVResultado)
    {
    }
    protected override int PreencherExcel(int LinhaInicial)
    {
      float incrementador = 0, incremento = 0;
      Formularios.Excel.frmCarregandoExcel car = new Formularios.Excel.frmCarregandoExcel();
      car.Show(); 
      // The step is 1% of the item count, so progress updates about once per percent; with 500
      // items the form refreshes every 5 rows.
      incremento = incrementador = 0.01f * _LVResultado.Items.Count;
      // Zero means a fresh sheet: headers go in row 1 and data starts at row 2.
      if (LinhaInicial == 0)
      {
        for (int i = 0; i < _LVResultado.Columns.Count; i++)
          _ws.Cells[1, i + 1] = _LVResultado.Columns[i].Text;
        LinhaInicial = 2;
      }
      for (int i = 0; i < _LVResultado.Items.Count; i++)
      {
        for (int sub = 0; sub < _LVResultado.Items[i].SubItems.Count; sub++)
          _ws.Cells[LinhaInicial, sub + 1] = _LVResultado.Items[i].SubItems[sub].Text;
        if (i >= incremento)
        {
          car.SetValue((100.0f / _LVResultado.Items.Count) * i);
          incremento += incrementador;
        }
        LinhaInicial++;
      }
      car.Close();
      _app.Visible = true;
      // Passing this value to Exportar(int) appends further rows without repeating the headers.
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
