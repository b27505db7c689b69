using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel; //simplesmente resumir o nosso namespace

namespace CALTETEC.Dados_Excel
{
    /// <summary>
    /// This is the base for exports. It opens a new Excel instance with one workbook (or, while
    /// chaining, goes on in the previous one), uses the first sheet as the target, and takes the
    /// ListView as the data source.
    /// </summary>
    internal abstract class ExcelBase : IDisposable
    {
        protected Excel.Application _app;
        protected Excel.Workbook _wb;
        protected Excel.Worksheet _ws;
        protected ListView _LVResultado;

        /// <summary>
        /// While set (frmExportar, for the calculations the user picked), each export continues on
        /// the previous export's sheet, at the row the previous one returned.
        /// </summary>
        internal static bool Encadear;
        private static Excel.Application _AppAnterior;
        private static Excel.Worksheet _PlanilhaAnterior;

        public ExcelBase(ListView LVResultado)
        { //Constroi uma Planilha em branco já pronta para escrever
            if (Encadear && _PlanilhaAnterior != null)
            {
                _app = _AppAnterior;
                _ws = _PlanilhaAnterior;
            }
            else
            {
                _app = new Microsoft.Office.Interop.Excel.Application();
                _wb = _app.Workbooks.Add(1);
                _ws = (Excel.Worksheet)_wb.Worksheets[1];
            }
            _AppAnterior = _app;
            _PlanilhaAnterior = _ws;

            _LVResultado = LVResultado;//Fonte de dados
        }

        /// <summary>
        /// By default nothing is written and 0 is returned.
        /// </summary>
        protected virtual int PreencherExcel(int LinhaInicial)
        {
            return 0;
        }

        public abstract int Exportar();
        public abstract int Exportar(int LinhaInicial);

        protected virtual void SalvarSemPrograma()
        {
        }

        /// <summary>
        /// This only drops the references. The Excel window that an export made visible stays open
        /// for the user.
        /// </summary>
        public virtual void Dispose()
        {
            _LVResultado = null;
            _ws = null;
            _wb = null;
            _app = null;
        }
    }
}
