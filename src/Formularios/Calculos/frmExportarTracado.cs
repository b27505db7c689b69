/*
 * Writes the checked signals to a new .aqd file next to a reference experiment, then reads the
 * file back and adds it to the project tree. The constructor derives the tree folder and a
 * suggested name from the reference path and lists every signal, all of them checked. The Save
 * button validates the name, refuses a path already on disk or in the project, and starts
 * clSalvarAQCAD20 with progress and status callbacks. The writer's events are queued to the UI
 * thread, and each outcome releases the writer. Only a read-back with OK status puts the file in
 * the tree and marks the project for saving.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using CALTETEC.Classes.AbrirArquivos;
using CALTETEC.Classes.AbrirArquivos.Carregar;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Classes.Projeto;
using CALTETEC.Classes.SalvarArquivo;
using CALTETEC.Constantes;
using CALTETEC.Constantes.Idiomas;
using static CALTETEC.Classes.AbrirArquivos.Carregar.Suporte;

namespace CALTETEC.Formularios.Calculos
{
    /// <summary>
    /// Grava os sinais escolhidos como um novo arquivo AQCAD 2.0 na pasta do experimento de
    /// referência, dentro da pasta Experiments do projeto, e o acrescenta à árvore de
    /// experimentos com as informações de cada canal, como se tivesse sido adicionado pelo menu.
    /// </summary>
    internal class frmExportarTracado : Form
    {
        /// <summary>
        /// Used with BeginInvoke to move the writer's completion, cancel and error events onto the
        /// UI thread.
        /// </summary>
        private delegate void GeralHandler();
        private delegate void ErroHandler(Exception Erro);

        /// <summary>
        /// Stored without a trailing backslash, because every path is joined with an explicit "\\".
        /// </summary>
        private string _PastaExperimentos;
        /// <summary>
        /// Tree folder of the reference experiment, relative to the Experiments folder; empty when
        /// the reference is at the root.
        /// </summary>
        private string _PastaNode;
        private List<pltSinal> _Sinais;
        private frmPrincipal _FormularioPrincipal;
        /// <summary>
        /// Non-null only while a write is running; Cancel and closing check it to abort instead of
        /// closing.
        /// </summary>
        private clSalvarAQCAD20 _Salvar;
        private string _CaminhoArquivo;
        private string _NomeArquivo;
        /// <summary>
        /// Result of the read-back, passed on to AdicionarExperimento.
        /// </summary>
        private Carregar.EventoTerminado _Integridade;

        private CheckedListBox clbSinais;
        private Label label1;
        private TextBox tNome;
        private Label lEstatus;
        private ProgressBar pbProgressao;
        private Button bSalvar;
        private Button bCancelar;

        /// <param name="PastaExperimentos">Pasta Experiments do projeto no disco (sem barra no fim)</param>
        /// <param name="Referencia">Caminho do node do experimento de referência na árvore</param>
        /// <param name="Sinais">Sinais que podem ser gravados</param>
        public frmExportarTracado(string PastaExperimentos, string Referencia, List<pltSinal> Sinais, frmPrincipal FormularioPrincipal)
        {
            InitializeComponent();

            _PastaExperimentos = PastaExperimentos.TrimEnd('\\');
            _Sinais = Sinais;
            _FormularioPrincipal = FormularioPrincipal;

            // The new file goes next to the reference experiment: same folder in the tree and on
            // disk.
            string[] Partes = (Referencia == null ? "" : Referencia).Split(new char[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            // Example: Referencia "Grupo\\Sub\\ensaio.aqd" splits into three parts, giving
            // _PastaNode "Grupo\\Sub" and a suggested name of "ensaio - exportado". A null or
            // empty reference gives no parts, _PastaNode "" and the name " - exportado".
            _PastaNode = string.Join("\\", Partes, 0, Math.Max(Partes.Length - 1, 0));
            tNome.Text = (Partes.Length > 0 ? Path.GetFileNameWithoutExtension(Partes[Partes.Length - 1]) : "") + " - exportado";

            // One item per signal in the same order, so the checked indices index _Sinais
            // directly.
            foreach (pltSinal Sinal in _Sinais)
            {
                string Texto = Sinal.ControleBase != null ? Sinal.ControleBase.Text : "";
                if (Sinal.CanalArquivo != null && Sinal.CanalArquivo.Titulo != "")
                    Texto += " - " + Sinal.CanalArquivo.Titulo;
                clbSinais.Items.Add(Texto, true);
            }

            Text = Idiomas.RetornaMensagem("exportartracado", typeof(Gerais));
            bSalvar.Text = Idiomas.RetornaMensagem("salvar", typeof(Gerais));
            bCancelar.Text = Idiomas.RetornaMensagem("cancelar", typeof(Gerais));
        }

        private void bSalvar_Click(object sender, EventArgs e)
        {
            DadosProjetos Projeto = _FormularioPrincipal._ProjetoAberto;
            string Nome = tNome.Text.Trim();

            // A backslash counts as an invalid file name character, so the name cannot point into
            // a subfolder.
            if (Projeto == null || clbSinais.CheckedIndices.Count == 0 || Nome == "" || Nome.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                MessageBox.Show("Escolha ao menos um sinal e um nome de arquivo válido.", Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // Example: "teste" becomes "teste.aqd", while "teste.AQD" is kept as typed.
            _NomeArquivo = Nome.EndsWith(".aqd", StringComparison.OrdinalIgnoreCase) ? Nome : Nome + ".aqd";
            // Example: PastaExperimentos "C:\\P\\Experiments" with _PastaNode "Grupo" gives
            // "C:\\P\\Experiments\\Grupo\\teste.aqd".
            _CaminhoArquivo = _PastaExperimentos + "\\" + (_PastaNode != "" ? _PastaNode + "\\" : "") + _NomeArquivo;

            // Checks both the disk and the project under the same relative key that
            // AdicionarNaArvore later uses.
            if (File.Exists(_CaminhoArquivo) || Projeto.Experimentos.RetornarDadosArquivo((_PastaNode != "" ? _PastaNode + "\\" : "") + _NomeArquivo) != null)
            {
                MessageBox.Show(Idiomas.RetornaMensagem("nomejaexiste", typeof(Gerais)), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // clBaseSalvar.Dispose clears the list it was given, so it gets its own.
            List<pltSinal> Escolhidos = new List<pltSinal>();
            foreach (int Indice in clbSinais.CheckedIndices)
                Escolhidos.Add(_Sinais[Indice]);

            // Cancel stays enabled so the user can abort the write.
            clbSinais.Enabled = tNome.Enabled = bSalvar.Enabled = false;
            pbProgressao.Value = 0;
            pbProgressao.Style = ProgressBarStyle.Blocks;

            _Salvar = new clSalvarAQCAD20(Escolhidos);
            // The handlers are attached before Salvar is called, so that events raised once
            // writing starts reach them.
            _Salvar.onConcluido += new clBaseSalvar.d_Geral(xiSalvar_Concluido);
            _Salvar.onCancelado += new clBaseSalvar.d_Geral(xiSalvar_Cancelado);
            _Salvar.onErro += new clBaseSalvar.d_Erro(xiSalvar_Erro);
            _Salvar.Salvar(_CaminhoArquivo, new clBaseSalvar.d_IntGeralHandler(EscreverProgressao), new clBaseSalvar.d_StringGeralHandler(EscreverEstatus));
        }

        private void bCancelar_Click(object sender, EventArgs e)
        {
            // During a write, Cancel only requests the abort; Cancelado closes the form once the
            // writer reports back.
            if (_Salvar != null)
            {
                _Salvar.Abortar();
                return;
            }
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void frmExportarTracado_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The worker thread keeps writing until it reports back.
            if (_Salvar != null)
            {
                _Salvar.Abortar();
                // This close is refused; Cancelado calls Close again after LiberarGravacao has set
                // _Salvar to null, and then the form closes.
                e.Cancel = true;
            }
        }

        #region Eventos da gravação (thread da gravação)
        /// <summary>
        /// BeginInvoke queues the work on the UI thread without making the writing thread wait for
        /// it.
        /// </summary>
        private void xiSalvar_Concluido()
        {
            BeginInvoke(new GeralHandler(Concluido));
        }

        private void xiSalvar_Cancelado()
        {
            BeginInvoke(new GeralHandler(Cancelado));
        }

        private void xiSalvar_Erro(Exception Erro)
        {
            BeginInvoke(new ErroHandler(ErroGravando), Erro);
        }
        #endregion

        /// <summary>
        /// Every outcome of the write passes through here, which resets Cancel and closing to their
        /// normal behaviour.
        /// </summary>
        private void LiberarGravacao()
        {
            _Salvar.Dispose();
            _Salvar = null;
        }

        private void Cancelado()
        {
            LiberarGravacao();
            DialogResult = DialogResult.Cancel;
            Close();
        }

        private void ErroGravando(Exception Erro)
        {
            LiberarGravacao();
            MessageBox.Show(Erro.Message, Idiomas.RetornaMensagem("erro", typeof(Gerais)), MessageBoxButtons.OK, MessageBoxIcon.Error);
            // The inputs come back so the user can change the selection or name and try again.
            clbSinais.Enabled = tNome.Enabled = bSalvar.Enabled = true;
            EscreverEstatus("");
        }

        /// <summary>
        /// Reads the new file back with the integrity check, as adding a file from the menu does,
        /// and puts it in the project with that channel information.
        /// </summary>
        private void Concluido()
        {
            LiberarGravacao();

            // Cleared so a result from an earlier attempt cannot count; it stays null if Terminado
            // is not raised.
            _Integridade = null;
            Carregar Leitor = new Carregar();
            Leitor.Terminado += new Carregar.TerminadoHandler(xiCarregar_Terminado);
            // The fifth argument is true here, while the plain load in frmCarregarNaMemoria passes
            // false; the node key is empty.
            Leitor.Processar(new DadosExperimento(""), _CaminhoArquivo, new EscreverEstatusHandler(EscreverEstatus),
                new ProgressaoHandler(EscreverProgressao), true, new EstiloProgressaoHanlder(AlterarEstiloProgressao), "");
            Leitor.Terminado -= new Carregar.TerminadoHandler(xiCarregar_Terminado);

            // On failure the tree and project stay untouched and the form stays open.
            if (_Integridade == null || _Integridade.Estatus != CALTETEC.Controles.Experimentos.ctrlExperimento.e_Estatus.OK)
            {
                MessageBox.Show(Idiomas.RetornaMensagem("integridadecomprometida", typeof(Gerais)) + "\r\n" + _CaminhoArquivo,
                    Idiomas.RetornaMensagem("erro", typeof(Gerais)), MessageBoxButtons.OK, MessageBoxIcon.Error);
                clbSinais.Enabled = tNome.Enabled = bSalvar.Enabled = true;
                EscreverEstatus("");
                return;
            }

            AdicionarNaArvore();
            DialogResult = DialogResult.OK;
            Close();
        }

        private void xiCarregar_Terminado(Carregar sender, Carregar.EventoTerminado e)
        {
            _Integridade = e;
        }

        /// <summary>
        /// Puts the new file in the tree and the project as adding a file does, next to the
        /// reference experiment.
        /// </summary>
        private void AdicionarNaArvore()
        {
            // Uses the same relative key as the duplicate check in bSalvar_Click, together with
            // the read-back result.
            _FormularioPrincipal.ManipularTreeNodeExperimentos.AdicionarExperimento(
                (_PastaNode != "" ? _PastaNode + "\\" : "") + _NomeArquivo, true, _Integridade, true);
            _FormularioPrincipal._ProjetoAberto.MarcarParaSalvar();
        }

        private void EscreverEstatus(string Texto)
        {
            // Called from the writing thread during the write and from the UI thread during the
            // read-back.
            if (InvokeRequired)
            {
                Invoke(new EscreverEstatusHandler(EscreverEstatus), Texto);
                return;
            }
            lEstatus.Text = Texto;
            lEstatus.Refresh();
        }

        private void EscreverProgressao(int Valor)
        {
            if (InvokeRequired)
            {
                Invoke(new ProgressaoHandler(EscreverProgressao), Valor);
                return;
            }
            // Same range guard as frmCarregarNaMemoria, because ProgressBar.Value throws outside
            // Minimum..Maximum.
            if (Valor >= pbProgressao.Minimum && Valor <= pbProgressao.Maximum)
            {
                pbProgressao.Value = Valor;
                // The integrity check runs on this thread; pumping lets the bar repaint.
                Application.DoEvents();
            }
        }

        /// <summary>
        /// Passed only to Processar in Concluido, so only the read-back changes the bar style.
        /// </summary>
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
            this.clbSinais = new System.Windows.Forms.CheckedListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tNome = new System.Windows.Forms.TextBox();
            this.lEstatus = new System.Windows.Forms.Label();
            this.pbProgressao = new System.Windows.Forms.ProgressBar();
            this.bSalvar = new System.Windows.Forms.Button();
            this.bCancelar = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // clbSinais
            // 
            this.clbSinais.CheckOnClick = true;
            this.clbSinais.FormattingEnabled = true;
            this.clbSinais.Location = new System.Drawing.Point(12, 12);
            this.clbSinais.Name = "clbSinais";
            this.clbSinais.Size = new System.Drawing.Size(320, 139);
            this.clbSinais.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 163);
            this.label1.Name = "label1";
            this.label1.TabIndex = 1;
            this.label1.Text = "Arquivo:";
            // 
            // tNome
            // 
            this.tNome.Location = new System.Drawing.Point(66, 160);
            this.tNome.Name = "tNome";
            this.tNome.Size = new System.Drawing.Size(266, 20);
            this.tNome.TabIndex = 2;
            // 
            // lEstatus
            // 
            this.lEstatus.Location = new System.Drawing.Point(12, 188);
            this.lEstatus.Name = "lEstatus";
            this.lEstatus.Size = new System.Drawing.Size(320, 16);
            this.lEstatus.TabIndex = 3;
            this.lEstatus.Text = "";
            // 
            // pbProgressao
            // 
            this.pbProgressao.Location = new System.Drawing.Point(12, 207);
            this.pbProgressao.Name = "pbProgressao";
            this.pbProgressao.Size = new System.Drawing.Size(320, 16);
            this.pbProgressao.TabIndex = 4;
            // 
            // bSalvar
            // 
            this.bSalvar.Location = new System.Drawing.Point(176, 232);
            this.bSalvar.Name = "bSalvar";
            this.bSalvar.Size = new System.Drawing.Size(75, 23);
            this.bSalvar.TabIndex = 5;
            this.bSalvar.Text = "Salvar";
            this.bSalvar.UseVisualStyleBackColor = true;
            this.bSalvar.Click += new System.EventHandler(this.bSalvar_Click);
            // 
            // bCancelar
            // 
            this.bCancelar.Location = new System.Drawing.Point(257, 232);
            this.bCancelar.Name = "bCancelar";
            this.bCancelar.Size = new System.Drawing.Size(75, 23);
            this.bCancelar.TabIndex = 6;
            this.bCancelar.Text = "Cancelar";
            this.bCancelar.UseVisualStyleBackColor = true;
            this.bCancelar.Click += new System.EventHandler(this.bCancelar_Click);
            // 
            // frmExportarTracado
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(344, 264);
            this.Controls.Add(this.clbSinais);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.tNome);
            this.Controls.Add(this.lEstatus);
            this.Controls.Add(this.pbProgressao);
            this.Controls.Add(this.bSalvar);
            this.Controls.Add(this.bCancelar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExportarTracado";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Exportar traçado";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frmExportarTracado_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
