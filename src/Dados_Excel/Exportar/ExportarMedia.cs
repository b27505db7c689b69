using System;
using System.Windows.Forms;
using Excel = Microsoft.Office.Interop.Excel; //simplesmente resumir o nosso namespace

namespace CALTETEC.Dados_Excel.Exportar
{
    internal class ExportarMedia : ExcelBase
    {
        public ExportarMedia(ListView LVResultado)
            : base(LVResultado)
        {
        }

        /// <summary>
        /// When LinhaInicial is 0, column titles go in row 1 and data starts in row 2. Any other
        /// value appends data from that row with no header. The return value is the next free row.
        /// </summary>
        protected override int PreencherExcel(int LinhaInicial)
        {
            float k = 0; //apneas algumas variaveis para controlar a barra de progresso
            float calcula = 0;
            CALTETEC.Formularios.Excel.frmCarregandoExcel f = new CALTETEC.Formularios.Excel.frmCarregandoExcel(); //form da barra que vai carregar
            f.Show();

            // The progress bar updates about every 1% of the items. With 500 items, k = 5, so it
            // updates at rows 5, 10 and so on. Below 100 items k is under 1, so every row updates.
            calcula = k = _LVResultado.Items.Count * 0.01F; //Podemos dividir em algumas partes diferentes - depede da maneira em que acharmos mais proximo da realidade

            if (LinhaInicial == 0)
            {
                for (int i = 0; i < _LVResultado.Columns.Count; i++) //Força bruta para escrever as colunas
                    _ws.Cells[1, i + 1] = _LVResultado.Columns[i].Text;

                LinhaInicial += 2;
            }

            for (int j = 0; j < _LVResultado.Items.Count; j++)
            {
                for (int h = 0; h < _LVResultado.Items[j].SubItems.Count; h++)//colunas de cada linha a se escrever
                    _ws.Cells[LinhaInicial, h + 1] = _LVResultado.Items[j].SubItems[h].Text;

                if (j >= calcula && f != null)//Barra de progresso
                {
                    // Progress is the share of rows written so far. With 500 items, j = 250 gives
                    // 50. An empty list never enters the loop, so nothing is divided.
                    f.SetValue((100F / _LVResultado.Items.Count) * (j)); //regra de tres
                    calcula += k; //atualiza a calculadora
                }

                LinhaInicial++; //proximo item da lista aonde devermos escrever novamente
            }

            f.Close(); //fecha o form para que aparece de onde foi chamado

            // Excel is shown only after all rows are written.
            _app.Visible = true; //Deixa visivel no "programa"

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
