/*
 * Computes peaks, valleys, per-window means and peak and valley frequencies of a reference signal,
 * and keeps the results as a node in the experiment's calculation tree. The numeric work and
 * drawing happen in a pltPicosVales plot object. This node holds copies of its settings and
 * results, and CopyResultados moves those copies in both directions: EnviarConfiguracoesNaPlotagem
 * pushes stored state into the plot, and FinalizarConfiguracao pulls computed results back.
 * Configuration goes through a ctrlPicosVales control: MostrarConfiguracoes fills it, and
 * Validando checks it and commits its values. Salvar, SalvarExpress and Carregar turn the settings
 * and result lists into one schema-defined, encrypted XML row and read it back. Recalcular rebinds
 * and recomputes when the reference signal or a referenced range node changes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Constantes;
using CALTETEC.Formularios;
using CALTETEC.Formularios.Experimento;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using CALTETEC.Constantes.Erros;
using static CALTETEC.Constantes.Enumeracoes;
using CALTETEC.Constantes.Idiomas;
using System.IO;
using CALTETEC.Classes.Criptografia;
using System.Data;
using CALTETEC.Classes.Calculos.Basicos.Faixa;
using CALTETEC.Interfaces;
using CALTETEC.Controles.Grafico;

namespace CALTETEC.Classes.Calculos.Basicos.PicosVales
{
    /// <summary>
    /// A calculation node with several output signals. Each output signal in Plot.Sinais is exposed
    /// through a 1-based channel number kept in _CanaisMemoria. The ISinal members at the end of
    /// the class translate between channel numbers, list positions and signal objects.
    /// </summary>
    class clPicosVales : clTreeNode, IResultado, ICalculo, ISinal
    {
        #region Variaveis
        // Nome padrão do Calculo mostrado na arvore de calculos
        #region Variaveis Padrão
        private string _NomePadrao = NomePadrao();
        #endregion

        #region Variaveis Plotagem

        /// <summary>
        /// These five lists are this node's own result copies, separate from the plot's lists of
        /// the same meaning. Salvar persists them. BuscarResultados shows them when no
        /// configuration control is attached. They are refreshed from the plot only in
        /// FinalizarConfiguracao, outside loading.
        /// </summary>
        public List<s_PicosVales> _Picos; // Coleção com os picos encontrados
        public List<s_PicosVales> _Vales; // Coleção com os vales encontrados
        public List<s_PicosVales> _Medias; // Coleção com as médias de cada janela dos faixas
        public List<s_PicosVales> _FreqPicos; // Coleção com as frequencias dos picos encontrados
        public List<s_PicosVales> _FreqVales; // Coleção com as frequencias dos vales encontrados

        private bool _CalcFreqPico; // Informador se deve ou não calcular a frequencias dos picos
        private bool _CalcFreqVale; // Informador se deve ou não calcular a frequencias dos vales
        private bool _CalcPico; // Informador se deve ou não calcular os picos
        private bool _CalcVale; // Informador se deve ou não calcular os vales
        /// <summary>
        /// The full constructor does not assign this flag, so it stays false until a configuration
        /// is validated or a saved record that has the column is loaded.
        /// </summary>
        private bool _CalcMedia; // Informado se deve calcular o valor da média das faixas ou não


        /// <summary>
        /// Holds the Text of a clFaixa node in the same tree. MudarNomeReferencia keeps it in step
        /// with renames, and VerificarErros checks that the node exists, has OK status and refers
        /// to the same signal as this calculation.
        /// </summary>
        private string _FaixaPicoRef; // Guarga o Nome da referencia da faixa dos picos
        private string _FaixaValeRef; // Guarga o Nome da referencia da faixa dos vales

        /// <summary>
        /// Holds one channel number per plot signal, 1-based and in signal order.
        /// FinalizarConfiguracao rebuilds it. For example, three signals give [1, 2, 3], and
        /// channel 2 then maps to Plot.Sinais[1].
        /// </summary>
        private List<int> _CanaisMemoria;

        private e_TipoMedia _TipoMedia; // Guarda o tipo de medio que deve ser calculado (RMS ou CA)
        private e_UnidadeFrequencia _UnidadeFrequencia; // Guarda a unidade do calculo da frequencia do pico e vale de um sinal

        /// <summary>
        /// Local copy of the peak range. Validando fills it from the plot's range and pushes it
        /// into the referenced clFaixa node. Carregar fills it from that node. Dispose releases it.
        /// </summary>
        private clFaixa.s_Faixa _FaixaPico; // Guarda uma faixa inicial, caso tenha
        private clFaixa.s_Faixa _FaixaVale; // Guarda uma faixa inicial, caso tenha

        /// <summary>
        /// When true, an empty peak or valley range name is not reported as an error by Validando
        /// or VerificarErros. New nodes start with true, and a loaded record without the column
        /// sets it to false.
        /// </summary>
        private bool _FaixaAutomatica;

        /// <summary>
        /// Sent to the plot as MenorFrequenciaFaixa and defaults to 0.2. Salvando stores it as
        /// whole hundredths through an integer cast, so 0.2 is written as 20, 0.257 is written as
        /// 25, and Carregar divides by 100 to read back 0.2 and 0.25.
        /// </summary>
        private decimal _FrequenciaFaixa;

        /// <summary>
        /// Sent to the plot as FrequenciaFaixaHz. It is saved as the text of the boolean and read
        /// back with Convert.ToBoolean.
        /// </summary>
        private bool _UnidadeFaixaHz;
        #endregion
        #endregion

        #region Construtor
        /// <summary>
        /// Sets only _Principal. The result lists, range copies, channel list and plot are created
        /// only by the three-argument constructor, which the other methods expect to have run.
        /// </summary>
        public clPicosVales()
            : base("", null, null, e_TipoCalculo.PicosVales)
        {
            _Principal = true;
        }
        /// <summary>
        /// Builds empty result lists and range copies, then creates the plot. Peaks and valleys
        /// start enabled, frequencies start disabled, the range is automatic with a 0.2 lower
        /// frequency in Hz, and the calculation is not yet configured.
        /// </summary>
        public clPicosVales(String Texto, frmPrincipal FormularioPrincipal, frmExperimento FormularioExperimento)
            : base(Texto, FormularioPrincipal, FormularioExperimento, e_TipoCalculo.PicosVales)
        {
            _Principal = true;
            _CalcFreqPico = false;
            _CalcFreqVale = false;
            _CalcPico = _CalcVale = true;
            _Picos = new List<s_PicosVales>();
            _Vales = new List<s_PicosVales>();
            _Medias = new List<s_PicosVales>();
            _FreqPicos = new List<s_PicosVales>();
            _FreqVales = new List<s_PicosVales>();
            // The plot receives this node as its owner. Its GraficoChanged event is forwarded
            // through InvokeGraficoChanged to this class's own GraficoChanged, and Dispose removes
            // that subscription.
            _Plotagem = new pltPicosVales(this);
            (_Plotagem as pltPicosVales).GraficoChanged += new frmExperimento.ParametrosIntGeralHandler(InvokeGraficoChanged);
            _FaixaPico = new clFaixa.s_Faixa();
            _FaixaVale = new clFaixa.s_Faixa();
            _CanaisMemoria = new List<int>();
            _FaixaAutomatica = true;
            _FrequenciaFaixa = 0.2m;
            _UnidadeFaixaHz = true;
            // Must run after _Plotagem is assigned, because it casts the plot and writes every
            // flag and result list into it, so the new plot starts with the same defaults as this
            // node.
            EnviarConfiguracoesNaPlotagem();
        }
        #endregion

        #region Propriedades

        public string FaixaPicoRef
        {
            get { return _FaixaPicoRef; }
            set { _FaixaPicoRef = value; }
        }

        public string FaixaValeRef
        {
            get { return _FaixaValeRef; }
            set { _FaixaValeRef = value; }
        }

        public bool CalcFreqPico
        {
            get { return _CalcFreqPico; }
            set { _CalcFreqPico = value; }
        }

        public bool CalcFreqVale
        {
            get { return _CalcFreqVale; }
            set { _CalcFreqVale = value; }
        }

        /// <summary>
        /// The CalcPico and CalcVale setters change only the stored flags. The plot receives them
        /// the next time EnviarConfiguracoesNaPlotagem runs.
        /// </summary>
        public bool CalcPico
        {
            get { return _CalcPico; }
            set { _CalcPico = value; }
        }

        public bool CalcVale
        {
            get { return _CalcVale; }
            set { _CalcVale = value; }
        }

        /// <summary>
        /// Read-only here. The reference name changes through Validando, Carregar or
        /// MudarNomeReferencia.
        /// </summary>
        public string NomeReferencia
        {
            get { return _NomeReferencia; }
        }
        #endregion

        #region Region Configuracao

        /// <summary>
        /// Returns the string that NomePadrao produced when the instance was created, rather than
        /// looking the name up again.
        /// </summary>
        public override string GetNomePadrao()
        {
            return _NomePadrao;
        }

        /// <summary>
        /// Retorna o nome do cálculo caso não tenha sido salvo
        /// </summary>
        /// <returns></returns>
        public static string NomePadrao()
        {
            // Looks up the localized calculation name, so the default name follows the active
            // language at the time of the call.
            return Idiomas.RetornaMensagem("basicopicosvales",typeof(NomesCalculos));
        }

        public override System.Drawing.Image GetIcone()
        {
            return CALTETEC.Properties.Resources.picos_vales;
        }
        #endregion

        #region Region Instancia
        /// <summary>
        /// Chama o formulario de configuracoes
        /// </summary>
        internal override void MostrarConfiguracoes()
        {
            // A new control is built on every call and stored in _Configuracoes. While it is set,
            // BuscarResultados reads the plot's live lists instead of the stored copies.
            ctrlPicosVales Configuracoes = new ctrlPicosVales(Text, _FormularioPrincipal, this);
            pltPicosVales Plot = (pltPicosVales)_Plotagem;
            // Carregando on the control is set to true before the stored flags are copied in. It
            // is cleared only in the branches below, before the reference-dependent values and
            // range names are applied.
            _Configuracoes = Configuracoes;
            // Volta os valores de acordo com o ultimo memorizado
            Configuracoes.Carregando = true;
            Configuracoes.CalcularPicos = _CalcPico;
            Configuracoes.CalcularVales = _CalcVale;
            Configuracoes.CalcularMedia = _CalcMedia;
            Configuracoes.CalcularFrequenciaPicos = _CalcFreqPico;
            Configuracoes.CalcularFrequenciaVales = _CalcFreqVale;
            Configuracoes.TipoMedia = _TipoMedia;
            Configuracoes.UnidadeFrequencia = _UnidadeFrequencia;
            Configuracoes.FaixaAutomatica = _FaixaAutomatica;
            Configuracoes.FrequenciaFaixa = _FrequenciaFaixa;
            Configuracoes.UnidadeFrequenciaFaixa = _UnidadeFaixaHz;

            // Three cases are handled. A configured node restores its reference, channel and range
            // names. An unconfigured node with a reference name restores the reference, runs
            // PrimeiroCalculo and then restores the range names. A node with no reference runs
            // PrimeiroCalculo only. The last test is the exact complement of the one before it, so
            // one of the two unconfigured branches always runs.
            if (_Configurado)
            {                
                Configuracoes.NomeReferencia = _NomeReferencia;
                Configuracoes.Canal = _CanalReferencia;
                Configuracoes.Carregando = false;

                if (_FaixaPicoRef.Trim() != "")
                    Configuracoes.FaixaRefPicos = _FaixaPicoRef;
                if (_FaixaValeRef.Trim() != "")
                    Configuracoes.FaixaRefVales = _FaixaValeRef;
            }
            else
            {                
                if (_NomeReferencia != null && _NomeReferencia != "")
                {
                    Configuracoes.NomeReferencia = _NomeReferencia;
                    Configuracoes.Canal = _CanalReferencia;
                    Configuracoes.Carregando = false;
                    // Never calculated (a quick-saved chain): the first calculation binds the plot.
                    Configuracoes.PrimeiroCalculo();
                    if (_FaixaPicoRef.Trim() != "")
                        Configuracoes.FaixaRefPicos = _FaixaPicoRef;
                    if (_FaixaValeRef.Trim() != "")
                        Configuracoes.FaixaRefVales = _FaixaValeRef;
                }
                else if (_NomeReferencia == null || _NomeReferencia == "")
                {
                    Configuracoes.Carregando = false;
                    Configuracoes.PrimeiroCalculo();
                }
            }
            // Range events are created for every opening. EsconderConfiguracoes removes them with
            // RemoverEventosFaixas when the control closes.
            Plot.CriarEventosFaixas();

            // The base call comes last, so the control is fully filled before it is shown.
            base.MostrarConfiguracoes();
        }

        /// <summary>
        /// Executa alguma ação dependendo da ação do usuario na configuração do calulo
        /// </summary>
        /// <returns>A ação que deve ser feita após esse método</returns>
        protected override e_AcaoValidar Validando()
        {
            // The return value of the base call is not used. Anything the base appends to _Erros
            // still counts, because the failure test below compares _Erros with c_Erro.
            base.Validando();
            ctrlPicosVales Configuracoes = (ctrlPicosVales)_Configuracoes;
            pltPicosVales Plot = (pltPicosVales)_Plotagem;
            DadosErro Erro; // Guarda o erro a ser incluido na coleção de erros

            // Verifica se o nome da faixa está vazio
            if (Configuracoes.FaixaRefPicos == "" && Plot.CalcularPicos && !Configuracoes.FaixaAutomatica)
            {
                // A missing peak range is an error only when the plot is set to calculate peaks
                // and the control is in manual range mode. The peak flag is read from the plot
                // here, not from the control.
                Erro = new DadosErro(Nome, "HxA00009");
                _DadosErros.Add(Erro);
                _Erros += Erro.Descricao + "\r\n";
            }

            if (Configuracoes.FaixaRefVales == "" && Plot.CalcularVales && !Configuracoes.FaixaAutomatica)
            {
                Erro = new DadosErro(Nome, "HxA00010");
                _DadosErros.Add(Erro);
                _Erros += Erro.Descricao + "\r\n";
            }

            // Verifica se existe alguma mensagem de erro
            if (_Erros != c_Erro)
            {
                // Errors are listed in a Yes/No box. Yes returns Alterar so the user keeps
                // editing. No marks the status as Erro, raises Validado and returns Cancelar. In
                // both cases the fields below keep their previous values.
                _Erros += "\r\n " + Idiomas.RetornaMensagem("corrigirerro", typeof(Gerais));
                if (MessageBox.Show(_Erros, Idiomas.RetornaMensagem("erro", typeof(Gerais)), MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                    return e_AcaoValidar.Alterar;
                else
                {
                    AtualizarEstatus(e_EstatusCalculo.Erro);
                    InvokeValidado();
                    return e_AcaoValidar.Cancelar;
                }
            }
            else
            {
                AtualizarEstatus(e_EstatusCalculo.OK);
            }

            // Atualiza os faixas dos picos
            _FaixaPicoRef = Configuracoes.FaixaRefPicos;
            // The control's values are committed only past the error check. The range names are
            // taken first so the tree lookups below use the new names.
            _FaixaValeRef = Configuracoes.FaixaRefVales;
            Object Res;
            // When the plot holds an edited peak range, that range is copied into the local copy.
            // It is then pushed into the clFaixa node with the chosen name and into that node's
            // plot when it has one, so range edits made in this dialog reach the range node
            // itself.
            if (Plot._FaixaPico != null)
            {
                Plot._FaixaPico.FaixaUnica.CopyTo(_FaixaPico);
                Res = FormularioExperimento.SelecionarNode(TreeView.Nodes, _FaixaPicoRef);
                if (Res != null)
                {
                    _FaixaPico.CopyTo(((clFaixa)Res).FaixaUnica);
                    if (((clFaixa)Res)._Plotagem != null)
                        _FaixaPico.CopyTo(((pltFaixa)((clFaixa)Res)._Plotagem).FaixaUnica);
                }
            }
            // The same propagation as for peaks, done for the valley range and its referenced
            // node.
            if (Plot._FaixaVale != null)
            {
                Plot._FaixaVale.FaixaUnica.CopyTo(_FaixaVale);
                Res = FormularioExperimento.SelecionarNode(TreeView.Nodes, _FaixaValeRef);
                if (Res != null)
                {
                    _FaixaVale.CopyTo(((clFaixa)Res).FaixaUnica);
                    if (((clFaixa)Res)._Plotagem != null)
                        _FaixaVale.CopyTo(((pltFaixa)(((clFaixa)Res)._Plotagem)).FaixaUnica);
                }
            }

            // Every setting is copied from the control into the fields here. From now on, Salvar
            // and EnviarConfiguracoesNaPlotagem use these values.
            _CalcPico = Configuracoes.CalcularPicos;   
            _CalcVale = Configuracoes.CalcularVales;
            _CalcFreqPico = Configuracoes.CalcularFrequenciaPicos;
            _CalcFreqVale = Configuracoes.CalcularFrequenciaVales;
            _CalcMedia = Configuracoes.CalcularMedia;
            _NomeReferencia = Configuracoes.NomeReferencia;
            _CanalReferencia = Configuracoes.Canal;
            _TipoMedia = Configuracoes.TipoMedia;
            _UnidadeFrequencia = Configuracoes.UnidadeFrequencia;
            _FaixaAutomatica = Configuracoes.FaixaAutomatica;
            _UnidadeFaixaHz = Configuracoes.UnidadeFrequenciaFaixa;
            _FrequenciaFaixa = Configuracoes.FrequenciaFaixa;
            // Marks the node as configured. MostrarConfiguracoes, Recalcular, RecriarVinculos and
            // Carregar branch on this flag.
            _Configurado = true;
           
            // Results are pulled from the plot before the node's name is registered for
            // recalculation and Validado is raised, so anything reacting to those steps sees the
            // new results.
            FinalizarConfiguracao();
            FormularioExperimento.AdicionarRecalcular(Text);
            InvokeValidado();

            return e_AcaoValidar.Validado;
        }

        /// <summary>
        /// Mostra no formulario os calculos realizados
        /// </summary>
        private void FinalizarConfiguracao()
        {
            // Outside loading, the plot's results are cloned into the stored lists, the plot
            // regenerates its signals and its ranges are cleared. During Carregar this step is
            // skipped, because the stored lists hold the values just read and the plot was already
            // fed from them.
            pltPicosVales Plot = (pltPicosVales)_Plotagem;
            if (!Carregando)
            {
                CopyResultados(Plot._Picos, _Picos);
                CopyResultados(Plot._Vales, _Vales);
                CopyResultados(Plot._Medias, _Medias);
                CopyResultados(Plot._FrequenciaPicos, _FreqPicos);
                CopyResultados(Plot._FrequenciaVales, _FreqVales);
                Plot.GerarSinais();
                Plot.LimparFaixas();
            }
            // The channel list is rebuilt on every call, including during loading, so it always
            // has one 1-based entry per current plot signal.
            _CanaisMemoria.Clear();
            for (Int32 a = 0; a < Plot.Sinais.Count; a++)
            {
                _CanaisMemoria.Add(a + 1);
            }
        }

        /// <summary>
        /// Events are bound only when the plot reports they are not yet bound, so repeated calls do
        /// not subscribe twice.
        /// </summary>
        internal override void VincularEventosMouse()
        {
            if (_Plotagem != null)
                if (!_Plotagem.EventosVinculados)
                    _Plotagem.VincularEventosMouse();
        }

        internal override void DesvincularEventosMouse()
        {
            if (_Plotagem != null)
            {
                _Plotagem.DesvincularEventosMouse();
            }
        }

        /// <summary>
        /// Envia as informações de configuração para a plotagem
        /// </summary>
        private void EnviarConfiguracoesNaPlotagem()
        {
            // Pushes the stored state into the plot, the opposite direction from
            // FinalizarConfiguracao. When a node with the reference name exists, its whole plot
            // becomes the reference. Then every flag and stored result is copied in, and the
            // signals are regenerated without a new calculation.
            pltPicosVales Plot = (pltPicosVales)_Plotagem;
            object Sinal = FormularioExperimento.SelecionarNode(FormularioExperimento.tvCalculos.Nodes, _NomeReferencia);
            if (Sinal != null)
                ((pltPicosVales)_Plotagem).SetReferencia((IPlotagemExperimento)((clTreeNode)(Sinal))._Plotagem);

            Plot.CalcularFreqPicos = _CalcFreqPico;
            Plot.CalcularFreqVales = _CalcFreqVale;
            Plot.CalcularPicos = _CalcPico;
            Plot.CalcularVales = _CalcVale;
            Plot.CalcularMedias = _CalcMedia;
            Plot.TipoMedia = _TipoMedia;
            Plot.UnidadeFrequencias = _UnidadeFrequencia;
            Plot.FaixaAutomatica = _FaixaAutomatica;
            Plot.FrequenciaFaixaHz = _UnidadeFaixaHz;
            Plot.MenorFrequenciaFaixa = _FrequenciaFaixa;
            // Each list is cleared and refilled with clones by CopyResultados, so the plot and
            // this node never share s_PicosVales objects.
            CopyResultados(_Picos,Plot._Picos);
            CopyResultados(_Vales,Plot._Vales);
            CopyResultados(_Medias,Plot._Medias);
            CopyResultados(_FreqPicos, Plot._FrequenciaPicos);
            CopyResultados(_FreqVales, Plot._FrequenciaVales);
            Plot.GerarSinais();
            _Plotagem.Resetar();
        }

        /// <summary>
        /// Restoring the plot from the fields discards any unvalidated changes made while the
        /// control was open. Then the base cancel runs, and the node is registered for its links to
        /// be recreated.
        /// </summary>
        protected override void Cancelando()
        {
            pltPicosVales Plot = (pltPicosVales)_Plotagem;

            EnviarConfiguracoesNaPlotagem();

            base.Cancelando();


            FormularioExperimento.AdicionarRecriarVinculos(this);
        }

        /// <summary>
        /// Removes the range events created in MostrarConfiguracoes before the base hides the
        /// control.
        /// </summary>
        protected override void EsconderConfiguracoes(bool Cancelado)
        {
            ((pltPicosVales)_Plotagem).RemoverEventosFaixas();
            base.EsconderConfiguracoes(Cancelado);
        }
        #endregion

        #region Region Carregar e Salvar XML

        /// <summary>
        /// Salva as configurações em um banco de dados XML escrito e criptografado
        /// </summary>
        /// <returns>Retorna os dados escritos e criptografados para XML</returns>
        internal override String Salvar()
        {
            // Writes the full state, including every result list encoded by
            // GerarDadosPicosValesXML, into a clDados. Salvando then turns it into the encrypted
            // record.
            String Retorno = "";
            clDados Dados = new clDados();

            Dados.Nome = Text;
            Dados.NomeReferencia = _NomeReferencia;
            Dados.CanalReferencia = _CanalReferencia;
            Dados.Configurado = _Configurado;
            Dados.Picos = GerarDadosPicosValesXML(_Picos);
            Dados.Vales = GerarDadosPicosValesXML(_Vales);
            Dados.Medias = GerarDadosPicosValesXML(_Medias);
            Dados.FreqPicos = GerarDadosPicosValesXML(_FreqPicos);
            Dados.FreqVales = GerarDadosPicosValesXML(_FreqVales);
            Dados.CalcFreqPico = _CalcFreqPico;
            Dados.CalcFreqVale = _CalcFreqVale;
            Dados.CalcPico = _CalcPico;
            Dados.CalcVale = _CalcVale;
            Dados.CalcMedia = _CalcMedia;
            Dados.FaixaPicoRef = _FaixaPicoRef;
            Dados.FaixaValeRef = _FaixaValeRef;
            Dados.TipoMedia = _TipoMedia;
            Dados.UnidadeFrequencia = _UnidadeFrequencia;
            Dados.FaixaAutomatica = _FaixaAutomatica;
            Dados.UnidadeFaixaHz = _UnidadeFaixaHz;
            Dados.FrequenciaFaixa = _FrequenciaFaixa;

            Retorno = Salvando(Dados);
            Dados = null;
            return Retorno;
        }

        /// <summary>
        /// Salva as configurações em um banco de dados XML escrito e criptografado,
        /// sem salvar nenhuma configuração, apenas necessário para recalcular depois de carregar
        /// </summary>
        /// <returns>Retorna os dados escritos e criptografados para XML</returns>
        internal override String SalvarExpress()
        {
            // Saves the settings with Configurado set to false and empty result strings. After
            // loading, the node is treated as never calculated: MostrarConfiguracoes goes through
            // PrimeiroCalculo, and Carregar skips binding the channel reference.
            String Retorno = "";
            clDados Dados = new clDados();

            Dados.Nome = Text;
            Dados.NomeReferencia = _NomeReferencia;
            Dados.CanalReferencia = _CanalReferencia;
            Dados.Configurado = false;
            Dados.Picos = "";
            Dados.Vales = "";
            Dados.Medias = "";
            Dados.FreqPicos = "";
            Dados.FreqVales = "";
            Dados.CalcFreqPico = _CalcFreqPico;
            Dados.CalcFreqVale = _CalcFreqVale;
            Dados.CalcPico = _CalcPico;
            Dados.CalcVale = _CalcVale;
            Dados.CalcMedia = _CalcMedia;
            Dados.FaixaPicoRef = _FaixaPicoRef;
            Dados.FaixaValeRef = _FaixaValeRef;
            Dados.FaixaAutomatica = _FaixaAutomatica;
            Dados.UnidadeFaixaHz = _UnidadeFaixaHz;
            Dados.FrequenciaFaixa = _FrequenciaFaixa;
            Dados.TipoMedia = _TipoMedia;
            Dados.UnidadeFrequencia = _UnidadeFrequencia;

            Retorno = Salvando(Dados);
            Dados = null;
            return Retorno;
        }

        /// <summary>
        /// The schema is read from an embedded resource. Rows.Add then fills the columns by
        /// position, so the argument order must follow the schema's column order. Adding a setting
        /// means changing the schema, this argument list and Carregar together.
        /// </summary>
        private String Salvando(clDados Dados)
        {
            DataSet Tabela = new DataSet();
            string STR;
            #region Inserir Colunas no DataTable
            Tabela.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schPicosVales.xsd"));
            
            DataRowCollection Colecao = Tabela.Tables[0].Rows;
            // Enums are stored as their integer values. Configurado, FaixaAutomatica,
            // UnidadeFaixaHz and CanalReferencia are stored as text. FrequenciaFaixa is stored as
            // an integer number of hundredths.
            Colecao.Add(Dados.Nome, Dados.NomeReferencia, Dados.CalcPico, Dados.FaixaPicoRef, Dados.CalcFreqPico, Dados.CalcVale, Dados.FaixaValeRef, Dados.CalcFreqVale, Dados.Picos, Dados.Vales,
                        Dados.Configurado.ToString(), Dados.CalcMedia, Dados.Medias, Dados.CanalReferencia.ToString(), (Int32)Dados.TipoMedia, (Int32)Dados.UnidadeFrequencia, Dados.FreqPicos, Dados.FreqVales, 
                        Dados.FaixaAutomatica.ToString(),(Int32)(Dados.FrequenciaFaixa*100m), Dados.UnidadeFaixaHz.ToString());

            // An XML declaration is put in front of the DataSet XML. The text is encrypted with
            // _Senha passed for both key arguments, and the bytes are turned into a string.
            // Carregar reverses these steps in the opposite order.
            STR = Criptografia.Criptografia.ConverterByteEmString(Criptografia.Criptografia.CriptografarParaByte("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" + Tabela.GetXml(), _Senha, _Senha));

            #endregion
            Tabela.Dispose();
            Tabela = null;

            return STR;

        }

        /// <summary>
        /// Builds one row per point. Tempo is formatted with no decimals, so 12.7 becomes 13. Valor
        /// is multiplied by 1000 and rounded to an integer, so 2.5004 becomes 2500 and reloads as
        /// 2.5. Unlike the outer record, this XML is only encoded to bytes, not encrypted, and then
        /// nested inside the encrypted record.
        /// </summary>
        private String GerarDadosPicosValesXML(List<s_PicosVales> Valores)
        {
            DataSet Tabela = new DataSet();
            #region Inserir Colunas no DataTable
            Tabela.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schDadosPicosVales.xsd"));

            for (int x = 0; x < Valores.Count; x++)
                Tabela.Tables[0].Rows.Add(Valores[x].Tempo.ToString("0"), Convert.ToInt32(Valores[x].Valor*1000).ToString("0"), Valores[x].Excluido, Valores[x].IndexTrecho.ToString());
            string STR = Criptografia.Criptografia.ConverterByteEmString((Criptografia.Criptografia.Encode().GetBytes("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" + Tabela.GetXml())));

            #endregion
            Tabela.Dispose();
            Tabela = null;
            return STR;
        }

        /// <summary>
        /// Carrega as configurações a partir de um banco de dados XML descriptografado
        /// </summary>
        /// <param name="Dados">Dados a serem carregados</param>
        internal override void Carregar(string Dados)
        {
            // Null or empty input returns before Carregando is set, leaving the node unchanged.
            if (Dados == null || Dados == "")
                return;
            try
            {
                // Carregando stays true for the whole load so that FinalizarConfiguracao does not
                // overwrite the lists being filled. Any exception jumps to the empty catch, and
                // the flag is then reset after it.
                Carregando = true;
                // Transforma a string em uma array de bytes
                Byte[] TextByte = CALTETEC.Classes.Criptografia.Criptografia.ConverterStringEmBytes(Dados);
                // Cria uma MemoryStream para armazenar o fluxo do array de bytes
                MemoryStream Mem = new MemoryStream(Criptografia.Criptografia.DescriptografarParaBytes(TextByte, _Senha, _Senha));
                // Cria um DataTable para conter os dados armazenandos na MemoryStream
                DataSet Tabela = new DataSet();
                // Atribui a estrutura da tabela para o dataset
                Tabela.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schPicosVales.xsd"));
                // Passa as informações armazenadas para o dataset
                Tabela.ReadXml(Mem);
                // Verifica se existe algum registro antes de passar para o formulario
                if (Tabela.Tables[0].Rows.Count > 0)
                {
                    // Only the first row is read. Each column is applied only when ExisteColuna
                    // finds it, so a record without some columns keeps the current values for
                    // them, apart from faixaautomatica.
                    Object var;

                    if (ExisteColuna(Tabela, "nome"))
                    {
                        // A blank name is ignored, so the node keeps its current text.
                        var = Tabela.Tables[0].Rows[0]["nome"];
                        if (var != null && var.ToString().Trim() != "")
                            SetNome(var.ToString());
                    }

                    if (ExisteColuna(Tabela, "nomereferencia"))
                    {
                        var = Tabela.Tables[0].Rows[0]["nomereferencia"];
                        // A DBNull value passes the null test and yields an empty string through
                        // ToString.
                        if (var != null)
                            _NomeReferencia = var.ToString();
                    }

                    if (ExisteColuna(Tabela, "calcularpico"))
                    {
                        var = Tabela.Tables[0].Rows[0]["calcularpico"];
                        if (var != null && var.ToString().Trim() != "")
                            _CalcPico = Convert.ToBoolean(var);
                    }

                    if (ExisteColuna(Tabela, "faixarefpico"))
                    {
                        var = Tabela.Tables[0].Rows[0]["faixarefpico"];
                        if (var != null)
                        {
                            // The range name is stored even when no such node exists yet. The
                            // local copy is filled only when SelecionarNode finds the node.
                            _FaixaPicoRef = var.ToString();
                            clFaixa Faixa = (clFaixa)FormularioExperimento.SelecionarNode(TreeView.Nodes, _FaixaPicoRef);
                            if (Faixa != null)
                                Faixa._FaixaUnica.CopyTo(_FaixaPico);
                        }
                    }

                    if (ExisteColuna(Tabela, "calcfreqpico"))
                    {
                        var = Tabela.Tables[0].Rows[0]["calcfreqpico"];
                        if (var != null && var.ToString().Trim() != "")
                            _CalcFreqPico = Convert.ToBoolean(var);
                    }

                    if (ExisteColuna(Tabela, "calcularvale"))
                    {
                        var = Tabela.Tables[0].Rows[0]["calcularvale"];
                        if (var != null && var.ToString().Trim() != "")
                            _CalcVale = Convert.ToBoolean(var);
                    }

                    if (ExisteColuna(Tabela, "faixarefvale"))
                    {
                        var = Tabela.Tables[0].Rows[0]["faixarefvale"];
                        if (var != null)
                        {
                            _FaixaValeRef = var.ToString();
                            clFaixa Faixa = (clFaixa)FormularioExperimento.SelecionarNode(TreeView.Nodes, _FaixaValeRef);
                            if (Faixa != null)
                                Faixa._FaixaUnica.CopyTo(_FaixaVale);
                        }
                    }

                    if (ExisteColuna(Tabela, "calcfreqvale"))
                    {
                        var = Tabela.Tables[0].Rows[0]["calcfreqvale"];
                        if (var != null && var.ToString().Trim() != "")
                            _CalcFreqVale = Convert.ToBoolean(var);
                    }

                    if (ExisteColuna(Tabela, "valorespicos"))
                    {
                        var = Tabela.Tables[0].Rows[0]["valorespicos"];
                        if (var != null)
                            CarregarPicosValesXML(var.ToString(), _Picos, Color.Red);
                    }

                    if (ExisteColuna(Tabela, "valoresvales"))
                    {
                        var = Tabela.Tables[0].Rows[0]["valoresvales"];
                        if (var != null)
                            CarregarPicosValesXML(var.ToString(), _Vales, Color.Blue);
                    }

                    if (ExisteColuna(Tabela, "configurado"))
                    {
                        var = Tabela.Tables[0].Rows[0]["configurado"];
                        if (var != null && var.ToString().Trim() != "")
                            _Configurado = Convert.ToBoolean(var);
                    }

                    if (ExisteColuna(Tabela, "calcmedia"))
                    {
                        var = Tabela.Tables[0].Rows[0]["calcmedia"];
                        if (var != null && var.ToString().Trim() != "")
                            _CalcMedia = Convert.ToBoolean(var);
                    }

                    if (ExisteColuna(Tabela, "valoresmedias"))
                    {
                        var = Tabela.Tables[0].Rows[0]["valoresmedias"];
                        if (var != null)
                            CarregarPicosValesXML(var.ToString(), _Medias, Color.Blue);
                    }

                    if (ExisteColuna(Tabela, "canalreferencia"))
                    {
                        var = Tabela.Tables[0].Rows[0]["canalreferencia"];
                        if (var != null && var.ToString().Trim() != "")
                        {
                            _CanalReferencia = Convert.ToInt32(var);
                            // This depends on nomereferencia and configurado having been read
                            // earlier in this method. It binds one specific channel signal of the
                            // reference as the plot's reference. EnviarConfiguracoesNaPlotagem,
                            // called after the loop, also calls SetReferencia when the reference
                            // node is found.
                            if (_NomeReferencia != "" && _Configurado)
                            {
                                ISinal Si = FormularioExperimento.SelecionarNode(FormularioExperimento.tvCalculos.Nodes, _NomeReferencia) as ISinal;
                                if (Si != null)
                                    ((pltPicosVales)_Plotagem).SetReferencia(Si.RetornarSinalPeloCanal(_CanalReferencia));
                            }
                        }
                    }

                    if (ExisteColuna(Tabela, "tipomedia"))
                    {
                        var = Tabela.Tables[0].Rows[0]["tipomedia"];
                        if (var != null && var.ToString().Trim() != "")
                            _TipoMedia = (e_TipoMedia)Convert.ToInt32(var);
                    }

                    if (ExisteColuna(Tabela, "unidadefrequencia"))
                    {
                        var = Tabela.Tables[0].Rows[0]["unidadefrequencia"];
                        if (var != null && var.ToString().Trim() != "")
                            _UnidadeFrequencia = (e_UnidadeFrequencia)Convert.ToInt32(var);
                    }

                    if (ExisteColuna(Tabela, "freqpicos"))
                    {
                        var = Tabela.Tables[0].Rows[0]["freqpicos"];
                        if (var != null)
                            CarregarPicosValesXML(var.ToString(), _FreqPicos, Color.Blue);
                    }

                    if (ExisteColuna(Tabela, "freqvales"))
                    {
                        var = Tabela.Tables[0].Rows[0]["freqvales"];
                        if (var != null)
                            CarregarPicosValesXML(var.ToString(), _FreqVales, Color.Blue);
                    }

                    if (ExisteColuna(Tabela, "faixaautomatica"))
                    {
                        // A present column with a blank value keeps the current setting. Only a
                        // missing column forces false.
                        var = Tabela.Tables[0].Rows[0]["faixaautomatica"];
                        if (var != null && var.ToString().Trim() != "")
                            _FaixaAutomatica = Convert.ToBoolean(var);
                    }
                    // Se não existir, libera a edição de faixa manualmente
                    else
                        _FaixaAutomatica = false;

                    if (ExisteColuna(Tabela, "frequenciafaixa"))
                    {
                        var = Tabela.Tables[0].Rows[0]["frequenciafaixa"];
                        if (var != null && var.ToString().Trim() != "")
                            _FrequenciaFaixa = decimal.Parse(var.ToString()) / 100m;
                    }

                    if (ExisteColuna(Tabela, "unidadefaixa"))
                    {
                        var = Tabela.Tables[0].Rows[0]["unidadefaixa"];
                        if (var != null && var.ToString().Trim() != "")
                            _UnidadeFaixaHz = Convert.ToBoolean(var);
                    }

                }
                // After reading, the plot is fed from the fields and the channel list is rebuilt.
                // The result copy is skipped because Carregando is true. VerificarErros then sets
                // the status and _Plotar from the reloaded references.
                EnviarConfiguracoesNaPlotagem();
                FinalizarConfiguracao();
                VerificarErros();

                Tabela.Dispose();
                Tabela = null;

                Mem.Close();
                Mem.Dispose();
                Mem = null;
            }
            catch
            {
            }
            
            Carregando = false;
        }

        /// <summary>
        /// Reverses GerarDadosPicosValesXML. The string is turned back into bytes with no
        /// decryption, read against the points schema, and each row becomes a new s_PicosVales
        /// added to Colecao. An exception ends the loop, and points already added stay in the list.
        /// </summary>
        private void CarregarPicosValesXML(String Dados, List<s_PicosVales> Colecao, Color Cor)
        {
            try
            {
                // Transforma a string em uma array de bytes
                Byte[] TextByte = CALTETEC.Classes.Criptografia.Criptografia.ConverterStringEmBytes(Dados);
                // Cria uma MemoryStream para armazenar o fluxo do array de bytes
                MemoryStream Mem = new MemoryStream(TextByte);
                // Cria um DataTable para conter os dados armazenandos na MemoryStream
                DataSet Tabela = new DataSet();
                // Atribui a estrutura da tabela para o dataset
                Tabela.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schDadosPicosVales.xsd"));

                // Tempo, Valor, Excluido and Index are declared outside the loop. If a column is
                // missing, each row reuses the value from the previous row, or the initial value
                // for the first row.
                Tabela.ReadXml(Mem);

                Single Tempo = 0;
                Single Valor = 0;
                bool Excluido = false;
                Int32 Index = 0;

                for (Int32 a = 0; a < Tabela.Tables[0].Rows.Count; a++)
                {
                    if (ExisteColuna(Tabela, "tempo"))
                    {
                        Tempo = Single.Parse(Tabela.Tables[0].Rows[a]["tempo"].ToString());
                    }

                    if (ExisteColuna(Tabela, "valor"))
                    {
                        // Divides by 1000 to undo the scaling in GerarDadosPicosValesXML: a stored
                        // 2500 becomes 2.5.
                        Valor = Single.Parse(Tabela.Tables[0].Rows[a]["valor"].ToString()) / 1000f;
                    }

                    if (ExisteColuna(Tabela, "excluido"))
                    {
                        Excluido = bool.Parse(Tabela.Tables[0].Rows[a]["excluido"].ToString());
                    }

                    if (ExisteColuna(Tabela, "index"))
                    {
                        Index = int.Parse(Tabela.Tables[0].Rows[a]["index"].ToString());
                    }


                    // The time becomes the point's X and the value its Y. The constructor also
                    // builds the four corner vertices at the origin.
                    s_PicosVales Pico = new s_PicosVales(Tempo, Valor, Index);
                    Pico.Excluido = Excluido;

                    Colecao.Add(Pico);
                }
                Tabela.Dispose();
                Tabela = null;
            }
            catch
            { }
        }

        #endregion

         /// <summary>
        /// Monitora quando o usesuario fez mudanças no nome do sinal no Treeview
        /// </summary>
        internal override void MudarNomeReferencia(String NomeAntigo, String NomeNovo)
        {
            // Each of the three references is compared separately. One rename can update the
            // signal reference and both range references when they share the old name.
            if (_NomeReferencia == NomeAntigo)
            {
                _NomeReferencia = NomeNovo;
            }
            if (_FaixaPicoRef == NomeAntigo)
            {
                _FaixaPicoRef = NomeNovo;
            }
            if (_FaixaValeRef == NomeAntigo)
            {
                _FaixaValeRef = NomeNovo;
            }
        }

        #region Region Implementação MouseHandler
        /// <summary>
        /// Atribui o valor do gerenciador de eventos do Mouse na calsse.
        /// </summary>
        /// <param name="Gerenciador">Controlador de eventos do Mouse</param>
        public override void SetarClasseEventosMouse(clGerenciaEventos Gerenciador)
        {
            // Binding right after the manager is stored lets the plot receive mouse input as soon
            // as it has a manager.
            base.SetarClasseEventosMouse(Gerenciador);

            // Desvincula ou vincula os eventos no mouse para a função. Necessario para caso o cálculo  não esteja visivel.
            VincularEventosMouse();
        }
        #endregion

        /// <summary>
        /// Preenche o listview com os resultados dos picos, vales, frequências e médias
        /// </summary>
        public void BuscarResultados(ListView LVResultado)
        {
            // Delegates with Limpar set to true.
            BuscarResultados(LVResultado,true);
        }

        /// <summary>
        /// Builds the columns in up to three groups. The peak group has name and value, an optional
        /// frequency name and value, and a spacer. The valley group has the same layout, and the
        /// mean group has name and value. ColunasPicos counts the peak group's columns, and
        /// ColunasVales counts columns up to the end of the valley group. Rows are padded to those
        /// counts so that valley and mean entries land under their own headers.
        /// </summary>
        public void BuscarResultados(ListView LVResultado, bool Limpar)
        {
            pltPicosVales Plot = (pltPicosVales)_Plotagem;
            string Texto = Idiomas.RetornaMensagem("pico", typeof(Gerais));
            string Texto2 = Idiomas.RetornaMensagem("vale", typeof(Gerais));
            // The mean header key is the lowercased name of Plot.TipoMedia, and the unit key is
            // the lowercased name of Plot.UnidadeFrequencias.
            string Texto3 = Idiomas.RetornaMensagem(Plot.TipoMedia.ToString().ToLower(), typeof(Gerais));
            string TextoFreq = Idiomas.RetornaMensagem("frequenciaabreviada", typeof(Gerais));
            string Valor = Idiomas.RetornaMensagem("valor", typeof(Gerais));
            string SimboloPico = Idiomas.RetornaMensagem("simbolopico", typeof(Gerais));
            string SimboloVale = Idiomas.RetornaMensagem("simbolovale", typeof(Gerais));
            string SimboloFrequencia = Idiomas.RetornaMensagem("simbolofrequencia", typeof(Gerais));
            string SimboloMedia = Idiomas.RetornaMensagem("simbolomedia", typeof(Gerais));
            string Unidade = Idiomas.RetornaMensagem(Plot.UnidadeFrequencias.ToString().ToLower(), typeof(Unidades));

            #region Picos

            // ListView.Clear removes columns as well as items, so the column set is rebuilt from
            // the plot's current flags on every call.
            LVResultado.Clear();
            LVResultado.View = View.Details;

            int ColunasPicos = 0, ColunasVales = 0;

            if (Plot.CalcularPicos)
            {
                LVResultado.Columns.Add(Texto);
                LVResultado.Columns.Add(Valor);
                ColunasPicos = 2;
                if (Plot.CalcularFreqPicos)
                {
                    LVResultado.Columns.Add(TextoFreq + " " + Texto + "(" + Unidade + ")");
                    LVResultado.Columns.Add(Valor);
                    ColunasPicos += 2;
                }


                LVResultado.Columns.Add("");
                ColunasPicos++;
            }
            #endregion

            #region Vales
            // ColunasVales starts from the peak count, so it marks the absolute column where the
            // mean group begins. For example, with peaks and peak frequency enabled it starts at
            // 5, and with valleys without frequency it ends at 8.
            ColunasVales = ColunasPicos;
            if (Plot.CalcularVales)
            {
                LVResultado.Columns.Add(Texto2);
                LVResultado.Columns.Add(Valor);
                ColunasVales += 2;
                if (Plot.CalcularFreqVales)
                {
                    LVResultado.Columns.Add(TextoFreq + " " + Texto2 + "(" + Unidade + ")");
                    LVResultado.Columns.Add(Valor);
                    ColunasVales += 2;
                }

                LVResultado.Columns.Add("");
                ColunasVales++;
            }
            #endregion

            #region Media
            if (Plot.CalcularMedias)
            {
                LVResultado.Columns.Add(Texto3);
                LVResultado.Columns.Add(Valor);
            }
            #endregion

            #region Add paramentros
            // Acerta a contagem para colocar os resultados dos calculos
            int ind = 0;
            int totalpontos = 0;

            List<s_PicosVales> P = _Picos;
            List<s_PicosVales> V = _Vales;
            List<s_PicosVales> M = _Medias;
            List<s_PicosVales> FP = _FreqPicos;
            List<s_PicosVales> FV = _FreqVales;

            // While a configuration control is attached, the plot's live lists are shown, so the
            // user sees unvalidated results. Otherwise the stored copies are used.
            if (_Configuracoes != null)
            {
                P = Plot._Picos;
                V = Plot._Vales;
                M = Plot._Medias;
                FP = Plot._FrequenciaPicos;
                FV = Plot._FrequenciaVales;
            }

            // The number of rows is the length of the longer list of peaks or valleys. Frequency
            // and mean entries are shown only at positions below that count.
            if (P.Count > V.Count)
                totalpontos = P.Count;
            else
                totalpontos = V.Count;

            for (int x = 0; x < totalpontos; x++)
            {
                ind = x +1;
                ListViewItem Itens = new ListViewItem();
                if (x < P.Count)
                {
                    // The item's Text is subitem 0, so SubItems.Count starts at 1. For example,
                    // with peaks on and peak frequency off, ColunasPicos is 3. A row with a peak
                    // reaches a count of 2, is padded once to 3 for the spacer, and the valley
                    // label then lands in column 3.
                    Itens.Text = SimboloPico + ind.ToString();
                    Itens.SubItems.Add(P[x].Valor.ToString("#,##0.000"));
                }
                if (x < FP.Count)
                {
                    Itens.SubItems.Add(SimboloFrequencia + ind.ToString());
                    Itens.SubItems.Add(FP[x].Valor.ToString("#,##0.000"));
                }

                if (x < V.Count)
                {
                    while (Itens.SubItems.Count < ColunasPicos)
                        Itens.SubItems.Add("");
                    // With the peak group turned off, ColunasPicos is 0, so the valley label
                    // becomes the item text in column 0 instead of a subitem.
                    if (ColunasPicos > 0)
                        Itens.SubItems.Add(SimboloVale + ind.ToString());
                    else
                        Itens.Text = SimboloVale + ind.ToString();
                    Itens.SubItems.Add(V[x].Valor.ToString("#,##0.000"));
                }
                if (x < FV.Count)
                {
                    Itens.SubItems.Add(SimboloFrequencia + ind.ToString());
                    Itens.SubItems.Add(FV[x].Valor.ToString("#,##0.000"));
                }

                if (x < M.Count)
                {
                    while (Itens.SubItems.Count < ColunasVales)
                        Itens.SubItems.Add("");
                    // With both peak and valley groups off, the mean label becomes the row's first
                    // column in the same way.
                    if (ColunasVales > 0)
                        Itens.SubItems.Add(SimboloMedia + ind.ToString());
                    else
                        Itens.Text = SimboloMedia + ind.ToString();
                    Itens.SubItems.Add(M[x].Valor.ToString("#,##0.000"));
                }

                LVResultado.Items.Add(Itens);
            }

            #endregion
        }

        /// <summary>
        /// Starts the export at row 0.
        /// </summary>
        public int ExportarExcel(ListView LVResultado)
        {
            return ExportarExcel(LVResultado, 0);
        }

        /// <summary>
        /// The exporter is built from the filled ListView. The starting row is passed through, and
        /// the value Exportar returns is given back to the caller.
        /// </summary>
        public int ExportarExcel(ListView LVResultado, int LinhaInicial)
        {
            CALTETEC.Dados_Excel.Exportar.ExportarPicosVales EPV = new CALTETEC.Dados_Excel.Exportar.ExportarPicosVales(LVResultado);
            LinhaInicial = EPV.Exportar(LinhaInicial);
            EPV.Dispose();
            EPV = null;
            return LinhaInicial;
        }

        /// <summary>
        /// The plot recalculates, its view is reset and the form is asked to show the results. The
        /// stored result lists are not touched here; they change only through
        /// FinalizarConfiguracao.
        /// </summary>
        public void Calcular()
        {
            pltPicosVales Plot = (pltPicosVales)_Plotagem;
            Plot.Calcular();
            _Plotagem.Resetar();
            FormularioExperimento.MostrarResultadoCalculos(Text);
        }
        /// <summary>
        /// Recalcula caso alguma referecia sejam alteradas
        /// </summary>
        /// <param name="Referencia">Nome da referencia alterada</param>
        public void Recalcular(String Referencia)
        {
            // Acts only on a configured node whose signal reference or one of whose range
            // references has the given name. A change of the reference signal rebinds the plot to
            // the stored channel and registers the node for its links to be recreated before
            // re-plotting.
            if (_Configurado)
            {
                if (_NomeReferencia == Referencia || Referencia == _FaixaPicoRef || Referencia == _FaixaValeRef)
                {
                    pltPicosVales Plot = (pltPicosVales)_Plotagem;
                    bool MudouReferencia = false;
                    bool ResetouFaixa = false;
                    if (Referencia == _NomeReferencia)
                    {
                        ISinal Si = (ISinal)FormularioExperimento.SelecionarNode(TreeView.Nodes, _NomeReferencia);

                        Plot.SetReferencia(Si.RetornarSinalPeloCanal(_CanalReferencia));
                        MudouReferencia = true;

                        FormularioExperimento.AdicionarRecriarVinculos(this);
                    }
                    // Re-plota os picos
                    if (Plot.Sinais.Count > 0 && (Referencia == _FaixaPicoRef || Referencia == _FaixaValeRef || Referencia == Text) || MudouReferencia)
                    {
                        // In the test just above, && binds tighter than ||. A changed reference
                        // signal therefore re-plots even when the plot has no signals. A range
                        // change re-plots only when signals exist.
                        if (_CalcPico)
                        {
                            // A range is rebuilt only when the plot has none. It is cloned from
                            // the named range node unless that node is itself the changed
                            // reference and now points to another signal. For example, range F1
                            // now on signal S2 while this node uses S1 with Referencia F1 leads to
                            // the else branch, which clears peaks and means and records the reset.
                            if (Plot._FaixaPico == null)
                            {
                                object Faixa = FormularioExperimento.SelecionarNode(TreeView.Nodes, _FaixaPicoRef);
                                if (Faixa != null)
                                {
                                    clFaixa Fix = (clFaixa)Faixa;
                                    if (Referencia != Fix.Text || Fix.NomeReferencia == _NomeReferencia)
                                    {
                                        Plot._FaixaPico = new pltFaixa(this);
                                        Plot._FaixaPico.SetFaixas(((pltFaixa)Fix._Plotagem).FaixaUnica.Clone());
                                    }
                                    else
                                    {
                                        Plot.ZerarPontos(pltPicosVales.e_TipoResetar.Pico);
                                        Plot.ZerarPontos(pltPicosVales.e_TipoResetar.Media);
                                        ResetouFaixa = true;
                                    }
                                }
                            }
                        }
                        // The same rule as for peaks, applied to the valley range. A conflicting
                        // valley range clears valleys and means.
                        if (_CalcVale)
                        {
                            if (Plot._FaixaVale == null)
                            {
                                object Faixa = FormularioExperimento.SelecionarNode(TreeView.Nodes, _FaixaValeRef);
                                if (Faixa != null)
                                {
                                    clFaixa Fix = (clFaixa)Faixa;
                                    if (Referencia != Fix.Text || Fix.NomeReferencia == _NomeReferencia)
                                    {
                                        Plot._FaixaVale = new pltFaixa(this);
                                        Plot._FaixaVale.SetFaixas(((pltFaixa)Fix._Plotagem).FaixaUnica.Clone());
                                    }
                                    else
                                    {
                                        Plot.ZerarPontos(pltPicosVales.e_TipoResetar.Vale);
                                        Plot.ZerarPontos(pltPicosVales.e_TipoResetar.Media);
                                        ResetouFaixa = true;
                                    }
                                }
                            }
                        }
                        // Recalculates, pulls the new results into the stored lists, rebuilds the
                        // channel list and resets the view.
                        Plot.Calcular();

                        FinalizarConfiguracao();

                        _Plotagem.Resetar();
                        // Results are shown only when both ranges exist and neither is being
                        // dragged with the mouse, or when no configuration control is attached.
                        if ((Plot._FaixaPico != null && !Plot._FaixaPico.MousePressionado && Plot._FaixaVale != null && !Plot._FaixaVale.MousePressionado) || _Configuracoes == null)
                            FormularioExperimento.MostrarResultadoCalculos(Text);

                        if (ResetouFaixa)
                            FormularioExperimento.VerificarErros();

                        // The node's own name is registered for recalculation only when at least
                        // one of peaks, valleys or means is enabled.
                        if (_CalcPico || _CalcVale || _CalcMedia)
                            FormularioExperimento.AdicionarRecalcular(Text);
                    }
                }
            }
        }
        /// <summary>
        /// Realiza alguma função antes de excluir a classe
        /// </summary>
        public override void Excluir()
        {
            // Deletion only unbinds the plot's mouse events. Other cleanup happens in Dispose.
            DesvincularEventosMouse();
        }

        /// <summary>
        /// Verifica se existe algum erro no objeto atual
        /// </summary>
        /// <returns>Retorna true se existir erro e false se não existir</returns>
        public override bool VerificarErros()
        {
            // Starts from the base result and adds this calculation's checks. Each failure appends
            // a DadosErro and sets Erro. The three reference checks run only when the node is in a
            // TreeView. The final block always updates the status and _Plotar from the combined
            // result.
            Boolean Erro = false;

            Erro = base.VerificarErros();

            if (TreeView != null)
            {
                clTreeNode Objeto;
                #region Verificação 1: Verificar NomeReferencia vazio ou não encontrado na TreeView
                // An empty signal reference gives HxA00003. A name not found gives HxA00001 and
                // clears the plot. A node found without OK status gives HxA00002. In both named
                // cases, the name replaces the <a> placeholder in the message.
                if (_NomeReferencia != "")
                {
                    Objeto = SelecionarNode(TreeView.Nodes, _NomeReferencia);
                    if (Objeto == null)
                    {
                        DadosErro Dados = new DadosErro(Nome, "HxA00001");
                        Dados.Descricao = Dados.Descricao.Replace("<a>", _NomeReferencia);
                        _DadosErros.Add(Dados);
                        Erro = true;

                        ((pltPicosVales)_Plotagem).Limpar();
                    }
                    else if (Objeto.Estatus != e_EstatusCalculo.OK)
                    {
                        DadosErro Dados = new DadosErro(Nome, "HxA00002");
                        Dados.Descricao = Dados.Descricao.Replace("<a>", _NomeReferencia);
                        _DadosErros.Add(Dados);
                        Erro = true;
                    }
                }
                else
                {
                    DadosErro Dados = new DadosErro(Nome, "HxA00003");
                    _DadosErros.Add(Dados);
                    Erro = true;
                }
                #endregion

                #region Verificação 2: Verificar FaixaPicoRef vazio ou não encontrado na TreeView
                // A named peak range must exist (otherwise HxA00012), have OK status (otherwise
                // HxA00002) and be a clFaixa that refers to the same signal as this calculation
                // (otherwise HxA00009). An empty name is an error only when peaks are enabled in
                // manual range mode.
                if (_FaixaPicoRef != "")
                {
                    Objeto = SelecionarNode(TreeView.Nodes, _FaixaPicoRef);
                    if (Objeto == null)
                    {
                        DadosErro Dados = new DadosErro(Nome, "HxA00012");
                        Dados.Descricao = Dados.Descricao.Replace("<a>", _FaixaPicoRef);
                        _DadosErros.Add(Dados);
                        Erro = true;
                    }
                    else if (Objeto.Estatus != e_EstatusCalculo.OK)
                    {
                        DadosErro Dados = new DadosErro(Nome, "HxA00002");
                        Dados.Descricao = Dados.Descricao.Replace("<a>", _FaixaPicoRef);
                        _DadosErros.Add(Dados);
                        Erro = true;
                    }
                    else
                    {
                        if (((clFaixa)Objeto).NomeReferencia != _NomeReferencia)
                        {
                            DadosErro Dados = new DadosErro(Nome, "HxA00009");
                            _DadosErros.Add(Dados);
                            Erro = true;
                        }
                    }
                }
                else
                {
                    if (_CalcPico && !_FaixaAutomatica)
                    {
                        DadosErro Dados = new DadosErro(Nome, "HxA00009");
                        _DadosErros.Add(Dados);
                        Erro = true;
                    }
                }
                #endregion

                #region Verificação 3: Verificar FaixaValeRef vazio ou não encontrado na TreeView
                // The valley range follows the same rules, with HxA00013 for a missing node and
                // HxA00010 for a mismatched signal or an empty name in manual mode.
                if (_FaixaValeRef != "")
                {
                    Objeto = SelecionarNode(TreeView.Nodes, _FaixaValeRef);
                    if (Objeto == null)
                    {
                        DadosErro Dados = new DadosErro(Nome, "HxA00013");
                        Dados.Descricao = Dados.Descricao.Replace("<a>", _FaixaValeRef);
                        _DadosErros.Add(Dados);
                        Erro = true;
                    }
                    else if (Objeto.Estatus != e_EstatusCalculo.OK)
                    {
                        DadosErro Dados = new DadosErro(Nome, "HxA00002");
                        Dados.Descricao = Dados.Descricao.Replace("<a>", _FaixaValeRef);
                        _DadosErros.Add(Dados);
                        Erro = true;
                    }
                    else
                    {
                        if (((clFaixa)Objeto).NomeReferencia != _NomeReferencia)
                        {
                            DadosErro Dados = new DadosErro(Nome, "HxA00010");
                            _DadosErros.Add(Dados);
                            Erro = true;
                        }
                    }
                }
                else
                {
                    if (_CalcVale && !_FaixaAutomatica)
                    {
                        DadosErro Dados = new DadosErro(Nome, "HxA00010");
                        _DadosErros.Add(Dados);
                        Erro = true;
                    }
                }
                #endregion
            }

            #region Atualiza Estatus final dos erros
            // An error status also sets _Plotar to false, and a clean result sets it back to true.
            if (Erro)
            {
                AtualizarEstatus(e_EstatusCalculo.Erro);
                _Plotar = false;
            }
            else
            {
                AtualizarEstatus(e_EstatusCalculo.OK);
                _Plotar = true;
            }
            #endregion

            return Erro;
        }

        /// <summary>
        /// Copia os resultados dos picos e vales calculados
        /// </summary>
        /// <param name="Origem">Coleção onde existe os dados a serem passados</param>
        /// <param name="Destino">Coleção onde os dados devem ser passados</param>
        private void CopyResultados(List<s_PicosVales> Origem, List<s_PicosVales> Destino)
        {
            // Nothing happens when either list is null. Otherwise the destination is cleared and
            // refilled with clones, so an empty source leaves an empty destination.
            if (Origem != null && Destino != null)
            {
                Destino.Clear();
                for (int x = 0; x < Origem.Count; x++)
                {
                    Destino.Add(Origem[x].Clone());
                }
            }
        }

        /// <summary>
        /// Verifica se um determinado sinal interfere no calculo para rezetar o resultado
        /// </summary>
        /// <param name="NomeReferencia">Nome do sinal a ser pesquisado</param>
        /// <returns>Retorna se dede resetar ou não o resultado do calculo</returns>
        public override bool PrecisaResetar(string NomeReferencia)
        {
            // Returns true when either of the plot's ranges has a reference whose
            // ControleBase.Text equals the given name. Ranges that are missing or have no
            // reference add nothing.
            pltPicosVales Plot = (pltPicosVales)_Plotagem;

            bool Retorno = false;
            Retorno |= Plot._FaixaPico != null && Plot._FaixaPico.Referencia != null && Plot._FaixaPico.Referencia.ControleBase.Text == NomeReferencia;
            Retorno |= Plot._FaixaVale != null && Plot._FaixaVale.Referencia != null && Plot._FaixaVale.Referencia.ControleBase.Text == NomeReferencia;

            return Retorno;
        }

        public override void RecriarVinculos(clTreeNode Referencia)
        {
            // Registers the node for its links to be recreated only when it is configured and the
            // given node is its own reference signal.
            if (_NomeReferencia == Referencia.Text && _Configurado)
            {
                FormularioExperimento.AdicionarRecriarVinculos(this);
            }
        }

        public override void AtualizarPosicaoCamera(uint Index)
        {
            (_Plotagem as pltPicosVales).AtualizarCamera(Index);
        }
        
        /// <summary>
        /// Returns the index of the point nearest the camera on the selected signal, or 0 when no
        /// signal is selected.
        /// </summary>
        public override uint RetornarIndexCamera()
        {
            pltPicosVales Plot = _Plotagem as pltPicosVales;
            if (Plot.SinalSelecionado != null)
                return Plot.SinalSelecionado.RetornarIndexPontoMaisProximoCamera();
            return 0;
        }

        /// <summary>
        /// Reports the point count of the selected signal's memory segment. Nothing is raised when
        /// no signal is selected.
        /// </summary>
        public override void AtualizarTotalPontos()
        {
            pltPicosVales Plot = _Plotagem as pltPicosVales;

            if (Plot.SinalSelecionado != null)
                InvokeTotalDePontos(Plot.SinalSelecionado.TrechoMemoria.TotalPontos);
        }

        /// <summary>
        /// Destroy o objeto atual
        /// </summary>
        public override void Dispose()
        {
            (_Plotagem as pltPicosVales).GraficoChanged -= new frmExperimento.ParametrosIntGeralHandler(InvokeGraficoChanged);
            // Removing a new delegate for the same target and method detaches the handler added in
            // the constructor. Each result list is then emptied from the front, with every point
            // disposed, before the lists, range copies and channel list are released. The base
            // Dispose runs last.
            while (_Picos.Count > 0)
            {
                s_PicosVales Pico = _Picos[0];
                _Picos.RemoveAt(0);
                Pico.Dispose();
                Pico = null;
            }
            while (_Vales.Count > 0)
            {
                s_PicosVales Vale = _Vales[0];
                _Vales.RemoveAt(0);
                Vale.Dispose();
                Vale = null;
            }
            while (_Medias.Count > 0)
            {
                s_PicosVales Media = _Medias[0];
                _Medias.RemoveAt(0);
                Media.Dispose();
                Media = null;
            }
            while (_FreqPicos.Count > 0)
            {
                s_PicosVales FPicos = _FreqPicos[0];
                _FreqPicos.RemoveAt(0);
                FPicos.Dispose();
                FPicos = null;
            }
            while (_FreqVales.Count > 0)
            {
                s_PicosVales FVales = _FreqVales[0];
                _FreqVales.RemoveAt(0);
                FVales.Dispose();
                FVales = null;
            }
            _Picos = null;
            _Vales = null;
            _Medias = null;
            _FreqPicos = null;
            _FreqVales = null;
            if (_FaixaPico != null)
                _FaixaPico.Dispose();
            _FaixaPico = null;
            if (_FaixaVale != null)
                _FaixaVale.Dispose();
            _FaixaVale = null;

            _CanaisMemoria.Clear();
            _CanaisMemoria = null;

            base.Dispose();
        }

        #region Evento Grafico Alterado
        /// <summary>
        /// Evento a ser usado para avisar que o calculo sofreu alteração e necessita ser atualizado no grafico geral
        /// </summary>
        public event frmExperimento.ParametrosIntGeralHandler GraficoChanged;
        /// <summary>
        /// Invoca o evento para passar a referencia para os controles que o usarem.
        /// </summary>
        /// <param name="Index">Index do grafico alterado</param>
        private void InvokeGraficoChanged(int Index)
        {
            // Raises GraficoChanged with the plot's index when there are subscribers. Exceptions
            // thrown by handlers are caught here and do not reach the plot.
            try
            {
                if (GraficoChanged != null)
                    GraficoChanged(Index);
            }
            catch { }
        }
        #endregion

        #region IPlotarGeral
        /// <summary>
        /// Retorna os Canais que foram usados para ser calculados
        /// </summary>
        public List<int> Canal
        {
            // Returns the stored list itself, so changes by callers affect this node's channel
            // mapping.
            get { return _CanaisMemoria; }
        }

        /// <summary>
        /// Retorna o objeto de plotagem do calculo
        /// </summary>
        public CALTETEC.Classes.Plotagem.ClasseBase Plotagem
        {
            // Exposes the same plot object this node configures, not a copy.
            get { return _Plotagem; }
        }

        /// <summary>
        /// Retorna o canal que está selecinado no grafico
        /// </summary>
        public int CanalSelecionado
        {
            // Maps the plot's selected position to its channel number. For example, SelectedIndex
            // 2 gives channel 3. The selected index must fall within the channel list.
            get { return _CanaisMemoria[SelectedIndex]; }
        }

        /// <summary>
        /// Retorna um sinal pelo Index
        /// </summary>
        /// <param name="Index">Index do Sinal</param>
        /// <returns>Retorna o sinal caso exista, caso contrário retorna null</returns>
        public pltSinal RetornarSinal(int Index)
        {
            // Returns null for an index at or beyond the number of signals.
            pltPicosVales Plot = (pltPicosVales)_Plotagem;
            if (Index < Plot.Sinais.Count)
            {
                return Plot.Sinais[Index];
            }
            else 
                return null;
        }

        /// <summary>
        /// Retorna o sinal pelo canal
        /// </summary>
        /// <param name="Canal">Canal a ser BuscadoSinalPeloCanal</param>
        /// <returns>Retorna o sinal caso ache</returns>
        public pltSinal RetornarSinalPeloCanal(int Canal)
        {
            // Searches _CanaisMemoria for the channel and returns the signal at the same position.
            // Because channels are stored as position + 1, channel 2 gives Sinais[1], and a
            // channel such as 0 gives null.
            pltPicosVales Plot = (pltPicosVales)_Plotagem;
            for(int a = 0; a<_CanaisMemoria.Count; a++)
            {
                if (_CanaisMemoria[a] == Canal)
                    return Plot.Sinais[a];
            }
            return null;
        }

        /// <summary>
        /// Seleciona um grafico de acordo com o Index
        /// </summary>
        /// <param name="Index">Index do Grafico a ser selecionado</param>
        public void SelecionarGrafico(int Index)
        {
            // Selects only an existing index that is not already selected, so repeated calls for
            // the current signal do nothing.
            pltPicosVales Plot = (pltPicosVales)_Plotagem;
            if (Index < Plot.Sinais.Count && Index != Plot.SelectedIndex)
            {
                Plot.SelecionarSinal(Index);
            }
        }

        /// <summary>
        /// Retora o index do sinal selecionado
        /// </summary>
        public int SelectedIndex
        {
            get { return (_Plotagem as pltPicosVales).SelectedIndex; }
        }

        /// <summary>
        /// Retorna o Index do sinal pesquisado
        /// </summary>
        /// <param name="Sinal">Sinal a ser pesquisado</param>
        /// <returns>Retorna o Index caso ache, ou -1 caso não ache</returns>
        public int RetornarIndexSinal(CALTETEC.Classes.Calculos.Basicos.Experimento.pltSinal Sinal)
        {
            // Compares signals by reference and returns the first match, or -1.
            pltPicosVales Plot = (pltPicosVales)_Plotagem;
            for (int x = 0; x < Plot.Sinais.Count; x++)
            {
                if (Plot.Sinais[x] == Sinal)
                    return x;
            }

            return -1;
        }
        #endregion

        #region Classes
        /// <summary>
        /// Estrutura de dados dos picos e vales
        /// </summary>
        internal class s_PicosVales : IDisposable
        {

            /// <summary>
            /// Holds one marker. Ponto's X is the time and its Y is the value, and the Tempo and
            /// Valor properties read them back. PlotarPonto holds the four corners of the small
            /// quad drawn around the marker.
            /// </summary>
            public VertexPositionColor Ponto; // Ponto a ser plotado no Grafico
            /// <summary>
            /// GerarArea fills these corners in the order upper-left, upper-right, lower-left,
            /// lower-right. For example, Ponto (10, 2) with VariacaoX 0.5 and VariacaoY 0.1 gives
            /// (9.5, 2.1), (10.5, 2.1), (9.5, 1.9) and (10.5, 1.9).
            /// </summary>
            public VertexPositionColor[] PlotarPonto = new VertexPositionColor[4]; // Área a ser plotada no Grafico
            /// <summary>
            /// Saved and restored with the point and carried over by Clone.
            /// </summary>
            public bool Excluido;
            public Int32 IndexTrecho;
            public Single Deslocar;
            /// <summary>
            /// Only the parameterless constructor uses this color, to tint the four corners.
            /// </summary>
            Color Cor = Color.Red;
            public s_PicosVales()
            {
                PlotarPonto[0] = new VertexPositionColor(new Vector3(0, 0, 0), Cor);
                PlotarPonto[1] = new VertexPositionColor(new Vector3(0, 0, 0), Cor);
                PlotarPonto[2] = new VertexPositionColor(new Vector3(0, 0, 0), Cor);
                PlotarPonto[3] = new VertexPositionColor(new Vector3(0, 0, 0), Cor);
            }
            /// <summary>
            /// Takes only the X and Y of the given vertex. Its Z and color are not copied into the
            /// new point.
            /// </summary>
            public s_PicosVales(VertexPositionColor Ponto, Int32 IndexTrecho)
                : this(Ponto.Position.X, Ponto.Position.Y, IndexTrecho)
            {

            }
            /// <summary>
            /// Chains to the parameterless constructor first, so the corner array exists before the
            /// position is set.
            /// </summary>
            public s_PicosVales(Single Tempo, Single Valor,Int32 IndexTrecho)
                :this()
            {
                Ponto.Position.X = Tempo;
                Ponto.Position.Y = Valor;
                this.IndexTrecho = IndexTrecho;
            }
            
            public Single Tempo { get { return Ponto.Position.X; } }
            public Single Valor { get { return Ponto.Position.Y; } }

            /// <summary>
            /// Determina a área que deve ser plotada
            /// </summary>
            /// <param name="VariacaoX">Variação em X a ser somada ao ponto</param>
            /// <param name="VariacaoY">Variação em Y a ser somada ao ponto</param>
            public void GerarArea(Single VariacaoX, Single VariacaoY)
            {
                PlotarPonto[0].Position = new Vector3(Ponto.Position.X - VariacaoX, Ponto.Position.Y + VariacaoY, 0);
                PlotarPonto[1].Position = new Vector3(Ponto.Position.X + VariacaoX, Ponto.Position.Y + VariacaoY, 0);
                PlotarPonto[2].Position = new Vector3(Ponto.Position.X - VariacaoX, Ponto.Position.Y - VariacaoY, 0);
                PlotarPonto[3].Position = new Vector3(Ponto.Position.X + VariacaoX, Ponto.Position.Y - VariacaoY, 0);
            }

            /// <summary>
            /// Copies the position, IndexTrecho and Excluido. The clone gets a fresh corner array
            /// at the origin and Deslocar stays 0, so its area has to be generated again.
            /// </summary>
            public s_PicosVales Clone()
            {
                s_PicosVales Retorno = new s_PicosVales(Ponto, IndexTrecho);
                Retorno.Excluido = Excluido;
                return Retorno;
            }

            /// <summary>
            /// Only drops the reference to the corner array. The point's other fields stay
            /// readable.
            /// </summary>
            public void Dispose()
            {

                PlotarPonto = null;

            }
        }

        /// <summary>
        /// Carries the state between Salvar or SalvarExpress and Salvando. Each field mirrors one
        /// instance field, and the result lists are already encoded as XML strings.
        /// </summary>
        private class clDados
        {
            public String Nome;
            public Boolean Configurado;
            public String NomeReferencia;
            public Int32 CanalReferencia;
            public String Picos;
            public String Vales;
            public String Medias;
            public String FreqPicos;
            public String FreqVales;
            public Boolean CalcFreqPico;
            public Boolean CalcFreqVale;
            public Boolean CalcPico;
            public Boolean CalcVale;
            public Boolean CalcMedia;
            public String FaixaPicoRef;
            public String FaixaValeRef;
            public e_TipoMedia TipoMedia;
            public e_UnidadeFrequencia UnidadeFrequencia;
            public Boolean FaixaAutomatica;
            public decimal FrequenciaFaixa;
            public bool UnidadeFaixaHz;
        }
        #endregion
    }
}
