namespace CALTETEC.Formularios
{
    partial class frmPrincipal
    {
        /// <summary>
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing)
                {
                    if (_Conexao != null)
                    {
                        if (_Conexao.Estatus != Classes.clConexao.e_EstatusConexao.Desconectado)
                        {
                            tmrVerificaConexao.Stop();
                            tmrControleConexao.Stop();
                            _DesconectadoManualmente = true;
                            _Conexao.Desconectar();
                            _Conexao = null;
                        }
                    }

                    if (_ArquivoLog != null)
                    {
                        _ArquivoLog.Dispose();
                        _ArquivoLog = null;
                    }
                }

                if (disposing && (components != null))
                {
                    components.Dispose();
                }
                base.Dispose(disposing);
            }
            catch { }
        }

        #region Código gerado pelo Windows Form Designer

        /// <summary>
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPrincipal));
            this.cmsAGSubPastas = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmsiAGSPCriarPasta = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem5 = new System.Windows.Forms.ToolStripSeparator();
            this.cmsiAGSPCriarSubPasta = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsiAGSPExcluirItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsiAGSPExecutar = new System.Windows.Forms.ToolStripMenuItem();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.mArquivo = new System.Windows.Forms.ToolStripMenuItem();
            this.maNovoProjeto = new System.Windows.Forms.ToolStripMenuItem();
            this.maAbrirProjeto = new System.Windows.Forms.ToolStripMenuItem();
            this.maSalvar = new System.Windows.Forms.ToolStripMenuItem();
            this.maFecharProjeto = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.maAdicionar = new System.Windows.Forms.ToolStripMenuItem();
            this.maaArquivoSinal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.maaArquivosGerais = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.maProjetosRecentes = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
            this.maSair = new System.Windows.Forms.ToolStripMenuItem();
            this.mExpress = new System.Windows.Forms.ToolStripMenuItem();
            this.meSalvar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem8 = new System.Windows.Forms.ToolStripSeparator();
            this.mAjuda = new System.Windows.Forms.ToolStripMenuItem();
            this.mJLicenca = new System.Windows.Forms.ToolStripMenuItem();
            this.versõesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.mjLogConexao = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuCalculos = new System.Windows.Forms.ToolStrip();
            this.mfBasico = new System.Windows.Forms.ToolStripDropDownButton();
            this.mfBExperimento = new System.Windows.Forms.ToolStripMenuItem();
            this.mfBSelecao = new System.Windows.Forms.ToolStripMenuItem();
            this.mfBFaixa = new System.Windows.Forms.ToolStripMenuItem();
            this.mfBPicosVales = new System.Windows.Forms.ToolStripMenuItem();
            this.mfBMedia = new System.Windows.Forms.ToolStripMenuItem();
            this.mfBFiltros = new System.Windows.Forms.ToolStripMenuItem();
            this.mfBInterpolar = new System.Windows.Forms.ToolStripMenuItem();
            this.mfBTPTR = new System.Windows.Forms.ToolStripMenuItem();
            this.mbTacograma = new System.Windows.Forms.ToolStripMenuItem();
            this.mfFerramentas = new System.Windows.Forms.ToolStripDropDownButton();
            this.mfFCompararSinais = new System.Windows.Forms.ToolStripMenuItem();
            this.mfForca = new System.Windows.Forms.ToolStripDropDownButton();
            this.mfForcaTPTTHR = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem9 = new System.Windows.Forms.ToolStripSeparator();
            this.mfForcaContracao = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tssEstatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslMensagemComTempo = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslConexao = new System.Windows.Forms.ToolStripStatusLabel();
            this.cmsExperimentos = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmsECriarPasta = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
            this.cmseCriarSubPasta = new System.Windows.Forms.ToolStripMenuItem();
            this.cmseMemoria = new System.Windows.Forms.ToolStripMenuItem();
            this.cmseDescarregarMemoria = new System.Windows.Forms.ToolStripMenuItem();
            this.cmseMemoriaAbrir = new System.Windows.Forms.ToolStripMenuItem();
            this.cmseExcluirItem = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsAnalises = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cmsAAbrir = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.cmsACriarpasta = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsACriarsubpasta = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsAExcluirItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem7 = new System.Windows.Forms.ToolStripSeparator();
            this.cmsANovaAnalise = new System.Windows.Forms.ToolStripMenuItem();
            this.ImagensArquivosGerais = new System.Windows.Forms.ImageList(this.components);
            this.ImagensListaCalculos = new System.Windows.Forms.ImageList(this.components);
            this.meuTimer1 = new meuTimer.MeuTimer(this.components);
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.mLProjeto = new Controles.MenuLateral.ctrlMenuLateral();
            this.mLArquivosGerais = new Controles.MenuLateral.ctrlMenuLateral();
            this.tvArquivosGerais = new System.Windows.Forms.TreeView();
            this.mLExperimentos = new Controles.MenuLateral.ctrlMenuLateral();
            this.tvExperimentos = new System.Windows.Forms.TreeView();
            this.mLAnalises = new Controles.MenuLateral.ctrlMenuLateral();
            this.tvAnalises = new System.Windows.Forms.TreeView();
            this.mLDadosProjeto = new Controles.MenuLateral.ctrlMenuLateral();
            this.bProjeto = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.tCriadoEm = new System.Windows.Forms.TextBox();
            this.tPesquisador = new System.Windows.Forms.TextBox();
            this.tOrientador = new System.Windows.Forms.TextBox();
            this.tInicioPesquisa = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.tmrVerificaConexao = new System.Windows.Forms.Timer(this.components);
            this.tmrControleConexao = new System.Windows.Forms.Timer(this.components);
            this.mfBDerivada = new System.Windows.Forms.ToolStripMenuItem();
            this.cmsAGSubPastas.SuspendLayout();
            this.menuStrip1.SuspendLayout();
            this.MenuCalculos.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.cmsExperimentos.SuspendLayout();
            this.cmsAnalises.SuspendLayout();
            this.mLProjeto.Painel.SuspendLayout();
            this.mLProjeto.SuspendLayout();
            this.mLArquivosGerais.Painel.SuspendLayout();
            this.mLArquivosGerais.SuspendLayout();
            this.mLExperimentos.Painel.SuspendLayout();
            this.mLExperimentos.SuspendLayout();
            this.mLAnalises.Painel.SuspendLayout();
            this.mLAnalises.SuspendLayout();
            this.mLDadosProjeto.Painel.SuspendLayout();
            this.mLDadosProjeto.SuspendLayout();
            this.SuspendLayout();
            // 
            // cmsAGSubPastas
            // 
            this.cmsAGSubPastas.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmsiAGSPCriarPasta,
            this.toolStripMenuItem5,
            this.cmsiAGSPCriarSubPasta,
            this.cmsiAGSPExcluirItem,
            this.cmsiAGSPExecutar});
            this.cmsAGSubPastas.Name = "contextMenuStrip1";
            this.cmsAGSubPastas.Size = new System.Drawing.Size(151, 98);
            // 
            // cmsiAGSPCriarPasta
            // 
            this.cmsiAGSPCriarPasta.Name = "cmsiAGSPCriarPasta";
            this.cmsiAGSPCriarPasta.Size = new System.Drawing.Size(150, 22);
            this.cmsiAGSPCriarPasta.Text = "Criar Pasta";
            // 
            // toolStripMenuItem5
            // 
            this.toolStripMenuItem5.Name = "toolStripMenuItem5";
            this.toolStripMenuItem5.Size = new System.Drawing.Size(147, 6);
            // 
            // cmsiAGSPCriarSubPasta
            // 
            this.cmsiAGSPCriarSubPasta.Name = "cmsiAGSPCriarSubPasta";
            this.cmsiAGSPCriarSubPasta.Size = new System.Drawing.Size(150, 22);
            this.cmsiAGSPCriarSubPasta.Text = "Criar SubPasta";
            // 
            // cmsiAGSPExcluirItem
            // 
            this.cmsiAGSPExcluirItem.Name = "cmsiAGSPExcluirItem";
            this.cmsiAGSPExcluirItem.Size = new System.Drawing.Size(150, 22);
            this.cmsiAGSPExcluirItem.Text = "Excluir Item";
            // 
            // cmsiAGSPExecutar
            // 
            this.cmsiAGSPExecutar.Name = "cmsiAGSPExecutar";
            this.cmsiAGSPExecutar.Size = new System.Drawing.Size(150, 22);
            this.cmsiAGSPExecutar.Text = "Executar";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mArquivo,
            this.mExpress,
            this.mAjuda});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(791, 24);
            this.menuStrip1.TabIndex = 1;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // mArquivo
            // 
            this.mArquivo.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.maNovoProjeto,
            this.maAbrirProjeto,
            this.maSalvar,
            this.maFecharProjeto,
            this.toolStripMenuItem1,
            this.maAdicionar,
            this.toolStripMenuItem2,
            this.maProjetosRecentes,
            this.toolStripMenuItem4,
            this.maSair});
            this.mArquivo.Name = "mArquivo";
            this.mArquivo.Size = new System.Drawing.Size(61, 20);
            this.mArquivo.Text = "Arquivo";
            // 
            // maNovoProjeto
            // 
            this.maNovoProjeto.Name = "maNovoProjeto";
            this.maNovoProjeto.Size = new System.Drawing.Size(167, 22);
            this.maNovoProjeto.Text = "&Novo Projeto";
            this.maNovoProjeto.Click += new System.EventHandler(this.maNovoProjeto_Click);
            // 
            // maAbrirProjeto
            // 
            this.maAbrirProjeto.Name = "maAbrirProjeto";
            this.maAbrirProjeto.Size = new System.Drawing.Size(167, 22);
            this.maAbrirProjeto.Text = "A&brir Projeto";
            this.maAbrirProjeto.Click += new System.EventHandler(this.maAbrirProjeto_Click);
            // 
            // maSalvar
            // 
            this.maSalvar.Enabled = false;
            this.maSalvar.Name = "maSalvar";
            this.maSalvar.Size = new System.Drawing.Size(167, 22);
            this.maSalvar.Text = "&Salvar Projeto";
            this.maSalvar.Click += new System.EventHandler(this.maSalvar_Click);
            // 
            // maFecharProjeto
            // 
            this.maFecharProjeto.Enabled = false;
            this.maFecharProjeto.Name = "maFecharProjeto";
            this.maFecharProjeto.Size = new System.Drawing.Size(167, 22);
            this.maFecharProjeto.Text = "Fechar Projeto";
            this.maFecharProjeto.Click += new System.EventHandler(this.maFecharProjeto_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(164, 6);
            this.toolStripMenuItem1.Visible = false;
            // 
            // maAdicionar
            // 
            this.maAdicionar.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.maaArquivoSinal,
            this.toolStripMenuItem3,
            this.maaArquivosGerais});
            this.maAdicionar.Enabled = false;
            this.maAdicionar.Name = "maAdicionar";
            this.maAdicionar.Size = new System.Drawing.Size(167, 22);
            this.maAdicionar.Text = "Adicionar";
            this.maAdicionar.Visible = false;
            // 
            // maaArquivoSinal
            // 
            this.maaArquivoSinal.Name = "maaArquivoSinal";
            this.maaArquivoSinal.Size = new System.Drawing.Size(165, 22);
            this.maaArquivoSinal.Text = "Arquivos de &Sinal";
            this.maaArquivoSinal.Click += new System.EventHandler(this.maaArquivoSinal_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(162, 6);
            // 
            // maaArquivosGerais
            // 
            this.maaArquivosGerais.Name = "maaArquivosGerais";
            this.maaArquivosGerais.Size = new System.Drawing.Size(165, 22);
            this.maaArquivosGerais.Text = "&Arquivos Gerais";
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(164, 6);
            // 
            // maProjetosRecentes
            // 
            this.maProjetosRecentes.Name = "maProjetosRecentes";
            this.maProjetosRecentes.Size = new System.Drawing.Size(167, 22);
            this.maProjetosRecentes.Text = "Projetos &Recentes";
            // 
            // toolStripMenuItem4
            // 
            this.toolStripMenuItem4.Name = "toolStripMenuItem4";
            this.toolStripMenuItem4.Size = new System.Drawing.Size(164, 6);
            // 
            // maSair
            // 
            this.maSair.Name = "maSair";
            this.maSair.Size = new System.Drawing.Size(167, 22);
            this.maSair.Text = "Sai&r";
            this.maSair.Click += new System.EventHandler(this.maSair_Click);
            // 
            // mExpress
            // 
            this.mExpress.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.meSalvar,
            this.toolStripMenuItem8});
            this.mExpress.Enabled = false;
            this.mExpress.Name = "mExpress";
            this.mExpress.Size = new System.Drawing.Size(57, 20);
            this.mExpress.Text = "Express";
            // 
            // meSalvar
            // 
            this.meSalvar.Name = "meSalvar";
            this.meSalvar.Size = new System.Drawing.Size(105, 22);
            this.meSalvar.Text = "Salvar";
            this.meSalvar.Click += new System.EventHandler(this.meSalvar_Click);
            // 
            // toolStripMenuItem8
            // 
            this.toolStripMenuItem8.Name = "toolStripMenuItem8";
            this.toolStripMenuItem8.Size = new System.Drawing.Size(102, 6);
            // 
            // mAjuda
            // 
            this.mAjuda.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mJLicenca,
            this.versõesToolStripMenuItem,
            this.mjLogConexao});
            this.mAjuda.Name = "mAjuda";
            this.mAjuda.Size = new System.Drawing.Size(50, 20);
            this.mAjuda.Text = "Ajuda";
            // 
            // mJLicenca
            // 
            this.mJLicenca.Name = "mJLicenca";
            this.mJLicenca.Size = new System.Drawing.Size(143, 22);
            this.mJLicenca.Text = "Licença";
            this.mJLicenca.Click += new System.EventHandler(this.mJLicenca_Click);
            // 
            // versõesToolStripMenuItem
            // 
            this.versõesToolStripMenuItem.Name = "versõesToolStripMenuItem";
            this.versõesToolStripMenuItem.Size = new System.Drawing.Size(143, 22);
            this.versõesToolStripMenuItem.Text = "Versões";
            this.versõesToolStripMenuItem.Click += new System.EventHandler(this.versõesToolStripMenuItem_Click);
            // 
            // mjLogConexao
            // 
            this.mjLogConexao.Name = "mjLogConexao";
            this.mjLogConexao.Size = new System.Drawing.Size(143, 22);
            this.mjLogConexao.Text = "Log Conexão";
            this.mjLogConexao.Click += new System.EventHandler(this.mjLogConexao_Click);
            // 
            // MenuCalculos
            // 
            this.MenuCalculos.Enabled = false;
            this.MenuCalculos.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.MenuCalculos.ImageScalingSize = new System.Drawing.Size(48, 48);
            this.MenuCalculos.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mfBasico,
            this.mfFerramentas,
            this.mfForca});
            this.MenuCalculos.Location = new System.Drawing.Point(0, 24);
            this.MenuCalculos.Name = "MenuCalculos";
            this.MenuCalculos.Size = new System.Drawing.Size(791, 55);
            this.MenuCalculos.TabIndex = 2;
            this.MenuCalculos.Text = "toolStrip1";
            // 
            // mfBasico
            // 
            this.mfBasico.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mfBasico.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mfBExperimento,
            this.mfBSelecao,
            this.mfBFaixa,
            this.mfBPicosVales,
            this.mfBMedia,
            this.mfBFiltros,
            this.mfBInterpolar,
            this.mfBTPTR,
            this.mbTacograma,
            this.mfBDerivada});
            this.mfBasico.Image = global::CALTETEC.Properties.Resources.analise;
            this.mfBasico.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mfBasico.Name = "mfBasico";
            this.mfBasico.Size = new System.Drawing.Size(61, 52);
            this.mfBasico.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.mfBasico.ToolTipText = "Ferramentas básicas ";
            // 
            // mfBExperimento
            // 
            this.mfBExperimento.Image = global::CALTETEC.Properties.Resources.experimento1;
            this.mfBExperimento.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mfBExperimento.Name = "mfBExperimento";
            this.mfBExperimento.Size = new System.Drawing.Size(164, 30);
            this.mfBExperimento.Text = "Experimento";
            this.mfBExperimento.ToolTipText = "Exprimento";
            this.mfBExperimento.Click += new System.EventHandler(this.mfBExperimento_Click);
            // 
            // mfBSelecao
            // 
            this.mfBSelecao.Image = global::CALTETEC.Properties.Resources.selecao;
            this.mfBSelecao.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mfBSelecao.Name = "mfBSelecao";
            this.mfBSelecao.Size = new System.Drawing.Size(164, 30);
            this.mfBSelecao.Text = "Seleção";
            this.mfBSelecao.Click += new System.EventHandler(this.mfBSelecao_Click);
            // 
            // mfBFaixa
            // 
            this.mfBFaixa.Image = global::CALTETEC.Properties.Resources.faixa;
            this.mfBFaixa.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mfBFaixa.Name = "mfBFaixa";
            this.mfBFaixa.Size = new System.Drawing.Size(164, 30);
            this.mfBFaixa.Text = "Faixa";
            this.mfBFaixa.Click += new System.EventHandler(this.mfBFaixa_Click);
            // 
            // mfBPicosVales
            // 
            this.mfBPicosVales.Image = global::CALTETEC.Properties.Resources.picos_vales;
            this.mfBPicosVales.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mfBPicosVales.Name = "mfBPicosVales";
            this.mfBPicosVales.Size = new System.Drawing.Size(164, 30);
            this.mfBPicosVales.Text = "Picos e Vales";
            this.mfBPicosVales.Click += new System.EventHandler(this.mfBPicosVales_Click);
            // 
            // mfBMedia
            // 
            this.mfBMedia.Image = global::CALTETEC.Properties.Resources.media;
            this.mfBMedia.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mfBMedia.Name = "mfBMedia";
            this.mfBMedia.Size = new System.Drawing.Size(164, 30);
            this.mfBMedia.Text = "Média";
            this.mfBMedia.Click += new System.EventHandler(this.mfBMedia_Click);
            // 
            // mfBFiltros
            // 
            this.mfBFiltros.Image = global::CALTETEC.Properties.Resources.filtro;
            this.mfBFiltros.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mfBFiltros.Name = "mfBFiltros";
            this.mfBFiltros.Size = new System.Drawing.Size(164, 30);
            this.mfBFiltros.Text = "Filtros";
            this.mfBFiltros.Click += new System.EventHandler(this.mfBFiltros_Click);
            // 
            // mfBInterpolar
            // 
            this.mfBInterpolar.Image = global::CALTETEC.Properties.Resources.interpolar;
            this.mfBInterpolar.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mfBInterpolar.Name = "mfBInterpolar";
            this.mfBInterpolar.Size = new System.Drawing.Size(164, 30);
            this.mfBInterpolar.Text = "Interpolar";
            this.mfBInterpolar.Click += new System.EventHandler(this.mfBInterpolar_Click);
            // 
            // mfBTPTR
            // 
            this.mfBTPTR.Image = global::CALTETEC.Properties.Resources.TPeTR1;
            this.mfBTPTR.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mfBTPTR.Name = "mfBTPTR";
            this.mfBTPTR.Size = new System.Drawing.Size(164, 30);
            this.mfBTPTR.Text = "TP e TR";
            this.mfBTPTR.Click += new System.EventHandler(this.mfBTPTR_Click);
            // 
            // mbTacograma
            // 
            this.mbTacograma.Name = "mbTacograma";
            this.mbTacograma.Size = new System.Drawing.Size(164, 30);
            this.mbTacograma.Text = "Tacograma";
            this.mbTacograma.Click += new System.EventHandler(this.mbTacograma_Click);
            // 
            // mfFerramentas
            // 
            this.mfFerramentas.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mfFerramentas.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mfFCompararSinais});
            this.mfFerramentas.Image = global::CALTETEC.Properties.Resources.ferramentas;
            this.mfFerramentas.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mfFerramentas.Name = "mfFerramentas";
            this.mfFerramentas.Size = new System.Drawing.Size(61, 52);
            this.mfFerramentas.Text = "Ferramentas";
            // 
            // mfFCompararSinais
            // 
            this.mfFCompararSinais.Image = global::CALTETEC.Properties.Resources.comparar_sinais;
            this.mfFCompararSinais.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mfFCompararSinais.Name = "mfFCompararSinais";
            this.mfFCompararSinais.Size = new System.Drawing.Size(168, 30);
            this.mfFCompararSinais.Text = "Comparar Sinais";
            this.mfFCompararSinais.Click += new System.EventHandler(this.mfFCompararSinais_Click);
            // 
            // mfForca
            // 
            this.mfForca.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.mfForca.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mfForcaTPTTHR,
            this.toolStripMenuItem9,
            this.mfForcaContracao});
            this.mfForca.Image = global::CALTETEC.Properties.Resources.forca;
            this.mfForca.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.mfForca.Name = "mfForca";
            this.mfForca.Size = new System.Drawing.Size(61, 52);
            this.mfForca.Text = "Força";
            // 
            // mfForcaTPTTHR
            // 
            this.mfForcaTPTTHR.Image = global::CALTETEC.Properties.Resources.TPTeTHR;
            this.mfForcaTPTTHR.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mfForcaTPTTHR.Name = "mfForcaTPTTHR";
            this.mfForcaTPTTHR.Size = new System.Drawing.Size(138, 30);
            this.mfForcaTPTTHR.Text = "TPT e THR";
            this.mfForcaTPTTHR.Click += new System.EventHandler(this.mfForcaTPTTHR_Click);
            // 
            // toolStripMenuItem9
            // 
            this.toolStripMenuItem9.Name = "toolStripMenuItem9";
            this.toolStripMenuItem9.Size = new System.Drawing.Size(135, 6);
            // 
            // mfForcaContracao
            // 
            this.mfForcaContracao.Image = global::CALTETEC.Properties.Resources.contracao;
            this.mfForcaContracao.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.mfForcaContracao.Name = "mfForcaContracao";
            this.mfForcaContracao.Size = new System.Drawing.Size(138, 30);
            this.mfForcaContracao.Text = "Contração";
            this.mfForcaContracao.Click += new System.EventHandler(this.mfForcaContracao_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tssEstatus,
            this.tsslMensagemComTempo,
            this.tsslConexao});
            this.statusStrip1.Location = new System.Drawing.Point(0, 611);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(791, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 3;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tssEstatus
            // 
            this.tssEstatus.Name = "tssEstatus";
            this.tssEstatus.Size = new System.Drawing.Size(118, 17);
            this.tssEstatus.Text = "toolStripStatusLabel1";
            // 
            // tsslMensagemComTempo
            // 
            this.tsslMensagemComTempo.Name = "tsslMensagemComTempo";
            this.tsslMensagemComTempo.Size = new System.Drawing.Size(118, 17);
            this.tsslMensagemComTempo.Text = "toolStripStatusLabel1";
            // 
            // tsslConexao
            // 
            this.tsslConexao.Name = "tsslConexao";
            this.tsslConexao.Size = new System.Drawing.Size(118, 17);
            this.tsslConexao.Text = "toolStripStatusLabel1";
            // 
            // cmsExperimentos
            // 
            this.cmsExperimentos.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmsECriarPasta,
            this.toolStripMenuItem6,
            this.cmseCriarSubPasta,
            this.cmseMemoria,
            this.cmseDescarregarMemoria,
            this.cmseMemoriaAbrir,
            this.cmseExcluirItem});
            this.cmsExperimentos.Name = "cmsExperimentos";
            this.cmsExperimentos.Size = new System.Drawing.Size(271, 142);
            // 
            // cmsECriarPasta
            // 
            this.cmsECriarPasta.Name = "cmsECriarPasta";
            this.cmsECriarPasta.Size = new System.Drawing.Size(270, 22);
            this.cmsECriarPasta.Text = "Criar Pasta";
            this.cmsECriarPasta.Click += new System.EventHandler(this.cmsECriarPasta_Click);
            // 
            // toolStripMenuItem6
            // 
            this.toolStripMenuItem6.Name = "toolStripMenuItem6";
            this.toolStripMenuItem6.Size = new System.Drawing.Size(267, 6);
            // 
            // cmseCriarSubPasta
            // 
            this.cmseCriarSubPasta.Name = "cmseCriarSubPasta";
            this.cmseCriarSubPasta.Size = new System.Drawing.Size(270, 22);
            this.cmseCriarSubPasta.Text = "Criar SubPasta";
            this.cmseCriarSubPasta.Click += new System.EventHandler(this.cmseCriarSubPasta_Click);
            // 
            // cmseMemoria
            // 
            this.cmseMemoria.Name = "cmseMemoria";
            this.cmseMemoria.Size = new System.Drawing.Size(270, 22);
            this.cmseMemoria.Text = "Carregar na memória";
            this.cmseMemoria.Click += new System.EventHandler(this.cmseMemoria_Click);
            // 
            // cmseDescarregarMemoria
            // 
            this.cmseDescarregarMemoria.Name = "cmseDescarregarMemoria";
            this.cmseDescarregarMemoria.Size = new System.Drawing.Size(270, 22);
            this.cmseDescarregarMemoria.Text = "Descarregar da memória";
            this.cmseDescarregarMemoria.Click += new System.EventHandler(this.cmseDescarregarMemoria_Click);
            // 
            // cmseMemoriaAbrir
            // 
            this.cmseMemoriaAbrir.Name = "cmseMemoriaAbrir";
            this.cmseMemoriaAbrir.Size = new System.Drawing.Size(270, 22);
            this.cmseMemoriaAbrir.Text = "Carregar na memória ao abrir projeto";
            this.cmseMemoriaAbrir.Visible = false;
            this.cmseMemoriaAbrir.Click += new System.EventHandler(this.cmseMemoriaAbrir_Click);
            // 
            // cmseExcluirItem
            // 
            this.cmseExcluirItem.Name = "cmseExcluirItem";
            this.cmseExcluirItem.Size = new System.Drawing.Size(270, 22);
            this.cmseExcluirItem.Text = "Excluir Item";
            this.cmseExcluirItem.Click += new System.EventHandler(this.cmseExcluirItem_Click);
            // 
            // cmsAnalises
            // 
            this.cmsAnalises.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cmsAAbrir,
            this.toolStripSeparator1,
            this.cmsACriarpasta,
            this.cmsACriarsubpasta,
            this.cmsAExcluirItem,
            this.toolStripMenuItem7,
            this.cmsANovaAnalise});
            this.cmsAnalises.Name = "cmsAnalises";
            this.cmsAnalises.Size = new System.Drawing.Size(150, 126);
            // 
            // cmsAAbrir
            // 
            this.cmsAAbrir.Name = "cmsAAbrir";
            this.cmsAAbrir.Size = new System.Drawing.Size(149, 22);
            this.cmsAAbrir.Text = "Abrir";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(146, 6);
            // 
            // cmsACriarpasta
            // 
            this.cmsACriarpasta.Name = "cmsACriarpasta";
            this.cmsACriarpasta.Size = new System.Drawing.Size(149, 22);
            this.cmsACriarpasta.Text = "Criar pasta";
            // 
            // cmsACriarsubpasta
            // 
            this.cmsACriarsubpasta.Name = "cmsACriarsubpasta";
            this.cmsACriarsubpasta.Size = new System.Drawing.Size(149, 22);
            this.cmsACriarsubpasta.Text = "Criar subpasta";
            // 
            // cmsAExcluirItem
            // 
            this.cmsAExcluirItem.Name = "cmsAExcluirItem";
            this.cmsAExcluirItem.Size = new System.Drawing.Size(149, 22);
            this.cmsAExcluirItem.Text = "Excluir item";
            // 
            // toolStripMenuItem7
            // 
            this.toolStripMenuItem7.Name = "toolStripMenuItem7";
            this.toolStripMenuItem7.Size = new System.Drawing.Size(146, 6);
            // 
            // cmsANovaAnalise
            // 
            this.cmsANovaAnalise.Name = "cmsANovaAnalise";
            this.cmsANovaAnalise.Size = new System.Drawing.Size(149, 22);
            this.cmsANovaAnalise.Text = "Nova análise";
            // 
            // ImagensArquivosGerais
            // 
            this.ImagensArquivosGerais.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ImagensArquivosGerais.ImageStream")));
            this.ImagensArquivosGerais.TransparentColor = System.Drawing.Color.Transparent;
            this.ImagensArquivosGerais.Images.SetKeyName(0, "Folder.ico");
            this.ImagensArquivosGerais.Images.SetKeyName(1, "document.ico");
            // 
            // ImagensListaCalculos
            // 
            this.ImagensListaCalculos.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.ImagensListaCalculos.ImageSize = new System.Drawing.Size(16, 16);
            this.ImagensListaCalculos.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // meuTimer1
            // 
            this.meuTimer1.ContarTempo = false;
            this.meuTimer1.Interval = 5;
            this.meuTimer1.Ticked += new meuTimer.MeuTimer.TickHandler(this.meuTimer1_Ticked);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Folder.ico");
            this.imageList1.Images.SetKeyName(1, "experimento1.png");
            this.imageList1.Images.SetKeyName(2, "experimento2.png");
            this.imageList1.Images.SetKeyName(3, "warning.ico");
            this.imageList1.Images.SetKeyName(4, "error.ico");
            this.imageList1.Images.SetKeyName(5, "analise.png");
            // 
            // timer1
            // 
            this.timer1.Interval = 3000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // mLProjeto
            // 
            this.mLProjeto.AllowDrop = true;
            this.mLProjeto.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mLProjeto.BackColor2 = System.Drawing.Color.White;
            this.mLProjeto.Checked = false;
            this.mLProjeto.CorBordaDragOver = System.Drawing.Color.Gold;
            this.mLProjeto.CorBordaMouseCima = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.mLProjeto.CorDragOver = System.Drawing.Color.Khaki;
            this.mLProjeto.CorDragOver2 = System.Drawing.Color.White;
            this.mLProjeto.CorMouseCima = System.Drawing.Color.LightSteelBlue;
            this.mLProjeto.CorMouseCima2 = System.Drawing.Color.White;
            this.mLProjeto.Dock = System.Windows.Forms.DockStyle.Right;
            this.mLProjeto.Expandido = true;
            this.mLProjeto.Location = new System.Drawing.Point(456, 79);
            this.mLProjeto.MaiorLargura = 305;
            this.mLProjeto.Margin = new System.Windows.Forms.Padding(4);
            this.mLProjeto.MenorLargura = 27;
            this.mLProjeto.MostrarCheckBox = false;
            this.mLProjeto.MostrarSinal = false;
            this.mLProjeto.Name = "mLProjeto";
            // 
            // mLProjeto.Painel
            // 
            this.mLProjeto.Painel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mLProjeto.Painel.AutoScroll = true;
            this.mLProjeto.Painel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mLProjeto.Painel.Controls.Add(this.mLArquivosGerais);
            this.mLProjeto.Painel.Controls.Add(this.mLExperimentos);
            this.mLProjeto.Painel.Controls.Add(this.mLAnalises);
            this.mLProjeto.Painel.Controls.Add(this.mLDadosProjeto);
            this.mLProjeto.Painel.Location = new System.Drawing.Point(30, 0);
            this.mLProjeto.Painel.Margin = new System.Windows.Forms.Padding(4);
            this.mLProjeto.Painel.Name = "panel1";
            this.mLProjeto.Painel.Size = new System.Drawing.Size(305, 535);
            this.mLProjeto.Painel.TabIndex = 0;
            this.mLProjeto.Painel.Visible = false;
            this.mLProjeto.SelecaoSimples = false;
            this.mLProjeto.Size = new System.Drawing.Size(335, 532);
            this.mLProjeto.TabIndex = 15;
            this.mLProjeto.Text = "Projeto";
            this.mLProjeto.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // mLArquivosGerais
            // 
            this.mLArquivosGerais.AllowDrop = true;
            this.mLArquivosGerais.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mLArquivosGerais.BackColor2 = System.Drawing.Color.White;
            this.mLArquivosGerais.Checked = false;
            this.mLArquivosGerais.CorBordaDragOver = System.Drawing.Color.Gold;
            this.mLArquivosGerais.CorBordaMouseCima = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.mLArquivosGerais.CorDragOver = System.Drawing.Color.Khaki;
            this.mLArquivosGerais.CorDragOver2 = System.Drawing.Color.White;
            this.mLArquivosGerais.CorMouseCima = System.Drawing.Color.LightSteelBlue;
            this.mLArquivosGerais.CorMouseCima2 = System.Drawing.Color.White;
            this.mLArquivosGerais.Dock = System.Windows.Forms.DockStyle.Top;
            this.mLArquivosGerais.Expandido = false;
            this.mLArquivosGerais.Location = new System.Drawing.Point(0, 81);
            this.mLArquivosGerais.MaiorLargura = 250;
            this.mLArquivosGerais.Margin = new System.Windows.Forms.Padding(4);
            this.mLArquivosGerais.MenorLargura = 27;
            this.mLArquivosGerais.MostrarCheckBox = false;
            this.mLArquivosGerais.MostrarSinal = true;
            this.mLArquivosGerais.Name = "mLArquivosGerais";
            // 
            // mLArquivosGerais.Painel
            // 
            this.mLArquivosGerais.Painel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mLArquivosGerais.Painel.AutoScroll = true;
            this.mLArquivosGerais.Painel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mLArquivosGerais.Painel.Controls.Add(this.tvArquivosGerais);
            this.mLArquivosGerais.Painel.Location = new System.Drawing.Point(0, 30);
            this.mLArquivosGerais.Painel.Margin = new System.Windows.Forms.Padding(4);
            this.mLArquivosGerais.Painel.Name = "panel1";
            this.mLArquivosGerais.Painel.Size = new System.Drawing.Size(303, 250);
            this.mLArquivosGerais.Painel.TabIndex = 0;
            this.mLArquivosGerais.Painel.Visible = false;
            this.mLArquivosGerais.SelecaoSimples = false;
            this.mLArquivosGerais.Size = new System.Drawing.Size(303, 27);
            this.mLArquivosGerais.TabIndex = 0;
            this.mLArquivosGerais.Text = "Arquivos Gerais";
            this.mLArquivosGerais.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // tvArquivosGerais
            // 
            this.tvArquivosGerais.AllowDrop = true;
            this.tvArquivosGerais.ContextMenuStrip = this.cmsAGSubPastas;
            this.tvArquivosGerais.Dock = System.Windows.Forms.DockStyle.Top;
            this.tvArquivosGerais.ImageIndex = 0;
            this.tvArquivosGerais.ImageList = this.ImagensArquivosGerais;
            this.tvArquivosGerais.Location = new System.Drawing.Point(0, 0);
            this.tvArquivosGerais.Name = "tvArquivosGerais";
            this.tvArquivosGerais.SelectedImageIndex = 0;
            this.tvArquivosGerais.Size = new System.Drawing.Size(301, 246);
            this.tvArquivosGerais.StateImageList = this.ImagensArquivosGerais;
            this.tvArquivosGerais.TabIndex = 0;
            // 
            // mLExperimentos
            // 
            this.mLExperimentos.AllowDrop = true;
            this.mLExperimentos.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mLExperimentos.BackColor2 = System.Drawing.Color.White;
            this.mLExperimentos.Checked = false;
            this.mLExperimentos.CorBordaDragOver = System.Drawing.Color.Gold;
            this.mLExperimentos.CorBordaMouseCima = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.mLExperimentos.CorDragOver = System.Drawing.Color.Khaki;
            this.mLExperimentos.CorDragOver2 = System.Drawing.Color.White;
            this.mLExperimentos.CorMouseCima = System.Drawing.Color.LightSteelBlue;
            this.mLExperimentos.CorMouseCima2 = System.Drawing.Color.White;
            this.mLExperimentos.Dock = System.Windows.Forms.DockStyle.Top;
            this.mLExperimentos.Expandido = false;
            this.mLExperimentos.Location = new System.Drawing.Point(0, 54);
            this.mLExperimentos.MaiorLargura = 250;
            this.mLExperimentos.Margin = new System.Windows.Forms.Padding(4);
            this.mLExperimentos.MenorLargura = 27;
            this.mLExperimentos.MostrarCheckBox = false;
            this.mLExperimentos.MostrarSinal = true;
            this.mLExperimentos.Name = "mLExperimentos";
            // 
            // mLExperimentos.Painel
            // 
            this.mLExperimentos.Painel.AllowDrop = true;
            this.mLExperimentos.Painel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mLExperimentos.Painel.AutoScroll = true;
            this.mLExperimentos.Painel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mLExperimentos.Painel.Controls.Add(this.tvExperimentos);
            this.mLExperimentos.Painel.Location = new System.Drawing.Point(0, 30);
            this.mLExperimentos.Painel.Margin = new System.Windows.Forms.Padding(4);
            this.mLExperimentos.Painel.Name = "panel1";
            this.mLExperimentos.Painel.Size = new System.Drawing.Size(303, 250);
            this.mLExperimentos.Painel.TabIndex = 0;
            this.mLExperimentos.Painel.Visible = false;
            this.mLExperimentos.SelecaoSimples = false;
            this.mLExperimentos.Size = new System.Drawing.Size(303, 27);
            this.mLExperimentos.TabIndex = 2;
            this.mLExperimentos.Text = "Experimentos";
            this.mLExperimentos.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // tvExperimentos
            // 
            this.tvExperimentos.AllowDrop = true;
            this.tvExperimentos.ContextMenuStrip = this.cmsExperimentos;
            this.tvExperimentos.Dock = System.Windows.Forms.DockStyle.Top;
            this.tvExperimentos.ImageIndex = 0;
            this.tvExperimentos.ImageList = this.imageList1;
            this.tvExperimentos.Location = new System.Drawing.Point(0, 0);
            this.tvExperimentos.Name = "tvExperimentos";
            this.tvExperimentos.SelectedImageIndex = 0;
            this.tvExperimentos.Size = new System.Drawing.Size(284, 249);
            this.tvExperimentos.TabIndex = 0;
            // 
            // mLAnalises
            // 
            this.mLAnalises.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mLAnalises.BackColor2 = System.Drawing.Color.White;
            this.mLAnalises.Checked = false;
            this.mLAnalises.CorBordaDragOver = System.Drawing.Color.Gold;
            this.mLAnalises.CorBordaMouseCima = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.mLAnalises.CorDragOver = System.Drawing.Color.Khaki;
            this.mLAnalises.CorDragOver2 = System.Drawing.Color.White;
            this.mLAnalises.CorMouseCima = System.Drawing.Color.LightSteelBlue;
            this.mLAnalises.CorMouseCima2 = System.Drawing.Color.White;
            this.mLAnalises.Dock = System.Windows.Forms.DockStyle.Top;
            this.mLAnalises.Expandido = false;
            this.mLAnalises.Location = new System.Drawing.Point(0, 27);
            this.mLAnalises.MaiorLargura = 250;
            this.mLAnalises.Margin = new System.Windows.Forms.Padding(4);
            this.mLAnalises.MenorLargura = 27;
            this.mLAnalises.MostrarCheckBox = false;
            this.mLAnalises.MostrarSinal = true;
            this.mLAnalises.Name = "mLAnalises";
            // 
            // mLAnalises.Painel
            // 
            this.mLAnalises.Painel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mLAnalises.Painel.AutoScroll = true;
            this.mLAnalises.Painel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mLAnalises.Painel.Controls.Add(this.tvAnalises);
            this.mLAnalises.Painel.Location = new System.Drawing.Point(0, 30);
            this.mLAnalises.Painel.Margin = new System.Windows.Forms.Padding(4);
            this.mLAnalises.Painel.Name = "panel1";
            this.mLAnalises.Painel.Size = new System.Drawing.Size(303, 250);
            this.mLAnalises.Painel.TabIndex = 0;
            this.mLAnalises.Painel.Visible = false;
            this.mLAnalises.SelecaoSimples = false;
            this.mLAnalises.Size = new System.Drawing.Size(303, 27);
            this.mLAnalises.TabIndex = 4;
            this.mLAnalises.Text = "Análises";
            this.mLAnalises.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // tvAnalises
            // 
            this.tvAnalises.AllowDrop = true;
            this.tvAnalises.ContextMenuStrip = this.cmsAnalises;
            this.tvAnalises.Dock = System.Windows.Forms.DockStyle.Top;
            this.tvAnalises.ImageIndex = 0;
            this.tvAnalises.ImageList = this.imageList1;
            this.tvAnalises.Location = new System.Drawing.Point(0, 0);
            this.tvAnalises.Name = "tvAnalises";
            this.tvAnalises.SelectedImageIndex = 0;
            this.tvAnalises.Size = new System.Drawing.Size(284, 249);
            this.tvAnalises.TabIndex = 0;
            // 
            // mLDadosProjeto
            // 
            this.mLDadosProjeto.BackColor = System.Drawing.SystemColors.ControlDark;
            this.mLDadosProjeto.BackColor2 = System.Drawing.Color.White;
            this.mLDadosProjeto.Checked = false;
            this.mLDadosProjeto.CorBordaDragOver = System.Drawing.Color.Gold;
            this.mLDadosProjeto.CorBordaMouseCima = System.Drawing.Color.FromArgb(((int)(((byte)(128)))), ((int)(((byte)(128)))), ((int)(((byte)(255)))));
            this.mLDadosProjeto.CorDragOver = System.Drawing.Color.Khaki;
            this.mLDadosProjeto.CorDragOver2 = System.Drawing.Color.White;
            this.mLDadosProjeto.CorMouseCima = System.Drawing.Color.LightSteelBlue;
            this.mLDadosProjeto.CorMouseCima2 = System.Drawing.Color.White;
            this.mLDadosProjeto.Dock = System.Windows.Forms.DockStyle.Top;
            this.mLDadosProjeto.Expandido = false;
            this.mLDadosProjeto.Location = new System.Drawing.Point(0, 0);
            this.mLDadosProjeto.MaiorLargura = 138;
            this.mLDadosProjeto.Margin = new System.Windows.Forms.Padding(4);
            this.mLDadosProjeto.MenorLargura = 27;
            this.mLDadosProjeto.MostrarCheckBox = false;
            this.mLDadosProjeto.MostrarSinal = true;
            this.mLDadosProjeto.Name = "mLDadosProjeto";
            // 
            // mLDadosProjeto.Painel
            // 
            this.mLDadosProjeto.Painel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.mLDadosProjeto.Painel.AutoScroll = true;
            this.mLDadosProjeto.Painel.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.mLDadosProjeto.Painel.Controls.Add(this.bProjeto);
            this.mLDadosProjeto.Painel.Controls.Add(this.label4);
            this.mLDadosProjeto.Painel.Controls.Add(this.label3);
            this.mLDadosProjeto.Painel.Controls.Add(this.label2);
            this.mLDadosProjeto.Painel.Controls.Add(this.tCriadoEm);
            this.mLDadosProjeto.Painel.Controls.Add(this.tPesquisador);
            this.mLDadosProjeto.Painel.Controls.Add(this.tOrientador);
            this.mLDadosProjeto.Painel.Controls.Add(this.tInicioPesquisa);
            this.mLDadosProjeto.Painel.Controls.Add(this.label1);
            this.mLDadosProjeto.Painel.Location = new System.Drawing.Point(0, 30);
            this.mLDadosProjeto.Painel.Margin = new System.Windows.Forms.Padding(4);
            this.mLDadosProjeto.Painel.Name = "panel1";
            this.mLDadosProjeto.Painel.Size = new System.Drawing.Size(303, 138);
            this.mLDadosProjeto.Painel.TabIndex = 0;
            this.mLDadosProjeto.Painel.Visible = false;
            this.mLDadosProjeto.SelecaoSimples = false;
            this.mLDadosProjeto.Size = new System.Drawing.Size(303, 27);
            this.mLDadosProjeto.TabIndex = 1;
            this.mLDadosProjeto.Text = "Dados do Projeto";
            this.mLDadosProjeto.TextAlign = System.Windows.Forms.HorizontalAlignment.Left;
            // 
            // bProjeto
            // 
            this.bProjeto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.bProjeto.Location = new System.Drawing.Point(222, 102);
            this.bProjeto.Name = "bProjeto";
            this.bProjeto.Size = new System.Drawing.Size(66, 23);
            this.bProjeto.TabIndex = 9;
            this.bProjeto.Text = "Projeto";
            this.bProjeto.UseVisualStyleBackColor = true;
            this.bProjeto.Click += new System.EventHandler(this.bLBotaoProjeto);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.ForeColor = System.Drawing.Color.Gold;
            this.label4.Location = new System.Drawing.Point(5, 83);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(57, 13);
            this.label4.TabIndex = 16;
            this.label4.Text = "Criado em:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.ForeColor = System.Drawing.Color.Gold;
            this.label3.Location = new System.Drawing.Point(5, 57);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(80, 13);
            this.label3.TabIndex = 17;
            this.label3.Text = "Pesquisador(a):";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.ForeColor = System.Drawing.Color.Gold;
            this.label2.Location = new System.Drawing.Point(5, 31);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(71, 13);
            this.label2.TabIndex = 18;
            this.label2.Text = "Orientador(a):";
            // 
            // tCriadoEm
            // 
            this.tCriadoEm.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tCriadoEm.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tCriadoEm.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tCriadoEm.ForeColor = System.Drawing.Color.Khaki;
            this.tCriadoEm.Location = new System.Drawing.Point(108, 83);
            this.tCriadoEm.Name = "tCriadoEm";
            this.tCriadoEm.ReadOnly = true;
            this.tCriadoEm.Size = new System.Drawing.Size(180, 13);
            this.tCriadoEm.TabIndex = 15;
            // 
            // tPesquisador
            // 
            this.tPesquisador.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tPesquisador.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tPesquisador.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tPesquisador.ForeColor = System.Drawing.Color.Khaki;
            this.tPesquisador.Location = new System.Drawing.Point(108, 57);
            this.tPesquisador.Name = "tPesquisador";
            this.tPesquisador.ReadOnly = true;
            this.tPesquisador.Size = new System.Drawing.Size(180, 13);
            this.tPesquisador.TabIndex = 14;
            // 
            // tOrientador
            // 
            this.tOrientador.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tOrientador.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tOrientador.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tOrientador.ForeColor = System.Drawing.Color.Khaki;
            this.tOrientador.Location = new System.Drawing.Point(108, 31);
            this.tOrientador.Name = "tOrientador";
            this.tOrientador.ReadOnly = true;
            this.tOrientador.Size = new System.Drawing.Size(180, 13);
            this.tOrientador.TabIndex = 12;
            // 
            // tInicioPesquisa
            // 
            this.tInicioPesquisa.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tInicioPesquisa.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.tInicioPesquisa.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tInicioPesquisa.ForeColor = System.Drawing.Color.Khaki;
            this.tInicioPesquisa.Location = new System.Drawing.Point(108, 5);
            this.tInicioPesquisa.Name = "tInicioPesquisa";
            this.tInicioPesquisa.ReadOnly = true;
            this.tInicioPesquisa.Size = new System.Drawing.Size(180, 13);
            this.tInicioPesquisa.TabIndex = 13;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.ForeColor = System.Drawing.Color.Gold;
            this.label1.Location = new System.Drawing.Point(5, 5);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(97, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Início da pesquisa:";
            // 
            // tmrVerificaConexao
            // 
            this.tmrVerificaConexao.Interval = 2000;
            this.tmrVerificaConexao.Tick += new System.EventHandler(this.tmrVerificaConexao_Tick);
            // 
            // tmrControleConexao
            // 
            this.tmrControleConexao.Interval = 1000;
            // 
            // mfBDerivada
            // 
            this.mfBDerivada.Name = "mfBDerivada";
            this.mfBDerivada.Size = new System.Drawing.Size(164, 30);
            this.mfBDerivada.Text = "Derivada e Área";
            this.mfBDerivada.Click += new System.EventHandler(this.mfBDerivada_Click);
            // 
            // frmPrincipal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(791, 633);
            this.Controls.Add(this.mLProjeto);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.MenuCalculos);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.IsMdiContainer = true;
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "frmPrincipal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "CALTETEC";
            this.Shown += new System.EventHandler(this.Principal_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Principal_FormClosing);
            this.cmsAGSubPastas.ResumeLayout(false);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.MenuCalculos.ResumeLayout(false);
            this.MenuCalculos.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.cmsExperimentos.ResumeLayout(false);
            this.cmsAnalises.ResumeLayout(false);
            this.mLProjeto.Painel.ResumeLayout(false);
            this.mLProjeto.ResumeLayout(false);
            this.mLProjeto.PerformLayout();
            this.mLArquivosGerais.Painel.ResumeLayout(false);
            this.mLArquivosGerais.ResumeLayout(false);
            this.mLArquivosGerais.PerformLayout();
            this.mLExperimentos.Painel.ResumeLayout(false);
            this.mLExperimentos.ResumeLayout(false);
            this.mLExperimentos.PerformLayout();
            this.mLAnalises.Painel.ResumeLayout(false);
            this.mLAnalises.ResumeLayout(false);
            this.mLAnalises.PerformLayout();
            this.mLDadosProjeto.Painel.ResumeLayout(false);
            this.mLDadosProjeto.Painel.PerformLayout();
            this.mLDadosProjeto.ResumeLayout(false);
            this.mLDadosProjeto.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripMenuItem mArquivo;
        private System.Windows.Forms.ToolStripMenuItem maNovoProjeto;
        private System.Windows.Forms.ToolStripMenuItem maAbrirProjeto;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem maAdicionar;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripMenuItem maSalvar;
        private System.Windows.Forms.ToolStripMenuItem maaArquivoSinal;
        private System.Windows.Forms.ToolStripMenuItem maaArquivosGerais;
        private System.Windows.Forms.ToolStripMenuItem maProjetosRecentes;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
        private System.Windows.Forms.ToolStripMenuItem maSair;
        private Controles.MenuLateral.ctrlMenuLateral mLProjeto;
        private Controles.MenuLateral.ctrlMenuLateral mLArquivosGerais;
        private System.Windows.Forms.TreeView tvArquivosGerais;
        private Controles.MenuLateral.ctrlMenuLateral mLDadosProjeto;
        private System.Windows.Forms.Button bProjeto;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tCriadoEm;
        private System.Windows.Forms.TextBox tPesquisador;
        private System.Windows.Forms.TextBox tOrientador;
        private System.Windows.Forms.TextBox tInicioPesquisa;
        private System.Windows.Forms.Label label1;
        private Controles.MenuLateral.ctrlMenuLateral mLExperimentos;
        private Controles.MenuLateral.ctrlMenuLateral mLAnalises;
        private System.Windows.Forms.TreeView tvAnalises;
        private System.Windows.Forms.ContextMenuStrip cmsAGSubPastas;
        private System.Windows.Forms.ToolStripMenuItem cmsiAGSPCriarSubPasta;
        private System.Windows.Forms.ToolStripMenuItem cmsiAGSPCriarPasta;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem5;
        private System.Windows.Forms.ToolStripMenuItem cmsiAGSPExcluirItem;
        private System.Windows.Forms.ToolStripMenuItem cmsiAGSPExecutar;
        private System.Windows.Forms.ContextMenuStrip cmsExperimentos;
        private System.Windows.Forms.ToolStripMenuItem cmsECriarPasta;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
        private System.Windows.Forms.ToolStripMenuItem cmseCriarSubPasta;
        private System.Windows.Forms.ToolStripMenuItem cmseMemoria;
        private System.Windows.Forms.ToolStripMenuItem cmseMemoriaAbrir;
        private System.Windows.Forms.ToolStripMenuItem cmseExcluirItem;
        private System.Windows.Forms.ToolStripDropDownButton mfBasico;
        private System.Windows.Forms.ContextMenuStrip cmsAnalises;
        private System.Windows.Forms.ToolStripMenuItem cmsACriarpasta;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem7;
        private System.Windows.Forms.ToolStripMenuItem cmsACriarsubpasta;
        private System.Windows.Forms.ToolStripMenuItem cmsAExcluirItem;
        private System.Windows.Forms.ToolStripMenuItem cmsANovaAnalise;
        private System.Windows.Forms.ToolStripMenuItem cmseDescarregarMemoria;
        private System.Windows.Forms.ImageList ImagensArquivosGerais;
        private System.Windows.Forms.ImageList ImagensListaCalculos;
        internal System.Windows.Forms.TreeView tvExperimentos;

        internal System.Windows.Forms.ToolStripMenuItem mfBExperimento;
        private System.Windows.Forms.ToolStripMenuItem mfBPicosVales;
        private System.Windows.Forms.ToolStripMenuItem mfBFaixa;
        private System.Windows.Forms.ToolStripMenuItem mfBSelecao;
        private System.Windows.Forms.ToolStripMenuItem cmsAAbrir;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        internal meuTimer.MeuTimer meuTimer1;
        private System.Windows.Forms.ToolStripMenuItem mfBMedia;
        private System.Windows.Forms.ToolStripMenuItem mfBFiltros;
        private System.Windows.Forms.ToolStripDropDownButton mfFerramentas;
        private System.Windows.Forms.ToolStripMenuItem mfFCompararSinais;
        private System.Windows.Forms.ToolStripMenuItem maFecharProjeto;
        private System.Windows.Forms.ToolStripStatusLabel tssEstatus;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ToolStripMenuItem mAjuda;
        private System.Windows.Forms.ToolStripMenuItem mJLicenca;
        private System.Windows.Forms.ToolStripMenuItem mfBInterpolar;
        private System.Windows.Forms.ToolStripMenuItem mfBTPTR;
        private System.Windows.Forms.ToolStripDropDownButton mfForca;
        private System.Windows.Forms.ToolStripMenuItem mfForcaTPTTHR;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem8;
        internal System.Windows.Forms.MenuStrip menuStrip1;
        internal System.Windows.Forms.ToolStripMenuItem mExpress;
        private System.Windows.Forms.ToolStripMenuItem meSalvar;
        private System.Windows.Forms.ToolStripMenuItem mfForcaContracao;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem9;
        private System.Windows.Forms.ToolStripMenuItem versõesToolStripMenuItem;
        private System.Windows.Forms.ToolStripStatusLabel tsslMensagemComTempo;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStripStatusLabel tsslConexao;
        private System.Windows.Forms.Timer tmrVerificaConexao;
        private System.Windows.Forms.ToolStrip MenuCalculos;
        private System.Windows.Forms.ToolStripMenuItem mjLogConexao;
        private System.Windows.Forms.Timer tmrControleConexao;
        private System.Windows.Forms.ToolStripMenuItem mbTacograma;
        private System.Windows.Forms.ToolStripMenuItem mfBDerivada;

    }
}
