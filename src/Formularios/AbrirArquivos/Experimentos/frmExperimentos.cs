/*
 * Lets the user add experiment files. The constructor flattens the given paths into a file list
 * and a folder list, recursing into folders and tagging each entry with the relative node path of
 * the folder it came from. When the form is shown, it stacks one ctrlExperimento per file in a
 * panel. The Add button first raises Adicionar once per folder. It then loads the waiting controls
 * one at a time: Carregar runs the load, and its Terminado event is posted back to the UI thread.
 * There the file is copied to the destination, Adicionar is raised for it, and the next waiting
 * control starts. Closing returns OK once any file has loaded.
 */
#region Using

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using CALTETEC.Controles.Experimentos;
using CALTETEC.Constantes;
using static CALTETEC.Constantes.Enumeracoes;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Classes.AbrirArquivos;
using CALTETEC.Classes.AbrirArquivos.Carregar;
using static CALTETEC.Classes.AbrirArquivos.Carregar.Suporte;

#endregion

namespace CALTETEC.Formularios.AbrirArquivos.Experimentos
{
    /// <summary>
    /// Représente le formulaire d'affichage d'informations sur les expériences.
    /// </summary>
    internal class frmExperimentos : Form
    {
        #region Variables

        /// <summary>
        /// Resolved once in the current language; shown when no file was mapped.
        /// </summary>
        private string _SemArquivos = Idiomas.RetornaMensagem("semarquivoprocessar", typeof(Gerais));
        /// <summary>
        /// _Arquivos holds full file paths and _Pastas holds bare folder names. Each entry carries
        /// the node path of the folder it was found in.
        /// </summary>
        private s_Dados[] _Arquivos;
        private s_Dados[] _Pastas;
        /// <summary>
        /// Index into panel1.Controls of the control being processed; within a run it only moves
        /// forward.
        /// </summary>
        private int _Posicao;
        /// <summary>
        /// Set when any load in the current run finishes with Erro.
        /// </summary>
        private bool _Erro;
        private string _CaminhoDestino;
        /// <summary>
        /// Starts as Cancel and becomes OK after the first successful load; it is the result the
        /// form returns when closed.
        /// </summary>
        private DialogResult _Resultado = DialogResult.Cancel;
        /// <summary>
        /// Set by the cancel button and read by TerminarCarregar when the running load reports
        /// back.
        /// </summary>
        private bool _Abortar;
        private Carregar _Carregar;
        /// <summary>
        /// Passed unchanged to every Adicionar event; the form itself only sets it to false.
        /// </summary>
        public bool Raiz;

        #endregion

        #region Delegates

        /// <summary>
        /// Experimento is either a folder key built in PrepararPastas or a file name, and Arquivo
        /// tells which. e is null for folders.
        /// </summary>
        public delegate void AdicionarHandler(string Experimento, bool Arquivo, Carregar.EventoTerminado e, bool Raiz);
        public event AdicionarHandler Adicionar;
        private delegate void FinalizarHandler(Carregar sender);

        #endregion

        #region Estrutura
        /// <summary>
        /// Immutable pair of a path and the backslash-joined node path of the folder that contained
        /// the entry.
        /// </summary>
        private struct s_Dados
        {
            private string _Caminho;
            private string _CaminhoNode;

            public string Caminho
            {
                get { return _Caminho; }
            }

            public string CaminhoNode
            {
                get { return _CaminhoNode; }
            }


            public s_Dados(string Caminho, string CaminhoNode)
            {
                _Caminho = Caminho;
                _CaminhoNode = CaminhoNode;
            }
        }
        #endregion

        #region Designer

        #region Champs

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button bCancelar;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel sEstatus;
        private System.Windows.Forms.Button bAdicionar;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ToolStripProgressBar sProgressao;

        #endregion

        #region Méthodes

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Met en place les éléments du designer.
        /// </summary>
        private void InitializeComponent()
        {
            this.panel1 = new System.Windows.Forms.Panel();
            this.bCancelar = new System.Windows.Forms.Button();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.sEstatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.sProgressao = new System.Windows.Forms.ToolStripProgressBar();
            this.bAdicionar = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.statusStrip1.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panel1.Location = new System.Drawing.Point(6, 19);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(527, 323);
            this.panel1.TabIndex = 0;
            // 
            // bCancelar
            // 
            this.bCancelar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.bCancelar.Location = new System.Drawing.Point(476, 366);
            this.bCancelar.Name = "bCancelar";
            this.bCancelar.Size = new System.Drawing.Size(75, 23);
            this.bCancelar.TabIndex = 1;
            this.bCancelar.Text = "Fechar";
            this.bCancelar.UseVisualStyleBackColor = true;
            this.bCancelar.Click += new System.EventHandler(this.bCancelar_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sEstatus,
            this.sProgressao});
            this.statusStrip1.Location = new System.Drawing.Point(0, 392);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(563, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 2;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // sEstatus
            // 
            this.sEstatus.Name = "sEstatus";
            this.sEstatus.Size = new System.Drawing.Size(48, 17);
            this.sEstatus.Text = "sEstatus";
            // 
            // sProgressao
            // 
            this.sProgressao.Name = "sProgressao";
            this.sProgressao.Size = new System.Drawing.Size(100, 16);
            // 
            // bAdicionar
            // 
            this.bAdicionar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.bAdicionar.Location = new System.Drawing.Point(12, 366);
            this.bAdicionar.Name = "bAdicionar";
            this.bAdicionar.Size = new System.Drawing.Size(75, 23);
            this.bAdicionar.TabIndex = 3;
            this.bAdicionar.Text = "Adicionar";
            this.bAdicionar.UseVisualStyleBackColor = true;
            this.bAdicionar.Click += new System.EventHandler(this.bAdicionar_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupBox1.Controls.Add(this.panel1);
            this.groupBox1.Location = new System.Drawing.Point(12, 12);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(539, 348);
            this.groupBox1.TabIndex = 4;
            this.groupBox1.TabStop = false;
            // 
            // frmExperimentos
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(563, 414);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.bAdicionar);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.bCancelar);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmExperimentos";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Experimentos";
            this.Shown += new System.EventHandler(this.frmExperimentos_Shown);
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

        #region Construtor
        
        /// <summary>
        /// Cria uma nova instancia de Experiencia
        /// </summary>
        /// <param name="Arquivos">Os arquivos que contem os valores.</param>
        /// <param name="CaminhoDestino">Onde o arquivo será copiado após o mesmo ser analisado.</param>
        public frmExperimentos(string[] Arquivos,string CaminhoDestino)
        {
            InitializeComponent();
            // Both arrays must start empty because MapearArquivos grows them one element per
            // entry.
            _Pastas = new s_Dados[0];
            _Arquivos = new s_Dados[0];
            // Entries given directly get an empty node path; nested entries get their folder names
            // joined by backslashes.
            MapearArquivos(Arquivos, "");
            EscreverEstatus("");
            // Stays disabled until CarregarArquivos has placed at least one control.
            this.bAdicionar.Enabled = false;
            _CaminhoDestino = CaminhoDestino;
            // Adds a trailing backslash so file names can be appended directly, e.g. D:\Exp
            // becomes D:\Exp\. CaminhoDestino must be non-empty, or Substring throws.
            if (_CaminhoDestino.Substring(_CaminhoDestino.Length - 1, 1) != "\\")
                _CaminhoDestino += "\\";
            Raiz = false;
        }

        #endregion

        #region Auxiliares

        /// <summary>
        /// Forwards to Adicionar with the current Raiz. A handler exception is swallowed so the add
        /// loop goes on.
        /// </summary>
        public void AdicionarInvoke(string Experimento, bool Arquivo, Carregar.EventoTerminado e)
        {
            try
            {
                if (Adicionar != null)
                    Adicionar(Experimento, Arquivo, e, Raiz);
            }
            catch
            {}
        }

        private void Chamar(Carregar sender)
        { }

        /// <summary>
        /// Safe to call from any thread: off the UI thread it re-calls itself through Invoke, which
        /// blocks the caller until the UI thread has run it.
        /// </summary>
        private void EscreverEstatus(string Texto)
        {
            try
            {
                if (this.InvokeRequired)
                    this.Invoke(new EscreverEstatusHandler(EscreverEstatus), Texto);
                else
                {
                    if (!this.sEstatus.Visible)
                        this.sEstatus.Visible = true;
                    this.sEstatus.Text = Texto;
                    this.sEstatus.Invalidate();
                    // Refresh repaints at once, which matters because CarregarArquivos and
                    // PrepararPastas run on the UI thread without returning to the message loop.
                    this.statusStrip1.Refresh();
                    this.statusStrip1.Invalidate();
                    this.Invalidate();
                }
            }
            catch
            {}
        }
        
        /// <summary>
        /// Processa a lista de arquivos, recursivamente caso o mesmo seja uma pasta.
        /// </summary>
        /// <param name="Arquivos">Os arquivos para processar.</param>
        /// <param name="Caminhos">O caminho deste arquivo</param>
        private void MapearArquivos(string[] Arquivos, string Caminhos)
        {
            // Appends in traversal order. A folder is recorded before its contents, and within a
            // folder the subfolders come before the files.
            FileInfo FI;
            foreach (string Arquivo in Arquivos)
            {
                FI = new FileInfo(Arquivo);
                // The comparison is exact equality, so only entries whose attributes are exactly
                // Archive, Normal (Mono's plain file) or Directory are taken; a file that is also
                // read-only or hidden, for example, is skipped.
                if (FI.Attributes == FileAttributes.Archive || FI.Attributes == FileAttributes.Normal)
                    AdicionarArray(ref _Arquivos, Arquivo, Caminhos);
                else if (FI.Attributes == FileAttributes.Directory)
                {
                    // Only the folder name is stored; the node path passed in says where the
                    // folder sits.
                    AdicionarArray(ref _Pastas, FI.Name, Caminhos);
                    string[] Sub = new string[0], st = Directory.GetDirectories(Arquivo), st2 = Directory.GetFiles(Arquivo);
                    // Subfolders are placed ahead of files in one array so both go through the
                    // same loop.
                    Sub = new string[st2.Length + st.Length];
                    if (st.Length > 0)
                        st.CopyTo(Sub, 0);
                    if (st2.Length > 0)
                        Array.Copy((System.Array)st2, 0, (System.Array)Sub, st.Length, st2.Length);
                    if (Sub.Length > 0)
                    {
                        // Worked example: a given folder A gets node path "", its subfolder B gets
                        // A\, and files inside B get A\B\.
                        if (Caminhos.Trim() != "")
                            MapearArquivos(Sub, Caminhos + FI.Name + "\\");
                        else
                            MapearArquivos(Sub, FI.Name + "\\");
                    }
                }
            }
        }

        /// <summary>
        /// Adiciona um array ao outro com um tamanho maior.
        /// </summary>
        /// <param name="pArray"></param>
        /// <param name="Texto"></param>
        private void AdicionarArray(ref s_Dados[] pArray, string Texto, string CaminhoNode)
        {
            // Grows by exactly one each call, copying all earlier entries, so mapping n entries
            // costs on the order of n squared copies. The copy is skipped when the old array was
            // empty.
            s_Dados[] Tmp = new s_Dados[pArray.Length + 1];
            if (Tmp.Length > 1)
                pArray.CopyTo(Tmp, 0);
            Tmp[Tmp.Length - 1] = new s_Dados(Texto, CaminhoNode);
            pArray = Tmp;
        }

        /// <summary>
        /// Chama a função para carregar os arquivos assim que o formulário for apresentado.
        /// </summary>
        private void frmExperimentos_Shown(object sender, EventArgs e)
        {
            // Shown fires after the window is first displayed, so the list is built while the
            // status bar is visible.
            this.Invalidate();
            this.Focus();
            // With no mapped file, a warning appears and the form stays open with Add disabled.
            if ((_Arquivos != null) && (_Arquivos.Length > 0))
                CarregarArquivos();
            else
            {
                string Titulo = Idiomas.RetornaMensagem("erro", typeof(Gerais));
                MessageBox.Show(_SemArquivos, Titulo, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        
        /// <summary>
        /// Varre todos os arquivos, exibindo os que são válidos e informando os mesmos.
        /// </summary>
        private void CarregarArquivos()
        {
            this.EscreverEstatus(Idiomas.RetornaMensagem("verificandoarquivos", typeof(Gerais)));
            int _Inicial = 0;
            float Topo = 0;
            // Runs on the UI thread, adding controls in _Arquivos order. A file that throws or
            // fails the attribute test gets no control.
            foreach (s_Dados sArquivo in _Arquivos)
            {
                string Arquivo = sArquivo.Caminho.Trim();
                if (Arquivo.Length > 0)
                {
                    try
                    {
                        FileInfo FI = new FileInfo(Arquivo);
                        // Uses the same exact Archive/Normal test as MapearArquivos; a file whose
                        // attributes changed since mapping is silently left out.
                        if (FI.Attributes == FileAttributes.Archive || FI.Attributes == FileAttributes.Normal)
                        {
                            e_TipoArquivos TpArquivo;
                            // Every control is created with type AQCAD, whatever the extension.
                            TpArquivo = e_TipoArquivos.AQCAD;
                            string Extensao = FI.Extension;
                            ctrlExperimento C = new ctrlExperimento(FI.FullName,FI.Name,Extensao,TpArquivo, sArquivo.CaminhoNode);
                            // Controls are stacked by adding up their heights. Their order in
                            // panel1.Controls is the add order, which PosicionarAdicao and
                            // TerminarCarregar index by _Posicao.
                            C.Top = (int)Topo;
                            Topo += C.Height;
                            C.Left = 0;
                            this.panel1.Controls.Add(C);
                        }
                    }
                    catch (Exception)
                    {}
                }
                _Inicial++;
                // The multiply happens before the integer division. With 4 files and Maximum 100,
                // the third file gives 3*100/4 = 75. Skipped files still count.
                this.sProgressao.Value = (_Inicial * sProgressao.Maximum) / _Arquivos.Length;
            }
            this.sProgressao.Visible = false;
            this.EscreverEstatus("");
            // Add is enabled only if at least one control was created.
            this.bAdicionar.Enabled = panel1.Controls.Count > 0;
        }
        
        /// <summary>
        /// Adiciona um controle em um array de controles.
        /// </summary>
        /// <param name="Controles">Onde será adicionado os controles.</param>
        /// <param name="Controle">O controle em si.</param>
        private void AdicionarControle(ref ctrlExperimento[] Controles, ctrlExperimento Controle)
        {
            // Same grow-by-one copy as AdicionarArray, but for controls.
            ctrlExperimento[] Tmp = new ctrlExperimento[Controles.Length + 1];
            if (Tmp.Length > 1)
                Controles.CopyTo(Tmp, 0);
            Tmp[Tmp.Length - 1] = Controle;
            Controles = Tmp;
        }
        
        #region Adicionando
        
        /// <summary>
        /// Inicia a operação de adição.
        /// </summary>
        private void bAdicionar_Click(object sender, EventArgs e)
        {
            // The button text doubles as the mode flag that bCancelar_Click compares, so it must
            // read differently from the close text while a run is going.
            bCancelar.Text = Idiomas.RetornaMensagem("cancelar", typeof(Gerais));
            bAdicionar.Enabled = false;
            _Erro = false;
            _Posicao = 0;
            _Abortar = false;
            // Every folder is announced to Adicionar synchronously before any file load starts.
            PrepararPastas();
            // Starts the first waiting control; each later one is started from TerminarCarregar.
            PosicionarAdicao();
        }

        /// <summary>
        /// Cria as pastas necessárias (que não existam).
        /// </summary>
        private void PrepararPastas()
        {
            this.EscreverEstatus(Idiomas.RetornaMensagem("preparandopastas", typeof(Gerais)));
            this.sProgressao.Value = 0;
            this.sProgressao.Visible = true;
            this.Invalidate();
            this.statusStrip1.Refresh();
            for (int Cnt = 0; Cnt < _Pastas.Length; Cnt++)
            {
                // Builds the key from the node path, a backslash and the folder name. Node path A\
                // with name B gives A\\B, and a folder given directly as A gives \A.
                this.AdicionarInvoke(_Pastas[Cnt].CaminhoNode + "\\" +_Pastas[Cnt].Caminho,false,null);
                // Uses Cnt before it is incremented, so the bar shows at most (n-1)/n of Maximum
                // before it is hidden.
                this.sProgressao.Value = (Cnt * sProgressao.Maximum) / _Pastas.Length;
            }
            this.sProgressao.Visible = false;
            this.sProgressao.Value = 0;
            EscreverEstatus("");
        }

        /// <summary>
        /// Inicia a adição do item selecionado.
        /// </summary>
        private void Adicionando()
        {
            Cursor = Cursors.AppStarting;
            // A new Carregar is made per file. Terminado is subscribed before Processar is called,
            // and TerminarCarregar unsubscribes it.
            _Carregar = new Carregar();
            _Carregar.Terminado += new Carregar.TerminadoHandler(xiCarregar_Terminado);
            // _Posicao must already point at a waiting control; PosicionarAdicao ensures this
            // before calling.
            ctrlExperimento C = (ctrlExperimento)panel1.Controls[_Posicao];
            try
            {
                DadosExperimento DadosExperimentos = new DadosExperimento("");
                DadosExperimentos.TipoArquivo = C.TipoArquivo;
                C.Estatus = ctrlExperimento.e_Estatus.Processando;
                // The loader gets the form's status writer and the control's progress hooks, so it
                // can report while it runs.
                _Carregar.Processar(DadosExperimentos, C.Caminho, new EscreverEstatusHandler(EscreverEstatus), C.Progressao, true, C.AlterarEstiloProgressao, "");
            }
            catch
            { }
        }

        /// <summary>
        /// Após terminar o carregamento, chama uma função para finalizar este processo.
        /// </summary>
        private void xiCarregar_FinalizarProcesso(Carregar sender)
        {
            this.BeginInvoke(new FinalizarHandler(Chamar), sender);
        }

        /// <summary>
        /// Caso possível, posiciona no controle seguinte para adição.
        /// </summary>
        /// <returns></returns>
        private bool PosicionarAdicao()
        {
            // Skips controls that are not Aguardando and returns false if it runs past the last
            // one; otherwise it starts that control's load and returns true. Example: with
            // statuses OK, Erro, Aguardando and _Posicao 0, it moves to 2 and starts it. It must
            // not be entered with _Posicao equal to Count.
            while (((ctrlExperimento)panel1.Controls[_Posicao]).Estatus != ctrlExperimento.e_Estatus.Aguardando)
            {
                _Posicao++;
                if (_Posicao == panel1.Controls.Count)
                    return false;
            }
            Adicionando();
            return true;
        }

        /// <summary>
        /// Verifica se o frame foi finalizado.
        /// </summary>
        ///<param name="e">Informações do evento.</param>
        private void xiCarregar_Terminado(Carregar sender, Carregar.EventoTerminado e)
        {
            Carregar.TerminadoHandler Trd = new Carregar.TerminadoHandler(TerminarCarregar);
            // Re-posts to the UI thread with BeginInvoke, so TerminarCarregar can touch controls
            // whatever thread raised Terminado, without blocking that thread.
            this.BeginInvoke(Trd, sender, e);
        }

        private void TerminarCarregar(Carregar sender, Carregar.EventoTerminado e)
        {
            // A new delegate for the same method and target compares equal, so this removes the
            // subscription made in Adicionando.
            sender.Terminado -= new Carregar.TerminadoHandler(xiCarregar_Terminado);
            ctrlExperimento C = (ctrlExperimento)panel1.Controls[_Posicao];
            // After an abort, the control goes back to Aguardando so a later Add retries it.
            if (!_Abortar)
                C.Estatus = e.Estatus;
            else
                C.Estatus = ctrlExperimento.e_Estatus.Aguardando;
            // Set on any successful load, even if the copy then fails or the run was aborted.
            if ((e.Estatus == ctrlExperimento.e_Estatus.OK) && (_Resultado != DialogResult.OK))
                _Resultado = DialogResult.OK;
            try
            {
                if ((!_Abortar) && (e.Estatus == ctrlExperimento.e_Estatus.OK))
                {
                    // The form is disabled during the copy because CopyFile with AllDialogs can
                    // show its own progress and overwrite dialogs; it is re-enabled below even
                    // when the copy throws, and a file that was not copied shows as an error and
                    // is not added.
                    this.Enabled = false;
                    EscreverEstatus(Idiomas.RetornaMensagem("copiandoarquivo", typeof(Gerais)));
                    // The target is the destination folder plus the control's Text. If the user
                    // cancels a copy dialog, an exception is thrown and lands in the catch.
                    Microsoft.VisualBasic.FileIO.FileSystem.CopyFile(C.Caminho, _CaminhoDestino + C.Text, Microsoft.VisualBasic.FileIO.UIOption.AllDialogs, Microsoft.VisualBasic.FileIO.UICancelOption.ThrowException);
                }
            }
            catch
            { C.Estatus = ctrlExperimento.e_Estatus.Erro; }
            this.Enabled = true;
            // Only files that both loaded and copied are announced, with the load's event data.
            if ((!_Abortar) && (C.Estatus == ctrlExperimento.e_Estatus.OK))
                this.AdicionarInvoke(C.Text,true,e);
            // Advancing first means _Posicao equals Count after the last control.
            _Posicao++;
            // Follows the load status only, so a failed copy by itself does not set _Erro.
            _Erro |= (e.Estatus == ctrlExperimento.e_Estatus.Erro);
            // Order matters: the short-circuit calls PosicionarAdicao only when _Posicao is in
            // range and there is no abort. When it returns true, the next load has already started
            // and this block is skipped.
            if ((_Posicao == panel1.Controls.Count) || _Abortar || (!PosicionarAdicao()))
            {
                Cursor = Cursors.Default;
                // After a run with errors, controls still NotDefined are reset to Aguardando so a
                // later Add picks them up.
                if (_Erro)
                {
                    foreach (Control C2 in panel1.Controls)
                        if (C2.GetType() == typeof(ctrlExperimento))
                        {
                            C = (ctrlExperimento)C2;
                            if (C.Estatus == ctrlExperimento.e_Estatus.NotDefined)
                                C.Estatus = ctrlExperimento.e_Estatus.Aguardando;
                        }
                }
                this.bAdicionar.Enabled = true;
                bCancelar.Text = Idiomas.RetornaMensagem("fechar", typeof(Gerais));
                EscreverEstatus("");
            }
        }

        /// <summary>
        /// Interrompe o processo de adição, caso o mesmo esteja ocorrendo,
        /// ou fecha a janela.
        /// </summary>
        private void bCancelar_Click(object sender, EventArgs e)
        {
            // Any button text other than the localized close text means a run is in progress.
            if (bCancelar.Text != Idiomas.RetornaMensagem("fechar", typeof(Gerais)))
            {
                _Abortar = true;
                // Only _Abortar stops the chain: when the current load reports back,
                // TerminarCarregar sees it and starts nothing further.
                _Carregar.Abortar();
                EscreverEstatus(Idiomas.RetornaMensagem("cancelando", typeof(Gerais)));
                Cursor = Cursors.Default;
                EscreverEstatus(Idiomas.RetornaMensagem("acaocancelada", typeof(Gerais)));
                // The current control is set back to waiting here too, matching what
                // TerminarCarregar does on abort.
                if (_Posicao < panel1.Controls.Count)
                    ((ctrlExperimento)panel1.Controls[_Posicao]).Estatus = ctrlExperimento.e_Estatus.Aguardando;
                bCancelar.Text = Idiomas.RetornaMensagem("fechar", typeof(Gerais));
                this.bAdicionar.Enabled = true;
            }
            else
            {
                // Returns OK if any file loaded while the form was open, otherwise Cancel.
                DialogResult = _Resultado;
                this.Close();
            }
        }
        #endregion

        #endregion
    }
}
