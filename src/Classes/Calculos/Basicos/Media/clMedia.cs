using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Drawing;

using CALTETEC.Classes.Criptografia;
using CALTETEC.Constantes;
using CALTETEC.Constantes.Erros;
using static CALTETEC.Constantes.Enumeracoes;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Formularios;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Interfaces;
using CALTETEC.Properties;


namespace CALTETEC.Classes.Calculos.Basicos.Media
    {
    /// <summary>
    /// Classe que controla o cálculo da média.
    /// </summary>
    internal class clMedia : clTreeNode, IResultado, ICalculo
        {
        #region ENUM
        /// <summary>
        /// Tipos de cálculo de média.
        /// </summary>
        internal enum e_TiposMedia
            {
            /// <summary>
            /// Resetado
            /// </summary>
            Nenhum = 0,
            /// <summary>
            /// Sinal todo
            /// </summary>
            Total = 1,
            /// <summary>
            /// Seguimento tempo
            /// Início e fim em tempo
            /// </summary>
            SeguimentoTempo = 2,
            /// <summary>
            /// Seguimento pontos
            /// Inicio e fim em pontos
            /// </summary>
            SeguimentoPontos = 3,
            /// <summary>
            /// Avançado
            /// </summary>
            Avancado = 4,
            /// <summary>
            /// Trecho
            /// </summary>
            Trecho = 5
            }
        #endregion

        #region STRUCT
        /// <summary>
        /// Classe usada para salvar valores em memória.
        /// </summary>
        private class clDados
            {
            #region PUBLIC
            /// <summary>
            /// Nome do objeto
            /// </summary>
            public string Nome;
            /// <summary>
            /// Se está configurado
            /// </summary>
            public bool Configurado;
            /// <summary>
            /// Nome de referêcnia
            /// </summary>
            public string NomeReferencia;
            /// <summary>
            /// Canal de referência
            /// </summary>
            public int CanalReferencia;
            /// <summary>
            /// Valor em X de inicio
            /// </summary>
            public float Valor1;
            /// <summary>
            /// Valor final em X
            /// </summary>
            public float Valor2;
            /// <summary>
            /// Tipo do cálculo
            /// </summary>
            public e_TiposMedia TipoMedia;
            /// <summary>
            /// Guarda os valores em XML
            /// </summary>
            public string Valores;
            #endregion
            }
        #endregion

        #region ATRIBUTOS
        /// <summary>
        /// Plot object for this node. It holds the working copy of the results while the
        /// configuration panel is open.
        /// </summary>
        pltMedia _pltMedia;

        //Armazena os dados
        e_TiposMedia _TipoMedia;
        /// <summary>
        /// Committed results. They are kept apart from the plot's list and are only replaced by
        /// FinalizarConfiguracao, so cancelling an edit leaves them unchanged.
        /// </summary>
        List<pltMedia.cl_Resultados> _Valores;

        //Guarda os valores selecionados atuais
        float _Valor1;
        /// <summary>
        /// Start and end of the selected range, as set in the plot. They are saved multiplied by
        /// 1000 and truncated to an integer.
        /// </summary>
        float _Valor2;

        //Armazena o nome padrão
        string _NomePadrao = NomePadrao();
        #endregion

        #region CONTRUTORES
        /// <summary>
        /// Cria uma nova instancia de um cálculo de média.
        /// </summary>
        public clMedia()
            : base("",null, null, e_TipoCalculo.Media)
            {
            // The plot is created before the results list and registered as the base _Plotagem.
            // The casts to pltMedia elsewhere in this class depend on that.
            _pltMedia = new pltMedia(this);
            base._Plotagem = _pltMedia;

            _Valores = new List<pltMedia.cl_Resultados>();
            }

        /// <summary>
        /// Cria uma nova instancia de um cálculo de média.
        /// </summary>
        /// <param name="Texto">Texto do noh</param>
        /// <param name="FormularioPrincipal">Formulário principal</param>
        /// <param name="FormularioExperimento">Formulário do experimento</param>
        public clMedia(string Texto, frmPrincipal FormularioPrincipal, frmExperimento FormularioExperimento)
            : base(Texto, FormularioPrincipal, FormularioExperimento, e_TipoCalculo.Media)
            {
            _pltMedia = new pltMedia(this);
            base._Plotagem = _pltMedia;
            
            _Valores = new List<pltMedia.cl_Resultados>();
            }
        #endregion

        #region PROPRIEDADE
        /// <summary>
        /// Armazena os resultados.
        /// </summary>
        public List<float> Resultados { get { return _Valores.ConvertAll(v => v.Valor); } }

        /// <summary>
        /// Guarda o tipo da média.
        /// </summary>
        public e_TiposMedia TipoMedia { get { return _TipoMedia; } }

        /// <summary>
        /// Armazena os tempos do resultado.
        /// </summary>
        public List<float> Tempos { get { return _Valores.ConvertAll(v => v.Tempo); } }

        /// <summary>
        /// Armazena o índice do canal de referêcnia.
        /// </summary>
        public int CanalReferencia { get { return _CanalReferencia; } }
        #endregion

        #region FUNÇÕES ESTÁTICAS
        /// <summary>
        /// Pega o nome padrão do cálculo.
        /// </summary>
        /// <returns>
        /// Retorna uma string com o nome padrão do cálculo.
        /// </returns>
        public override string GetNomePadrao()
            {
            return _NomePadrao;
            }
        /// <summary>
        /// Retorna o nome padrão da forma estática.
        /// </summary>
        /// <returns>
        /// Retorna o nome padrão para a forma estática.
        /// </returns>
        public static string NomePadrao()
            {
            return Idiomas.RetornaMensagem("basicomedia", typeof(NomesCalculos));
            }

        /// <summary>
        /// Pega o ícone do cálculo.
        /// </summary>
        /// <returns>
        /// Retorna uma instância da imagem que será mostrada
        /// na àrvore do experimento.
        /// </returns>
        public override Image GetIcone()
            {
            return Resources.media;
            }
        #endregion

        #region ABSTRATAS
        /// <summary>
        /// Função que realiza a cinfiguração do nóh ou para-metros que ele executa.
        /// </summary>
        internal override void MostrarConfiguracoes()
            {
            //Cria uma nova instância do controle de configurações de acordo com o que está
            //setado para o abjeto
            ctrlMedia Configuracoes = new ctrlMedia(this.Text, this._FormularioPrincipal);
            // Configurando stays true while the saved settings are copied into the control. The
            // control can then tell these assignments apart from user edits.
            Configuracoes.Configurando = true;
            Configuracoes.ItemAnalise = this;

            // Reference and channel are restored once the node has been configured or has a saved
            // reference (an express save). A new node opens with the control's defaults.
            if (_Configurado || (_NomeReferencia != null && _NomeReferencia != ""))
                {
                Configuracoes.Referencia = _NomeReferencia;
                Configuracoes.Canal = _CanalReferencia;
                }

            Configuracoes.TipoMedia = _TipoMedia;
            Configuracoes.Valor1 = _Valor1;
            Configuracoes.Valor2 = _Valor2;

            Configuracoes.Configurando = false;
            
            // The mouse events must be bound before the panel is shown, so range selection on the
            // graph works as soon as it appears.
            VincularEventosMouse();
            this._Configuracoes = Configuracoes;
            base.MostrarConfiguracoes();
            // For a node that is not yet configured but has an average type, for example one
            // loaded from an express save, a preview is calculated right away.
            if (!_Configurado)
                {
                if (_TipoMedia != e_TiposMedia.Nenhum)
                    {
                    Configuracoes.Calcular();
                    }
                }
            }

        /// <summary>
        /// Esconde as configurações e desvincula os eventos do mouse.
        /// </summary>
        protected override void EsconderConfiguracoes(bool Cancelado)
            {
            base.EsconderConfiguracoes(Cancelado);
            DesvincularEventosMouse();
            }

        /// <summary>
        /// Evento de validação.
        /// Esse evento é chamado quando o nóh valida as configurações que estão
        /// no controle de configurações.
        /// </summary>
        protected override e_AcaoValidar Validando()
            {
            //Função base
            base.Validando();

            //Armazena os controles
            ctrlMedia ctl = (ctrlMedia)this._Configuracoes;
            pltMedia plt = (pltMedia)this._Plotagem;

            //##
            //1 - Verifica se o nome de referência não está vaziu
            if (ctl.Referencia == "")
                {
                DadosErro DadosErro = new DadosErro(Nome, "HxA00003");
                _DadosErros.Add(DadosErro);

                // _Erros starts from c_Erro, so any appended text makes the check below true.
                _Erros += DadosErro.Descricao + "\r\n";
                }
            //##

            //Retorna se existir erro
            if (_Erros != c_Erro)
                {
                _Erros += "\r\n " + Idiomas.RetornaMensagem("corrigirerro", typeof(Gerais));
                // Answering Yes keeps the panel open for correction. Answering No marks the node
                // as failed and closes the panel without saving the edited values.
                if (MessageBox.Show(_Erros, Idiomas.RetornaMensagem("erro", typeof(Gerais)), MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                    {
                    return e_AcaoValidar.Alterar;
                    }
                else
                    {
                    //Atualiza o estatus do cálculo
                    AtualizarEstatus(e_EstatusCalculo.Erro);
                    InvokeValidado();

                    return e_AcaoValidar.Cancelar;
                    }
                }

            //Atualiza o estatus do cálculo
            AtualizarEstatus(e_EstatusCalculo.OK);

            //Guarda os dados para criar o cálculo
            _NomeReferencia = ctl.Referencia;
            // The committed fields are assigned only after validation passes. A rejected edit
            // never overwrites the previous settings.
            _CanalReferencia = ctl.Canal;
            _TipoMedia = ctl.TipoMedia;
            // The range comes from the plot, not the control, because it is selected on the graph.
            _Valor1 = plt.Valor1;
            _Valor2 = plt.Valor2;

            //Finaliza a configuração
            SetNome(ctl.Nome);
            // This must run after the fields above are set. It replaces the committed results with
            // copies of what the plot calculated.
            FinalizarConfiguracao();

            //Adiciona as ações
            FormularioExperimento.AdicionarRecalcular(Text);

            //Informa que foi configurado
            _Configurado = true;

            return e_AcaoValidar.Validado;
            }

        /// <summary>
        /// Comandos a serem executados quando a janela for confirmada.
        /// </summary>
        private void FinalizarConfiguracao()
            {
            // Old entries are disposed before being dropped. The list is then refilled with
            // clones, so the plot and the node never share result objects.
            pltMedia plt = (pltMedia)_Plotagem;

            //Apaga todos os valores que estão na memoria
            while (_Valores.Count > 0)
                {
                pltMedia.cl_Resultados Point = _Valores[0];
                _Valores.RemoveAt(0);
                Point.Dispose();
                Point = null;
                }

            //Guarda as configurações
            for (int i = 0; i < plt._Valores.Count; i++)
                {
                //Guarda no objeto
                _Valores.Add(plt._Valores[i].Clone());
                }
            }

        /// <summary>
        /// Evento de validação.
        /// Esse evento é chamado antes do nóh cancelar a alteração do nóh que foram
        /// mostradas na função MostrarConfiguracoes().
        /// </summary>
        protected override void Cancelando()
            {
            //Chama a função que carrega os dados para a plotagem
            FormularioExperimento.AdicionarAcaoSincrona(CarregarParaPlotagem);

            // Restoring the committed data is queued as a synchronous action before the base
            // cancel runs. It undoes whatever the user changed on the plot.
            base.Cancelando();
            }

        /// <summary>
        /// Informa se o nóh precisa ser resetado a partir do novo cálculo feito em
        /// outro nóh com o nome especificado.
        /// </summary>
        /// <param name="NomeReferencia">Nome do nóh que foi resetado.</param>
        /// <returns>
        /// Retorna true se este nóh necessita ser resetado.
        /// </returns>
        public override bool PrecisaResetar(string NomeReferencia)
            {
            // A node whose reference was never set does not need to be reset.
            if (((pltMedia)_Plotagem).Referencia == null) return false;
            return ((pltMedia)_Plotagem).Referencia.PlotagemExperimento.ControleBase.Nome == NomeReferencia;
            }
        #endregion

        #region SALVAR - CARREGAR
        /// <summary>
        /// Gera um código que será usado para salvar em arquivo as configurações do calculo.
        /// </summary>
        /// <returns>
        /// Retorna um código de configurações.
        /// </returns>
        internal override string Salvar()
            {
            string C = "";

            //Cria a estrutura
            clDados Dados = new clDados();
            Dados.Nome = Text;
            Dados.NomeReferencia = _NomeReferencia;
            Dados.CanalReferencia = _CanalReferencia;
            Dados.Configurado = _Configurado;
            Dados.TipoMedia = _TipoMedia;
            // This empty value is replaced right below by the serialized results.
            Dados.Valores = "";
            Dados.Valor1 = _Valor1;
            Dados.Valor2 = _Valor2;

            //Salva os valores
            Dados.Valores = SalvarValores();

            //Salva
            C = Salvando(Dados);

            //Finaliza
            Dados = null;

            return C;
            }

        /// <summary>
        /// Gera um código que será usado para salvar em arquivo
        /// as configurações do calculo.
        /// </summary>
        /// <returns>
        /// Retorna um código de configurações.
        /// </returns>
        internal override string SalvarExpress()
            {
            string C = "";

            //Cria a estrutura
            clDados Dados = new clDados();
            Dados.Nome = Text;
            Dados.NomeReferencia = _NomeReferencia;
            Dados.CanalReferencia = _CanalReferencia;
            // An express save stores the settings but marks the node as not configured and stores
            // no results. When loaded, the plot is cleared and the average is recalculated when
            // the panel opens.
            Dados.Configurado = false;
            Dados.TipoMedia = _TipoMedia;
            Dados.Valor1 = _Valor1;
            Dados.Valor2 = _Valor2;
            Dados.Valores = "";

            //Salva
            C = Salvando(Dados);

            //Finaliza
            Dados = null;

            return C;
            }

        /// <summary>
        /// Guarda as informações no XML e retorna o código
        /// </summary>
        /// <param name="Dados">Dados para editar</param>
        /// <returns>Código a ser salvo</returns>
        private string Salvando(clDados Dados)
            {
            DataSet DS = new DataSet();
            DS.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schMedia.xsd"));

            // The values must follow the column order of schMedia.xsd. Floats are stored as
            // thousandths, truncated: 2.3456 is stored as 2345 and loads back as 2.345.
            DS.Tables[0].Rows.Add(Dados.Nome,
                                  Dados.NomeReferencia,
                                  ((int)Dados.TipoMedia).ToString(),
                                  ((int)(Dados.Valor1 * 1000)).ToString(),
                                  ((int)(Dados.Valor2 * 1000)).ToString(),
                                  Dados.Configurado.ToString(),
                                  Dados.CanalReferencia.ToString(),
                                  Dados.Valores);

            // The XML header declares iso-8859-1, so the bytes from Encode() have to match that
            // encoding for ReadXml in Carregar to parse them.
            string C = Criptografia.Criptografia.ConverterByteEmString(Criptografia.Criptografia.Encode().GetBytes
                         ("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" + DS.GetXml()));

            DS.Dispose();
            DS = null;
            return C;
            }

        /// <summary>
        /// Salva os valores
        /// </summary>
        /// <returns>String com os valores</returns>
        private string SalvarValores()
            {
            DataSet DS = new DataSet();
            DS.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schMediaValores.xsd"));

            // Rows are written flat. Each main result is flagged true and is followed by its
            // sub-results flagged false. CarregarValores rebuilds the hierarchy from this order
            // alone.
            List<String> Valores = null;
            for (int i = 0; i < _Valores.Count; i++)
                {
                //Salva os principais
                _Valores[i].Index = i;
                Valores = _Valores[i].Salvar();
                Valores.Add(Convert.ToString(true));
                DS.Tables[0].Rows.Add(Valores.ToArray());

                //Salva os subs
                for (int i2 = 0; i2 < _Valores[i].SubResultados.Count; i2++)
                    {
                    //Salva
                    _Valores[i].SubResultados[i2].Index = i;
                    // Each sub-result takes its parent's index i, not its own position i2.
                    Valores = _Valores[i].SubResultados[i2].Salvar();
                    Valores.Add(Convert.ToString(false));
                    DS.Tables[0].Rows.Add(Valores.ToArray());
                    }
                }

            string C = Criptografia.Criptografia.ConverterByteEmString(Criptografia.Criptografia.Encode().GetBytes
                         ("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" + DS.GetXml()));

            DS.Dispose();
            DS = null;

            return C;
            }

        /// <summary>
        /// Carrega as configurações do código salvo.
        /// </summary>
        /// <param name="Dados">String que será trabalhada para criar as configurações do calculo.</param>
        internal override void Carregar(string Dados)
            {
            //Carrega o MemoryStream com a string convertida.
            byte[] Arquivo = Criptografia.Criptografia.ConverterStringEmBytes(Dados);
            MemoryStream ArrayArquivo = new MemoryStream(Arquivo);

            //Cria o arquivo XML
            DataSet DS = new DataSet();
            DS.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schMedia.xsd"));
            DS.ReadXml(ArrayArquivo);

            // Only the first row is read. Each field is optional, so files missing a column keep
            // the current value.
            if (DS.Tables[0].Rows.Count > 0)
                {
                object Leitura;
                if (ExisteColuna(DS, "nome"))
                    {
                    Leitura = DS.Tables[0].Rows[0]["nome"];
                    if (Leitura != null) SetNome(Leitura.ToString());
                    }

                #region ## Referência e canal ##
                //Pega o nome da referência
                if (ExisteColuna(DS, "nomereferencia"))
                    {
                    // The reference name must be read before the channel, because the channel
                    // block uses it to find the signal node.
                    Leitura = DS.Tables[0].Rows[0]["nomereferencia"];
                    if (Leitura != null) _NomeReferencia = Leitura.ToString();
                    }

                //Pega o canal da referência
                if (ExisteColuna(DS, "canalreferencia"))
                    {
                    Leitura = DS.Tables[0].Rows[0]["canalreferencia"];
                    if (Leitura != null)
                        {
                        _CanalReferencia = Convert.ToInt32(Leitura);

                        //Pega a referência
                        if (_NomeReferencia != "")
                            {
                            TreeNode Node = FormularioExperimento.SelecionarNode(FormularioExperimento.tvCalculos.Nodes, _NomeReferencia);
                            if (Node != null)
                                {
                                ISinal Sinal = (ISinal)Node;

                                _pltMedia.SetReferencia(Sinal.RetornarSinalPeloCanal(_CanalReferencia));
                                // The graph is selected by its position in Sinal.Canal, not by the
                                // channel number itself.
                                for (int i = 0; i < Sinal.Canal.Count; i++)
                                    {
                                    if (Sinal.Canal[i] == _CanalReferencia)
                                        {
                                        Sinal.SelecionarGrafico(i);
                                        break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                #endregion ##

                //# Configurado
                if (ExisteColuna(DS, "configurado"))
                    {
                    Leitura = DS.Tables[0].Rows[0]["configurado"];
                    if (Leitura != null)
                        {
                        _Configurado = Convert.ToBoolean(Leitura);
                        }
                    }
                //#

                //##
                //# Tipo de seleção
                if (ExisteColuna(DS, "tipo"))
                    {
                    Leitura = DS.Tables[0].Rows[0]["tipo"];
                    if (Leitura != null)
                        {
                        // The stored integer is cast without a range check. A value outside
                        // e_TiposMedia stays as an unnamed enum value.
                        _TipoMedia = (e_TiposMedia)Convert.ToInt32(Leitura);
                        }
                    }

                //Pega os valores
                if (ExisteColuna(DS, "valores"))
                    {
                    Leitura = DS.Tables[0].Rows[0]["valores"];
                    if (Leitura != null && Leitura.ToString() != "")
                        {
                        // Results are appended to _Valores, not replacing it. They are only loaded
                        // when the string is not empty, which is always the case for express
                        // saves.
                        CarregarValores(Leitura.ToString());
                        }
                    }
                //#

                #region ## Valor 1 ##
                //# Valor1
                if (ExisteColuna(DS, "valor1"))
                    {
                    Leitura = DS.Tables[0].Rows[0]["valor1"];
                    if (Leitura != null)
                        {
                        // This reverses the ×1000 scaling used in Salvando.
                        _Valor1 = Convert.ToSingle(Leitura) / 1000f;
                        }
                    }
                //#
                #endregion ##

                #region ## Valor 2 ##
                //# Valor2
                if (ExisteColuna(DS, "valor2"))
                    {
                    Leitura = DS.Tables[0].Rows[0]["valor2"];
                    if (Leitura != null)
                        {
                        _Valor2 = Convert.ToSingle(Leitura) / 1000f;
                        }
                    }
                //#
                #endregion ##
                //##
                }

            //Libera
            DS.Dispose();
            DS = null;
            ArrayArquivo.Close();
            ArrayArquivo.Dispose();
            ArrayArquivo = null;

            //Carrega os dados na plotagem
            CarregarParaPlotagem();

            //Valida as configurações
            VerificarErros();
            }

        /// <summary>
        /// Carrega os valores
        /// </summary>
        /// <param name="Dados">String</param>
        private void CarregarValores(string Dados)
            {
            //Carrega o MemoryStream com a string convertida.
            byte[] Arquivo = Criptografia.Criptografia.ConverterStringEmBytes(Dados);
            MemoryStream ArrayArquivo = new MemoryStream(Arquivo);

            //Cria o arquivo XML
            DataSet DS = new DataSet();
            DS.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schMediaValores.xsd"));
            DS.ReadXml(ArrayArquivo);

            //Leituras
            object Leitura;
            bool Principal = false;

            //##
            for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                // Each row becomes a new result. A non-numeric field is skipped and keeps the
                // result's default value.
                pltMedia.cl_Resultados Point = new pltMedia.cl_Resultados();

                Principal = false;

                //##
                #region ## Valor ##
                //# Valor
                if (ExisteColuna(DS, "valor"))
                    {
                    Leitura = DS.Tables[0].Rows[i]["valor"];
                    if (Leitura != null && UsoGeral.ENumero(Leitura.ToString()))
                        {
                        Point.Valor = Convert.ToSingle(Leitura) / 1000f;
                        }
                    }
                //#
                #endregion ##

                #region ## Tempo ##
                //# Tempo
                if (ExisteColuna(DS, "tempo"))
                    {
                    Leitura = DS.Tables[0].Rows[i]["tempo"];
                    if (Leitura != null && UsoGeral.ENumero(Leitura.ToString()))
                        {
                        Point.Tempo = Convert.ToSingle(Leitura) / 1000f;
                        }
                    }
                //#
                #endregion ##

                #region ## Index Ponto ##
                //# Index ponto
                if (ExisteColuna(DS, "indexponto"))
                    {
                    Leitura = DS.Tables[0].Rows[i]["indexponto"];
                    if (Leitura != null && UsoGeral.ENumero(Leitura.ToString()))
                        {
                        Point.IndexPonto = Convert.ToInt32(Leitura);
                        }
                    }
                //#
                #endregion ##

                #region ## Index Trecho ##
                //# Index trecho
                if (ExisteColuna(DS, "indextrecho"))
                    {
                    Leitura = DS.Tables[0].Rows[i]["indextrecho"];
                    if (Leitura != null && UsoGeral.ENumero(Leitura.ToString()))
                        {
                        Point.IndexTrecho = Convert.ToInt32(Leitura);
                        }
                    }
                //#
                #endregion ##

                #region ## Index ##
                //# Index
                if (ExisteColuna(DS, "index"))
                    {
                    Leitura = DS.Tables[0].Rows[i]["index"];
                    if (Leitura != null && UsoGeral.ENumero(Leitura.ToString()))
                        {
                        Point.Index = Convert.ToInt32(Leitura);
                        }
                    }
                //#
                #endregion ##

                #region ## Principal ##
                //# Principal
                if (ExisteColuna(DS, "principal"))
                    {
                    Leitura = DS.Tables[0].Rows[i]["principal"];
                    if (Leitura != null && Leitura.ToString() != "")
                        {
                        try
                            {
                            // An unparsable flag is treated as a sub-result.
                            Principal = Convert.ToBoolean(Leitura);
                            }
                        catch
                            {
                            }
                        }
                    }
                //#
                #endregion ##
                
                //Adiciona
                if (Principal || _Valores.Count == 0)
                    {
                    _Valores.Add(Point);
                    }
                else
                    {
                    _Valores[_Valores.Count - 1].SubResultados.Add(Point);
                    }
                }
            //##

            //Libera
            DS.Dispose();
            DS = null;
            ArrayArquivo.Close();
            ArrayArquivo.Dispose();
            ArrayArquivo = null;
            }

        /// <summary>
        /// Função que garante que os dados que estão na memória
        /// sejam colocados na tela
        /// </summary>
        private void CarregarParaPlotagem()
            {
            pltMedia plt = (pltMedia)_Plotagem;

            //Verifica se está configurado
            if (!_Configurado)
                {
                // Unconfigured nodes only clear the plot. Range and results are not pushed.
                plt.Limpar();
                return;
                }

            //Carrega o sinal de referência apenas se o nóh estiver configurado
            if (_Configurado)
                {
                //Pega o nóh
                TreeNode Node = FormularioExperimento.SelecionarNode(TreeView.Nodes, _NomeReferencia);
                if (Node != null)
                    {
                    //##
                    ISinal Sinal = (ISinal)Node;
                    for (int i = 0; i < Sinal.Canal.Count; i++)
                        {
                        // The reference is matched by channel number. If no channel matches, the
                        // plot keeps its previous reference.
                        if (Sinal.Canal[i] == _CanalReferencia)
                            {
                            //Seleciona o canal
                            Sinal.SelecionarGrafico(i);

                            //Pega a referência
                            plt.SetReferencia(Sinal.RetornarSinal(i));
                            break;
                            }
                        }
                    //##
                    }
                }

            //Via padrão
            plt.Tipo = _TipoMedia;
            plt.Valor1 = _Valor1;
            plt.Valor2 = _Valor2;

            //Apaga todos os valores que estão na memoria
            while (plt._Valores.Count > 0)
                {
                // Plot entries are disposed and replaced by clones, so later edits on the plot
                // cannot alter the committed results.
                pltMedia.cl_Resultados Point = plt._Valores[0];
                plt._Valores.RemoveAt(0);
                Point.Dispose();
                Point = null;
                }

            //Carrega os valores a partir da memória
            for (int i = 0; i < _Valores.Count; i++)
                {
                //Guarda na plotagem
                plt._Valores.Add(_Valores[i].Clone());
                }

            //Gera as faixas para o caso de avançados
            plt.GerarFaixas();

            //Calcula
            plt.Resetar();
            }

        /// <summary>
        /// Função que pode ser usada para quando o nóh é excuído.
        /// Coloque todas as funções aqui para limpar tudo que tiver na memória.
        /// Essa função é opicional.
        /// </summary>
        public override void Excluir()
            {
            }
        #endregion

        #region ERROS
        /// <summary>
        /// Função de erros.
        /// </summary>
        /// <returns>
        /// true se algum erro foi encontrado
        /// </returns>
        /// <remarks>
        /// Para uso, quando não usada a Validando()
        /// </remarks>
        public override bool VerificarErros()
            {
            bool Erro = false;

            //Pega a função base
            Erro = base.VerificarErros();

            //##
            //1 - Verifica se a referência exite
            object Nh = SelecionarNode(TreeView.Nodes, _NomeReferencia);
            if (_NomeReferencia == "")
                {
                DadosErro DadosErro = new DadosErro(Nome, "HxA00003");
                _DadosErros.Add(DadosErro);

                Erro = true;
                }
            else if (Nh == null)
                {
                DadosErro DadosErro = new DadosErro(Nome, "HxA00001");
                _DadosErros.Add(DadosErro);

                Erro = true;
                }
            //##

            //## Atualiza os estatus do nóh
            if (Erro)
                {
                AtualizarEstatus(e_EstatusCalculo.Erro);

                // _Plotar follows the error state, so a node with a missing reference is not
                // drawn.
                _Plotar = false;
                }
            else
                {
                AtualizarEstatus(e_EstatusCalculo.OK);

                _Plotar = true;
                }
            //##

            return Erro;
            }

        /// <summary>
        /// Atualiza o nome da referência quando o canal de referência
        /// é alterado do nóh
        /// </summary>
        /// <param name="NomeAntigo">Nome antigo</param>
        /// <param name="NomeNovo">Novo nome</param>
        internal override void MudarNomeReferencia(string NomeAntigo, string NomeNovo)
            {
            if (_NomeReferencia == NomeAntigo)
                {
                _NomeReferencia = NomeNovo;
                }
            }
        #endregion

        #region EVENTOS DO MOUSE
        /// <summary>
        /// Vincula os eventos do mouse do gráfico
        /// </summary>
        internal override void VincularEventosMouse()
            {
            // Events that are already bound are not bound again, which would otherwise attach
            // duplicate handlers.
            if (_Plotagem != null && !_Plotagem.EventosVinculados)
                {
                _Plotagem.VincularEventosMouse();
                }
            }

        /// <summary>
        /// Desvincula os eventos do mouse do gráfico
        /// </summary>
        internal override void DesvincularEventosMouse()
            {
            if (_Plotagem != null)
                {
                _Plotagem.DesvincularEventosMouse();
                }
            }
        #endregion

        #region COMANDOS
        /// <summary>
        /// Busca os resultados em uma ListView
        /// </summary>
        /// <param name="LVResultado">ListView para inserir os dados</param>
        public void BuscarResultados(ListView LVResultado)
            {
            BuscarResultados(LVResultado, true);
            }

        /// <summary>
        /// Busca os resultados em uma ListView
        /// </summary>
        /// <param name="LVResultado">ListView para inserir os dados</param>
        /// <param name="Limpar">Se deve-se limpar a lista antes de adicionar os dados</param>
        public void BuscarResultados(ListView LVResultado, bool Limpar)
            {
            // Columns are cleared together with the items, so they are rebuilt on every call.
            LVResultado.Clear();

            //String
            string Descricao = Idiomas.RetornaMensagem("descricao", typeof(Gerais));
            string Valor = Idiomas.RetornaMensagem("valor", typeof(Gerais));
            string Media = Idiomas.RetornaMensagem("media", typeof(Gerais));

            //Adiciona as linhas
            LVResultado.Columns.Add(Descricao);
            LVResultado.Columns.Add(Valor);

            //Pega o objeto de plotagem
            pltMedia plt = (pltMedia)_Plotagem;
            for (int i = 0; i < plt._Valores.Count; i++)
                {
                //Cria um novo ítem
                ListViewItem LVi = new ListViewItem(new string[] {Media + " " + Convert.ToString(i + 1), plt._Valores[i].Media().ToString("#,##0.000")});
                LVResultado.Items.Add(LVi);
                }
            }

        /// <summary>
        /// Exporta os dados a partir da ListView
        /// </summary>
        /// <param name="LVResultado">ListView para exportar</param>
        /// <returns>última linha exportada</returns>
        public int ExportarExcel(ListView LVResultado)
            {
            return ExportarExcel(LVResultado, 0);
            }

        /// <summary>
        /// Exporta os dados a partir da ListView
        /// </summary>
        /// <param name="LVResultado">ListView para exportar</param>
        /// <param name="LinhaInicial">Linha inicial</param>
        /// <returns>última linha exportada</returns>
        public int ExportarExcel(ListView LVResultado, int LinhaInicial)
            {
            //Exporta
            int Linha = 0;
            CALTETEC.Dados_Excel.Exportar.ExportarMedia ExcelMedia = new CALTETEC.Dados_Excel.Exportar.ExportarMedia(LVResultado);
            Linha = ExcelMedia.Exportar(LinhaInicial);
            ExcelMedia.Dispose();
            ExcelMedia = null;

            //Retorna
            return Linha;
            }

        /// <summary>
        /// Força um cálculo
        /// </summary>
        public void Calcular()
            {
            if (_Plotagem != null)
                {
                pltMedia plt = (pltMedia)_Plotagem;
                plt.Calcular();
                }
            }

        /// <summary>
        /// Força o recálculo do cálculo
        /// </summary>
        /// <param name="Referencia">Nóh que enviou o aviso de recálculo</param>
        public void Recalcular(string Referencia)
            {
            pltMedia plt = (pltMedia)_Plotagem;

            //Recalcula
            if (_NomeReferencia == Referencia && _Configurado)
                {
                ISinal subSinal = SelecionarNode(TreeView.Nodes, _NomeReferencia) as ISinal;
                if (subSinal != null)
                    {
                    plt.SetReferencia(subSinal.RetornarSinalPeloCanal(_CanalReferencia));
                    plt.Calcular();
                    // The new plot results are committed right away, because no panel confirmation
                    // follows a recalculation.
                    FinalizarConfiguracao();
                    FormularioExperimento.MostrarResultadoCalculos(Text);

                    //Adiciona as ações
                    FormularioExperimento.AdicionarRecalcular(Text);
                    }
                }
            }
        #endregion
        
        /// <summary>
        /// Redefine o resíduo usado para esse nóh.
        /// Essa função é chamada apenas antes de excluir um nóh da árvore de
        /// experimentos.
        /// </summary>
        public override void Dispose()
            {
            //# Desvincula os eventos
            DesvincularEventosMouse();
            //#

            //##
            //# Remove os valores da memória
            while (_Valores.Count > 0)
                {
                pltMedia.cl_Resultados Valor = _Valores[0];
                _Valores.RemoveAt(0);
                Valor.Dispose();
                Valor = null;
                }

            // After this, _Valores is null. Any later save, load or recalculation on this instance
            // would throw.
            _Valores = null;
            //##

            //Base
            base.Dispose();
            }
        }
    }
