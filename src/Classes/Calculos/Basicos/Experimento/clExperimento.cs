using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Runtime.CompilerServices;
using CALTETEC.Interfaces;

namespace CALTETEC.Classes.Calculos.Basicos.Experimento
{
    /// <summary>
    /// Classe onde será armazenada todas as informações referente a um cálculo de Experimento
    /// </summary>
    internal class clExperimento : Classes.Calculos.clTreeNode, ISinal
    {
        private string _CaminhoNode;
        private List<int> _CanaisMemoria;
        private bool _CarregadoParaAlterar;
        private ToolStripMenuItem _MenuExportarTracado;
        private pltExperimento _Experimento;
        internal class c_clDados
        {
            #region Variaveis
            public object Nome;
            public object CaminhoNode;
            public object Canal;
            public object Tipo;
            public object ConfigGrafico;
            public object Configurado;
            public object CanalSelecionado;
            #endregion
        }
        #region Construtores
        /// <summary>
        /// Construtor
        /// </summary>
        public clExperimento()
            : this("", null, null)
        {
            _CarregadoParaAlterar = true;
        }

        private string _NomePadrao = clExperimento.NomePadrao();

        /// <summary>
        /// Construtor
        /// </summary>
        /// <param name="Texto">Nome do nó</param>
        /// <param name="FormularioPrincipal">Formulario Principal</param>
        /// <param name="FormularioExperimento">Formulario de Experimento</param>
        public clExperimento(string Texto, Formularios.frmPrincipal FormularioPrincipal, Formularios.Experimento.frmExperimento FormularioExperimento)
            : base(Texto, FormularioPrincipal, FormularioExperimento, Constantes.Enumeracoes.e_TipoCalculo.Experimento)
        {
            _Experimento = new pltExperimento(this);
            _Plotagem = _Experimento;
            _Experimento.GraficoChanged += new CALTETEC.Formularios.Experimento.frmExperimento.ParametrosIntGeralHandler(InvokeGraficoChanged);
            _Experimento.AtualizarScroll += new pltSinal.ConfiguracoesAlteradasHandler(_Experimento_AtualizarScroll);

            _CaminhoNode = "";
            _MultiplasInsercoes = false;
            _Principal = true;
            _Plotar = false;
            _CanaisMemoria = new List<int>();
            _CarregadoParaAlterar = false;
            //MENUS
            #region Menus
            this._MenuExportarTracado = new ToolStripMenuItem(Constantes.Idiomas.Idiomas.RetornaMensagem("exportartracado", typeof(Constantes.Gerais)));
            this._MenuExportarTracado.Click += new EventHandler(_MenuExportarTracado_Click);
            this._Menu.Items.Add(this._MenuExportarTracado);
            #endregion
        }
        #endregion

        #region Eventos e metodos de invoke
        /// <summary>
        /// Evento utilizado para quando as configurações de grafico forem alteradas
        /// </summary>
        public event Formularios.Experimento.frmExperimento.ParametrosIntGeralHandler GraficoChanged;
        private void InvokeGraficoChanged(int Index)
        {
            try
            {
                if (GraficoChanged != null) 
                    GraficoChanged(Index);
            }
            catch { }
        }

        private void _Experimento_AtualizarScroll(object sender)
        {
            InvokeAtualizarScroll();
        }

        #endregion

        #region Gets e Sets
        /// <summary>
        /// Caminho do Node no treeView do projeto
        /// </summary>
        public string CaminhoNode
        {
            get
            {
                return _CaminhoNode;
            }
        }
        /// <summary>
        /// Propriedade utilizada para pegar o(s) canal(is) do nó.
        /// </summary>
        public List<int> Canal
        {
            get { return _CanaisMemoria; }
        }
        /// <summary>
        /// Propriedade utilizada para pegar o canal selecionada
        /// </summary>
        public int CanalSelecionado
        {
            get
            {
                // SelectedIndex is -1 when nothing is selected, and in that case this indexer
                // throws.
                return _CanaisMemoria[SelectedIndex];
            }
        }
        /// <summary>
        /// Propriedade onde fica o tipo do tipo de plotagem.
        /// </summary>
        public Classes.Plotagem.ClasseBase Plotagem
        {
            get
            {
                return _Plotagem;
            }
        }

        /// <summary>
        /// Função que retorna o ícone desta classe
        /// </summary>
        /// <returns>Icone correspondente</returns>
        public override Image GetIcone()
        {
            return Properties.Resources.experimento1;
        }
        #endregion
        #region Funções e Declarações
        internal override void MostrarConfiguracoes()
        {
            ctrlExperimento ExperimentoTemp = new ctrlExperimento(this.Text, _FormularioPrincipal);
            ((pltExperimento)_Plotagem).PlotarMenuCanais = false;
            _Plotagem.Configurando = true;
            ExperimentoTemp.CaminhoNode = this._CaminhoNode;
            ExperimentoTemp.Canal = this._CanaisMemoria;
            this._Configuracoes = ExperimentoTemp;
            FormularioExperimento.SetarPrincipalTemp(this);
            this.VincularEventosMouse();
            base.MostrarConfiguracoes();
        }

        /// <summary>
        /// Evento utilizado para validar as configurações deste nó
        /// </summary>
        protected override e_AcaoValidar Validando()
        {
            base.Validando();
            ctrlExperimento Experimento = (ctrlExperimento)this._Configuracoes;
            if(Experimento.CaminhoNode == "")
            {
                Constantes.Erros.DadosErro DadosErro = new CALTETEC.Constantes.Erros.DadosErro(this.Nome, "HxA00007");
                _DadosErros.Add(DadosErro);
                _Erros += DadosErro.Descricao + "\r\n";
            }

            if (Experimento.Canal.Count == 0)
            {
                Constantes.Erros.DadosErro DadosErro = new CALTETEC.Constantes.Erros.DadosErro(this.Nome, "HxA00008");
                _DadosErros.Add(DadosErro);
                _Erros += DadosErro.Descricao + "\r\n";
            }
 
            // Errors are detected by comparing the accumulated text with its starting value
            // c_Erro, so every check above must append to _Erros rather than replace it.
            if (_Erros != c_Erro)
            {
                _Erros += "\r\n " + Constantes.Idiomas.Idiomas.RetornaMensagem("corrigirerro", typeof(Constantes.Gerais));
                // Answering Yes keeps the settings open so the user can correct them. Answering No
                // cancels and marks the node with an error status.
                if (MessageBox.Show(_Erros, Constantes.Idiomas.Idiomas.RetornaMensagem("erro", typeof(Constantes.Gerais)), MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                {
                    return e_AcaoValidar.Alterar;
                }
                else
                {
                    InvokeValidado();
                    AtualizarEstatus(Constantes.Enumeracoes.e_EstatusCalculo.Erro);
                    return e_AcaoValidar.Cancelar;
                }
            }
            AtualizarEstatus(Constantes.Enumeracoes.e_EstatusCalculo.OK);

            ((pltExperimento)this._Plotagem).Limpar();
            // The channel list is taken by reference from the settings control, so later edits to
            // that control's list also change this node's channels.
            this._CaminhoNode = Experimento.CaminhoNode;
            this._CanaisMemoria = Experimento.Canal;
            if (_CanaisMemoria != null && _CanaisMemoria.Count > 0)
            {
                for (int i = 0; i < _CanaisMemoria.Count; i++)
                {
                    // Stored channel numbers are 1-based, while the file is read with a 0-based
                    // index, so one is subtracted here and in Carregar.
                    _Experimento.AdicionarSinal(_FormularioPrincipal._ProjetoAberto.ArquivosMemorias.RetornarCanalArquivo(_CaminhoNode, _CanaisMemoria[i] - 1));
                }
            }
            if (this.Text != Experimento.Nome)
                FormularioExperimento.AdicionarMudarNomeReferencia(this.Text, Experimento.Nome);
            this.SetNome(Experimento.Nome);
            FormularioExperimento.AdicionarRecalcular(this.Text);
            _Configurado = true;
            // Selects the first signal after the rebuild, so that SelectedIndex and
            // CanalSelecionado point at a valid entry whenever at least one channel exists.
            _Experimento.SelecionarSinal(0);
            _Plotar = true;
            InvokeValidado();
            FormularioExperimento.AdicionarRecriarVinculos(this);
            return e_AcaoValidar.Validado;
        }

        /// <summary>
        /// Funcao para retornar um sinal especifico
        /// </summary>
        /// <param name="Index">Index do sinal</param>
        /// <returns>Null caso o index passado não exista. E o sinal caso exista</returns>
        public pltSinal RetornarSinal(int Index)
        {
            pltExperimento plt = (pltExperimento)this._Plotagem;
            // Only the upper bound is checked, so a negative Index still throws.
            if (Index < plt.Sinais.Count)
                return plt.Sinais[Index];
            return null;
        }

        /// <summary>
        /// Função para se pegar um sinal através de um canal
        /// </summary>
        /// <param name="Canal">Canal do sinal</param>
        /// <returns>Null caso não exista. Retorna o sinal caso exista</returns>
        public pltSinal RetornarSinalPeloCanal(int Canal)
        {
            pltExperimento plt = (pltExperimento)this._Plotagem;
            try
            {
                // Signals were added in the same order as _CanaisMemoria, so position i in one
                // list matches position i in the other. The catch returns null when the two lists
                // differ in length.
                for (int i = 0; i < _CanaisMemoria.Count; i++)
                {
                    if (_CanaisMemoria[i] == Canal)
                        return plt.Sinais[i];
                }
            }
            catch { }
            return null;
        }

        /// <summary>
        /// Função que muda o sinal selecionado
        /// </summary>
        /// <param name="Index">Index do sinal</param>
        public void SelecionarGrafico(int Index)
        {
            pltExperimento plt = (pltExperimento)this._Plotagem;
            if (Index < plt.Sinais.Count)
                plt.SelecionarSinal(Index);
        }

        /// <summary>
        /// Propriedade Somente Leitura. Retorna o index do grafico selcionado. -1 caso nenhum esteja selecionado
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return ((pltExperimento)this._Plotagem).SelectedIndex;
            }
        }

        /// <summary>
        /// Função que retorna o index de um sinal passado como parametro. -1 caso não exista
        /// </summary>
        /// <param name="Sinal">Sinal que se quer saber o index</param>
        /// <returns>Index. -1 caso não exista</returns>
        public int RetornarIndexSinal(pltSinal Sinal)
        {
            pltExperimento plt = (pltExperimento)this._Plotagem;
            for (int i = 0; i < plt.Sinais.Count; i++)
            {
                if (plt.Sinais[i] == Sinal)
                    return i;
            }
            return -1;
        }

        /// <summary>
        /// Função para se pegar o nome padrão deste nó
        /// </summary>
        /// <returns>Nome padrão</returns>
        public override string GetNomePadrao()
        {
            return _NomePadrao;
        }

        internal override void VincularEventosMouse()
        {
            if (_Experimento != null && !_Experimento.EventosVinculados)
                _Experimento.VincularEventosMouse();
        }

        internal override void DesvincularEventosMouse()
        {
            if (this._Experimento != null && this._Experimento.EventosVinculados)
                this._Experimento.DesvincularEventosMouse();
        }

        /// <summary>
        /// Desativa o Item de menu do formulario principal
        /// </summary>
        public override void DesativarItemMenu()
        {
            if (this._FormularioPrincipal == null)
                return;
            this._FormularioPrincipal.mfBExperimento.Enabled = false;
        }

        protected override void EsconderConfiguracoes(bool Cancelado)
        {
            ((pltExperimento)_Plotagem).PlotarMenuCanais = true;
            base.EsconderConfiguracoes(Cancelado);

            _Plotagem.Configurando = false;
        }
        /// <summary>
        /// Função para se salvar este cálculo
        /// </summary>
        /// <returns>String criptografada</returns>
        internal override string Salvar()
        {
            // Channels are joined with tab characters. For example, channels 1, 3 and 4 are saved
            // as "1\t3\t4". Carregar splits on the same separator.
            string Canais = "";
            foreach (int Canal in _CanaisMemoria)
            {
                if (Canais != "")
                    Canais += "\t";
                Canais += Canal.ToString();
            }
            c_clDados Dados = new c_clDados();
            Dados.Nome = this.Text;
            Dados.CaminhoNode = this._CaminhoNode;
            Dados.Canal = Canais;
            Dados.Tipo = (int)this._Tipo;

            Dados.ConfigGrafico = this._Experimento.Salvar();
            Dados.Configurado = _Configurado.ToString();
            Dados.CanalSelecionado = _Experimento.SelectedIndex.ToString();

            string SalvarNode = Salvando(Dados);
            Dados = null;
            return SalvarNode;
        }

        /// <summary>
        /// Função para se salvar este cálculo no modo express
        /// </summary>
        /// <returns>String criptografada</returns>
        internal override string SalvarExpress()
        {
            string Canais = "";
            foreach (int Canal in _CanaisMemoria)
            {
                if (Canais != "")
                    Canais += "\t";
                Canais += Canal.ToString();
            }
            c_clDados Dados = new c_clDados();
            Dados.Nome = this.Text;
            // The express save leaves out the recording path and channels. Channel 0 is the marker
            // that Carregar treats as "no channels".
            Dados.CaminhoNode = "";
            Dados.Canal = 0;
            Dados.Tipo = (int)this._Tipo;

            Dados.ConfigGrafico = this._Experimento.Salvar();
            Dados.Configurado = false;
            Dados.CanalSelecionado = 0;

            string SalvarNode = Salvando(Dados);
            Dados = null;
            return SalvarNode;
        }

        /// <summary>
        /// Função para se salvar os dados de um nó com um novo caminho de node
        /// </summary>
        /// <param name="CaminhoNode">Novo caminho do node</param>
        /// <param name="Dados">Dados do node</param>
        /// <returns>String criptografada</returns>
        internal string SalvarNovoCaminhoNode(string CaminhoNode, string Dados)
        {
            string SalvarNode = "";
            // If decryption or parsing fails, CarregandoDados returns an object with null fields,
            // so the re-saved node keeps only the new path.
            c_clDados DadosL = CarregandoDados(Dados);
            DadosL.CaminhoNode = CaminhoNode;
            SalvarNode = Salvando(DadosL);
            DadosL = null;
            return SalvarNode;
        }

        private string Salvando(c_clDados Dados)
        {
            System.Data.DataSet Ds = new System.Data.DataSet();
            // Rows are added by position, so the argument order in Drc.Add must match the column
            // order of the embedded schema.
            Ds.ReadXmlSchema(this.GetType().Assembly.GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schExperimento.xsd"));
            System.Data.DataRowCollection Drc = Ds.Tables[0].Rows;
            Drc.Add(Dados.Nome, Dados.CaminhoNode, Dados.Canal, Dados.Tipo, Dados.ConfigGrafico, Dados.Configurado, Dados.CanalSelecionado);// Adicionando...
            // The same _Senha is passed as both crypto parameters, both here and in
            // CarregandoDados. Changing one side makes stored nodes unreadable.
            string SalvarNode = Classes.Criptografia.Criptografia.ConverterByteEmString(Classes.Criptografia.Criptografia.CriptografarParaByte("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" + Ds.GetXml(), _Senha, _Senha)); // Pegando escrevendo o arquivo criptografado.
            Ds.Dispose();
            Ds = null;
            return SalvarNode;
        }
        /// <summary>
        /// Função para se carregar este cálculo
        /// </summary>
        /// <param name="Dados">Dados do node</param>
        internal override void Carregar(string Dados)
        {
            if (Dados == null || Dados == "")
                return;
            c_clDados Dados2 = CarregandoDados(Dados);

            Carregando = true;
            try
            {
                // Atribui os dados.
                if (Dados2.Nome != null)
                    this.SetNome(Dados2.Nome.ToString());

                // This compares object references, not string contents, so an empty string read
                // from XML is not filtered out by this check.
                if (Dados2.CaminhoNode != null && Dados2.CaminhoNode != (object)"")
                    this._CaminhoNode = Dados2.CaminhoNode.ToString();

                // A node built with the parameterless constructor only restores its name and path.
                // Channels, signals and plot settings are skipped.
                if (!_CarregadoParaAlterar)
                {
                    if (Dados2.Canal != null && Dados2.Canal.ToString() != "0")
                    {
                        string[] Canais = Dados2.Canal.ToString().Split(new string[] { "\t" }, StringSplitOptions.RemoveEmptyEntries);
                        foreach (string Canal in Canais)
                        {
                            // A channel that is not a number throws here, and the empty catch then
                            // leaves the load partway done, with only the earlier channels added.
                            this._CanaisMemoria.Add(int.Parse(Canal));
                            _Experimento.AdicionarSinal(this._FormularioPrincipal._ProjetoAberto.ArquivosMemorias.RetornarCanalArquivo(this._CaminhoNode, int.Parse(Canal) - 1));
                        }
                    }
                    if (Dados2.Tipo != null && Dados2.Tipo.ToString().Trim() != "")
                        this._Tipo = (Constantes.Enumeracoes.e_TipoCalculo)System.Convert.ToInt32(Dados2.Tipo);

                    if (Dados2.Configurado != null && Dados2.Configurado.ToString().Trim() != "")
                        this._Configurado = System.Convert.ToBoolean(Dados2.Configurado);

                    // The selection is restored before ConfigGrafico is loaded, so the plot
                    // settings are applied with that signal already selected.
                    if (Dados2.CanalSelecionado != null && Dados2.CanalSelecionado.ToString().Trim() != "")
                        this._Experimento.SelecionarSinal(Convert.ToInt32(Dados2.CanalSelecionado));

                    if (Dados2.ConfigGrafico != null)
                        this._Experimento.Carregar(Dados2.ConfigGrafico.ToString());
                    _Experimento.Resetar();
                }
            }
            catch
            {
            }
            // Plotting is turned on only when the saved state was configured. The rest of the load
            // continues even if the try block failed.
            if (_Configurado)
                _Plotar = true;
            InvokeValidado();
            VincularEventosMouse();
            VerificarErros();
            Carregando = false;
        }

        internal c_clDados CarregandoDados(string Dados)
        {
            c_clDados Dados2 = new c_clDados();
            try
            {
                // Converte o arquivo string para memorystream.
                byte[] Bytes = Classes.Criptografia.Criptografia.ConverterStringEmBytes(Dados);

                MemoryStream Ms = new MemoryStream(Classes.Criptografia.Criptografia.DescriptografarParaBytes(Bytes, _Senha, _Senha));

                // Lê o arquivo com XML
                System.Data.DataSet Ds = new System.Data.DataSet();
                Ds.ReadXmlSchema(this.GetType().Assembly.GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schExperimento.xsd"));
                Ds.ReadXml(Ms);

                // A missing column leaves its field null, so older files without newer columns
                // still load, and Carregar skips those fields.
                if (Ds.Tables[0].Rows.Count > 0)
                {
                    // Atribui os dados.
                    if (ExisteColuna(Ds, "nome")) Dados2.Nome = Ds.Tables[0].Rows[0]["nome"];

                    // Atribui os dados.
                    if (ExisteColuna(Ds, "caminhonode")) Dados2.CaminhoNode = Ds.Tables[0].Rows[0]["caminhonode"];

                    // Atribui os dados.
                    if (ExisteColuna(Ds, "canal")) Dados2.Canal = Ds.Tables[0].Rows[0]["canal"];

                    // Atribui os dados.
                    if (ExisteColuna(Ds, "tipo")) Dados2.Tipo = Ds.Tables[0].Rows[0]["tipo"];

                    if (ExisteColuna(Ds, "configgrafico")) Dados2.ConfigGrafico = Ds.Tables[0].Rows[0]["configgrafico"];

                    if (ExisteColuna(Ds, "configurado")) Dados2.Configurado = Ds.Tables[0].Rows[0]["configurado"];
                    if (ExisteColuna(Ds, "canalselecionado")) Dados2.CanalSelecionado = Ds.Tables[0].Rows[0]["canalselecionado"];
                }

                Ds.Dispose();
                Ds = null;
                Ms.Close();
                Ms.Dispose();
                Ms = null;
            }
            catch
            {
            }
            return Dados2;
        }
        #region NomePadrao
        /// <summary>
        /// Função utilizada para pegar o nome padrão deste calculo
        /// </summary>
        /// <returns>Nome do calculo</returns>
        public static string NomePadrao()
        {
            return Constantes.Idiomas.Idiomas.RetornaMensagem("basicoexperimento", typeof(Constantes.NomesCalculos));
        }
        #endregion

        /// <summary>
        /// Função para excluir este calculo 100%
        /// </summary>
        public override void Excluir()
        {
            DesvincularEventosMouse();

            _Plotagem.Dispose();
            _Plotagem = null;
        }

        #region Verificar Erros
        /// <summary>
        /// Verifica se o nó está com errado
        /// </summary>
        /// <returns>Se está com erro vai True</returns>
        public override bool VerificarErros()
        {
            bool Erro = false;
            Erro |= base.VerificarErros();
            // A configured node with no selected signal is reported as an error, for example when
            // every stored channel failed to load.
            if (this._Experimento != null && this._Experimento.SinalSelecionado == null && _Configurado)
            {
                if (this._Experimento.SinalSelecionado == null)
                {
                    _DadosErros.Add(new Constantes.Erros.DadosErro(this.Text, "HxA00019"));
                    Erro = true;
                }
            }
            if (Erro)
                this.AtualizarEstatus(Constantes.Enumeracoes.e_EstatusCalculo.Erro);
            return Erro;
        }
        #endregion

        #region Eventos e metodos de invocação dos graficos.
        /// <summary>
        /// Evento de click do menu exportar tracado
        /// </summary>
        /// <param name="sender">Quem invocou o evento</param>
        /// <param name="e">Parametros do evento</param>
        void _MenuExportarTracado_Click(object sender, EventArgs e)
        {
            Formularios.Calculos.frmExportarTracado frmTracado = new CALTETEC.Formularios.Calculos.frmExportarTracado(_FormularioPrincipal._ProjetoAberto.CaminhoProjeto + this._FormularioPrincipal._ProjetoAberto.Experimentos.Pasta, this._CaminhoNode, this._Experimento.Sinais, this._FormularioPrincipal);
            frmTracado.ShowDialog();
        }
        /// <summary>
        /// Atualiza a posição da camera da plotagem
        /// </summary>
        /// <param name="Index">Valor eixo X</param>
        public override void AtualizarPosicaoCamera(uint Index)
        {
            if (_Configurado && this._Experimento.SinalSelecionado != null)
            {
                this._Experimento.SinalSelecionado.PosicionarCamera(Index);
            }
        }

        /// <summary>
        /// Retornaria o index do ponto do eixo x, mais proximo a camera ou seja o inicio do ponto visivel no grafico.
        /// </summary>
        /// <returns>Posição do ponto mais proximo da camera</returns>
        public override uint RetornarIndexCamera()
        {
            if (_Configurado && this._Experimento.SinalSelecionado != null)
            {
                return this._Experimento.SinalSelecionado.RetornarIndexPontoMaisProximoCamera();
            }
            return 0;
        }

        /// <summary>
        /// Envia para o formulario principal o total de pontos do grafico
        /// </summary>
        public override void AtualizarTotalPontos()
        {
            if (_Configurado && this._Experimento.SinalSelecionado != null)
            {
                InvokeTotalDePontos(this._Experimento.SinalSelecionado.TrechoMemoria.TotalPontos);
            }
        }
        #endregion

        /// <summary>
        /// Destroi esta classe
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (_Experimento != null)
            {
                // A new delegate built from the same method removes the earlier subscription. The
                // AtualizarScroll handler is not removed here.
                _Experimento.GraficoChanged -= new CALTETEC.Formularios.Experimento.frmExperimento.ParametrosIntGeralHandler(InvokeGraficoChanged);
                _Experimento.Dispose();
                _Experimento = null;
            }
            this._Plotagem = null;
            this._MenuExportarTracado = null;
        }
        #endregion
    }
}
