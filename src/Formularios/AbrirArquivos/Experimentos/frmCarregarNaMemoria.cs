/*
 * Loads a signal file into memory while showing status text and progress, then closes itself. When
 * the form is shown, it creates a Carregar reader and subscribes to its Terminado event. It then
 * calls Processar with the experiment data, the disk path and the node path, plus callbacks for
 * status text, progress value and bar style, and unsubscribes afterwards. The Terminado handler
 * keeps e.Canais only when the status is OK. The caller reads ArquivoCarregado after the form has
 * closed.
 */
using System;
using System.Windows.Forms;
using CALTETEC.Classes.AbrirArquivos;
using CALTETEC.Classes.AbrirArquivos.Carregar;
using CALTETEC.Classes.AbrirArquivos.Memoria;
using CALTETEC.Constantes;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Controles.Experimentos;
using static CALTETEC.Classes.AbrirArquivos.Carregar.Suporte;

namespace CALTETEC.Formularios.AbrirArquivos.Experimentos
{
    /// <summary>
    /// Carrega um arquivo de sinais na memória mostrando o andamento, e fecha sozinho ao terminar.
    /// ArquivoCarregado é o arquivo lido, ou null se a leitura falhou.
    /// </summary>
    internal class frmCarregarNaMemoria : Form
    {
        private DadosExperimento _Experimento;
        private string _Caminho;
        private string _CaminhoNode;
        /// <summary>
        /// Set only by xiCarregar_Terminado on an OK status; null afterwards means the load did not
        /// succeed.
        /// </summary>
        private Arquivo _ArquivoCarregado;

        private Label lEstatus;
        private ProgressBar pbProgressao;

        /// <param name="Experimento">Dados do experimento no projeto (tipo do arquivo)</param>
        /// <param name="Caminho">Caminho completo do arquivo no disco</param>
        /// <param name="CaminhoNode">Caminho do node na árvore de experimentos; vira a chave do arquivo</param>
        public frmCarregarNaMemoria(DadosExperimento Experimento, string Caminho, string CaminhoNode)
        {
            InitializeComponent();
            _Experimento = Experimento;
            _Caminho = Caminho;
            _CaminhoNode = CaminhoNode;
            _ArquivoCarregado = null;
            // Must follow InitializeComponent, which sets the title to "Carregando"; the node path
            // replaces it.
            Text = CaminhoNode;
        }

        public Arquivo ArquivoCarregado
        {
            get { return _ArquivoCarregado; }
        }

        /// <summary>
        /// Runs once the form is visible, so the label and bar are on screen while the load runs.
        /// </summary>
        private void frmCarregarNaMemoria_Shown(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
            Carregar Leitor = new Carregar();
            Leitor.Terminado += new Carregar.TerminadoHandler(xiCarregar_Terminado);
            // Processar runs on this thread and raises Terminado before it returns; the progress
            // handler pumps messages so the bar repaints meanwhile.
            Leitor.Processar(_Experimento, _Caminho, new EscreverEstatusHandler(EscreverEstatus),
                new ProgressaoHandler(EscreverProgressao), false,
                new EstiloProgressaoHanlder(AlterarEstiloProgressao), _CaminhoNode);
            Leitor.Terminado -= new Carregar.TerminadoHandler(xiCarregar_Terminado);
            Cursor = Cursors.Default;

            // Null here means Terminado was not raised or reported a status other than OK.
            if (_ArquivoCarregado == null)
            {
                MessageBox.Show("Não foi possível carregar o arquivo:\r\n" + _Caminho,
                    Idiomas.RetornaMensagem("erro", typeof(Gerais)), MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Closes on success and on failure alike; the caller tells them apart through
            // ArquivoCarregado.
            Close();
        }

        private void xiCarregar_Terminado(Carregar sender, Carregar.EventoTerminado e)
        {
            if (e.Estatus == ctrlExperimento.e_Estatus.OK)
                _ArquivoCarregado = e.Canais;
        }

        private void EscreverEstatus(string Texto)
        {
            // A call from another thread is marshalled with Invoke and runs again on the UI
            // thread.
            if (InvokeRequired)
            {
                Invoke(new EscreverEstatusHandler(EscreverEstatus), Texto);
                return;
            }
            lEstatus.Text = Texto;
            // Refresh paints the label at once, because the UI thread is busy inside Processar and
            // is not handling paint messages.
            lEstatus.Refresh();
        }

        private void EscreverProgressao(int Valor)
        {
            if (InvokeRequired)
            {
                Invoke(new ProgressaoHandler(EscreverProgressao), Valor);
                return;
            }
            // Values outside Minimum..Maximum (0..100 by default) are dropped, since setting
            // ProgressBar.Value outside that range throws ArgumentOutOfRangeException.
            if (Valor >= pbProgressao.Minimum && Valor <= pbProgressao.Maximum)
            {
                pbProgressao.Value = Valor;
                Application.DoEvents();
            }
        }

        private void AlterarEstiloProgressao(ProgressBarStyle Estilo)
        {
            if (InvokeRequired)
            {
                Invoke(new EstiloProgressaoHanlder(AlterarEstiloProgressao), Estilo);
                return;
            }
            pbProgressao.Style = Estilo;
        }

        private void InitializeComponent()
        {
            this.lEstatus = new System.Windows.Forms.Label();
            this.pbProgressao = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lEstatus
            // 
            this.lEstatus.Location = new System.Drawing.Point(12, 9);
            this.lEstatus.Name = "lEstatus";
            this.lEstatus.Size = new System.Drawing.Size(336, 18);
            this.lEstatus.TabIndex = 0;
            this.lEstatus.Text = "";
            // 
            // pbProgressao
            // 
            this.pbProgressao.Location = new System.Drawing.Point(12, 30);
            this.pbProgressao.Name = "pbProgressao";
            this.pbProgressao.Size = new System.Drawing.Size(336, 20);
            this.pbProgressao.TabIndex = 1;
            // 
            // frmCarregarNaMemoria
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(360, 62);
            this.ControlBox = false;
            this.Controls.Add(this.lEstatus);
            this.Controls.Add(this.pbProgressao);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmCarregarNaMemoria";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Carregando";
            this.Shown += new System.EventHandler(this.frmCarregarNaMemoria_Shown);
            this.ResumeLayout(false);
        }
    }
}
