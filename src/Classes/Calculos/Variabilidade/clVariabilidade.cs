using System;
using System.Data;
using System.Reflection;
using System.ComponentModel;
using System.IO;
using System.Collections.Generic;
using System.Windows.Forms;
using CALTETEC.Classes.Calculos;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Constantes.Erros;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Classes.Plotagem;
using static CALTETEC.Constantes.Enumeracoes;
using CALTETEC.Formularios;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Interfaces;
using CALTETEC.Constantes;

namespace CALTETEC.Classes.Calculos.Variabilidade
{
    /// <summary>
    /// Tree node entry for the variability calculation. It holds the reference signal name and
    /// channel, its plot object, and persistence. Several of its interface members return fixed
    /// values.
    /// </summary>
    class clVariabilidade : CALTETEC.Classes.Calculos.clTreeNode, CALTETEC.Interfaces.IResultado, CALTETEC.Interfaces.ICalculo, CALTETEC.Interfaces.ISinal
    {
        #region Armazenamento de variaveis
        #region Eventos...
        /// <summary>
        /// The event uses frmExperimento's delegate type so the experiment form can subscribe with
        /// its own handlers.
        /// </summary>
        public event frmExperimento.ParametrosIntGeralHandler GraficoChanged;
        #endregion
        #region Classes adicionais...
        /// <summary>
        /// Armazena as drogas testadas
        /// </summary>
        public class clDrogas : INotifyPropertyChanged
        {
            #region Eventos...
            public event PropertyChangedEventHandler PropertyChanged;
            #endregion

            /// <summary>
            /// Define o construtor dad classe
            /// </summary>
            public clDrogas()
            {
                // A new drug entry starts as used, not manual, with an empty description and zero
                // concentration and time.
                Usar = true;
                Manual = false;
                Descricao = "";
                Concentracao = 0;
                Tempo = 0;
            }
            #region Propriedades...
            /// <summary>
            /// Armazena o nome da droga
            /// </summary>
            private string _Descricao;
            /// <summary>
            /// Armazena o nome da droga
            /// </summary>
            public string Descricao
            {
                get {return _Descricao;}
                set
                {
                    // Verifica se o valor nulo
                    if (value != null)
                    {
                        // A null description is ignored. The previous value stays and no change
                        // notification is raised.
                        _Descricao = value; // Armazena o valor
                        NotifyPropertyChanged("Descricao"); // Informa que a variável foi alterada
                    }
                }
            }

            /// <summary>
            /// Armazena o valor da concentração utilizada
            /// </summary>
            private float _Concentracao;
            /// <summary>
            /// Armazena o valor da concentração utilizada
            /// </summary>
            public float Concentracao
            {
                get {return _Concentracao;}
                set
                {
                    _Concentracao = value; // Armazena o valor
                    NotifyPropertyChanged("Concentracao"); // Informa que a variável foi alterada
                }
            }
            /// <summary>
            /// Armazena o tempo da primeira amostra da presença da droga
            /// </summary>
            private float _Tempo;
            /// <summary>
            /// Armazena o tempo da primeira amostra da presença da droga
            /// </summary>
            public float Tempo
            {
                get {return _Tempo;}
                set
                {
                    _Tempo = value; // Armazena o valor
                    NotifyPropertyChanged("Tempo"); // Informa que a variável foi alterada
                }
            }
            /// <summary>
            /// Indica se doi marcado manualmente
            /// </summary>
            private bool _Manual;
            /// <summary>
            /// Indica se doi marcado manualmente
            /// </summary>
            public bool Manual
            {
                get { return _Manual; }
                set
                {
                    _Manual = value;
                    NotifyPropertyChanged("Manual"); // Informa que a variável foi alterada
                }
            }
            /// <summary>
            /// Indica se a droga será utilizada
            /// </summary>
            private bool _Usar;
            /// <summary>
            /// Indica se a droga será utilizada
            /// </summary>
            public bool Usar
            {
                get { return _Usar; }
                set
                {
                    _Usar = value;
                    NotifyPropertyChanged("Usar"); // Informa que a variável foi alterada
                }
            }
            #endregion
            /// <summary>
            /// Invoca eventos alterados
            /// </summary>
            /// <param name="name">Nome da propriedade alterada</param>
            private void NotifyPropertyChanged(String name)
            {
                // Verifica se existe o evento
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(name)); // Invoca o evento
                }
            }
            /// <summary>
            /// Copia os dados para a classe desejada
            /// </summary>
            /// <param name="Droga">Classe a receber os dados</param>
            public void CopyTo(clVariabilidade.clDrogas Droga)
            {
                // Copying goes through the target's properties, so the target raises
                // PropertyChanged once for each field.
                Droga.Usar = _Usar;
                Droga.Descricao = _Descricao;
                Droga.Concentracao = _Concentracao;
                Droga.Tempo = _Tempo;
                Droga.Manual = _Manual;
                
            }
            /// <summary>
            /// Clona a classe atual
            /// </summary>
            /// <returns>Nova classe clonada</returns>
            public clVariabilidade.clDrogas Clone()
            {
                // The clone is a new instance, so subscribers of the original's PropertyChanged
                // are not carried over.
                clVariabilidade.clDrogas Res = new clDrogas();

                CopyTo(Res);


                return Res;
            }

            /// <summary>
            /// Exporta os dados de salvamento para o dataset
            /// </summary>
            /// <param name="Tabela">Dataset a receber os dados</param>
            public void Salvar(DataSet Tabela)
            {
                // The values are stored as scaled integers. Concentration is multiplied by 100
                // (2.5 gives 250) and time by 1000 (1.234 gives 1234), then rounded by Convert.
                // Values that do not fit throw OverflowException. The argument order must match
                // the columns of the first table in the given DataSet.
                Tabela.Tables[0].Rows.Add(_Usar.ToString(),
                                          _Descricao,
                                          System.Convert.ToInt32(_Concentracao * 100),
                                          System.Convert.ToInt64(_Tempo * 1000),
                                          _Manual.ToString());
            }

        }
        /// <summary>
        /// Classe para acesso mais rápido as configurações da contração
        /// </summary>
        private class clDados
        {
            /// <summary>
            /// Nome do objeto
            /// </summary>
            public string Nome;
            /// <summary>
            /// Indica se a configuração foi confirmada
            /// </summary>
            public bool Configurado;
            /// <summary>
            /// Armazena o canal de referencia
            /// </summary>
            public int CanalReferencia;
            /// <summary>
            /// Armazena o nome de referencia
            /// </summary>
            public string NomeReferencia;
            /// <summary>
            /// Tipo de contração
            /// </summary>
            public clVariabilidade.e_TiposContracao TipoContracao;
            /// <summary>
            /// Indica se a contração será calculada
            /// </summary>
            public bool CalcularContracao;
            /// <summary>
            /// Indica se foi usado uma curva por trecho
            /// </summary>
            public bool UmaCurvaPorTrecho;
            /// <summary>
            /// Armazena o nome de referencia para a curva de controle
            /// </summary>
            public string NomeReferenciaCurvaControle;
            /// <summary>
            /// Armazena o canal de referencia pra curva de controle
            /// </summary>
            public int CanalReferenciaCurvaControle;
            /// <summary>
            /// Indica se usa a linha basal para base de cálculo 
            /// </summary>
            public bool UsarLinhaBasal;
            /// <summary>
            /// Armazena a linhas basais extraidas
            /// </summary>
            public string LinhaBasal;
            /// <summary>
            /// Armazena os resultados dos calculos
            /// </summary>
            public string Resultados;
            /// <summary>
            /// Configura o tamanho da curva
            /// </summary>
            public int ComprimentoCurva;
            /// <summary>
            /// Configura a suavização da curva
            /// </summary>
            public int SuavizacaoCurva;
            #region Construtores
            /// <summary>
            /// Configuração inicial do sistema
            /// </summary>
            public clDados()
            {
            }
            #endregion
        }
        #endregion
        #region Enumerações adicionais...
        /// <summary>
        /// Indica os tipos de contração
        /// </summary>
        internal enum e_TiposContracao
        {
            /// <summary>
            /// The numeric values are what Salvando writes, so they must not be renumbered.
            /// </summary>
            Maxima = 0,
            Relativa = 1,
        }
        #endregion
        #region Variaveis...
        /// <summary>
        /// Armazena os resultados para mostrar no grid
        /// </summary>
        private string _Resultados;
        /// <summary>
        /// Armazena o nome padrão utilizado
        /// </summary>
        private string _NomePadrao = NomePadrao();
        #endregion
        #endregion

        /// <summary>
        /// Inicializa a classe
        /// </summary>
        public clVariabilidade()
            : base("", null, null, e_TipoCalculo.Contracao)
        {
            // The plot object receives this instance, and _Plotagem and _pltVariabilidade refer to
            // the same object.
            _pltVariabilidade = new pltVariabilidade(this);
            _Plotagem = _pltVariabilidade;
            _Principal = true; // O objeto é principal
        }
        /// <summary>
        /// Inicializa a classe
        /// </summary>
        public clVariabilidade(string Texto, frmPrincipal FormularioPrincipal, CALTETEC.Formularios.Experimento.frmExperimento FormularioExperimento)
            : base(Texto, FormularioPrincipal, FormularioExperimento, e_TipoCalculo.Contracao)
        {
            // This does the same setup as the parameterless constructor, but with the form
            // references passed to the base.
            _pltVariabilidade = new pltVariabilidade(this);
            _Plotagem = _pltVariabilidade;
            _Principal = true; // O objeto é principal
        }
        #region Funções herdadas da classe TreeNode
        /// <summary>
        /// Retorna o nome padrão do objeto
        /// </summary>
        public override string GetNomePadrao()
        {
            return _NomePadrao; // COmo _NomePadrao é privado deve ser usado o varias vezes
        }
        /// <summary>
        /// Retorna o nome padrão de produção do objeto
        /// </summary>
        /// <returns>Nome padrão de produção do objeto</returns>
        public static string NomePadrao()
        {
            return (CALTETEC.Constantes.Idiomas.Idiomas.RetornaMensagem("forcacontracao", typeof(NomesCalculos)));
        }
        /// <summary>
        /// Retorna o icone da classe
        /// </summary>
        /// <returns>Retorna o icone da classe</returns>
        public override System.Drawing.Image GetIcone()
        {
            return Properties.Resources.contracao;
        }
        #endregion
        #region Configurações na tela...
        #region Mostrar/esconder...
        /// <summary>
        /// Mostar as configurações do objeto
        /// </summary>
        internal override void MostrarConfiguracoes()
        {
        }
        /// <summary>
        /// Esconder as configurações do objeto
        /// </summary>
        /// <param name="Cancelado">indica se configuração foi cancelada  ou não</param>
        protected override void EsconderConfiguracoes(bool Cancelado)
        {
            // The plot leaves configuring mode before the base hides the configuration, so it is
            // no longer configuring when the base runs.
            _pltVariabilidade.Configurando = false;
            base.EsconderConfiguracoes(Cancelado);
        }
        #endregion
        #region Validando...
        /// <summary>
        /// Validação do usuário
        /// </summary>
        protected override e_AcaoValidar Validando()
        {
            // The base fills _Erros. Anything other than c_Erro is treated as a validation error.
            base.Validando(); // Executa procedimentos da classe principal

            // Verifica se ocorreram erros
            if (_Erros != c_Erro)
            {
                // armazena o erro na varivel
                _Erros = _Erros + "\r\n " + Idiomas.RetornaMensagem("corrigirerro", typeof(Gerais));

                // Verifica se o usuário quer alterar os dados
                if (MessageBox.Show(_Erros, Idiomas.RetornaMensagem("erro", typeof(Gerais)), MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                {
                    // Yes sends the user back to the configuration screen without changing the
                    // status.
                    return e_AcaoValidar.Alterar; // Volta para tela
                }
                else
                {
                    // No keeps the erroneous configuration: the status becomes Erro and listeners
                    // are told validation finished.
                    AtualizarEstatus(e_EstatusCalculo.Erro); // Informa que está com erro
                    InvokeValidado(); // Invoca o evento

                    return e_AcaoValidar.Cancelar; // Aceita o erro do usuário
                }
            }
            else
            {
                AtualizarEstatus(e_EstatusCalculo.OK); // Informa que está sem erro
                // The entry counts as configured only on this path. Recalcular requires
                // _Configurado.
                _Configurado = true; //Informa que o parametro foi configurado corretamente
                return e_AcaoValidar.Validado; // Chama os próximos procedimentos de validação
            }
        }
        #endregion
        /// <summary>
        /// Cancela as funções
        /// </summary>
        protected override void Cancelando()
        {
            // Reloading the plot is queued on the experiment form rather than called directly, and
            // it is queued before the base cancel runs.
            FormularioExperimento.AdicionarAcaoSincrona(new frmExperimento.UsoGeralHandler(CarregarParaPlotagem));
            base.Cancelando();
        }
        /// <summary>
        /// Informa se o objeto quer que seja refeito a analise pelo evento ParametrosGeral
        /// </summary>
        /// <returns>True para quando o objeto quer que seja refeito a análise</returns>
        public override bool PrecisaResetar(string NomeReferencia)
        {
            // A reset is requested when the given name matches either the plot reference's base
            // control or this node's own text.
            return (((pltVariabilidade)_Plotagem).Referencia.PlotagemExperimento.ControleBase.Nome == NomeReferencia || this.Text == NomeReferencia);
        }
        #endregion
        #region Salvar/carregar...
        #region Salvar...
        /// <summary>
        /// Convert as informações do objeto para string criptografadas
        /// </summary>
        /// <returns>Informações criptografas do objeto atual</returns>
        internal override string Salvar()
        {
            // Passa os dados do objeto atual para a classe dados para fácil acesso 
            string Resultado = "";
            clDados DadosSalvar = new clDados();
            DadosSalvar.Nome = this.Text;
            DadosSalvar.NomeReferencia = _NomeReferencia;
            DadosSalvar.CanalReferencia = _CanalReferencia;
            // A full save keeps the current configured flag.
            DadosSalvar.Configurado = _Configurado;

            // Fields not set here keep their defaults: null strings, 0, false and Maxima.
            Resultado = Salvando(DadosSalvar);
            DadosSalvar = null;

            return Resultado;
        }
        /// <summary>
        /// Salva as condições mínimas para salvar as informações do objeto
        /// </summary>
        /// <returns>Informações do objeto com as condições mínimas</returns>
        internal override string SalvarExpress()
        {

            // Passa os dados do objeto atual para a classe dados para fácil acesso 
            string Resultado = "";
            clDados DadosSalvar = new clDados();
            DadosSalvar.Nome = this.Text;
            DadosSalvar.NomeReferencia = _NomeReferencia;
            DadosSalvar.CanalReferencia = _CanalReferencia;
            // The express save always writes configured as false, so an entry loaded from it is
            // not recalculated until it is validated again.
            DadosSalvar.Configurado = false; // Informa que não está configurado

            Resultado = Salvando(DadosSalvar);
            DadosSalvar = null;

            return Resultado;
        }
        /// <summary>
        /// Salva o objeto de acordo com o qual foi passado na variavel
        /// </summary>
        /// <param name="Dados">Dados para tranformar em string</param>
        /// <returns>String com todos os dados criptografados</returns>
        private string Salvando(clDados Dados)
        {
            // Declaração da variaveis
            DataSet TabelaSalvar = new DataSet();

            // Importa o schema XML
            TabelaSalvar.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.Forca.schContracao.xsd"));
            // The schema is read from an embedded resource, so its manifest name must match the
            // resource path exactly.
            string Resultado;

            // If adding the row fails, the exception is swallowed and the XML is written with no
            // rows. Carregar then finds zero rows and keeps the current values.
            try
            {
                // Cria a linha a ser salvada
                TabelaSalvar.Tables[0].Rows.Add(Dados.Nome,
                                                Dados.NomeReferencia,
                                                Dados.CanalReferencia,
                                                Dados.Configurado,
                                                Convert.ToInt32(Dados.TipoContracao).ToString(),
                                                Dados.CalcularContracao,
                                                Dados.CanalReferenciaCurvaControle,
                                                Dados.LinhaBasal,
                                                Dados.NomeReferenciaCurvaControle,
                                                Dados.UmaCurvaPorTrecho,
                                                Dados.UsarLinhaBasal,
                                                Dados.Resultados,
                                                Dados.ComprimentoCurva,
                                                Dados.SuavizacaoCurva);
            }
            catch (Exception)
            {
            }
            // Converte para string e posteriormente codifica a mesma
            Resultado = Criptografia.Criptografia.ConverterByteEmString(Criptografia.Criptografia.Encode().GetBytes("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" + TabelaSalvar.GetXml()));
            TabelaSalvar.Dispose();
            TabelaSalvar = null;

            return Resultado;

        }
        #endregion
        #region Carregar...
        /// <summary>
        /// Carrega os dados salvos para o objeto
        /// </summary>
        /// <param name="Dados">String criptografada com as informações do objeto</param>
        internal override void Carregar(String Dados)
        {
            // Decodificao texto recebido
            byte[] ValoresBytes = Criptografia.Criptografia.ConverterStringEmBytes(Dados);
            MemoryStream MemoriaTexto = new MemoryStream(ValoresBytes);
            DataSet TabelaCarregar = new DataSet();
            //Carrega o arquivo XML para o banco de dados
            TabelaCarregar.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.Forca.schContracao.xsd"));
            // The schema is loaded before the data, so column types come from the schema and not
            // from the XML.
            TabelaCarregar.ReadXml(MemoriaTexto);
            // Verifica se exitem linhas para carregar
            if (TabelaCarregar.Tables[0].Rows.Count > 0)
            {
                object Teste;
                // Verifica se existe o campo nome
                if (ExisteColuna(TabelaCarregar, "nome"))
                {
                    // Each field is read only when its column exists, so data saved with fewer
                    // columns still loads the fields it has.
                    Teste = TabelaCarregar.Tables[0].Rows[0]["nome"];
                    if (Teste != null)
                    {
                        SetNome(Teste.ToString()); // Exporta o nome do objeto
                    }
                }
                // Verifica se existe o campo nome de referencia
                if (ExisteColuna(TabelaCarregar, "nomereferencia"))
                {
                    Teste = TabelaCarregar.Tables[0].Rows[0]["nomereferencia"];
                    if (Teste != null)
                    {
                        _NomeReferencia = Teste.ToString();
                    }
                }
                // Verifica se existe o campo canal de referencia
                if (ExisteColuna(TabelaCarregar, "canalreferencia"))
                {
                    Teste = TabelaCarregar.Tables[0].Rows[0]["canalreferencia"];
                    if (Teste != null)
                    {
                        // The channel is stored as an integer column, and Convert turns the cell
                        // back into int.
                        _CanalReferencia = Convert.ToInt32(Teste);
                    }
                }
                // Verifica se a configuração foi confirmada
                if (ExisteColuna(TabelaCarregar, "configurado"))
                {
                    Teste = TabelaCarregar.Tables[0].Rows[0]["configurado"];
                    if (Teste != null)
                    {
                        // The configured flag read here decides whether Recalcular will act on
                        // this entry.
                        _Configurado = Convert.ToBoolean(Teste);
                    }
                }
                
            }
            // Libera os recursos
            TabelaCarregar.Dispose();
            TabelaCarregar = null;
            // The stream is closed only after ReadXml has consumed it.
            MemoriaTexto.Close();
            MemoriaTexto.Dispose();
            MemoriaTexto = null;
            // The plot reload and error check always run, even when the data had no rows.
            CarregarParaPlotagem();
            VerificarErros();
        }
        #endregion
        #endregion
        #region Funções para o grafico...
        private void CarregarParaPlotagem()
        {
        }
        #endregion

        /// <summary>
        /// Funções quando o objeto estiver sendo excluido do sistema
        /// </summary>
        public override void Excluir()
        {
        }
        #region Funções para audição de erros...
        /// <summary>
        /// Rotina para gerar os erros na master page e definir os erros a serem ignorado vide validação
        /// </summary>
        public override bool VerificarErros()
        {
            bool Erro = false; // iniciar como false
            // Errors found by the base also count, so this override can only add errors, never
            // clear them.
            Erro = base.VerificarErros(); // Verifica possíveis erros na classe principal

            // The reference is looked up by name among the tree's root nodes.
            TreeNode Node = SelecionarNode(this.TreeView.Nodes, _NomeReferencia); // Verifica se a referencia existe
            // Verifica o possível erro de não ter um canal como referencia 
            if (_NomeReferencia == "")
            {
                // An empty reference name gives HxA00003 and takes precedence. A name with no
                // matching node gives HxA00001.
                DadosErro ErroGravar = new DadosErro(this.Nome, "HxA00003"); // Cria variável de erro

                _DadosErros.Add(ErroGravar); // Adiciona o erro na lista de erros 
                Erro = true; // Informa que possui erros
            }
            else if (Node == null)
            {
                DadosErro ErroGravar = new DadosErro(this.Nome, "HxA00001"); // Cria variável de erro

                _DadosErros.Add(ErroGravar); // Adiciona o erro na lista de erros 
                Erro = true; // Informa que possui erros
            }
            // Verifica se ocorreu algum erro
            if (Erro)
            {
                AtualizarEstatus(e_EstatusCalculo.Erro); // Informa o estatus alterado
                // Plotting follows the error state: off with errors, on without.
                _Plotar = false;
            }
            else
            {
                AtualizarEstatus(e_EstatusCalculo.OK); // Informa o estatus alterado
                _Plotar = true;
            }

            return Erro; // Retorna o valor do erro
        }
        #endregion
        #region Referentes ao gráfico...
        /// <summary>
        /// Armazena o objeto de plotagem
        /// </summary>
        pltVariabilidade _pltVariabilidade;
        /// <summary>
        /// Posiciona a camera para o valor desejado
        /// </summary>
        /// <param name="Index">Index desejada</param>
        public override void AtualizarPosicaoCamera(uint Index)
        {
            // The cast is checked so the camera call is skipped when the plot object is another
            // type or null.
            if (_Plotagem as pltVariabilidade != null)
            {
                ((pltVariabilidade)_Plotagem).PosicionarCamera(Index); // Atualiza a camera do gráfico
            }
        }
        /// <summary>
        /// Retorna a atualização da camera
        /// </summary>
        /// <returns>Ponto da camera do grafico</returns>
        public override uint RetornarIndexCamera()
        {
            try
            {
                if (_Plotagem as pltVariabilidade != null)
                {
                    // Any exception from the plot is swallowed, and the index falls back to 0.
                    return ((pltVariabilidade)_Plotagem).RetornarIndexCamera(); // Atualiza a camera do gráfico
                }
            }
            catch (Exception)
            {
            }
            // 0 is returned when there is no matching plot object or the call failed.
            return 0;

        }
        /// <summary>
        /// Atualiza os dados do grafico para plotagem
        /// </summary>
        public override void AtualizarTotalPontos()
        {
            ((pltVariabilidade)_Plotagem).AtualizarTotalPontos();
        }
        #endregion
        #region Funções para exportação...

        #region Variaveis...
        #endregion
        #region Métodos de exportação...
        /// <summary>
        /// Busca os resultados para exportar
        /// </summary>
        /// <param name="LVResultado">Listview a ser usado para analise</param>
        public void BuscarResultados(ListView LVResultado)
        {
            // The parameterless overload always clears the list first.
            BuscarResultados(LVResultado, true); // A variavel é true, para o procedimento apagar o que tem no listview antes de adicionar
        }
        /// <summary>
        /// Busca os resultados para exportar
        /// </summary>
        /// <param name="LVResultado">Listview a ser usado para analise</param>
        /// <param name="Limpar">Indica se o procedimento deve limpar o listview antes de adicionar os resultados</param>
        public void BuscarResultados(ListView LVResultado, bool Limpar)
        {
            // Verifica se é para limpar o listview
            if (Limpar)
            {
                // Clear also removes the ListView's columns, not just its items.
                LVResultado.Clear(); // Limpa o listview
            }

        }

        /// <summary>
        /// Exporta os dados para o excel
        /// </summary>
        /// <param name="LVResultado">Listview para retirar os dados</param>
        /// <returns>Retorna quantas linhas foram gravadas</returns>
        public int ExportarExcel(ListView LVResultado)
        {
            // Starts writing at row 0.
            return ExportarExcel(LVResultado, 0); // Inicia na linha "0" para o listview

        }
        /// <summary>
        /// Exporta os dados para o excel
        /// </summary>
        /// <param name="LVResultado">Listview para retirar os dados</param>
        /// <param name="LinhaInicial">Qual a linha inicial para gravar os valores</param>
        /// <returns>Retorna quantas linhas foram gravadas</returns>
        public int ExportarExcel(ListView LVResultado, int LinhaInicial)
        {
            // Always reports zero rows written.
            return 0;
        }
        #region Proprieddaes...
        #endregion
        #endregion

        #endregion
        /// <summary>
        /// Efetua o cálculo
        /// </summary>
        public void Calcular()
        {
        }
        /// <summary>
        /// Recalucla as informações do objeto
        /// </summary>
        /// <param name="Referencia">Nome da referencia a ser feito de recalculo</param>
        public void Recalcular(string Referencia)
        {
            // Cria as variaveis necessárias
            bool Recalcular = false;
            pltVariabilidade ObjPlotagem = _Plotagem as pltVariabilidade;
            // Verifica se a referencia do objeto é o evento executado
            if (_NomeReferencia == Referencia  && _Configurado)
            {
                // Efetua buscaa da referencia
                TreeNode Node = SelecionarNode(this.TreeView.Nodes, _NomeReferencia); // Busca o node com o nome  desejado
                
                // Verifica se encontrou a referencia
                if (Node != null)
                {
                    // The channel is set before the reference so the plot uses it when the
                    // reference is applied.
                    ObjPlotagem.CanalSelecionado = _CanalReferencia;
                    ObjPlotagem.SetReferencia((clTreeNode)Node);
                    // A recalculation happens only when the changed reference is this entry's, the
                    // entry is configured, and its node still exists.
                    Recalcular = true; // Informa que é necessário recalcular
                }
            }
            // Verifica se é necessário recalcular
            if (Recalcular)
            {
                // The results are shown before the name is queued for the next recalculation step.
                FormularioExperimento.MostrarResultadoCalculos(Text); // Mostra o resultado dos cálculos
                FormularioExperimento.AdicionarRecalcular(Text); // Adiciona para ver o próximo se deve ser o recalcular
            }
        }

        #region Rotinas de plotagem...
        /// <summary>
        /// Configura para vincular os eventos do gráfico a este objeto
        /// </summary>
        internal override void VincularEventosMouse()
        {
            // The mouse hookup is delegated entirely to the plot object.
            _Plotagem.VincularEventosMouse(); // Executa o evento declarado na classe do eventos
        }
        /// <summary>
        /// Configura para desvincular os eventos do gráfico a este objeto
        /// </summary>
        internal override void DesvincularEventosMouse()
        {
            _Plotagem.DesvincularEventosMouse(); // Executa o evento declarado na classe do eventos
        }
        #endregion
        /// <summary>
        /// Executa as rotinas de dispose
        /// </summary>
        public override void Dispose()
        {
            // Mouse events are unhooked while the plot reference is still set, and only then is it
            // dropped and the base disposed.
            DesvincularEventosMouse();
            _pltVariabilidade = null;
            base.Dispose();
        }


        #region Rotinas populares...
        /// <summary>
        /// Retorna o controle de plotagem
        /// </summary>
        public ClasseBase Plotagem
        {
            // This exposes the same object as _pltVariabilidade, typed as the base class.
            get{return _Plotagem;}
        }
        #endregion
        #region Rotinas para interfaces...
        /// <summary>
        /// Retorna o canal do sinal na plotagem selecionada
        /// </summary>
        public int CanalSelecionado
        {
            // Always channel 0.
            get { return 0; }
        }
        /// <summary>
        /// Retorna o sinal de acordo com o index do grafico
        /// </summary>
        /// <param name="Index">Index do gráfico desejado</param>
        /// <returns>Sinal</returns>
        public pltSinal RetornarSinal(int Index)
        {
            // Always null, for any index.
            return null;
        }
        /// <summary>
        /// Retorna o sinal de acordo com o canal
        /// </summary>
        /// <param name="Canal">Index do gráfico desejado</param>
        /// <returns>Sinal</returns>
        public pltSinal RetornarSinalPeloCanal(int Canal)
        {
            // Always null, for any channel.
            return null;
        }
        /// <summary>
        /// Seleciona o index do sinal
        /// </summary>
        /// <param name="Index">Index desejado</param>
        public void SelecionarGrafico(int Index)
        {
        }
        
        /// <summary>
        /// Retorna o index selecionado
        /// </summary>
        public int SelectedIndex
        {
            // Always 0.
            get { return 0; }
        }
        /// <summary>
        /// Retorna o index através do sinal
        /// </summary>
        /// <returns></returns>
        public int RetornarIndexSinal(pltSinal Sinal)
        {
            // Always 0, whatever signal is passed.
            return 0;
        }

        /// <summary>
        /// Retorna a lista de canais plotados
        /// </summary>
        public List<int> Canal
        {
            // A new empty list is returned on each call, so adding to it changes nothing here.
            get { return new List<int>(); }
        }
        #endregion
    }
}
