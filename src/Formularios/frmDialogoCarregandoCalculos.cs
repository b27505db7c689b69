using System.Windows.Forms;

namespace CALTETEC.Formularios
{
    public partial class frmDialogoCarregandoCalculos : Form
    {
        public int TotalCalculos;

        private int _Escritos; //contar para fechar automaticamente quando todos os itens escritos - baseado em calculos automatico

        private delegate void TextoGeralHandler(string Texto); //Apenas uma assinatura  de event

        public frmDialogoCarregandoCalculos()
        {
            InitializeComponent();
            label1.Text = "";
        }

        /// <summary>
        /// This can be called from any thread. The call is marshalled to the UI thread before the
        /// label is touched.
        /// </summary>
        public void Escrever(string Texto)
        {
            try //Sempre tenta evitar erro - dentro de processos em loop
            {
                if (this.InvokeRequired)
                    this.Invoke(new TextoGeralHandler(Escrever), Texto);
                else
                {
                    label1.Text = Texto;
                    label1.Refresh(); label1.Invalidate();
                    _Escritos++;

                    // Integer division means the form closes once the write count reaches twice
                    // TotalCalculos. With TotalCalculos 3, it closes on the 6th write.
                    if (_Escritos / 2 == TotalCalculos)  //se chegar no total de calculos, fecha
                        Close();
                }
            }
            catch
            {
            }
        }
    }
}
