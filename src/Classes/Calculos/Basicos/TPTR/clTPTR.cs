/*
 * Stores and manages one rise/fall-time calculation as a tree node, measured against a reference
 * signal node and a lower-limit range node. The user's committed choices live in this node's
 * fields, while a pltTPTR plot object holds the working value and result lists that get edited and
 * recalculated. MostrarConfiguracoes pushes the fields into a ctrlTPTR control. Validando pulls
 * them back and FinalizarConfiguracao clones the plot's lists into the node; Cancelando, Carregar
 * and Recalcular go the other way through CopiarParaPlotagem or by re-linking the plot. Salvar and
 * Carregar turn the fields into rows of DataSets built from embedded XSD schemas, storing every
 * float multiplied by 1000, and pass the outer XML through the Criptografia helpers with _Senha.
 * GerarTabelaResultados turns the lists into a table that BuscarResultados puts into a ListView.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using CALTETEC.Constantes;
using static CALTETEC.Constantes.Enumeracoes;
using CALTETEC.Constantes.Erros;
using CALTETEC.Constantes.Idiomas;

using CALTETEC.Classes.Calculos.Resultados;
using CALTETEC.Classes.Criptografia;
using CALTETEC.Classes.Calculos.Basicos.Faixa;
using CALTETEC.Classes.Plotagem;

using CALTETEC.Controles.Grafico;

using CALTETEC.Formularios;
using CALTETEC.Formularios.Experimento;

using CALTETEC.Interfaces;

using CALTETEC.Properties;

using CALTETEC.Classes.Calculos.Basicos.Experimento;

namespace CALTETEC.Classes.Calculos.Basicos.TPTR
{
    //Descrição: Define uma classe para um cálculo de relação TP e TR.
    internal class clTPTR : clTreeNode, IResultado, ICalculo
    {
        #region Variáveis.

            /// <summary>
            /// Created only by the constructor that takes forms, and emptied and dropped in
            /// Dispose. Canal returns it and CanalSelecionado indexes it.
            /// </summary>
            private List<Int32> _CanaisMemoria;                                 //Canais de todos os gráficos no experimento.

            /// <summary>
            /// Taken from the plot in Validando, and pushed back to the plot by CopiarParaPlotagem
            /// and Recalcular. It is saved under the "indexcanalreferencia" column.
            /// </summary>
            private Int32 _IndexCanalReferencia;                                //Index do canal de referência.
            /// <summary>
            /// Looked up by name with SelecionarNode and cast to clFaixa. VerificarErros expects
            /// that node's NomeReferencia to equal _NomeReferencia, and MudarNomeReferencia keeps
            /// the name in step with renames.
            /// </summary>
            private String _ReferenciaLimiteInferior;                           //Nome da Faixa onde está o limite inferior.

            /// <summary>
            /// Resolved once per instance, when the object is constructed, through the language
            /// lookup in NomePadrao.
            /// </summary>
            private String _NomePadrao = NomePadrao();                          //Nome Padrão do Cálculo.
            
            /// <summary>
            /// Committed copy of the range's single band. Validando, Carregar and Recalcular fill
            /// it; Cancelando copies it back into the plot's range.
            /// </summary>
            private clFaixa.s_Faixa _DadosFaixa;                                //Dados da Faixa.

            /// <summary>
            /// Carregar re-links the range plot on load only when this equals Grafico.
            /// </summary>
            private ctrlTPTR.e_TipoLimiteInferior _TipoReferenciaBase;          //Tipo da Referência base.

            /// <summary>
            /// Used as the unit text in the value column headers of GerarTabelaResultados.
            /// </summary>
            private String _UnidadeValor = "";                                  //Texto da Unidade da Tensão.
            /// <summary>
            /// Multiplies value-type columns in the results table; time columns are not scaled. It
            /// is saved multiplied by 1000 and divided by 1000 on load.
            /// </summary>
            private Single _FatorConversaoValor;                                //Fator de conversão da Tensão para o Padrão.

            /// <summary>
            /// Committed clone of the plot's value list, filled by FinalizarConfiguracao and
            /// Carregar and copied back to the plot by CopiarParaPlotagem.
            /// </summary>
            private List<pltTPTR.cl_Valores> _Valores;                          //Valores do gráfico.
            /// <summary>
            /// Committed clone of the plot's result list. Each entry's Valores list is aligned by
            /// index with _Valores when the table is built.
            /// </summary>
            private List<pltTPTR.cl_Resultados> _Resultados;                    //Resultados do cálculo.

            #region Eventos

            //Descrição: Evento ativado quando o gráfico de um
            //           experimento é modificado.
            public event frmExperimento.ParametrosIntGeralHandler GraficoChanged;

            #endregion
            
        #endregion

        #region Construtores.

            /// <summary>
            /// Passes an empty text and null forms to the base. _CanaisMemoria is not created here.
            /// </summary>
            public clTPTR() : base("", null, null, e_TipoCalculo.TPTR) 
            {
                // The plot receives this node, so its working lists and this node's committed
                // lists are tied through the same owner.
                _Plotagem = new pltTPTR(this);
                
                _Principal = false;

                // The lists start empty, so saving before any calculation writes empty value and
                // result tables.
                _Valores = new List<pltTPTR.cl_Valores>();
                _Resultados = new List<pltTPTR.cl_Resultados>();

                _DadosFaixa = new clFaixa.s_Faixa();
            }

            /// <summary>
            /// Normal constructor: sets up the same plot, lists and band as the parameterless one
            /// and also creates the channel list.
            /// </summary>
            public clTPTR(String Texto, frmPrincipal FormularioPrincipal, frmExperimento FormularioExperimento)
                : base(Texto, FormularioPrincipal, FormularioExperimento, e_TipoCalculo.TPTR)
            {
                _Plotagem = new pltTPTR(this);
                
                _Principal = false;
                
                _CanaisMemoria = new List<Int32>();

                _Valores = new List<pltTPTR.cl_Valores>();
                _Resultados = new List<pltTPTR.cl_Resultados>();

                _DadosFaixa = new clFaixa.s_Faixa();
            }

        #endregion

        #region Propriedades

            /// <summary>
            /// Exposes the inherited reference-signal name read-only; Validando, Carregar and
            /// MudarNomeReferencia are the ones that set it.
            /// </summary>
            public String NomeReferencia
            {
                get
                {
                    return _NomeReferencia;
                }
            }

        #endregion

        #region Métodos Sobrepostos

            //Descrição: Define a Imagem para o Nó.
            public override System.Drawing.Image GetIcone()
            {
                // Icon comes from the embedded application resources.
                return Resources.TPeTR;
            }

            /// <summary>
            /// Returns the name cached in _NomePadrao at construction, not a fresh language lookup.
            /// </summary>
            public override String GetNomePadrao()
            {
                return _NomePadrao;
            }

            //Descrição: Retorna o nome padrão do cálculo.
            public static String NomePadrao()
            {
                // Looks up the text for the "basicotptr" key in the NomesCalculos message set of
                // the current language.
                return Idiomas.RetornaMensagem("basicotptr", typeof(NomesCalculos));
            }

            /// <summary>
            /// Builds a fresh ctrlTPTR each time and fills it from the committed fields. The
            /// control's values are only loaded when the node was validated before or already has a
            /// reference name. Carregando stays true while the fields are copied into the control
            /// and is cleared before the base shows it.
            /// </summary>
            internal override void MostrarConfiguracoes()
            {
                ctrlTPTR vTPTR = new ctrlTPTR(Text, _FormularioPrincipal, this);

                ((pltTPTR)_Plotagem).Configurando = true;

                // Stored in _Configuracoes, which GerarTabelaResultados and PrecisaResetar test to
                // know whether the configuration control is in use.
                _Configuracoes = vTPTR;
                vTPTR.Carregando = true;

                if (_Configurado || (_NomeReferencia != null && _NomeReferencia != ""))
                {
                    vTPTR.NomeReferencia = _NomeReferencia;
                    vTPTR.Canal = _CanalReferencia;

                    vTPTR.ReferenciaBase = _ReferenciaLimiteInferior;

                    // Each committed value is re-added through the control by percentage and
                    // direction, not by passing the list itself.
                    foreach (pltTPTR.cl_Valores vValores in _Valores)
                    {
                        vTPTR.AdicionarValor(vValores.Porcentagem, vValores.Subida);
                    }

                    vTPTR.FatorConversao = _FatorConversaoValor;
                    vTPTR.UnidadeConversao = _UnidadeValor;

                    // Marks the node for plotting once saved settings exist.
                    _Plotar = true;
                }

                vTPTR.Carregando = false;

                base.MostrarConfiguracoes();

                // With a reference name present, the control runs its calculation after the base
                // has shown it, so the plot reflects the loaded settings.
                if (_NomeReferencia != null && _NomeReferencia != "")
                {
                    vTPTR.Calcular();
                }
            }

            //Descrição: Realiza as alterações caso as informações sejam válidas.
            protected override e_AcaoValidar Validando()
            {
                // The base's return value is ignored. Below, _Erros counts as holding errors
                // whenever it differs from c_Erro.
                base.Validando();

                ctrlTPTR vControle = (ctrlTPTR)(_Configuracoes);
                pltTPTR vPlotagem = (pltTPTR)(_Plotagem);

                // An empty lower-limit reference adds the HxA00014 error to both the error list
                // and the message text.
                if (vControle.ReferenciaBase == "")
                {
                    DadosErro vDados = new DadosErro(Nome, "HxA00014");

                    _DadosErros.Add(vDados);
                    _Erros += vDados.Descricao + "\r\n";
                }

                if (_Erros != c_Erro)
                {
                    _Erros += "\r\n " + Idiomas.RetornaMensagem("corrigirerro", typeof(Gerais));

                    // Yes returns Alterar so the user keeps editing. No marks the node as Erro,
                    // raises the validated notification and cancels.
                    if (MessageBox.Show(_Erros, Idiomas.RetornaMensagem("erro", typeof(Gerais)), MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                    {
                        return e_AcaoValidar.Alterar;
                    }
                    else
                    {
                        AtualizarEstatus(e_EstatusCalculo.Erro);
                        InvokeValidado();
                        return e_AcaoValidar.Cancelar;
                    }
                }

                // Success path: the control's and plot's state is copied into the committed fields
                // before FinalizarConfiguracao clones the lists.
                AtualizarEstatus(e_EstatusCalculo.OK);

                _NomeReferencia = vControle.NomeReferencia;
                _CanalReferencia = vControle.Canal;

                _ReferenciaLimiteInferior = vControle.ReferenciaBase;
                _TipoReferenciaBase = vControle.TipoLimiteInferior;

                _IndexCanalReferencia = vPlotagem._IndexCanalReferencia;
                // The plot's band is copied into _DadosFaixa and then from _DadosFaixa into the
                // range node's own band, so the saved copy and the range node hold the same
                // values.
                vPlotagem._RefFaixa.FaixaUnica.CopyTo(_DadosFaixa);

                _DadosFaixa.CopyTo(((clFaixa)vPlotagem._RefFaixa.ControleBase).FaixaUnica);

                _FatorConversaoValor = vControle.FatorConversao;
                _UnidadeValor = vControle.UnidadeConversao;

                _Configurado = true;

                // The lists are committed before InvokeValidado, so anything reacting to
                // validation sees the new values and results.
                FinalizarConfiguracao();
                InvokeValidado();

                return e_AcaoValidar.Validado; 
            }
            /// <summary>
            /// Replaces the committed lists with clones of the plot's working lists. Clearing first
            /// prevents duplicates, and cloning keeps later plot edits from changing committed
            /// data. Validando and Recalcular both call it after the plot has calculated.
            /// </summary>
            private void FinalizarConfiguracao()
            {
                pltTPTR vPlotagem = ((pltTPTR)_Plotagem);

                _Valores.Clear();

                for (Int32 i = 0; i < vPlotagem._Valores.Count; i++)
                {
                    _Valores.Add(vPlotagem._Valores[i].Clone());
                }

                _Resultados.Clear();

                for (Int32 i = 0; i < vPlotagem._Resultados.Count; i++)
                {
                    _Resultados.Add(vPlotagem._Resultados[i].Clone());
                }
            }

            /// <summary>
            /// Binds only when a plot exists and is not already bound, so repeated calls, such as
            /// from SetarClasseEventosMouse, do not subscribe twice.
            /// </summary>
            internal override void VincularEventosMouse()
            {
                if (_Plotagem != null && !_Plotagem.EventosVinculados)
                {
                    _Plotagem.VincularEventosMouse();
                }
            }

            /// <summary>
            /// Unbinds whenever a plot exists, without checking whether it was bound.
            /// </summary>
            internal override void DesvincularEventosMouse()
            {
                if (_Plotagem != null)
                {
                    _Plotagem.DesvincularEventosMouse();
                }
            }

            //Descrição: Restaura as informações antigas fornecidas pelo usuário.
            protected override void Cancelando()
            {
                // Restores only when there is something to restore: a validated node, or a plot
                // that already has a range linked.
                if (_Configurado || ((pltTPTR)_Plotagem)._RefFaixa != null)
                {
                    pltTPTR vPlotagem = (pltTPTR)(_Plotagem);

                    vPlotagem.Configurando = true;

                    // A validated calculation restores its saved range; otherwise the else branch
                    // puts back the plot's copy of the range.
                    if (_Configurado)
                    {
                        // The range node is found by its saved name. If it no longer exists, the
                        // plot's range is left as it is and only the lists are restored.
                        Object vNode = SelecionarNode(TreeView.Nodes, _ReferenciaLimiteInferior);

                        if (vNode != null)
                        {
                            vPlotagem.SetLimiteInferior((pltFaixa)((clFaixa)vNode)._Plotagem);
                            _DadosFaixa.CopyTo(vPlotagem._RefFaixa.FaixaUnica);

                            // Called after the saved band has overwritten the range plot's band.
                            vPlotagem._RefFaixa.CameraMoved();
                        }
                    }
                    else
                    {
                        vPlotagem._CopiaFaixa.CopyTo(vPlotagem._RefFaixa.FaixaUnica);
                    }

                    // Puts the committed values, results, channel index and reference signal back
                    // into the plot, undoing unvalidated edits.
                    CopiarParaPlotagem();

                    vPlotagem.Configurando = false;
                }

                // The base cancel runs only after the plot state has been restored.
                base.Cancelando();
            }

            /// <summary>
            /// Clears the plot's editing flag and unbinds the range plot's mouse events before the
            /// base hides the control; the range plot may be null, so it is checked.
            /// </summary>
            protected override void EsconderConfiguracoes(Boolean Cancelado)
            {
                ((pltTPTR)_Plotagem).Configurando = false;

                if (((pltTPTR)_Plotagem)._RefFaixa != null)
                {
                    ((pltTPTR)_Plotagem)._RefFaixa.DesvincularEventosMouse();
                }

                base.EsconderConfiguracoes(Cancelado);
            }

            //Descrição: Converte as Informações do Nó da Árvore em XML.
            internal override String Salvar()
            {
                // Copies the committed fields into a clDados carrier. The two lists are turned
                // into nested XML strings before Salvando builds and encrypts the outer document.
                String vString = "";
                clDados vDados = new clDados();

                vDados.Nome = Text;
                vDados.NomeReferencia = _NomeReferencia;
                vDados.Configurado = _Configurado;
                vDados.CanalReferencia = _CanalReferencia;
                vDados.IndexCanalReferencia = _IndexCanalReferencia;

                vDados.ReferenciaLimiteInferior = _ReferenciaLimiteInferior;
                vDados.TipoReferenciaBase = _TipoReferenciaBase;

                vDados.UnidadeValor = _UnidadeValor;
                vDados.FatorConversaoValor = _FatorConversaoValor;

                vDados.Valores = GerarValoresXML(_Valores);
                vDados.Resultados = GerarResultadosXML(_Resultados);

                vString = Salvando(vDados);
                vDados = null;

                return vString;
            }

            /// <summary>
            /// Same as Salvar, except Configurado is written as false and Resultados as empty.
            /// Loading this text gives a node with its values but no results, one that is not
            /// marked configured.
            /// </summary>
            internal override String SalvarExpress()
            {
                String vString = "";

                clDados vDados = new clDados();

                vDados.Nome = Text;
                vDados.NomeReferencia = _NomeReferencia;
                vDados.Configurado = false;
                vDados.CanalReferencia = _CanalReferencia;
                vDados.IndexCanalReferencia = _IndexCanalReferencia;

                vDados.ReferenciaLimiteInferior = _ReferenciaLimiteInferior;
                vDados.TipoReferenciaBase = _TipoReferenciaBase;

                vDados.UnidadeValor = _UnidadeValor;
                vDados.FatorConversaoValor = _FatorConversaoValor;

                vDados.Valores = GerarValoresXML(_Valores);
                vDados.Resultados = "";

                vString = Salvando(vDados);
                vDados = null;

                return vString;
            }
            /// <summary>
            /// The schema loaded from the embedded resource defines the table's columns, and
            /// Rows.Add fills them by position. The argument order must therefore match the
            /// schema's column order. The conversion factor is stored multiplied by 1000; for
            /// example, 0.25 becomes "250", and Carregar divides it back.
            /// </summary>
            private String Salvando(clDados Dados)
            {
                DataSet vDataSet = new DataSet();

                vDataSet.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schTPTR.xsd"));
                vDataSet.Tables[0].Rows.Add(Dados.Nome,
                    Dados.NomeReferencia,
                    Dados.CanalReferencia.ToString(),
                    Convert.ToString((Int32)Dados.TipoReferenciaBase),
                    Dados.ReferenciaLimiteInferior,
                    Dados.Valores,
                    Dados.Resultados,
                    Dados.IndexCanalReferencia.ToString(),
                    Dados.Configurado.ToString(),
                    Dados.UnidadeValor,
                    Convert.ToString(Dados.FatorConversaoValor * 1000));

                String vString;

                // An ISO-8859-1 XML declaration is prepended to the DataSet's XML. The text is
                // then encrypted with _Senha and converted from bytes to a string.
                vString = Criptografia.Criptografia.ConverterByteEmString(
                    Criptografia.Criptografia.CriptografarParaByte("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" + vDataSet.GetXml(), _Senha, _Senha));

                vDataSet.Dispose();
                vDataSet = null;

                return vString;
            }

            /// <summary>
            /// Reverses Salvando: converts the string to bytes, decrypts with _Senha, reads the
            /// schema and then the XML, and uses only the first row. A null or empty input returns
            /// before Carregando is touched.
            /// </summary>
            internal override void Carregar(String Dados)
            {
                if (Dados == null || Dados == "")
                {
                    return;
                }

                try
                {
                    // Kept true for the whole load and reset after the try block, even when an
                    // exception is swallowed.
                    Carregando = true;

                    Byte[] bArray = Criptografia.Criptografia.ConverterStringEmBytes(Dados);

                    Stream vStream = new MemoryStream(Criptografia.Criptografia.DescriptografarParaBytes(bArray, _Senha, _Senha));
                    DataSet vXMLDados = new DataSet();

                    vXMLDados.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schTPTR.xsd"));
                    vXMLDados.ReadXml(vStream);

                    // Each column is applied only when the schema has it and its value is not
                    // blank; otherwise the field keeps its current value.
                    if (vXMLDados.Tables[0].Rows.Count > 0)
                    {
                        Object vObject;

                        if (ExisteColuna(vXMLDados, "nome"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[0]["nome"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                SetNome(vObject.ToString());
                            }
                        }
                        if (ExisteColuna(vXMLDados, "referencia"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[0]["referencia"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                _NomeReferencia = vObject.ToString();
                            }
                        }
                        if (ExisteColuna(vXMLDados, "canal"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[0]["canal"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                _CanalReferencia = Convert.ToInt32(vObject); 
                            }
                        }
                        if (ExisteColuna(vXMLDados, "tiporeferenciabase"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[0]["tiporeferenciabase"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                _TipoReferenciaBase = (ctrlTPTR.e_TipoLimiteInferior)Convert.ToInt32(vObject);
                            }
                        }
                        if (ExisteColuna(vXMLDados, "referenciabase"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[0]["referenciabase"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                _ReferenciaLimiteInferior = vObject.ToString();
                            }
                        }
                        if (ExisteColuna(vXMLDados, "indexcanalreferencia"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[0]["indexcanalreferencia"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                _IndexCanalReferencia = Convert.ToInt32(vObject);
                            }
                        }
                        if (ExisteColuna(vXMLDados, "valores"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[0]["valores"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                // Decoded rows are appended to _Valores, which is not cleared
                                // first, so the list should be empty before loading.
                                CarregarValoresXML(vObject.ToString(), _Valores);
                            }
                        }
                        if (ExisteColuna(vXMLDados, "resultados"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[0]["resultados"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                // Each result row carries its own nested values XML, which
                                // CarregarResultadosXML decodes into that result's Valores list.
                                CarregarResultadosXML(vObject.ToString(), _Resultados);
                            }
                        }

                        if (ExisteColuna(vXMLDados, "configurado"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[0]["configurado"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                _Configurado = Convert.ToBoolean(vObject);
                            }
                        }

                        if (ExisteColuna(vXMLDados, "unidadevalor"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[0]["unidadevalor"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                _UnidadeValor = vObject.ToString();
                            }
                        }

                        if (ExisteColuna(vXMLDados, "fatorconversao"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[0]["fatorconversao"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                // Reverses the ×1000 scaling from Salvando; for example, "250"
                                // becomes 0.25.
                                _FatorConversaoValor = Convert.ToSingle(vObject) / 1000;
                            }
                        }
                    }

                    // The range plot is re-linked only for a validated node whose lower limit is a
                    // graph range with a stored name. The range node's band is copied into
                    // _DadosFaixa before the plot is linked to it.
                    if (_Configurado && _ReferenciaLimiteInferior != null && _ReferenciaLimiteInferior != "" && _TipoReferenciaBase == ctrlTPTR.e_TipoLimiteInferior.Grafico)
                    {
                        Object vObj = SelecionarNode(TreeView.Nodes, _ReferenciaLimiteInferior);

                        if (vObj != null)
                        {
                            ((clFaixa)vObj)._FaixaUnica.CopyTo(_DadosFaixa);
                            ((pltTPTR)_Plotagem).SetLimiteInferior((pltFaixa)((clFaixa)vObj)._Plotagem);
                        }
                    }

                    // The loaded lists are pushed into the plot before VerificarErros, which then
                    // sets the status and _Plotar from whether the referenced nodes exist and are
                    // OK.
                    CopiarParaPlotagem();
                    VerificarErros();

                    vXMLDados.Dispose();
                    vXMLDados = null;

                    vStream.Close();
                    vStream.Dispose();
                    vStream = null;
                }
                catch { }

                ((pltTPTR)_Plotagem).Configurando = false;
                // Runs whether or not the load threw, so both the plot's Configurando flag and
                // Carregando are cleared.
                Carregando = false;
            }

            /// <summary>
            /// The two names are checked separately, so a node used as both the reference signal
            /// and the lower-limit range has both names updated.
            /// </summary>
            internal override void MudarNomeReferencia(string NomeAntigo, string NomeNovo)
            {
                if (_NomeReferencia == NomeAntigo)
                {
                    _NomeReferencia = NomeNovo;
                }

                if (_ReferenciaLimiteInferior == NomeAntigo)
                {
                    _ReferenciaLimiteInferior = NomeNovo;
                }
            }

        #endregion

        #region Métodos

            /// <summary>
            /// After the base stores the event manager, this node's plot is bound to mouse events
            /// at once.
            /// </summary>
            public override void SetarClasseEventosMouse(clGerenciaEventos Gerenciador)
            {
                base.SetarClasseEventosMouse(Gerenciador);
                VincularEventosMouse();
            }

            //Descrição: Liga os dados gerados à lista de resultado.
            public void BuscarResultados(ListView LVResultado)
            {
                // Rebuilds the columns by default.
                BuscarResultados(LVResultado, true);
            }

            //Descrição: Liga os dados gerados à lista de resultado.
            public void BuscarResultados(ListView LVResultado, Boolean Limpar)
            {
                // A null list view is ignored, so no table is generated.
                if (LVResultado == null)
                {
                    return;
                }

                clTabela vTabela = GerarTabelaResultados();

                LVResultado.View = View.Details;

                // When Limpar is false, rows are appended under the columns already in the view.
                // The earlier columns must then come from a table with the same layout.
                if (Limpar)
                {
                    LVResultado.Clear();

                    for (Int32 i = 0; i < vTabela.Colunas.Count; i++)
                    {
                        ColumnHeader Coluna = new ColumnHeader();

                        Coluna.Text = vTabela.Colunas[i];
                        // Every column gets the same fixed width of 80 pixels.
                        Coluna.Width = 80;

                        LVResultado.Columns.Add(Coluna);
                    }
                }

                for (Int32 i = 0; i < vTabela.Linhas.Count; i++)
                {
                    LVResultado.Items.Add(new ListViewItem(vTabela.Linhas[i].ToArray()));
                }

                // The table is only needed to fill the view and is disposed right after.
                vTabela.Dispose();
                vTabela = null;
            }

            /// <summary>
            /// While the configuration control is open, the table reads the control's unit and
            /// factor and the plot's working lists; otherwise it reads the committed fields. The
            /// columns are peak, base value, V100%, T100%, one column per non-100% percentage, then
            /// greatest and least speed. For example, values of rise 10%, rise 90%, 100% and fall
            /// 10% give T10% at column 4, T90% at 5, TR10% at 6, and the speeds at 7 and 8.
            /// </summary>
            public clTabela GerarTabelaResultados()
            {
                String vUnidadeValor = _UnidadeValor;
                Single vFatorConversao = _FatorConversaoValor;

                if (_Configuracoes != null)
                {
                    vUnidadeValor = ((ctrlTPTR)_Configuracoes).UnidadeConversao;
                    vFatorConversao = ((ctrlTPTR)_Configuracoes).FatorConversao;
                }

                String vMs = Idiomas.RetornaMensagem("ms", typeof(Unidades));

                String vCPico = Idiomas.RetornaMensagem("pico", typeof(Gerais));
                String vSCPico = Idiomas.RetornaMensagem("simbolopico", typeof(Gerais));

                String vCabecalho10 = Idiomas.RetornaMensagem("lb", typeof(Gerais)) + " (" + vUnidadeValor + ")";
                String vCabecalho100 = "V100% (" + vUnidadeValor + ")";
                String vCabecalhoInferiror = "T100% (" + vMs + ")";

                String vC = "T";
                String vSC = "TR";

                String vCabecalho = "";
                Int32 vTamanho = 4;
                Single vTempo = 0;

                // A factor of zero, for example on a node never configured, is treated as 1, so
                // values are shown unscaled instead of as zeros.
                if (vFatorConversao == 0)
                {
                    vFatorConversao = 1;
                }

                List<pltTPTR.cl_Valores> vValores = _Valores;
                List<pltTPTR.cl_Resultados> vResultados = _Resultados;

                clTabela vTabela = new clTabela();

                if (_Configuracoes != null)
                {
                    vValores = ((pltTPTR)_Plotagem)._Valores;
                    vResultados = ((pltTPTR)_Plotagem)._Resultados;
                }

                pltTPTR.cl_Valores vValoresAtual = null;

                vTabela.Colunas.Add(vCPico);
                vTabela.Colunas.Add(vCabecalho10);
                vTabela.Colunas.Add(vCabecalho100);
                vTabela.Colunas.Add(vCabecalhoInferiror);

                // With either list null, only the four fixed columns are returned and no rows are
                // added.
                if (vValores != null && vResultados != null)
                {
                    for (Int32 i = 0; i < vValores.Count; i++)
                    {
                        if (vValores[i].Porcentagem != 100)
                        {
                            vCabecalho = vC;

                            if (!vValores[i].Subida)
                            {
                                vCabecalho = vSC;
                            }

                            vTabela.Colunas.Add(vCabecalho + vValores[i].Porcentagem + "% (" + vMs + ")");
                            // The print column is stored on the value objects themselves, which
                            // may be the plot's working list. Rows below use it to place each
                            // time.
                            vValores[i].ColunaParaImpressao = vTamanho;

                            vTamanho++;
                        }
                    }

                    vTabela.Colunas.Add(Gerais.maiorvelocidade);
                    vTabela.Colunas.Add(Gerais.menorvelocidade);

                    vTamanho += 2;

                    for (Int32 i = 0; i < vResultados.Count; i++)
                    {
                        List<String> vItemLV = new List<string>();

                        // Every row is padded to the full column count first, so cells with no
                        // matching value stay empty strings.
                        while (vItemLV.Count != vTabela.Colunas.Count)
                        {
                            vItemLV.Add("");
                        }

                        vItemLV[0] = vSCPico + System.Convert.ToString(i + 1);

                        // Column 1 is the first base point's Y value scaled by the factor.
                        vTempo = vResultados[i].ValorBase[0].Y * vFatorConversao;

                        vItemLV[1] = vTempo.ToString("#,##0.000");

                        for (Int32 ii = 0; ii < vResultados[i].Valores.Count; ii++)
                        {
                            vValoresAtual = vResultados[i].Valores[ii];
                            // Result values are matched to header values by index ii, so each
                            // result's Valores list must follow the same order as the value list
                            // and must not be longer.
                            vTamanho = vValores[ii].ColunaParaImpressao;

                            if (vValores[ii].Porcentagem == 100)
                            {
                                // For the 100% entry, V100% is ValorReal scaled by the factor.
                                // T100% is the gap between the two base points' X values, for
                                // example 5.0 − 2.0 = 3.000.
                                vTempo = vValoresAtual.ValorReal * vFatorConversao; ;

                                vItemLV[2] = vTempo.ToString("#,##0.000");

                                vTempo = (vResultados[i].ValorBase[1].X - vResultados[i].ValorBase[0].X); 

                                vItemLV[3] = vTempo.ToString("#,##0.000");
                            }
                            else
                            {
                                // Falling entries are timed from the second base point and rising
                                // ones from the first. With base X values of 2.0 and 5.0, a rise
                                // at 3.5 shows 1.500 and a fall at 6.2 shows 1.200. The direction
                                // comes from the result entry, while the header's T or TR prefix
                                // comes from the value list.
                                if (!vValoresAtual.Subida)
                                {
                                    vTempo = vValoresAtual.Tempo - vResultados[i].ValorBase[1].X;
                                }
                                else
                                {
                                    vTempo = vValoresAtual.Tempo - vResultados[i].ValorBase[0].X;
                                }

                                vItemLV[vTamanho] = vTempo.ToString("#,##0.000");
                            }
                        }

                        // The speeds always fill the last two columns, scaled by the factor and
                        // shown with five decimals.
                        vItemLV[vTabela.Colunas.Count - 2] = (vResultados[i].MaiorVelocidade * vFatorConversao).ToString("#,##0.00000");
                        vItemLV[vTabela.Colunas.Count - 1] = (vResultados[i].MenorVelocidade * vFatorConversao).ToString("#,##0.00000");

                        vTabela.Linhas.Add(vItemLV);
                    }
                }

                return vTabela;
            }

            //Descrição: Exporta para o Excel.
            public Int32 ExportarExcel(ListView LVResultado)
            {
                // Starts exporting at row 0.
                return ExportarExcel(LVResultado, 0);
            }

            //Descrição: Exporta para o Excel.
            public Int32 ExportarExcel(ListView LVResultado, Int32 LinhaInicial)
            {
                clExpExcel vExpExcel = new clExpExcel(LVResultado);

                // Returns the value Exportar gives back for LinhaInicial.
                LinhaInicial = vExpExcel.Exportar(LinhaInicial);
                vExpExcel.Dispose();
                vExpExcel = null;

                return LinhaInicial;
            }

            //Descrição: Realiza o cálculo.
            public void Calcular()
            {
                // Only the plot recalculates here. The committed lists stay unchanged until
                // Validando or Recalcular calls FinalizarConfiguracao.
                pltTPTR vPlotagem = (pltTPTR)(_Plotagem);
                vPlotagem.Calcular();

                // The experiment form is asked to show the results for this node by its text.
                FormularioExperimento.MostrarResultadoCalculos(this.Text);
            }

            //Descrição: Recalcula os dados para Refinamento.
            public void Recalcular(String Referencia)
            {
                // Acts only for a validated node whose reference signal or lower-limit range
                // matches the changed reference; any other name is ignored.
                if (_Configurado)
                {
                    if (_ReferenciaLimiteInferior == Referencia ||
                        _NomeReferencia == Referencia)
                    {
                        pltTPTR vPlotagem = (pltTPTR)(_Plotagem);

                        // The experiment's error check runs first. If it leaves this node in Erro,
                        // nothing is recalculated.
                        FormularioExperimento.VerificarErros();

                        if (_Estatus == e_EstatusCalculo.Erro)
                        {
                            return;
                        }

                        // If Referencia equals both names, only this branch runs, so the range is
                        // not re-linked.
                        if (Referencia == _NomeReferencia)
                        {
                            vPlotagem._IndexCanalReferencia = _IndexCanalReferencia;
                            vPlotagem.SetReferencia((ISinal)SelecionarNode(TreeView.Nodes, _NomeReferencia));
                        }
                        else if (Referencia == _ReferenciaLimiteInferior)
                        {
                            // A name that is missing or not a clFaixa gives null here, and the
                            // plot keeps its current range.
                            clFaixa vFaixa = (SelecionarNode(TreeView.Nodes, _ReferenciaLimiteInferior)) as clFaixa;

                            if (vFaixa != null)
                            {
                                // The range node's current band becomes both the committed band
                                // and the plot's cancel copy, so a later Cancelando keeps the
                                // refreshed band.
                                vFaixa._FaixaUnica.CopyTo(_DadosFaixa);
                                vPlotagem.SetLimiteInferior((pltFaixa)vFaixa._Plotagem);
                                _DadosFaixa.CopyTo(vPlotagem._CopiaFaixa);
                                vPlotagem.Configurando = false;
                            }
                        }

                        // Unlike Calcular, a recalculation is committed straight away through
                        // FinalizarConfiguracao.
                        vPlotagem.Calcular();
                        FinalizarConfiguracao();

                        FormularioExperimento.MostrarResultadoCalculos(Text);
                    }
                }
            }

            public override void Excluir()
            {
                // Deleting this node only detaches its plot's mouse events.
                DesvincularEventosMouse();
            }

            public override Boolean VerificarErros()
            {
                Boolean vErros = false;

                // Errors from the base check are kept, and this node's own reference checks add to
                // them.
                vErros = base.VerificarErros();

                // Without a tree, no reference can be looked up, and only the base result decides
                // the status.
                if (TreeView != null)
                {
                    clTreeNode vNode = null;

                    // Reference signal: a missing node gives HxA00001, a node whose status is not
                    // OK gives HxA00002, and an empty name gives HxA00003. The "<a>" placeholder
                    // is replaced with the name where the message has one.
                    if (_NomeReferencia != "")
                    {
                        vNode = SelecionarNode(TreeView.Nodes, _NomeReferencia);

                        if (vNode == null)
                        {
                            DadosErro vDadosErro = new DadosErro(Nome, "HxA00001");

                            vDadosErro.Descricao = vDadosErro.Descricao.Replace("<a>", _NomeReferencia);

                            _DadosErros.Add(vDadosErro);
                            vErros = true;
                        }
                        else if (vNode.Estatus != e_EstatusCalculo.OK)
                        {
                            DadosErro vDadosErro = new DadosErro(Nome, "HxA00002");

                            vDadosErro.Descricao = vDadosErro.Descricao.Replace("<a>", _NomeReferencia);

                            _DadosErros.Add(vDadosErro);
                            vErros = true;
                        }
                    }
                    else
                    {
                        DadosErro vDadosErro = new DadosErro(Nome, "HxA00003");

                        _DadosErros.Add(vDadosErro);
                        vErros = true;
                    }

                    // Lower-limit range: a missing node gives HxA00014 and a node whose status is
                    // not OK gives HxA00002. A range built on a different reference signal also
                    // gives HxA00014. An empty name gives HxA00014 as well.
                    if (_ReferenciaLimiteInferior != "")
                    {
                        vNode = SelecionarNode(TreeView.Nodes, _ReferenciaLimiteInferior);

                        if (vNode == null)
                        {
                            DadosErro vDadosErro = new DadosErro(Nome, "HxA00014");

                            vDadosErro.Descricao = vDadosErro.Descricao.Replace("<a>", _ReferenciaLimiteInferior);

                            _DadosErros.Add(vDadosErro);
                            vErros = true;
                        }
                        else if (vNode.Estatus != e_EstatusCalculo.OK)
                        {
                            DadosErro vDadosErro = new DadosErro(Nome, "HxA00002");

                            vDadosErro.Descricao = vDadosErro.Descricao.Replace("<a>", _ReferenciaLimiteInferior);

                            _DadosErros.Add(vDadosErro);
                            vErros = true;
                        }
                        else if (((clFaixa)vNode).NomeReferencia != _NomeReferencia)
                        {
                            DadosErro vDadosErro = new DadosErro(Nome, "HxA00014");

                            _DadosErros.Add(vDadosErro);
                            vErros = true;
                        }
                    }
                    else
                    {
                        DadosErro vDadosErro = new DadosErro(Nome, "HxA00014");

                        _DadosErros.Add(vDadosErro);
                        vErros = true;
                    }
                }

                // Any error sets the status to Erro and stops plotting. A clean check sets OK and
                // enables plotting.
                if (vErros)
                {
                    AtualizarEstatus(e_EstatusCalculo.Erro);
                    _Plotar = false;
                }
                else
                {
                    AtualizarEstatus(e_EstatusCalculo.OK);
                    _Plotar = true;
                }

                return vErros;
            }

            /// <summary>
            /// While the control is open, the reference the plot currently uses is compared.
            /// Otherwise the committed reference name is compared.
            /// </summary>
            public override Boolean PrecisaResetar(String NomeReferencia)
            {
                if (_Configuracoes != null)
                {
                    return ((pltTPTR)_Plotagem)._pltReferencia.PlotagemExperimento.ControleBase.Text == NomeReferencia;
                }

                return NomeReferencia == _NomeReferencia;
            }
            #region Métodos Privados.

            /// <summary>
            /// Writes one row per value, with Valor, Tempo, Porcentagem and ValorReal multiplied by
            /// 1000; for example, 90% is stored as "90000". A null list yields an empty table. The
            /// result is only encoded to bytes and back to a string, not encrypted, and is placed
            /// inside the encrypted outer document or a result row.
            /// </summary>
            private String GerarValoresXML(List<pltTPTR.cl_Valores> Valores)
            {
                String vString = "";
                DataSet vDataSet = new DataSet();

                vDataSet.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schValoresTPTR.xsd"));

                if (Valores != null)
                {
                    for (Int32 i = 0; i < Valores.Count; i++)
                    {
                        vDataSet.Tables[0].Rows.Add(Convert.ToString(Valores[i].Valor * 1000),
                            Convert.ToString(Valores[i].Tempo * 1000),
                            Convert.ToString(Valores[i].Porcentagem * 1000),
                            Valores[i].Subida.ToString(),
                            Convert.ToString(Valores[i].ValorReal * 1000));
                    }
                }

                vString = Criptografia.Criptografia.ConverterByteEmString(
                    Criptografia.Criptografia.Encode().GetBytes("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" + vDataSet.GetXml()));

                vDataSet.Dispose();
                vDataSet = null;

                return vString;
            }

            /// <summary>
            /// Each result row stores both base points multiplied by 1000 and the two speeds, and
            /// embeds its own Valores list as a nested string from GerarValoresXML.
            /// </summary>
            private String GerarResultadosXML(List<pltTPTR.cl_Resultados> Resultados)
            {
                String vString = "";
                DataSet vDataSet = new DataSet();

                vDataSet.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schResultadosTPTR.xsd"));

                if (Resultados != null)
                {
                    for (Int32 i = 0; i < Resultados.Count; i++)
                    {
                        vDataSet.Tables[0].Rows.Add(Convert.ToString(Resultados[i].ValorBase[0].X * 1000),
                            Convert.ToString(Resultados[i].ValorBase[0].Y * 1000),
                            Convert.ToString(Resultados[i].ValorBase[1].X * 1000),
                            Convert.ToString(Resultados[i].ValorBase[1].Y * 1000),
                            GerarValoresXML(Resultados[i].Valores),
                            Convert.ToString(Resultados[i].MaiorVelocidade * 1000),
                            Convert.ToString(Resultados[i].MenorVelocidade * 1000));
                    }
                }

                vString = Criptografia.Criptografia.ConverterByteEmString(
                    Criptografia.Criptografia.Encode().GetBytes("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" + vDataSet.GetXml()));

                vDataSet.Dispose();
                vDataSet = null;

                return vString;
            }

            /// <summary>
            /// Reverses GerarValoresXML: each row becomes a new cl_Valores appended to the given
            /// list, with numbers divided by 1000. Missing or blank columns leave that member at
            /// its default.
            /// </summary>
            private void CarregarValoresXML(String Dados, List<pltTPTR.cl_Valores> Valores)
            {
                Byte[] bArray = Criptografia.Criptografia.ConverterStringEmBytes(Dados);

                Stream vStream = new MemoryStream(bArray);
                DataSet vXMLDados = new DataSet();

                vXMLDados.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schValoresTPTR.xsd"));
                vXMLDados.ReadXml(vStream);
                
                if (Valores != null)
                {
                    Object vObject;

                    // Each row becomes one list entry, even when all of its columns are missing.
                    for (Int32 i = 0; i < vXMLDados.Tables[0].Rows.Count; i++)
                    {
                        pltTPTR.cl_Valores vValores = new pltTPTR.cl_Valores();

                        if (ExisteColuna(vXMLDados, "valor"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[i]["valor"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                vValores.Valor = Convert.ToSingle(vObject) / 1000;
                            }
                        }

                        if (ExisteColuna(vXMLDados, "tempo"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[i]["tempo"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                vValores.Tempo = Convert.ToSingle(vObject) / 1000;
                            }
                        }

                        if (ExisteColuna(vXMLDados, "porcentagem"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[i]["porcentagem"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                vValores.Porcentagem = Convert.ToSingle(vObject) / 1000;
                            }
                        }

                        if (ExisteColuna(vXMLDados, "subida"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[i]["subida"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                vValores.Subida = Convert.ToBoolean(vObject);
                            }
                        }

                        if (ExisteColuna(vXMLDados, "valorreal"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[i]["valorreal"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                vValores.ValorReal = Convert.ToSingle(vObject) / 1000;
                            }
                        }

                        Valores.Add(vValores);
                    }
                }

                vXMLDados.Dispose();
                vXMLDados = null;

                vStream.Close();
                vStream.Dispose();
                vStream = null;
            }

            /// <summary>
            /// Reverses GerarResultadosXML. It writes into ValorBase[0] and ValorBase[1] and into
            /// Valores of each new cl_Resultados, so a new instance must provide both base points
            /// and a list.
            /// </summary>
            private void CarregarResultadosXML(String Dados, List<pltTPTR.cl_Resultados> Resultados)
            {
                Byte[] bArray = Criptografia.Criptografia.ConverterStringEmBytes(Dados);

                Stream vStream = new MemoryStream(bArray);
                DataSet vXMLDados = new DataSet();

                vXMLDados.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schResultadosTPTR.xsd"));
                vXMLDados.ReadXml(vStream);

                if (Resultados != null)
                {
                    Object vObject;

                    for (Int32 i = 0; i < vXMLDados.Tables[0].Rows.Count; i++)
                    {
                        pltTPTR.cl_Resultados vResultados = new pltTPTR.cl_Resultados();

                        if (ExisteColuna(vXMLDados, "tempobase1"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[i]["tempobase1"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                vResultados.ValorBase[0].X = Convert.ToSingle(vObject) / 1000;
                            }
                        }

                        if (ExisteColuna(vXMLDados, "valorbase1"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[i]["valorbase1"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                vResultados.ValorBase[0].Y = Convert.ToSingle(vObject) / 1000;
                            }
                        }

                        if (ExisteColuna(vXMLDados, "tempobase2"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[i]["tempobase2"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                vResultados.ValorBase[1].X = Convert.ToSingle(vObject) / 1000;
                            }
                        }

                        if (ExisteColuna(vXMLDados, "valorbase2"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[i]["valorbase2"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                vResultados.ValorBase[1].Y = Convert.ToSingle(vObject) / 1000;
                            }
                        }

                        if (ExisteColuna(vXMLDados, "valores"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[i]["valores"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                // The nested string decodes into this result's own value list,
                                // keeping each result's values apart.
                                CarregarValoresXML(vObject.ToString(), vResultados.Valores);
                            }
                        }

                        if (ExisteColuna(vXMLDados, "maiorvelocidade"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[i]["maiorvelocidade"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                vResultados.MaiorVelocidade = Convert.ToSingle(vObject) / 1000;
                            }
                        }

                        if (ExisteColuna(vXMLDados, "menorvelocidade"))
                        {
                            vObject = vXMLDados.Tables[0].Rows[i]["menorvelocidade"];
                            if (vObject != null && vObject.ToString().Trim() != "")
                            {
                                vResultados.MenorVelocidade = Convert.ToSingle(vObject) / 1000;
                            }
                        }

                        Resultados.Add(vResultados);
                    }
                }

                vXMLDados.Dispose();
                vXMLDados = null;

                vStream.Close();
                vStream.Dispose();
                vStream = null;
            }

            /// <summary>
            /// The reverse of FinalizarConfiguracao: it replaces the plot's working lists with
            /// clones of the committed ones and restores the channel index and reference signal.
            /// Cancelando and Carregar call it, and it ends by resetting the plot.
            /// </summary>
            private void CopiarParaPlotagem()
            {
                pltTPTR vPlotagem = (pltTPTR)(_Plotagem);

                vPlotagem._Resultados.Clear();
                vPlotagem._Valores.Clear();

                foreach (pltTPTR.cl_Valores vItem in _Valores)
                {
                    vPlotagem._Valores.Add(vItem.Clone()); 
                }

                foreach (pltTPTR.cl_Resultados vItem in _Resultados)
                {
                    vPlotagem._Resultados.Add(vItem.Clone());
                }

                vPlotagem._IndexCanalReferencia = _IndexCanalReferencia;

                // An empty reference name leaves the plot's reference untouched. A name with no
                // matching node clears it with null.
                if (_NomeReferencia != null && _NomeReferencia != "")
                {
                    Object vObj = SelecionarNode(TreeView.Nodes, _NomeReferencia);

                    if (vObj != null)
                    {
                        vPlotagem.SetReferencia((ISinal)vObj);
                    }
                    else
                    {
                        vPlotagem.SetReferencia(null);
                    }
                }

                _Plotagem.Resetar();
            }

            #endregion

        #endregion

        #region Métodos EventHandler

            private void InvokeGraficoChanged(Int32 Index)
            {
                // Any exception thrown by a subscriber is swallowed, so a failing handler cannot
                // break the caller.
                try
                {
                    if (GraficoChanged != null)
                    {
                        GraficoChanged(Index);
                    }
                }
                catch
                { }
            }
            
        #endregion

        #region Interfaces

            #region IResultado

            public List<int> Canal
            {
                get
                {
                    return _CanaisMemoria;
                }
            }

            public ClasseBase Plotagem
            {
                get
                {
                    return _Plotagem;
                }
            }

            /// <summary>
            /// Since SelectedIndex always returns 0, this is the first entry of the channel list.
            /// </summary>
            public int CanalSelecionado
            {
                get
                {
                    return _CanaisMemoria[SelectedIndex];
                }
            }

            public pltSinal RetornarSinal(int Index)
            {
                return null;
            }

            public pltSinal RetornarSinalPeloCanal(int Canal)
            {
                return null;
            }

            public void SelecionarGrafico(int Index)
            {
            }

            /// <summary>
            /// This node has a single selection, so the index is fixed at 0.
            /// </summary>
            public int SelectedIndex
            {
                get
                {
                    return 0;
                }
            }

            public int RetornarIndexSinal(pltSinal Sinal)
            {
                return -1;
            }

            #endregion

        #endregion

        #region "IDisposable Support"

            /// <summary>
            /// The base is disposed first, then the channel, value and result lists are emptied and
            /// dropped.
            /// </summary>
            public override void Dispose()
            {
                base.Dispose();

                _CanaisMemoria.Clear();
                _CanaisMemoria = null;

                _Valores.Clear();
                _Valores = null;

                _Resultados.Clear();
                _Resultados = null;
            }

        #endregion

        #region Classes Internas

            /// <summary>
            /// Plain carrier between Salvar or SalvarExpress and Salvando. Valores and Resultados
            /// hold the nested XML strings, and the other fields go into their columns as text.
            /// </summary>
            private class clDados
            {
                public string Nome;
                public bool Configurado;

                public string NomeReferencia;

                public int CanalReferencia;
                public int IndexCanalReferencia;

                public string ReferenciaLimiteInferior;
                public ctrlTPTR.e_TipoLimiteInferior TipoReferenciaBase;

                public string UnidadeValor;
                public float FatorConversaoValor;
                
                public string Valores;
                public string Resultados;
            }

        #endregion
    }
}
