/*
 * Runs the main MDI window. It opens and closes a project and fills the general-files, experiments
 * and analyses trees from it. Toolbar and Express menu items add calculations to experiment child
 * windows. A render timer redraws every experiment window on each tick and also finishes closing:
 * the first FormClosing is cancelled and only sets _Fechar, and the next tick calls Close again so
 * the save prompts run. A connection given to a constructor is checked every two seconds and
 * rebuilt by Logar when found disconnected, and its events are marshalled to the UI thread to
 * update the status bar and the log.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CALTETEC.Controles.MenuLateral;
using CALTETEC.Classes.AbrirArquivos;
using CALTETEC.Classes.Calculos;
using CALTETEC.Classes.Calculos.Basicos.Selecao;
using CALTETEC.Classes.ControleTreeNode;
using CALTETEC.Classes.Projeto;
using CALTETEC.Formularios.AbrirArquivos.Experimentos;
using CALTETEC.Formularios.Experimento;
using meuTimer;
using CALTETEC.Classes;
using System.Net.NetworkInformation;
using CALTETEC.Formularios.Box;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Classes.Calculos.Basicos.PicosVales;
using CALTETEC.Classes.Calculos.Basicos.Media;
using CALTETEC.Classes.Calculos.Basicos.Faixa;
using CALTETEC.Classes.Calculos.Basicos.Filtros;
using CALTETEC.Classes.Calculos.Ferramentas.Comparar;
using CALTETEC.Constantes;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Classes.Calculos.Basicos.Interpolar;
using System.IO;
using CALTETEC.Classes.Calculos.Forca.Contracao;
using CALTETEC.Classes.Icones;
using System.Reflection;
using CALTETEC.Classes.Calculos.Basicos.TPTR;
using Excel = Microsoft.Office.Interop.Excel; //Referencia para trabalhar com excel.
using CALTETEC.Classes.Calculos.Basicos.Tacograma;
using CALTETEC.Classes.Calculos.Basicos.Area;

namespace CALTETEC.Formularios
{
    internal partial class frmPrincipal : Form
    {
        //....................................................Frames
        private delegate void RenderHandler();
        //....................................................Atributos
        //Atributos...........Outros
        private IconInformations _Icones = new IconInformations();
        //Atributos...........Dados do Projeto
        internal DadosProjetos _ProjetoAberto = null;
        /// <summary>
        /// Tree handlers for the three side trees. Each is created in AtualizarBarraProjetos when a
        /// project loads, and disposed and set to null in FecharProjeto. A null
        /// _ManipularTreeNodeExperimentos therefore means no project trees are built yet.
        /// </summary>
        private ArquivosGerais _ManipularTreeNodeArquivosGerais = null;
        private Experimentos _ManipularTreeNodeExperimentos = null;
        internal Experimentos ManipularTreeNodeExperimentos { get { return _ManipularTreeNodeExperimentos; } }
        private Analises _ManipularTreeNodeAnalises = null;
        /// <summary>
        /// Created afresh in AtualizarBarraProjetos for each project that is loaded.
        /// </summary>
        public ListaIconesCalculos _ListaIconesCalculos = null;

        /// <summary>
        /// Project file path passed to the constructor. Principal_Shown opens it when it is not
        /// blank, so the project loads only after the window is visible and maximized.
        /// </summary>
        private String _AbrirArquivo = "";

        /// <summary>
        /// False until the first close request. Principal_FormClosing cancels that request and sets
        /// this flag; the next render tick then calls Close again, and a cancelled save prompt sets
        /// it back to false.
        /// </summary>
        private bool _Fechar = false;
        //Atributos........Mensagem com tempo
        private List<String> _MensagensComTempo;
        //Atributos...........Conexão
        private clConexao _Conexao = null;
        /// <summary>
        /// While true, tmrVerificaConexao_Tick makes no new login attempt. Dispose sets it before
        /// disconnecting, and Logar clears it.
        /// </summary>
        private bool _DesconectadoManualmente = false;
        /// <summary>
        /// Copies of the proxy and user taken from the first connection. Logar fills each
        /// replacement connection from them, and stores proxy credentials typed at its prompt here,
        /// so the prompt is not shown again.
        /// </summary>
        private clConexao.s_Proxy _Proxy;
        private clConexao.s_Usuario _Usuario;
        /// <summary>
        /// Receives each timestamped line from _Conexao_onLog; it is disposed in Dispose.
        /// </summary>
        private clEscritaArquivosGerais _ArquivoLog = null;
        /// <summary>
        /// Log window opened from the Ajuda menu. It is null when none is open, or after
        /// tmrVerificaConexao_Tick finds it disposed.
        /// </summary>
        private frmMostrarTextoGeral _FormularioLog = null;
        /// <summary>
        /// Milliseconds added up over consecutive checks that found the connection down; any check
        /// that does not find it down resets this to zero.
        /// </summary>
        private int _TempoDesconectado = 0;
        //..................................................Construtores
        public frmPrincipal()
        {            
            InitializeComponent();
            // The read-only project boxes are given the same background colour as the side panel
            // they sit on.
            tInicioPesquisa.BackColor = tOrientador.BackColor = tPesquisador.BackColor = tCriadoEm.BackColor = mLDadosProjeto.BackColor;
            // Every side panel starts collapsed, which overrides the designer's Expandido = true
            // on mLProjeto.
            mLProjeto.Expandido = mLAnalises.Expandido = mLArquivosGerais.Expandido = mLDadosProjeto.Expandido = mLExperimentos.Expandido = false;
            //Principal
            _Fechar = false;
            // These three calls replace the designer's placeholder text in the status labels with
            // empty text. The connection label gets an empty string rather than null, because
            // EscreverEstatusConexao ignores null.
            EscreverEstatus("");
            //Mensagem com tempo
            _MensagensComTempo = new List<string>();
            EscreverTextoComTempo("");
            //Conexão
            EscreverEstatusConexao("");
            this.Text += " (RC 4) ";
            //
            _FormularioLog = null;
            // The Derivada e Área and Tacograma items are hidden, while their click handlers stay
            // wired.
            mfBDerivada.Visible = false;
            mbTacograma.Visible = false;      
        }

        /// <summary>
        /// Takes over an existing connection and log file and records a project file to open once
        /// the form is shown. The chained default constructor has already built the controls.
        /// </summary>
        public frmPrincipal(String CaminhoArquivo, clConexao Conexao, clEscritaArquivosGerais ArquivoLog)
            : this()
        {
            _AbrirArquivo = CaminhoArquivo;
            _Conexao = Conexao;
            _ArquivoLog = ArquivoLog;
            // Called before the null check below; CriarEventosConexao does nothing itself when the
            // connection is null.
            CriarEventosConexao();
            if (_Conexao != null)
            {
                EscreverEstatusConexao(Idiomas.RetornaMensagem("logado", typeof(Gerais)));
                // These copies let a later Logar build a new connection with the same user and
                // proxy.
                _Conexao.Proxy.CopyTo(ref _Proxy);
                _Conexao.Usuario.CopyTo(ref _Usuario);
                _Conexao.PingsAntesDeRegistrar = 3;
                // Both timers are started here only when a connection is given. The check timer
                // drives reconnection, and the control timer's ticks call the connection's
                // EventoTimer.
                tmrVerificaConexao.Start();
                tmrControleConexao.Start();
            }
        }
        //
        public frmPrincipal(clConexao Conexao, clEscritaArquivosGerais ArquivoLog)
            : this()
        {
            // Same as the other connection constructor, but with no project to open: _AbrirArquivo
            // stays empty, so Principal_Shown opens nothing.
            _Conexao = Conexao;
            _ArquivoLog = ArquivoLog;
            CriarEventosConexao();
            if (_Conexao != null)
            {
                EscreverEstatusConexao(Idiomas.RetornaMensagem("logado", typeof(Gerais)));
                _Conexao.Proxy.CopyTo(ref _Proxy);
                _Conexao.Usuario.CopyTo(ref _Usuario);
                _Conexao.PingsAntesDeRegistrar = 3;
                tmrVerificaConexao.Start();
                tmrControleConexao.Start();
            }
        }

        //..........................................Métodos/Evento - ProjetoAberto        
        private void _ProjetoAberto_Atualizado(object sender, EventArgs e)
        {
        }

        #region OUTROS

        //Outros............
        private delegate void TextoGeralHandler(String Texto);
        /// <summary>
        /// Writes the main status text. From another thread it calls itself again through Invoke,
        /// which blocks until the UI thread has written the text. Refresh repaints the strip at
        /// once, so the text is visible before the caller goes on.
        /// </summary>
        public void EscreverEstatus(String Estatus)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new TextoGeralHandler(EscreverEstatus), Estatus);
            }
            else
            {
                tssEstatus.Text = Estatus;
                tssEstatus.Invalidate();
                statusStrip1.Refresh();
                statusStrip1.Invalidate();
            }
        }
        /// <summary>
        /// Uses the same marshalling as EscreverEstatus. Only the constructor,
        /// AdicionarTextoComTempo and timer1_Tick decide what this label shows.
        /// </summary>
        private void EscreverTextoComTempo(String Texto)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new TextoGeralHandler(EscreverTextoComTempo), Texto);
            }
            else
            {
                tsslMensagemComTempo.Text = Texto;
                tsslMensagemComTempo.Invalidate();
                statusStrip1.Refresh();
                statusStrip1.Invalidate();
            }
        }
        private void EscreverEstatusConexao(String Texto)
        {
            if (this.InvokeRequired)
            {
                this.Invoke(new TextoGeralHandler(EscreverEstatusConexao), Texto);
            }
            else
            {
                // A null text leaves the connection label unchanged, while an empty string clears
                // it.
                if (Texto == null) return;
                tsslConexao.Text = Texto;
                tsslConexao.Invalidate();
                statusStrip1.Refresh();
                statusStrip1.Invalidate();
            }
        }

        //Outros............
        private void AtualizarBarraProjetos()
        {
            // A project opened or created here finds the trees empty, as FecharProjeto leaves
            // them; an edited open project keeps its trees and their handlers.
            if (_ProjetoAberto != null)
            {
                tInicioPesquisa.Text = _ProjetoAberto.DataInicio.ToLongDateString();
                tOrientador.Text = _ProjetoAberto.Orientador;
                tPesquisador.Text = _ProjetoAberto.Pesquisador;
                tCriadoEm.Text = _ProjetoAberto.DataCriacao.ToShortDateString();
                mLProjeto.Text = Idiomas.RetornaMensagem("projeto", typeof(Gerais));
                mLProjeto.Text += ": " + _ProjetoAberto.NomeProjeto;
                if (_ManipularTreeNodeExperimentos != null)
                    return;
                tvArquivosGerais.Nodes.Clear();
                _ManipularTreeNodeArquivosGerais = new ArquivosGerais(tvArquivosGerais, _ProjetoAberto, cmsAGSubPastas, ImagensArquivosGerais);
                _ManipularTreeNodeExperimentos = new Experimentos(tvExperimentos, _ProjetoAberto, cmsExperimentos, imageList1);
                _ManipularTreeNodeAnalises = new Analises(tvAnalises, _ProjetoAberto, cmsAnalises, imageList1);
                _ListaIconesCalculos = new ListaIconesCalculos();
                // The experiments tree is built here from the project's file list, while the other
                // two trees are read by their handlers from their folders. The path argument is
                // the project folder plus the Experimentos folder with a trailing backslash.
                InserirItensRecursivo(tvExperimentos, _ProjetoAberto.Experimentos, _ProjetoAberto.CaminhoProjeto + _ProjetoAberto.Experimentos.Pasta + "\\");
                _ManipularTreeNodeAnalises.CarregarArvoreArquivos(_ProjetoAberto.PastaAnalises, false);
                _ManipularTreeNodeArquivosGerais.CarregarArvoreArquivos(_ProjetoAberto.PastaArquivosGerais, true);
                // These menu items stay enabled until FecharProjeto disables them.
                maSalvar.Enabled = true;
                maFecharProjeto.Enabled = true;
                maAdicionar.Enabled = true;
                //
                _ManipularTreeNodeArquivosGerais.ProjetoAberto = _ProjetoAberto;
                _ManipularTreeNodeExperimentos.ProjetoAberto = _ProjetoAberto;
                _ManipularTreeNodeAnalises.ProjetoAberto = _ProjetoAberto;
            }
        }

        /// <summary>
        /// Builds the tree level by level instead of by recursion. Each pass over a working copy of
        /// the list takes the items whose path has exactly _indice segments, so every parent folder
        /// is already in the tree before its children are placed, whatever the list order. Example:
        /// "Exp" (path ""), "a.aqd" (path "Exp"), "Sub" (path "Exp") and "b.aqd" (path "Exp\Sub")
        /// are inserted in passes 0, 1, 1 and 2. Items are removed from the copy, never from the
        /// project's collection.
        /// </summary>
        private void InserirItensRecursivo(TreeView Arvore, ColecaoArquivos Arquivos, String caminhoFisico)
        {
            ColecaoArquivos _Arquivos = new ColecaoArquivos();

            foreach (DadosArquivo da in Arquivos)
                _Arquivos.Add(da);

            TreeNodeCollection TNC;

            int _indice = 0;

            int _mod = 0;

            TreeNode TN = null;

            while (_Arquivos.Count > 0)
            {
                for (int i = 0; i < _Arquivos.Count; i++)
                {
                    //Ver o arquivo é uma pasta ou um arquivo
                    _mod = 0;

                    // In imageList1, which the experiments tree uses, image 0 is the folder and
                    // image 1 the experiment file.
                    if (_Arquivos[i].Arquivo)
                        _mod = 1;

                    //Definir manualmente a pasta raiz do projeto
                    if ((_indice == 0) && (_Arquivos[i].Caminho == ""))
                    {
                        // In pass 0, an item with an empty path becomes a root node.
                        TN = new TreeNode(_Arquivos[i].NomeArquivo, _mod, _mod);
                        _Arquivos.RemoveAt(i);
                        Arvore.Nodes.Add(TN);
                        TN = null;
                        i--;
                    }
                    else
                    {
                        // The path segments name the ancestor nodes from the root down. Empty
                        // entries are dropped, so "Exp\Sub\" gives two segments.
                        String[] vet = _Arquivos[i].Caminho.Split(new String[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);

                        // Items deeper than the current pass stay in the copy for a later pass.
                        if (vet.Length == _indice)
                        {
                            // Each segment steps into the child collection of the node with that
                            // exact text. A missing ancestor yields null, and the item is then
                            // removed without being inserted.
                            TNC = Arvore.Nodes;

                            //Achar o node

                            for (int vet_I = 0; vet_I < vet.Length; vet_I++)
                                TNC = xiSelecionarNode(TNC, vet[vet_I]);

                            //Inserir o nó

                            if (TNC != null)
                                TNC.Add(new TreeNode(_Arquivos[i].NomeArquivo, _mod, _mod));

                            //Remover o item

                            _Arquivos.RemoveAt(i);
                            // Stepping i back keeps the loop on the item that moved into slot i
                            // after RemoveAt.
                            i--;
                        }
                    }
                }

                // The loop ends once every item's depth has been reached, because each item is
                // removed in the pass that matches its segment count.
                _indice++;
            }
        }
        /// <summary>
        /// Compares names case-sensitively and takes the first match. A null collection comes
        /// straight back as null, so one failed step makes the rest of the walk null.
        /// </summary>
        private TreeNodeCollection xiSelecionarNode(TreeNodeCollection Nodes, String Nome)
        {
            if (Nodes != null)
            {
                for (int n = 0; n < Nodes.Count; n++)
                    if (Nodes[n].Text == Nome)
                        return Nodes[n].Nodes;
            }
            return null;
        }

        /// <summary>
        /// Adds the files of one collection as direct children of Node, without descending further.
        /// Nodes for the experiments tree get image 0 or 1 by type. For any other tree, the
        /// general-files handler builds the node from the full physical path and gives it the
        /// parent's context menu.
        /// </summary>
        private void InserirItensRecursivo(TreeView Arvore, ref TreeNode Node, ColecaoArquivos Arquivos, String caminhoFisico)
        {
            TreeNode TN;
            int mod;
            foreach (DadosArquivo da in Arquivos)
            {
                if (Arvore == tvExperimentos)
                {
                    mod = 0;
                    if (da.Arquivo)
                        mod = 1;
                    TN = new TreeNode(da.NomeArquivo, mod, mod);
                }
                else
                {
                    TN = _ManipularTreeNodeArquivosGerais.NovoTreeNode(caminhoFisico + da.NomeArquivo, Node.ContextMenuStrip);
                }
                Node.Nodes.Add(TN);
            }
        }

        /// <summary>
        /// Maximizes the window and starts the render timer, whose ticks redraw experiment windows
        /// and finish the close. It then fills the Express menu from its folder and opens the
        /// startup project, if one was given.
        /// </summary>
        private void Principal_Shown(object sender, EventArgs e)
        {
            //Colocar o formulário principal em tela cheia            
            WindowState = FormWindowState.Maximized;
            //Renderizar
            meuTimer1.Iniciar();            
            //
            CarregarCalculosExpress();

            //Verificar abertura de arquivos
            if (_AbrirArquivo != null && _AbrirArquivo.Trim() != "")
                AbrindoProjeto(_AbrirArquivo);
        }

        /// <summary>
        /// Closing runs in two passes. The first request is cancelled and only sets _Fechar;
        /// meuTimer1_Ticked sees the flag, stops and calls Close again through Fechando. In the
        /// second pass the project save prompt decides, and only a Cancel answer keeps the form
        /// open.
        /// </summary>
        private void Principal_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (!_Fechar)
            {
                e.Cancel = true;
                _Fechar = true;
            }
            else
            {
                e.Cancel = VerificarNecessidadeSalvarProjeto() == DialogResult.Cancel;
                // The render timer, stopped by the tick that called Close, stays stopped only once
                // closing is certain. If the user cancelled the save prompt, the next close starts
                // the two passes again and the timer goes on rendering the open experiments.
                if (!e.Cancel) //Dispose() é chamado, ela verifica se a conexão foi criada se sim, desconectar e frar a conexão com o timer do Windows
                    meuTimer1.Parar();
                else
                {
                    _Fechar = false;
                    meuTimer1.Iniciar();
                }
            }
        }

        //Eventos Menu "Arquivo"
        private void maNovoProjeto_Click(object sender, EventArgs e)
        {
            // The new-project dialog opens only after the current project has closed. A Cancel at
            // a save prompt leaves the current project open. After the close _ProjetoAberto is
            // null, so frmProjeto receives null here.
            if (FecharProjeto())
            {
                frmProjeto projetos = new frmProjeto(_ProjetoAberto);
                // The handler is attached only while the dialog is open. xiProjeto_ProjetoSalvo
                // installs the saved project and builds its trees.
                projetos.ProjetoSalvo += new frmProjeto.ProjetoSalvoHandler(xiProjeto_ProjetoSalvo);
                projetos.ShowDialog();
                projetos.ProjetoSalvo -= new frmProjeto.ProjetoSalvoHandler(xiProjeto_ProjetoSalvo);
                projetos.Dispose();
            }
        }
        private void maAbrirProjeto_Click(object sender, EventArgs e)
        {
            // Passing null makes AbrindoProjeto show the open dialog.
            AbrindoProjeto(null);
        }
        private void maSalvar_Click(object sender, EventArgs e)
        {
            if (_ProjetoAberto != null)
                _ProjetoAberto.Salvar();
        }
        private void maaArquivoSinal_Click(object sender, EventArgs e)
        {
            // Lets the user pick signal files and hands them to frmExperimentos, together with the
            // project's Experimentos folder path. Files it adds reach the experiments tree handler
            // through its Adicionar event. An open project is expected; maAdicionar is enabled
            // only by AtualizarBarraProjetos.
            OpenFileDialog nOpen = new OpenFileDialog();
            nOpen.Filter = "CALTETEC (*.aqd)|*.aqd";
            if (nOpen.ShowDialog() == DialogResult.OK)
            {
                frmExperimentos frmEx = new frmExperimentos(nOpen.FileNames, _ProjetoAberto.CaminhoProjeto + _ProjetoAberto.Experimentos.Pasta + "\\");
                frmEx.Adicionar += new frmExperimentos.AdicionarHandler(_ManipularTreeNodeExperimentos.AdicionarExperimento);
                frmEx.Raiz = true;
                if (frmEx.ShowDialog() == DialogResult.OK) //Se foi clicado OK (salvar as alterações), então a pasta Experimentos foi alterada
                    _ProjetoAberto.MarcarParaSalvar();
            }
        }
        private void maFecharProjeto_Click(object sender, EventArgs e)
        {
            FecharProjeto();
        }
        private void maSair_Click(object sender, EventArgs e)
        {
            // Starts the two-pass close handled in Principal_FormClosing.
            Close();
        }

        //Eventos Menu "Express"
        private void meSalvar_Click(object sender, EventArgs e)
        {
            // Saves the calculations of the first experiment window in MdiChildren order, which is
            // not necessarily the active one, as a named Express calculation. The break at the end
            // stops after that window, whatever the user answers.
            for (int mdic = 0; mdic < MdiChildren.Length; mdic++)
            {
                Form frm = MdiChildren[mdic];

                if (frm.GetType() == typeof(frmExperimento))
                {
                    frmInputBox _FIB = new frmInputBox(Idiomas.RetornaMensagem("perguntasalvarexpress", typeof(Gerais)), Idiomas.RetornaMensagem("titulosalvarexpress", typeof(Gerais)));
                    if (_FIB.ShowDialog() == DialogResult.OK)
                    {
                        //Verificar se o novo botão já exopssui o nome especificado
                        bool IgP = false;

                        // Index 2 skips the fixed Salvar item and its separator, so only saved
                        // calculation names are compared. The comparison ignores case: a typed
                        // "rampa" matches an existing "Rampa".
                        for (int _n = 2; _n < mExpress.DropDownItems.Count; _n++)
                        {
                            if (mExpress.DropDownItems[_n].Text.ToLower() == _FIB.Texto.ToLower())
                            {
                                IgP = true;
                                break;
                            }
                        }

                        if (!IgP)
                        {
                            // A new name gets its own menu item at once, wired like the items
                            // loaded at startup. An existing name keeps its item, and the user is
                            // only asked whether to overwrite it.
                            ToolStripMenuItem Botao = new ToolStripMenuItem(_FIB.Texto);
                            mExpress.DropDownItems.Add(Botao);
                            Botao.Click += new EventHandler(xiNItem_Click);
                        }
                        else
                        {
                            // Answering No abandons the save; answering Yes saves again under the
                            // existing name.
                            if (MessageBox.Show(Idiomas.RetornaMensagem("perguntasubstituirexpress", typeof(Gerais)), Idiomas.RetornaMensagem("salvar", typeof(Gerais)), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                                return;
                        }

                        // SalvarExpress returns the exception instead of throwing it; a null
                        // result means success.
                        Exception ex = ((frmExperimento)MdiChildren[mdic]).SalvarExpress(_FIB.Texto);

                        if (ex == null)
                            MessageBox.Show(Idiomas.RetornaMensagem("calculoexpresssalvo", typeof(Gerais)), Idiomas.RetornaMensagem("titulosalvarexpress", typeof(Gerais)), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                        else
                            MessageBox.Show(Idiomas.RetornaMensagem("errosalvarexpress", typeof(Gerais)) + "\r\n\r\n" + ex.ToString(), Idiomas.RetornaMensagem("titulosalvarexpress", typeof(Gerais)), MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                    break;
                }
            }
        }
        
        
        /// <summary>
        /// Choosing OK in the license dialog closes the main form through the same two-pass close.
        /// </summary>
        private void mJLicenca_Click(object sender, EventArgs e)
        {
            frmSobreLicenca form = new frmSobreLicenca();
            if (form.ShowDialog() == DialogResult.OK)
                Close();
        }

        //Eventos Menu "Básico"        
        private void mfBExperimento_Click(object sender, EventArgs e)
        {
            // A calculation is added only to the active child, and only when its type is exactly
            // frmExperimento; the GetType equality means a derived form does not count. With no
            // such window, the click does nothing. The name is produced by the window's
            // RetornarNomeNaoRepetido from the calculation's default name. The Básico handlers
            // below follow this pattern with other calculation types.
            Form FormularioAtivo = this.ActiveMdiChild;           
            if ((FormularioAtivo != null) && (FormularioAtivo.GetType() == typeof(frmExperimento)))
            {
                frmExperimento frmEx = (frmExperimento)FormularioAtivo;                
                clExperimento cE = new clExperimento(frmEx.RetornarNomeNaoRepetido(clExperimento.NomePadrao()), this, frmEx);
                frmEx.AdicionarCalculo(cE);
            }
        }
        private void mfBSelecao_Click(object sender, EventArgs e)
        {
            Form FormularioAtivo = this.ActiveMdiChild;                      

            if ((FormularioAtivo != null) && (FormularioAtivo.GetType() == typeof(frmExperimento)))
            {                
                frmExperimento frmEx = (frmExperimento)FormularioAtivo;                
                clSelecao cS = new clSelecao(frmEx.RetornarNomeNaoRepetido(clSelecao.NomePadrao()), this, frmEx);
                frmEx.AdicionarCalculo(cS);
            }
        }
        private void mfBFaixa_Click(object sender, EventArgs e)
        {
            Form FormularioAtivo = this.ActiveMdiChild;                      

            if ((FormularioAtivo != null) && (FormularioAtivo.GetType() == typeof(frmExperimento)))
            {                
                frmExperimento frmEx = (frmExperimento)FormularioAtivo;                
                clFaixa cF = new clFaixa(frmEx.RetornarNomeNaoRepetido(clFaixa.NomePadrao()), this, frmEx);
                frmEx.AdicionarCalculo(cF);
            }
        }
        private void mfBPicosVales_Click(object sender, EventArgs e)
        {
            Form FormularioAtivo = this.ActiveMdiChild;                      

            if ((FormularioAtivo != null) && (FormularioAtivo.GetType() == typeof(frmExperimento)))
            {                
                frmExperimento frmEx = (frmExperimento)FormularioAtivo;
                clPicosVales cPV = new clPicosVales(frmEx.RetornarNomeNaoRepetido(clPicosVales.NomePadrao()), this, frmEx);
                frmEx.AdicionarCalculo(cPV);
            }
        }
        private void mfBMedia_Click(object sender, EventArgs e)
        {
            Form FormularioAtivo = this.ActiveMdiChild;                      
            

            if ((FormularioAtivo != null) && (FormularioAtivo.GetType() == typeof(frmExperimento)))
            {                
                frmExperimento frmEx = (frmExperimento)FormularioAtivo;
                clMedia cM = new clMedia(frmEx.RetornarNomeNaoRepetido(clMedia.NomePadrao()), this, frmEx);
                frmEx.AdicionarCalculo(cM);
            }
        }
        private void mfBFiltros_Click(object sender, EventArgs e)
        {
            Form FormularioAtivo = this.ActiveMdiChild;                      

            if ((FormularioAtivo != null) && (FormularioAtivo.GetType() == typeof(frmExperimento)))
            {                
                frmExperimento frmEx = (frmExperimento)FormularioAtivo;
                clFiltros cF = new clFiltros(frmEx.RetornarNomeNaoRepetido(clFiltros.NomePadrao()), this, frmEx);
                frmEx.AdicionarCalculo(cF);
            }
        }
        private void mfBInterpolar_Click(object sender, EventArgs e)
        {
            Form FormularioAtivo = this.ActiveMdiChild;
                       

            if ((FormularioAtivo != null) && (FormularioAtivo.GetType() == typeof(frmExperimento)))
            {
                frmExperimento frmEx = (frmExperimento)FormularioAtivo;
                clInterpolar cI = new clInterpolar(frmEx.RetornarNomeNaoRepetido(clInterpolar.NomePadrao()), this, frmEx);
                frmEx.AdicionarCalculo(cI);
            }
        }

        //Eventos Menu "Ferramentas"
        private void mfFCompararSinais_Click(object sender, EventArgs e)
        {
            // The comparison tool uses the same active-window rule as the Básico items.
            Form FormularioAtivo = this.ActiveMdiChild;                      

            if ((FormularioAtivo != null) && (FormularioAtivo.GetType() == typeof(frmExperimento)))
            {
                frmExperimento frmEx = (frmExperimento)FormularioAtivo;
                clComparar cC = new clComparar(frmEx.RetornarNomeNaoRepetido(clComparar.NomePadrao()), this, frmEx);
                frmEx.AdicionarCalculo(cC);
            }
        }

        //Eventos Menu "TP e TR"
        private void mfBTPTR_Click(object sender, EventArgs e)
        {
            // Uses the same active-window rule, adding a clTPTR calculation.
            Form FormularioAtivo = this.ActiveMdiChild;
            if ((FormularioAtivo != null) && (FormularioAtivo.GetType() == typeof(frmExperimento)))
            {
                frmExperimento frmEx = (frmExperimento)FormularioAtivo;
                clTPTR cTP = new clTPTR(frmEx.RetornarNomeNaoRepetido(clTPTR.NomePadrao()), this, frmEx);
                frmEx.AdicionarCalculo(cTP);
            }
        }

        /// <summary>
        /// The timer is stopped for the whole tick, and started again only after every experiment
        /// window has rendered. When _Fechar is set, the timer stays stopped and Close is called
        /// again through Fechando; that call is the second pass of the close.
        /// </summary>
        private void meuTimer1_Ticked(object sender, MeuTimer.EventoTicked e)
        {
            #region Renderizando os gráficos...
            meuTimer1.Parar();
            if (_Fechar)
            {
                _Fechar = true;                
                meuTimer1.Parar();                
                // Invoke runs Fechando on the UI thread, from whichever thread raised the tick.
                this.Invoke(new d_Geral(Fechando));
            }
            else
            {
                foreach (Form frm in this.MdiChildren)
                {
                    if (frm.GetType() == typeof(frmExperimento))
                        ((frmExperimento)frm).Render();
                }
                meuTimer1.Iniciar();
            }
            #endregion
        }
        private void Fechando()
        {
            this.Close();
        }
        //Delegates
        private delegate void d_Geral();
        /// <summary>
        /// Calls Render on the UI thread and swallows any exception from the call.
        /// </summary>
        private void InvokeRender()
        {
            try
            {
                this.Invoke(new RenderHandler(Render));
            }
            catch { }
        }
        /// <summary>
        /// Redraws each experiment child window. An exception stops the loop for the windows that
        /// remain and is swallowed.
        /// </summary>
        private void Render()
        {
            try
            {
                foreach (Form Frm in MdiChildren)
                {
                    if (Frm.GetType() == typeof(frmExperimento))
                    {
                        frmExperimento _Experimento = (frmExperimento)Frm;
                        _Experimento.Render();
                    }
                }
            }
            catch { }
        }
        #endregion

        #region Projeto

        //Handles....../mLProjeto
        private void xiProjeto_ProjetoSalvo(DadosProjetos DadosProjeto)
        {
            // Called when frmProjeto saves. It stores the project, gives it a reference back to
            // this form and refreshes the side panel. For a project whose trees are already built,
            // only the labels change, because of the early return in AtualizarBarraProjetos.
            _ProjetoAberto = DadosProjeto;
            if (_ProjetoAberto != null)
                _ProjetoAberto.FormularioPrincipal = this;

            //Atualizar os dados sobre o projeto na interface principal
            AtualizarBarraProjetos();
        }
        private void bLBotaoProjeto(object sender, EventArgs e)
        {
            // Edits the open project; with none open, the dialog receives null. Unlike
            // maNovoProjeto_Click, nothing is closed first.
            frmProjeto projetos = new frmProjeto(_ProjetoAberto);
            projetos.ProjetoSalvo += new frmProjeto.ProjetoSalvoHandler(xiProjeto_ProjetoSalvo);
            projetos.ShowDialog();
            projetos.ProjetoSalvo -= new frmProjeto.ProjetoSalvoHandler(xiProjeto_ProjetoSalvo);
            projetos.Dispose();
        }

        //Evnetos........../cmsExperimentos
        private void cmseMemoriaAbrir_Click(object sender, EventArgs e)
        {
            if (_ProjetoAberto != null)
            {
                // The node's FullPath is the key into the project's experiments collection. The
                // flag is toggled without changing the node's icon.
                DadosArquivo DA = _ProjetoAberto.Experimentos.RetornarDadosArquivo(tvExperimentos.SelectedNode.FullPath);
                DA.CarregarNaMemoria = !DA.CarregarNaMemoria;
            }
        }
        private void cmsECriarPasta_Click(object sender, EventArgs e)
        {
            // Passes false here, and true in cmseCriarSubPasta_Click; the Experimentos handler
            // decides where the folder goes.
            _ManipularTreeNodeExperimentos.CriandoPasta(false);
        }
        private void cmseCriarSubPasta_Click(object sender, EventArgs e)
        {
            _ManipularTreeNodeExperimentos.CriandoPasta(true);
        }
        private void cmseExcluirItem_Click(object sender, EventArgs e)
        {
            _ManipularTreeNodeExperimentos.ExcluirItem();
        }
        /// <summary>
        /// A loaded file gets image 2, the "experimento2" icon in imageList1; a failed load keeps 1.
        /// </summary>
        private void cmseMemoria_Click(object sender, EventArgs e)
        {
            TreeNode N = tvExperimentos.SelectedNode;

            // Expects an open project and a selected node. The node's FullPath names the file to
            // ArquivosMemorias.
            if (_ProjetoAberto.ArquivosMemorias.CarregarNaMemoria(tvExperimentos.SelectedNode.FullPath))
                N.ImageIndex = Experimentos.c_ImagemCarregadoMemoria;
            else
                N.ImageIndex = Experimentos.c_ImagemNaoCarregadoMemoria;
            
            // The selected image is set to the same index, so the icon does not change when the
            // node is selected.
            N.SelectedImageIndex = N.ImageIndex;
        }
        /// <summary>
        /// Unloading is refused if any experiment window reports that it uses the selected file,
        /// and the error is shown once for each such window. Otherwise the file is unloaded and the
        /// node goes back to the not-loaded icon.
        /// </summary>
        private void cmseDescarregarMemoria_Click(object sender, EventArgs e)
        {
            bool Descarregar = true;
            //Caso esteja sendo utilizado....nega descarregar
            for (int f = 0; f < MdiChildren.Length; f++)
            {
                if (MdiChildren[f].GetType() == typeof(frmExperimento))
                {
                    if (((frmExperimento)MdiChildren[f]).EstaUtilizandoArquivoMemoria(tvExperimentos.SelectedNode.FullPath))
                    {
                        Descarregar = false;

                        String Mensagem = Idiomas.RetornaMensagem("descarregarmemoriaproibida", typeof(Gerais));
                        String Titulo = Idiomas.RetornaMensagem("titulodescarregarmemoria", typeof(Gerais));

                        MessageBox.Show(Mensagem, Titulo, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }


            if (Descarregar)
            {
                _ProjetoAberto.ArquivosMemorias.DescarregarMemoria(tvExperimentos.SelectedNode.FullPath);
                tvExperimentos.SelectedNode.ImageIndex = Experimentos.c_ImagemNaoCarregadoMemoria;
                tvExperimentos.SelectedNode.SelectedImageIndex = Experimentos.c_ImagemNaoCarregadoMemoria;
            }
        }
        private void xiDados_Carregado(object sender, EventArgs e)
        {
            // Raised by DadosProjetos while AbrindoProjeto loads a file. The sender is the loaded
            // project, which becomes the open one before the trees are built.
            _ProjetoAberto = (DadosProjetos)sender;
            AtualizarBarraProjetos();
        }
        #endregion

        #region Conexão

        /// <summary>
        /// On the UI thread this does nothing; a ping from another thread is only passed across.
        /// </summary>
        private void _Conexao_onPing(DateTime DataTempo)
        {
            if (this.InvokeRequired)
                this.Invoke(new clConexao.d_DateTimeGeral(_Conexao_onPing), DataTempo);
        }

        /// <summary>
        /// Each line gets the local date and time, then is written to the log file and, if one is
        /// open, to the log window. An exception from the window is ignored, and the file line is
        /// already written by then.
        /// </summary>
        private void _Conexao_onLog(String Texto)
        {
            if(this.InvokeRequired)
                this.Invoke(new clConexao.d_StringGeral(_Conexao_onLog), Texto);
            else
            {
                {
                    //Gravar mensagem
                    Texto = DateTime.Now.ToString("dd/MM/yyyy - HH:mm:ss ") + " > " + Texto;

                    if (_ArquivoLog != null)
                        _ArquivoLog.EscreverLinha(Texto);

                    if (_FormularioLog != null)
                    {
                        try
                        {
                            _FormularioLog.EscreverTexto(Texto, true);
                        }
                        catch { }
                    }
                }
            }
        }

        /// <summary>
        /// After a connection, the calculation toolbar is enabled only while at least one child
        /// window is open.
        /// </summary>
        private void _Conexao_onConectado()
        {
            if(this.InvokeRequired)
                this.Invoke(new d_Geral(_Conexao_onConectado));
            else
            {
                EscreverEstatusConexao(Idiomas.RetornaMensagem("logado", typeof(Gerais)));
                MenuCalculos.Enabled = MdiChildren.Length > 0;
            }
        }

        /// <summary>
        /// The connection stops and starts its control timer through these two events. That timer's
        /// Tick calls the connection's EventoTimer, as wired in CriarEventosConexao.
        /// </summary>
        private void _Conexao_onPararTimer()
        {
            if (this.InvokeRequired)
                this.Invoke(new clConexao.d_Geral(_Conexao_onPararTimer));
            else
                tmrControleConexao.Stop();
        }

        private void _Conexao_onIniciarTimer()
        {
            if (this.InvokeRequired)
                this.Invoke(new clConexao.d_Geral(_Conexao_onIniciarTimer));
            else
                tmrControleConexao.Start();
        }

        /// <summary>
        /// Only passes the event over to the UI thread; nothing visible changes here.
        /// </summary>
        private void _Conexao_onDesconectado()
        {
            if (this.InvokeRequired)
                this.Invoke(new clConexao.d_Geral(_Conexao_onDesconectado));
        }

        /// <summary>
        /// Subscribes this form to each event of the current connection and routes the control
        /// timer's ticks to it. Each call adds another set of handlers, so it is called once per
        /// connection; CriarConexao calls it for each new one.
        /// </summary>
        private void CriarEventosConexao()
        {
            if (_Conexao != null)
            {
                _Conexao.onConectado += new clConexao.d_Geral(_Conexao_onConectado);
                _Conexao.onLog += new clConexao.d_StringGeral(_Conexao_onLog);
                _Conexao.onPing += new clConexao.d_DateTimeGeral(_Conexao_onPing);
                _Conexao.onIniciarTimer += new clConexao.d_Geral(_Conexao_onIniciarTimer);
                _Conexao.onPararTimer += new clConexao.d_Geral(_Conexao_onPararTimer);
                _Conexao.onDesconectado += new clConexao.d_Geral(_Conexao_onDesconectado);

                // The control timer's ticks are what call the connection's EventoTimer.
                tmrControleConexao.Tick += new EventHandler(_Conexao.EventoTimer);
            }
        }

        /// <summary>
        /// Reverses CriarEventosConexao. Removing newly created delegates works because delegates
        /// compare equal by target and method. Any error is ignored.
        /// </summary>
        private void RemoverEventosConexao()
        {
            if (_Conexao != null)
            {
                try
                {
                    tmrControleConexao.Tick -= new EventHandler(_Conexao.EventoTimer);
                    _Conexao.onConectado -= new clConexao.d_Geral(_Conexao_onConectado);
                    _Conexao.onLog -= new clConexao.d_StringGeral(_Conexao_onLog);
                    _Conexao.onPing -= new clConexao.d_DateTimeGeral(_Conexao_onPing);
                    _Conexao.onIniciarTimer -= new clConexao.d_Geral(_Conexao_onIniciarTimer);
                    _Conexao.onPararTimer -= new clConexao.d_Geral(_Conexao_onPararTimer);
                    _Conexao.onDesconectado -= new clConexao.d_Geral(_Conexao_onDesconectado);
                }
                catch { }
            }
        }

        /// <summary>
        /// Replaces the connection with a new one and starts an asynchronous login with the saved
        /// user. If a proxy is in use without stored credentials, the user is asked for them;
        /// Cancel returns before connecting. The check timer is started again at the end, so the
        /// next check sees the new connection's status.
        /// </summary>
        private void Logar()
        {
            _DesconectadoManualmente = false;
            CriarConexao();
            _Conexao.Usuario = new clConexao.s_Usuario(_Usuario.Usuario, _Usuario.Senha);
            if (_Proxy.Usar)
            {
                if (_Proxy.Usuario.Usuario == "" || _Proxy.Usuario.Senha == "")
                {
                    frmLoginProxy _Proxi = new frmLoginProxy();

                    // The check timer waits while the prompt is open, so its ticks do not call
                    // Logar again; it starts again once the prompt is answered.
                    tmrVerificaConexao.Stop();
                    if (_Proxi.ShowDialog() == DialogResult.OK)
                    {
                        _Proxy.Usuario.Usuario = _Proxi.Usuario;
                        _Proxy.Usuario.Senha = _Proxi.Senha;
                    }
                    else
                    {
                        tmrVerificaConexao.Start();
                        return;
                    }
                }

                // The proxy is rebuilt from the saved values, including any credentials entered
                // just now, with the port passed as text.
                _Conexao.Proxy = new clConexao.s_Proxy(new clConexao.s_Usuario(_Proxy.Usuario.Usuario, _Proxy.Usuario.Senha), _Proxy.IP, _Proxy.Porta.ToString(), true);
            }
            _Conexao.UsarProxy = _Proxy.Usar;
            EscreverEstatusConexao(Idiomas.RetornaMensagem("logando", typeof(Gerais)));
            _Conexao.ConectarAsync();
            tmrVerificaConexao.Start();
        }

        /// <summary>
        /// The old connection is detached from the control timer and disposed before it is
        /// replaced. Failures in either step are ignored, so a new connection is still created. The
        /// new one has ReconectarAutomaticamente off and TimerExterno on, so this form's timers
        /// drive it.
        /// </summary>
        private void CriarConexao()
        {
            if (_Conexao != null)
            {
                try
                {
                    tmrControleConexao.Tick -= new EventHandler(_Conexao.EventoTimer);                    
                }
                catch { }
                try
                {
                    _Conexao.Dispose();
                }
                catch { }
                _Conexao = null;
            }
            _Conexao = new clConexao();
            _Conexao.ReconectarAutomaticamente = false;
            _Conexao.TimerExterno = true;
            _Conexao.PingsAntesDeRegistrar = 3;
            CriarEventosConexao();
        }
        #endregion

        #region Geral

        /// <summary>
        /// Returns Yes when there is no project or nothing is unsaved; otherwise it returns the
        /// project's save-prompt answer. Callers treat only Cancel as a refusal.
        /// </summary>
        private DialogResult VerificarNecessidadeSalvarProjeto()
        {
            if (_ProjetoAberto != null && !_ProjetoAberto.Salvo)
            {
                return _ProjetoAberto.PerguntarSalvar();
            }
            else
                return DialogResult.Yes;
        }

        /// <summary>
        /// Selects the node under the given point, or clears the selection when there is none. It
        /// then focuses the tree so the selection shows as active.
        /// </summary>
        private TreeNode SelecionarItemTreeView(TreeView Controle, int X, int Y)
        {
            Controle.SelectedNode = Controle.GetNodeAt(X, Y);
            if (!Controle.Focused)
                Controle.Focus();
            
            return Controle.SelectedNode;
        }

        /// <summary>
        /// Walks the path one segment per level, comparing trimmed text without regard to case. It
        /// returns the node that matches the last segment, or null. Example: "exp\Sub" finds node
        /// "Exp" and then its child " Sub ".
        /// </summary>
        private TreeNode SelecionarItemTreeView(TreeView Controle, String Caminho)
        {
            String[] CaminhoDivido = Caminho.Split(new String[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
            TreeNodeCollection Colecao = Controle.Nodes;
            for (int n = 0; n < CaminhoDivido.Length; n++)
            {
                foreach (TreeNode TN in Colecao)
                {
                    if (TN.Text.ToLower().Trim() == CaminhoDivido[n].ToLower().Trim())
                    {
                        if (n == CaminhoDivido.Length - 1)
                            return TN;

                        Colecao = TN.Nodes;

                        break;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Searches the whole subtree depth-first and ignores case. A name counts as taken if it
        /// appears at any depth, not only among siblings.
        /// </summary>
        private bool VerificarNomeExiste(TreeNodeCollection Colecao, String Nome)
        {
            for (int Cont = 0; Cont < Colecao.Count; Cont++)
            {
                if (Colecao[Cont].Text.ToLower() == Nome.ToLower())
                    return true;
                else
                {
                    if (Colecao[Cont].Nodes.Count > 0)
                    {
                        bool Verificado = false;
                        Verificado = VerificarNomeExiste(Colecao[Cont].Nodes, Nome);

                        if (Verificado)
                            return true;
                    }
                }
            }

            return false;
        }


        /// <summary>
        /// Replaces CaminhoAntigo with CaminhoNovo in three places, in order: the files loaded in
        /// memory, every analysis XML in the analyses tree, and the experiments collection. An open
        /// project is expected.
        /// </summary>
        internal void RemanufaturarCaminhos(String CaminhoAntigo, String CaminhoNovo, String NomeArquivoPasta)
        {
            EscreverEstatus(Idiomas.RetornaMensagem("analisandoarquivosmemoria", typeof(Gerais)));

            _ProjetoAberto.ArquivosMemorias.MudarCaminhoArquivo(CaminhoAntigo, CaminhoNovo);
                        
            // One Analise instance does the rewriting for every analysis file visited.
            Analise A = new Analise();
            MudandoCaminhosAnalises(A, tvAnalises.Nodes, CaminhoAntigo, CaminhoNovo);
        
            _ProjetoAberto.Experimentos.MudarCaminhoArquivo(CaminhoAntigo, CaminhoNovo, NomeArquivoPasta);
        }

        /// <summary>
        /// Walks the analyses tree recursively, descending into nodes marked Pasta. Each other node
        /// maps to the file PastaAnalises + FullPath + ".xml"; for example, node "Grupo\Teste" maps
        /// to PastaAnalises + "Grupo\Teste.xml". The foreach casts every node to ctrlNode, so each
        /// node in this tree must be one.
        /// </summary>
        private void MudandoCaminhosAnalises(Analise Analise, TreeNodeCollection Nodes, String CaminhoAntigo, String CaminhoNovo)
        {
            if (Nodes != null && Analise != null)
            {
                foreach (Controles.Itens_Analise.ctrlNode N in Nodes)
                {
                    if (!N.Pasta)
                    {
                        Analise.MudarCaminhosExperimentosArquivos(CaminhoAntigo, CaminhoNovo, (_ProjetoAberto.PastaAnalises + N.FullPath + ".xml"));
                    }
                    else
                        MudandoCaminhosAnalises(Analise, N.Nodes, CaminhoAntigo, CaminhoNovo);
                }
            }
        }

        /// <summary>
        /// Enables every ToolStripMenuItem under each drop-down button of the toolbar. Separators
        /// and other item types are skipped by the exact type check. The toolbar's own Enabled
        /// state is left unchanged.
        /// </summary>
        internal void AtivarTodosMenus2()
        {
            for (int m = 0; m < MenuCalculos.Items.Count; m++)
            {
                if (MenuCalculos.Items[m].GetType() == typeof(ToolStripDropDownButton))
                {
                    ToolStripDropDownButton Dropi = (ToolStripDropDownButton)MenuCalculos.Items[m];

                    for (int r = 0; r < Dropi.DropDownItems.Count; r++)
                    {
                        if (Dropi.DropDownItems[r].GetType() == typeof(ToolStripMenuItem))
                            Dropi.DropDownItems[r].Enabled = true;
                    }
                }
            }
        }

        /// <summary>
        /// The toolbar is enabled only when Ativar is true and the connection is Conectado. With no
        /// connection object, the form counts as connected. Example: Ativar true while the
        /// connection is still logging in gives a disabled toolbar.
        /// </summary>
        public void AtivarDesativarMenu(bool Ativar)
        {
            bool Conexao = true;
            if (_Conexao != null)
            {
                Conexao = _Conexao.Estatus == clConexao.e_EstatusConexao.Conectado;
            }
            MenuCalculos.Enabled = Ativar && Conexao;
        }

        /// <summary>
        /// Closes the open project and its windows and returns true, or returns false if the user
        /// cancels a save prompt. It works on the array read from MdiChildren at the start, which
        /// closing a window does not change.
        /// </summary>
        private bool FecharProjeto()
        {
            Form[] MDIChildTemp = MdiChildren;

            bool BSalvarAntes = false;
            bool BFecharProjeto = true;

            // Only experiment windows are checked for unsaved work. The first dirty one is enough
            // to ask a single question for all of them.
            for (int f = 0; f < MDIChildTemp.Length; f++)
            {
                if (MDIChildTemp[f].GetType() == typeof(frmExperimento))
                {
                    if (((frmExperimento)MDIChildTemp[f]).PrecisaSalvar)
                    {
                        BSalvarAntes = true;
                        break;
                    }
                }
            }

            //Janela de verificação "Salvar"
            if (BSalvarAntes)
            {
                String T_Salvar = Idiomas.RetornaMensagem("salvar", typeof(Constantes.Idiomas.Formularios.Calculos.Experimento));
                String T_TSalvar = Idiomas.RetornaMensagem("titulosalvar", typeof(Constantes.Idiomas.Formularios.Calculos.Experimento));

                // Yes saves each dirty experiment window; No clears their flags so they close
                // without asking. Both answers close every child window, experiment or not.
                // Cancel, or any other answer, keeps the project open.
                switch (MessageBox.Show(T_Salvar, T_TSalvar, MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question))
                {
                    case System.Windows.Forms.DialogResult.Yes:
                        {
                            for (int f = 0; f < MDIChildTemp.Length; f++)
                            {
                                if (MDIChildTemp[f].GetType() == typeof(frmExperimento))
                                {
                                    if (((frmExperimento)MDIChildTemp[f]).PrecisaSalvar)
                                        ((frmExperimento)MDIChildTemp[f]).Salvar();
                                }

                                MDIChildTemp[f].Close();
                            }
                            BFecharProjeto = true;
                        }
                        break;

                    case System.Windows.Forms.DialogResult.No:
                        {
                            for (int f = 0; f < MDIChildTemp.Length; f++)
                            {
                                if (MDIChildTemp[f].GetType() == typeof(frmExperimento))
                                    ((frmExperimento)MDIChildTemp[f]).PrecisaSalvar = false;
                                MDIChildTemp[f].Close();
                            }
                            BFecharProjeto = true;
                        }
                        break;

                    case System.Windows.Forms.DialogResult.Cancel:
                        BFecharProjeto = false;
                        break;

                    default:
                        BFecharProjeto = false;
                        break;
                }

            }

            // A project-level save prompt follows the window prompt, and Cancel there also stops
            // the close.
            if (BFecharProjeto && (_ProjetoAberto != null && !_ProjetoAberto.Salvo && _ProjetoAberto.PerguntarSalvar() == DialogResult.Cancel))
                BFecharProjeto = false;

            if (BFecharProjeto)
            {
                // Every window still open is closed here, those that needed no saving included. An
                // analysis window takes its first close only as a request (frmExperimento_FormClosing),
                // so it is asked until it closes, before another project's dialog opens.
                for (int f = 0; f < MDIChildTemp.Length; f++)
                    for (int Vez = 0; Vez < 2 && !MDIChildTemp[f].IsDisposed; Vez++)
                        MDIChildTemp[f].Close();

                //..............................................Limpar variáveis e objetos referentes ao projeto....................................
                if (_ManipularTreeNodeArquivosGerais != null)
                    _ManipularTreeNodeArquivosGerais.Dispose();

                if (_ManipularTreeNodeExperimentos != null)
                    _ManipularTreeNodeExperimentos.Dispose();

                if (_ManipularTreeNodeAnalises != null)
                    _ManipularTreeNodeAnalises.Dispose();

                // Clearing these makes the next AtualizarBarraProjetos take the full build path
                // instead of its early return.
                _ManipularTreeNodeArquivosGerais = null;
                _ManipularTreeNodeExperimentos = null;
                _ManipularTreeNodeAnalises = null;

                if (_ProjetoAberto != null)
                    _ProjetoAberto.Dispose();

                //Liberar a memória utilizada pelo arquivo

                _ProjetoAberto = null;

                //Limpar agora os componentes de LABEL com informações contidas no projeto....
                tvAnalises.Nodes.Clear();
                tvExperimentos.Nodes.Clear();
                tvArquivosGerais.Nodes.Clear();

                tInicioPesquisa.Clear();
                tOrientador.Clear();
                tPesquisador.Clear();
                tCriadoEm.Clear();

                //..............................................................Desativar botões inutilizaveis....................................................
                maFecharProjeto.Enabled = false;
                maSalvar.Enabled = false;
                maAdicionar.Enabled = false;

                //...........................................................Limpar o nome do titulo do projeto...................................................
                mLProjeto.Text = Idiomas.RetornaMensagem("projeto", typeof(Gerais));
            }

            return BFecharProjeto;
        }

        /// <summary>
        /// Each file in the Express folder becomes a menu item named by its file name without the
        /// extension; for example, "Rampa.xml" gives "Rampa". xiNItem_Click rebuilds the file name
        /// from that text by adding ".xml".
        /// </summary>
        private void CarregarCalculosExpress()
        {
            String[] Arquivos = Directory.GetFiles(UsoGeral.PastaCalculosExpress());
            foreach (String S in Arquivos)
            {
                FileInfo FI = new FileInfo(S);
                ToolStripMenuItem Botao = new ToolStripMenuItem(FI.Name.Substring(0, FI.Name.Length - FI.Extension.Length));
                Botao.Click += new EventHandler(xiNItem_Click);
                mExpress.DropDownItems.Add(Botao);
            }
        }

        /// <summary>
        /// Loads the file named by the clicked item's text plus ".xml" into the first experiment
        /// window in MdiChildren order. With no experiment window open, nothing happens.
        /// </summary>
        private void xiNItem_Click(object sender, EventArgs e)
        {
            frmExperimento _Experimento = RetornarFormularioExperimento();
            if (_Experimento != null)
                _Experimento._Analise.Calculos.Carregar(_ProjetoAberto, _Experimento, UsoGeral.PastaCalculosExpress() + ((ToolStripMenuItem)sender).Text + ".xml", true);
        }

        /// <summary>
        /// Returns the child collection of the deepest node matched along the path. It recurses one
        /// segment at a time, rebuilding the rest of the path on each call. Example: for
        /// "Exp\Sub\a", in a tree Exp &gt; Sub with no node "a", it returns Sub's children; if "a"
        /// exists, it returns a's children. Null arguments give null, and an empty path gives back
        /// the collection passed in.
        /// </summary>
        public TreeNodeCollection SelecionarColecao(TreeNodeCollection Colecao, String CaminhoNode)
        {
            if (Colecao == null || CaminhoNode == null)
                return null;

            //Dividindo os nodes
            String[] NodesDivididos = CaminhoNode.Split(new String[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
            String NovoCaminho = "";
            if (NodesDivididos.Length > 0)
            {
                for (int ln = 1; ln < NodesDivididos.Length; ln++)
                {
                    if (ln > 1)
                        NovoCaminho += @"\";
                    NovoCaminho += NodesDivididos[ln];
                }

                for (int n = 0; n < Colecao.Count; n++)
                {
                    if (Colecao[n].Text == NodesDivididos[0])
                        return SelecionarColecao(Colecao[n].Nodes, NovoCaminho);
                }
            }

            return Colecao;
        }

        /// <summary>
        /// Closes the current project first. A null or blank path shows the open dialog, and a null
        /// file name from it loads nothing. The Carregado handler is attached only around
        /// CarregarProjetos, so only a Carregado raised during that call reaches xiDados_Carregado.
        /// </summary>
        private void AbrindoProjeto(String Caminho)
        {
            if (FecharProjeto())
            {
                DadosProjetos _Dados = new DadosProjetos(this);
                _Dados.Carregado += new DadosProjetos.CarregadoHandler(xiDados_Carregado);
                
                String Arquivo = "";

                if (Caminho == null || Caminho.Trim() == "")
                    Arquivo = _Dados.DialogoAbrir();
                else
                    Arquivo = Caminho;

                if (Arquivo != null)
                    _Dados.CarregarProjetos(Arquivo);

                _Dados.Carregado -= new DadosProjetos.CarregadoHandler(xiDados_Carregado);
            }
        }

        /// <summary>
        /// Queues a message for the timed label. When timer1 is idle, the message is shown at once
        /// and the timer is started; otherwise it waits its turn. Each message stays for one timer1
        /// interval of 3000 ms. Example: adding "A" then "B" shows A, then B after 3 s, and an
        /// empty label after 6 s.
        /// </summary>
        public void AdicionarTextoComTempo(String Texto)
        {
            // A message from outside the UI thread is added on it, so the lock is never held
            // while EscreverTextoComTempo waits on Invoke for timer1_Tick, which waits on the lock.
            if (this.InvokeRequired)
            {
                this.Invoke(new TextoGeralHandler(AdicionarTextoComTempo), Texto);
                return;
            }
            lock (_MensagensComTempo)
            {
                _MensagensComTempo.Add(Texto);
                if (!timer1.Enabled)
                {
                    EscreverTextoComTempo(Texto);
                    timer1.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Returns the first experiment child in MdiChildren order, which is not necessarily the
        /// active one, or null if there is none.
        /// </summary>
        private frmExperimento RetornarFormularioExperimento()
        {
            for (int f = 0; f < MdiChildren.Length; f++)
            {
                if (MdiChildren[f].GetType() == typeof(frmExperimento))
                {
                    return MdiChildren[f] as frmExperimento;
                }
            }
            return null;
        }

        /// <summary>
        /// Loads the TPT and THR calculation set from an embedded XML resource into the first
        /// experiment window. The manifest name must match the embedded file's name exactly;
        /// otherwise GetManifestResourceStream returns null.
        /// </summary>
        private void mfForcaTPTTHR_Click(object sender, EventArgs e)
        {
            frmExperimento _Experimento = RetornarFormularioExperimento();
            if (_Experimento != null)
                _Experimento._Analise.Calculos.Carregar(_ProjetoAberto, _Experimento, Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Calculos.TPTTHR.xml"), false);
        }

        private void mfForcaContracao_Click(object sender, EventArgs e)
        {
            // Unlike the Básico handlers, this one uses the first experiment window rather than
            // the active child.
            frmExperimento frmEx = RetornarFormularioExperimento();

            if ((frmEx != null) && (frmEx.GetType() == typeof(frmExperimento)))
            {
                clContracao cC = new clContracao(frmEx.RetornarNomeNaoRepetido(clContracao.NomePadrao()), this, frmEx);
                frmEx.AdicionarCalculo(cC);
            }
        }

        private void versõesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmVersoes _Versao = new frmVersoes();
            _Versao.ShowDialog();
        }

        /// <summary>
        /// Runs only while the queue holds at least one message, because timer1 is enabled only
        /// after an Add. It drops the message just shown, then shows the next one for another
        /// interval, or clears the label when none is left. Disabling the timer first gives each
        /// message exactly one interval.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            
            timer1.Enabled = false;

            lock (_MensagensComTempo)
            {
                _MensagensComTempo.RemoveAt(0);
                if (_MensagensComTempo.Count > 0)
                {
                    EscreverTextoComTempo(_MensagensComTempo[0]);
                    timer1.Enabled = true;
                }
                else
                    EscreverTextoComTempo("");
            }

        }

        /// <summary>
        /// Runs every 2000 ms. When the connection exists, is Desconectado and was not closed by
        /// hand, Logar builds a new one and starts logging in. The down time grows by one interval
        /// per tick; at 2000 ms it passes the threshold of 60 on the first such tick, so the
        /// toolbar is disabled at once. Any other state resets the count and drops a reference to a
        /// disposed log window.
        /// </summary>
        private void tmrVerificaConexao_Tick(object sender, EventArgs e)
        {
            if (!_DesconectadoManualmente && _Conexao != null && _Conexao.Estatus == clConexao.e_EstatusConexao.Desconectado)
            {
                // A Windows Forms timer ticks on the UI thread, so this Invoke runs Logar
                // synchronously.
                this.Invoke(new d_Geral(Logar));
                _TempoDesconectado += tmrVerificaConexao.Interval;
                if (_TempoDesconectado >= 60)
                {
                    MenuCalculos.Enabled = false;                    
                }
            }
            else
            {
                _TempoDesconectado = 0;
                if (_FormularioLog != null && _FormularioLog.IsDisposed)
                    _FormularioLog = null;
            }
        } 

        /// <summary>
        /// Opens at most one log window at a time. The reference is cleared only by
        /// tmrVerificaConexao_Tick after the window is disposed; until then, this click does
        /// nothing.
        /// </summary>
        private void mjLogConexao_Click(object sender, EventArgs e)
        {
            if (_FormularioLog == null)
            {
                _FormularioLog = new frmMostrarTextoGeral();
                _FormularioLog.TopMost = true;
                _FormularioLog.Show();
            }
        }

        /// <summary>
        /// Follows the same active-window pattern as the Básico handlers, for the hidden Tacograma
        /// item.
        /// </summary>
        private void mbTacograma_Click(object sender, EventArgs e)
        {
            Form FormularioAtivo = this.ActiveMdiChild;
            if ((FormularioAtivo != null) && (FormularioAtivo.GetType() == typeof(frmExperimento)))
            {
                frmExperimento frmEx = (frmExperimento)FormularioAtivo;
                clTacograma cT = new clTacograma(frmEx.RetornarNomeNaoRepetido(clTacograma.NomePadrao()), this, frmEx);
                frmEx.AdicionarCalculo(cT);
            }
        }

        /// <summary>
        /// Follows the same pattern for the hidden Derivada e Área item, adding a clArea
        /// calculation.
        /// </summary>
        private void mfBDerivada_Click(object sender, EventArgs e)
        {
            Form FormularioAtivo = this.ActiveMdiChild;
            if ((FormularioAtivo != null) && (FormularioAtivo.GetType() == typeof(frmExperimento)))
            {
                frmExperimento frmEx = (frmExperimento)FormularioAtivo;
                clArea cA = new clArea(frmEx.RetornarNomeNaoRepetido(clArea.NomePadrao()), this, frmEx);
                frmEx.AdicionarCalculo(cA);
            }
        }
        #endregion
    }
}
