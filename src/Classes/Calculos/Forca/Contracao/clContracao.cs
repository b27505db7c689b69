/*
 * Implements a contraction calculation node in the experiment tree, with its own plot object
 * (pltContracao) that performs the curve work and drawing. Parameters are edited through a
 * ctrlContracao shown by MostrarConfiguracoes, and Validando copies them into fields only when no
 * check fails. Salvar and Carregar persist the fields and the plot's serialized results as a
 * one-row DataSet built from an embedded XSD, converted to a string by the Criptografia helpers.
 * After loading, CarregarParaPlotagem pushes the fields into the plot and VerificarErros sets the
 * status. BuscarResultados lays the fitted curves out side by side in a ListView, and Recalcular
 * refreshes the plot when a referenced node changes.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Data;
using System.Xml.Serialization;
using System.Reflection;
using System.ComponentModel;

using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;

using CALTETEC.Interfaces;
using CALTETEC.Constantes;
using CALTETEC.Constantes.Erros;
using static CALTETEC.Constantes.Enumeracoes;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Formularios;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Classes;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Classes.Calculos.Basicos.Faixa;
using CALTETEC.Classes.Calculos.Basicos.Media;
using CALTETEC.Classes.Plotagem;
using CALTETEC.Classes.Criptografia;

namespace CALTETEC.Classes.Calculos.Forca.Contracao
{
    /// <summary>
    /// Tree node for one contraction calculation, and an IResultado whose signal members return
    /// neutral values because the results live in the plot object.
    /// </summary>
    class clContracao : clTreeNode, IResultado
    {    
        #region Componentes da Classe
        
        #region Enumeradores
   
        /// <summary>
        /// Relativa makes the control curve required in Validando and appends "(%)" to the result
        /// headings. The value is saved as its integer, so Maxima is 0 and Relativa is 1.
        /// </summary>
        internal enum e_TiposContracao : int
        {
            Maxima,
            Relativa
        }
        
        #endregion

        #region Variáveis Membros

        /// <summary>
        /// The same instance is also stored in the base field _Plotagem by both constructors, so
        /// the two names refer to one plot object.
        /// </summary>
        private pltContracao _pltContracao;

        /// <summary>
        /// Resolved once per instance from the language resources when the object is created, then
        /// returned by GetNomePadrao.
        /// </summary>
        private string _NomePadrao = NomePadrao();
        
        #region Parâmetros

        /// <summary>
        /// These fields are written from the configuration control only by a successful Validando,
        /// or from saved text by Carregar, and are read back by Salvar and CarregarParaPlotagem.
        /// </summary>
        private e_TiposContracao _TipoContracao;
        private bool _CalcularContracao;
        private bool _UmaCurvaPorTrecho;
        /// <summary>
        /// The control curve source, checked by Validando only when the type is Relativa. A channel
        /// of 0 counts as not chosen.
        /// </summary>
        private string _NomeReferenciaCurvaControle;
        private int _CanalReferenciaCurvaControle;
        private bool _UsarLinhaBasal;
        /// <summary>
        /// Name of a tree node whose value becomes the plot's baseline. A clFaixa supplies
        /// FaixaUnica.ValorI and a clMedia supplies its first result.
        /// </summary>
        private string _LinhaBasal;
        private int _ComprimentoCurva;
        private int _SuavizacaoCurva;
        
        #endregion
        
        #region Armazenar Resultados

        /// <summary>
        /// Plot state text produced by pltContracao.Salvar. It is restored into the plot by
        /// CarregarParaPlotagem after the parameters and references are set.
        /// </summary>
        private string _Resultados;

        #endregion

        #endregion

        #region Inicialização

        /// <summary>
        /// Parameterless form with empty text and no forms. It still creates its plot and marks the
        /// node as principal, like the full constructor.
        /// </summary>
        public clContracao()
            : base("", null, null, e_TipoCalculo.Contracao)
        {
            _pltContracao = new pltContracao(this);
            _Plotagem = _pltContracao;
            _Principal = true;
		}

        /// <summary>
        /// Shortcut to the base class's experiment form, used for node lookup and for queuing
        /// actions.
        /// </summary>
        private frmExperimento _FormularioExperimento { get { return FormularioExperimento; } }

        public clContracao(string Texto, frmPrincipal FormularioPrincipal, frmExperimento FormularioExperimento)
            : base(Texto, FormularioPrincipal, FormularioExperimento, e_TipoCalculo.Contracao)
        {
            _pltContracao = new pltContracao(this);
            _Plotagem = _pltContracao;
            _Principal = true;
        }

        #endregion

        #region Nome Padrão

        public override string GetNomePadrao()
        {
            return _NomePadrao;
        }

        /// <summary>
        /// Looks up the localized "forcacontracao" text from the NomesCalculos resources.
        /// </summary>
        public static string NomePadrao()
        {
            return Idiomas.RetornaMensagem("forcacontracao", typeof(NomesCalculos));
        }

        #endregion

        #region Ícone do Objeto

        public override System.Drawing.Image GetIcone()
        {
            return CALTETEC.Properties.Resources.contracao;
        }

        #endregion
        
        #region Configuração

        /// <summary>
        /// Builds a new ctrlContracao on every call. Stored values are copied into it only when the
        /// node was configured before, so a new node shows the control's defaults. A node that is
        /// not yet configured gets its drugs processed and an initial calculation run at the end.
        /// </summary>
        internal override void MostrarConfiguracoes()
        {
            ctrlContracao cfgCtrlContracao = new ctrlContracao(Text, _FormularioPrincipal);

            // Both Carregando flags stay raised only while stored values are copied into the
            // control, and are lowered before the plot is reset.
            _pltContracao.Carregando = true;

            cfgCtrlContracao.Carregando = true;

            cfgCtrlContracao.ItemAnalise = this;

            if (_Configurado == true)
            {
                cfgCtrlContracao.Referencia = _NomeReferencia;
                cfgCtrlContracao.Canal = _CanalReferencia;
                cfgCtrlContracao.TipoContracao = _TipoContracao;
                cfgCtrlContracao.CalcularContracao = _CalcularContracao;
                cfgCtrlContracao.UmaCurvaPorTrecho = _UmaCurvaPorTrecho;
                cfgCtrlContracao.NomeReferenciaCurvaControle = _NomeReferenciaCurvaControle;
                cfgCtrlContracao.CanalCurvaControle = _CanalReferenciaCurvaControle;
                cfgCtrlContracao.UsarLinhaBasal = _UsarLinhaBasal;
                cfgCtrlContracao.NomeLinhaBasal = _LinhaBasal;
                cfgCtrlContracao.ComprimentoCurva = _ComprimentoCurva;
                cfgCtrlContracao.SuavizacaoCurva = _SuavizacaoCurva;
            }

            cfgCtrlContracao.Carregando = false;

            _pltContracao.Carregando = false;
            _Plotagem.Resetar();

            // Validando later casts _Configuracoes back to ctrlContracao, so the control must be
            // stored here.
            _Configuracoes = cfgCtrlContracao;

            base.MostrarConfiguracoes();

            _pltContracao.Configurando = true;

            VincularEventosMouse();

            // First configuration only: drug data is prepared on the plot and the control runs a
            // calculation, passing false.
            if (_Configurado == false)
            {
                _pltContracao.ProcessarDrogas();
                cfgCtrlContracao.Calcular(false);
            }
        }

        /// <summary>
        /// Lowers the Configurando flag that MostrarConfiguracoes raised, then lets the base class
        /// hide the control.
        /// </summary>
        protected override void EsconderConfiguracoes(bool Cancelado)
        {
            _pltContracao.Configurando = false;

            base.EsconderConfiguracoes(Cancelado);
        }

        /// <summary>
        /// Checks the control's values, and each failed check adds a DadosErro and appends its
        /// description to _Erros. With errors, the user either returns to editing (Yes) or cancels
        /// with status Erro (No), and the stored fields stay unchanged. Without errors, the values
        /// are copied into fields, the graph is regenerated and the node is marked configured.
        /// </summary>
        protected override e_AcaoValidar Validando()
        {
            base.Validando();

            ctrlContracao cfgCtrlContracao = (ctrlContracao)_Configuracoes;
            // This local hides the field of the same name but points to the same plot object.
            pltContracao _pltContracao = (pltContracao)_Plotagem;

            if (cfgCtrlContracao.Referencia == "")
            {
                DadosErro Erro = new DadosErro(Nome, "HxA00003");
                _DadosErros.Add(Erro);
                _Erros += Erro.Descricao + "\r\n";
            }
            // A channel number of 0 is treated as no channel chosen.
            if (cfgCtrlContracao.Canal == 0)
            {
                DadosErro Erro = new DadosErro(Nome, "HxA00008");
                _DadosErros.Add(Erro);
                _Erros += Erro.Descricao + "\r\n";
            }

            // Only relative contraction needs a control curve, so both control checks are skipped
            // for Maxima.
            if (cfgCtrlContracao.TipoContracao == e_TiposContracao.Relativa)
            {
                if (cfgCtrlContracao.NomeReferenciaCurvaControle == "")
                {
                    DadosErro Erro = new DadosErro(Nome, "HxA00015");
                    _DadosErros.Add(Erro);
                    _Erros += Erro.Descricao + "\r\n";
                }
                if (cfgCtrlContracao.CanalCurvaControle == 0)
                {
                    DadosErro Erro = new DadosErro(Nome, "HxA00016");
                    _DadosErros.Add(Erro);
                    _Erros += Erro.Descricao + "\r\n";
                }
            }

            // An empty baseline name is an error only when the baseline is switched on.
            if (cfgCtrlContracao.UsarLinhaBasal && cfgCtrlContracao.NomeLinhaBasal == "")
            {
                DadosErro Erro = new DadosErro(Nome, "HxA00017");
                _DadosErros.Add(Erro);
                _Erros += Erro.Descricao + "\r\n";
            }

            // Any description appended by the checks above makes _Erros differ from c_Erro.
            if (_Erros != c_Erro)
            {
                _Erros += "\r\n " + Idiomas.RetornaMensagem("corrigirerro",
                                                               typeof(Gerais));

                // Yes returns Alterar so the control stays open for correction. No records the
                // error status, raises the validated notification and cancels.
                if (MessageBox.Show(_Erros,
                                    Idiomas.RetornaMensagem("erro", typeof(Gerais)),
                                    MessageBoxButtons.YesNo,
                                    MessageBoxIcon.Error) == DialogResult.Yes)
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
            else
            {
                AtualizarEstatus(e_EstatusCalculo.OK);
            }

            // Reached only when every check passed, so fields never hold values that failed
            // validation.
            _NomeReferencia = cfgCtrlContracao.Referencia;
            _CanalReferencia = cfgCtrlContracao.Canal;
            _TipoContracao = cfgCtrlContracao.TipoContracao;
            _CalcularContracao = cfgCtrlContracao.CalcularContracao;
            _UmaCurvaPorTrecho = cfgCtrlContracao.UmaCurvaPorTrecho;
            _NomeReferenciaCurvaControle = cfgCtrlContracao.NomeReferenciaCurvaControle;
            _CanalReferenciaCurvaControle = cfgCtrlContracao.CanalCurvaControle;
            _UsarLinhaBasal = cfgCtrlContracao.UsarLinhaBasal;
            _LinhaBasal = cfgCtrlContracao.NomeLinhaBasal;
            _ComprimentoCurva = cfgCtrlContracao.ComprimentoCurva;
            _SuavizacaoCurva = cfgCtrlContracao.SuavizacaoCurva;

            // The graph is regenerated before Salvar so that _Resultados captures results computed
            // from the new parameters.
            _pltContracao.GerarGraficoResposta();
            _Resultados = ((pltContracao)_Plotagem).Salvar();

            _Configurado = true;
            return e_AcaoValidar.Validado;
        }

        /// <summary>
        /// Queues CarregarParaPlotagem on the experiment form so the plot is rebuilt from the
        /// stored fields, which a cancelled edit did not change.
        /// </summary>
        protected override void Cancelando()
        {
            _FormularioExperimento.AdicionarAcaoSincrona(new frmExperimento.UsoGeralHandler(CarregarParaPlotagem));

            base.Cancelando();
        }

        /// <summary>
        /// True when the given name is either the plot reference's control base or this node
        /// itself. For example, passing this node's own Text returns true.
        /// </summary>
        public override bool PrecisaResetar(string NomeReferencia)
        {
            return ((pltContracao)_Plotagem).Referencia.PlotagemExperimento.ControleBase.Nome == NomeReferencia ||
                   this.Text == NomeReferencia;
        }       

        #endregion

        #region Salvar e Carregar

        /// <summary>
        /// Saves the full state. Results are taken live from the plot rather than from _Resultados,
        /// so they reflect the plot as it is now.
        /// </summary>
        internal override string Salvar()
        {
            clDados _Dados = new clDados();
            _Dados.Nome = Text;
            _Dados.NomeReferencia = _NomeReferencia;
            _Dados.CanalReferencia = _CanalReferencia;
            _Dados.Configurado = _Configurado;
            _Dados.TipoContracao = _TipoContracao;
            _Dados.CalcularContracao = _CalcularContracao;
            _Dados.CanalReferenciaCurvaControle = _CanalReferenciaCurvaControle;
            _Dados.LinhaBasal = _LinhaBasal;
            _Dados.NomeReferenciaCurvaControle = _NomeReferenciaCurvaControle;
            _Dados.UmaCurvaPorTrecho = _UmaCurvaPorTrecho;
            _Dados.UsarLinhaBasal = _UsarLinhaBasal;
            _Dados.Resultados = ((pltContracao)_Plotagem).Salvar();
            _Dados.ComprimentoCurva = _ComprimentoCurva;
            _Dados.SuavizacaoCurva = _SuavizacaoCurva;
            
            string _Ret = Salvando(_Dados);
            _Dados = null;

            return _Ret;
        }

        /// <summary>
        /// Saves the parameters with Configurado false and no results. On load,
        /// CarregarParaPlotagem therefore clears the plot instead of restoring it, and the node
        /// must be configured again.
        /// </summary>
        internal override string SalvarExpress()
        {
            clDados _Dados = new clDados();
            _Dados.Nome = Text;
            _Dados.NomeReferencia = _NomeReferencia;
            _Dados.CanalReferencia = _CanalReferencia;
            _Dados.Configurado = false;
            _Dados.TipoContracao = _TipoContracao;
            _Dados.CalcularContracao = _CalcularContracao;
            _Dados.CanalReferenciaCurvaControle = _CanalReferenciaCurvaControle;
            _Dados.LinhaBasal = _LinhaBasal;
            _Dados.NomeReferenciaCurvaControle = _NomeReferenciaCurvaControle;
            _Dados.UmaCurvaPorTrecho = _UmaCurvaPorTrecho;
            _Dados.UsarLinhaBasal = _UsarLinhaBasal;
            _Dados.Resultados = "";
            _Dados.ComprimentoCurva = _ComprimentoCurva;
            _Dados.SuavizacaoCurva = _SuavizacaoCurva;

            string _Ret = Salvando(_Dados);
            _Dados = null;

            return _Ret;
        }

        /// <summary>
        /// Loads the table layout from the embedded schema and adds a single row. It prepends an
        /// iso-8859-1 XML declaration to the DataSet XML, encodes the text to bytes and converts
        /// them into the returned string.
        /// </summary>
        private string Salvando(clDados Dados)
        {
            DataSet _BdDataSet = new DataSet();

            _BdDataSet.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.Forca.schContracao.xsd"));

            try
            {
                // Values are positional and must follow the schema's column order. The enum is
                // written as its integer text, for example Relativa becomes "1". If Rows.Add
                // throws, the table is serialized with no row, and Carregar then leaves the fields
                // as they were.
                _BdDataSet.Tables[0].Rows.Add(
                    Dados.Nome,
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

            string _Retorno = Criptografia.Criptografia.ConverterByteEmString(Criptografia.Criptografia.Encode().GetBytes("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" + _BdDataSet.GetXml()));

            _BdDataSet.Dispose();
            _BdDataSet = null;

            return _Retorno;
        }

        /// <summary>
        /// Reverses Salvando: it converts the string to bytes and reads the XML into a DataSet
        /// typed by the same schema, then uses only the first row. Each field is assigned only when
        /// its column exists and holds a value, so text lacking a column keeps the current field.
        /// Afterwards the plot is rebuilt and errors are re-checked.
        /// </summary>
        internal override void Carregar(string Dados)
        {
            byte[] Entrada = Criptografia.Criptografia.ConverterStringEmBytes(Dados);

            MemoryStream ms = new MemoryStream(Entrada);

            DataSet _BdDataSet = new DataSet();

            _BdDataSet.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.Forca.schContracao.xsd"));

            _BdDataSet.ReadXml(ms);

            if (_BdDataSet.Tables[0].Rows.Count > 0)
            {
                object _Coluna;

                // The same pattern repeats for every column: check that the column exists, read
                // row 0 and assign when the value is not null.
                if (ExisteColuna(_BdDataSet, "nome"))
                {
                    _Coluna = _BdDataSet.Tables[0].Rows[0]["nome"];
                    if (_Coluna != null)
                    {
                        SetNome(_Coluna.ToString());
                    }
                }
                if (ExisteColuna(_BdDataSet, "nomereferencia"))
                {
                    _Coluna = _BdDataSet.Tables[0].Rows[0]["nomereferencia"];
                    if (_Coluna != null)
                    {
                        _NomeReferencia = _Coluna.ToString();
                    }
                }
                if (ExisteColuna(_BdDataSet, "canalreferencia"))
                {
                    _Coluna = _BdDataSet.Tables[0].Rows[0]["canalreferencia"];
                    if (_Coluna != null)
                    {
                        _CanalReferencia = Convert.ToInt32(_Coluna);
                    }
                }
                if (ExisteColuna(_BdDataSet, "configurado"))
                {
                    _Coluna = _BdDataSet.Tables[0].Rows[0]["configurado"];
                    if (_Coluna != null)
                    {
                        _Configurado = Convert.ToBoolean(_Coluna);
                    }
                }
                if (ExisteColuna(_BdDataSet, "tipocontracao"))
                {
                    _Coluna = _BdDataSet.Tables[0].Rows[0]["tipocontracao"];
                    if (_Coluna != null)
                    {
                        // The stored integer is cast back to the enum, so 0 gives Maxima and 1
                        // gives Relativa.
                        _TipoContracao = (e_TiposContracao)Convert.ToInt32(_Coluna);
                    }
                }
                if (ExisteColuna(_BdDataSet, "calcularcontracao"))
                {
                    _Coluna = _BdDataSet.Tables[0].Rows[0]["calcularcontracao"];
                    if (_Coluna != null)
                    {
                        _CalcularContracao = Convert.ToBoolean(_Coluna);
                    }
                }
                // Column names differ from field names here: "canalcontrole" and "nomecontrole"
                // hold the control curve channel and name.
                if (ExisteColuna(_BdDataSet, "canalcontrole"))
                {
                    _Coluna = _BdDataSet.Tables[0].Rows[0]["canalcontrole"];
                    if (_Coluna != null)
                    {
                        _CanalReferenciaCurvaControle = Convert.ToInt32(_Coluna);
                    }
                }
                if (ExisteColuna(_BdDataSet, "linhabasal"))
                {
                    _Coluna = _BdDataSet.Tables[0].Rows[0]["linhabasal"];
                    if (_Coluna != null)
                    {
                        _LinhaBasal = _Coluna.ToString();
                    }
                }
                if (ExisteColuna(_BdDataSet, "nomecontrole"))
                {
                    _Coluna = _BdDataSet.Tables[0].Rows[0]["nomecontrole"];
                    if (_Coluna != null)
                    {
                        _NomeReferenciaCurvaControle = _Coluna.ToString();
                    }
                }
                if (ExisteColuna(_BdDataSet, "umacurvaportrecho"))
                {
                    _Coluna = _BdDataSet.Tables[0].Rows[0]["umacurvaportrecho"];
                    if (_Coluna != null)
                    {
                        _UmaCurvaPorTrecho = Convert.ToBoolean(_Coluna);
                    }
                }
                if (ExisteColuna(_BdDataSet, "usarlinhabasal"))
                {
                    _Coluna = _BdDataSet.Tables[0].Rows[0]["usarlinhabasal"];
                    if (_Coluna != null)
                    {
                        _UsarLinhaBasal = Convert.ToBoolean(_Coluna);
                    }
                }
                if (ExisteColuna(_BdDataSet, "resultados"))
                {
                    _Coluna = _BdDataSet.Tables[0].Rows[0]["resultados"];
                    if (_Coluna != null)
                    {
                        _Resultados = _Coluna.ToString();
                    }
                }
                if (ExisteColuna(_BdDataSet, "comprimentocurva"))
                {
                    _Coluna = _BdDataSet.Tables[0].Rows[0]["comprimentocurva"];
                    // A DBNull or blank cell both turn into empty text, so this check skips them.
                    // Otherwise Convert.ToInt32 would fail on "" and the field would not keep its
                    // previous value.
                    if (_Coluna != null && _Coluna.ToString().Trim() != "")
                    {
                        _ComprimentoCurva = Convert.ToInt32(_Coluna);
                    }
                }
                if (ExisteColuna(_BdDataSet, "suavizacaocurva"))
                {
                    _Coluna = _BdDataSet.Tables[0].Rows[0]["suavizacaocurva"];
                    if (_Coluna != null && _Coluna.ToString().Trim() != "")
                    {
                        _SuavizacaoCurva = Convert.ToInt32(_Coluna);
                    }
                }
            }
            _BdDataSet.Dispose();
            _BdDataSet = null;
            ms.Close();
            ms.Dispose();
            ms = null;

            // The plot is rebuilt only after all fields are read, because CarregarParaPlotagem
            // depends on them.
            CarregarParaPlotagem();

            VerificarErros();
        }

        /// <summary>
        /// Pushes the stored fields into the plot. An unconfigured node just clears the plot and
        /// returns. Otherwise the steps are: copy the parameters while Carregando is raised, attach
        /// the reference channel, control curve and baseline, restore the saved results, and then
        /// regenerate and reset the plot.
        /// </summary>
        private void CarregarParaPlotagem()
        {
            _Plotagem.Configurando = true;
            pltContracao _Temp = (pltContracao)_Plotagem;
            if (_Configurado == false)
            {
                _Temp.Limpar();
                return;
            }
            else
            {
                _Temp.Carregando = true;

                _Temp.Tipo = _TipoContracao;
                _Temp.CalcularContracao = _CalcularContracao;
                _Temp.CadaTrecho = _UmaCurvaPorTrecho;
                _Temp.UsarFaixaBasal = _UsarLinhaBasal;
                _Temp.ComprimentoCurva = _ComprimentoCurva;
                _Temp.Suavizacao = _SuavizacaoCurva;

                // The cast yields null when the name is not found or the node is not an ISinal,
                // and then no reference or control curve is attached.
                ISinal Referencia = _FormularioExperimento.SelecionarNode(TreeView.Nodes, _NomeReferencia) as ISinal;
                if (Referencia != null)
                {
                    // Finds the list position of the stored channel number. SelecionarGrafico
                    // takes that position, while CanalSelecionado takes the channel number. For
                    // example, with Canal = [3, 5] and a stored channel of 5, i is 1.
                    for (int i = 0; i < Referencia.Canal.Count; i++)
                    {
                        if (Referencia.Canal[i] == _CanalReferencia)
                        {
                            Referencia.SelecionarGrafico(i);
                            ((pltContracao)_Plotagem).CanalSelecionado = Referencia.Canal[i];
                            _Temp.SetReferencia(Referencia as clTreeNode);
                            break;
                        }
                    }
                }
                if (Referencia != null)
                {
                    _Temp.SetCurvaControle(_FormularioExperimento.SelecionarNode(TreeView.Nodes,
                                                                                 this._NomeReferenciaCurvaControle),
                                                                                 _CanalReferenciaCurvaControle);
                }
                // Node types are compared exactly, so only clFaixa and clMedia themselves supply a
                // baseline. A clMedia with no results leaves ValorBasal unchanged.
                if (_LinhaBasal != null && _LinhaBasal != "")
                {
                    clTreeNode NoBasal = SelecionarNode(TreeView.Nodes, _LinhaBasal);
                    if (NoBasal != null)
                    {
                        if (NoBasal.GetType() == typeof(clFaixa))
                        {
                            _Temp.ValorBasal = (NoBasal._Plotagem as pltFaixa).FaixaUnica.ValorI;
                        }
                        else if (NoBasal.GetType() == typeof(clMedia) && (NoBasal as clMedia).Resultados.Count > 0)
                        {
                            _Temp.ValorBasal = (NoBasal as clMedia).Resultados[0];
                        }
                    }
                }

                // Results are restored after the parameters and references are set, and the graph
                // is generated only after Carregando is lowered.
                _Temp.Carregar(_Resultados);

                _Temp.Carregando = false;
                _Temp.GerarGraficoResposta();
                _Temp.Resetar();
            }
            _Plotagem.Configurando = false;
        }

        #endregion

        #region Excluir

        public override void Excluir()
        {

        }

        #endregion

        #region Verificar Erros

        /// <summary>
        /// Adds this node's checks to the base result: an empty reference name gives HxA00003, a
        /// name not found in the tree gives HxA00001, and a baseline switched on without a name
        /// gives HxA00018. Any error sets status Erro and turns plotting off. The return value is
        /// true when errors exist.
        /// </summary>
        public override bool VerificarErros()
        {
            bool retDadosErro = base.VerificarErros();

            // The lookup also runs for an empty name, but its result is used only in the not-found
            // branch.
            object NoReferencia = SelecionarNode(TreeView.Nodes, _NomeReferencia);
            if (_NomeReferencia == "")
            {
                DadosErro Erro = new DadosErro(Nome, "HxA00003");
                _DadosErros.Add(Erro);
                retDadosErro = true;
            }
            else if (NoReferencia == null)
            {
                DadosErro Erro = new DadosErro(Nome, "HxA00001");
                _DadosErros.Add(Erro);
                retDadosErro = true;
            }

            if (_UsarLinhaBasal == true)
            {
                if (_LinhaBasal == null || _LinhaBasal.Trim() == "")
                {
                    DadosErro Erro = new DadosErro(Nome, "HxA00018");
                    _DadosErros.Add(Erro);
                    retDadosErro = true;
                }
            }

            if (retDadosErro)
            {
                AtualizarEstatus(e_EstatusCalculo.Erro);
                _Plotar = false;
            }
            else
            {
                AtualizarEstatus(e_EstatusCalculo.OK);
                _Plotar = true;
            }

            return retDadosErro;
        }

        #endregion

        #region Posição da Câmera

        /// <summary>
        /// Does nothing when the plot is not a pltContracao.
        /// </summary>
        public override void AtualizarPosicaoCamera(uint Index)
        {
            pltContracao _Temp = _Plotagem as pltContracao;
            if (_Temp != null)
            {
                _Temp.PosicionarCamera(Index);
            }
        }

        /// <summary>
        /// Returns 0 when there is no pltContracao or when the plot's call throws.
        /// </summary>
        public override uint RetornarIndexCamera()
        {
            try
            {
                pltContracao _Temp = _Plotagem as pltContracao;
                if (_Temp != null)
                {
                    return _Temp.RetornarIndexCamera();
                }
            }
            catch 
            {
            }
            return 0;
        }

        #endregion

        #region Atualizar Total de Pontos

        public override void AtualizarTotalPontos()
        {
            (_Plotagem as pltContracao).AtualizarTotalPontos();
        }

        #endregion

        #region Retornar Resultados Numéricos

        /// <summary>
        /// Overload that passes true for Limpar.
        /// </summary>
        public void BuscarResultados(ListView LVResultado)
        {
            BuscarResultados(LVResultado, true);
        }

        /// <summary>
        /// Fills the ListView as a grid. Header rows come first: the baseline, then the maximum
        /// when the type is Relativa, then a blank row. Each curve marked PlotarCurvaComoResposta
        /// gets a block of four columns: a title row, a heading row, one row per point, and then
        /// three coefficient rows. Later curves sit to the right of the first, separated by a
        /// spacer column, and a formula row closes the grid.
        /// </summary>
        public void BuscarResultados(ListView LVResultado, bool Limpar)
        {
            LVResultado.Clear();

            string _StrCurva = Idiomas.RetornaMensagem("curva", typeof(Gerais));
            string _StrConcentracao = Idiomas.RetornaMensagem("concentracao", typeof(Gerais));
            string _StrContracao = Idiomas.RetornaMensagem("contracao", typeof(Gerais));

            // The heading reads as relaxation when contraction is off. The open control is
            // consulted when present; otherwise the stored field is used.
            if ((_CalcularContracao == false && _Configuracoes == null) || (_Configuracoes != null &&
                (_Configuracoes as ctrlContracao).CalcularContracao == false))
            {
                _StrContracao = Idiomas.RetornaMensagem("relaxamento", typeof(Gerais));
            }

            string __droga = Gerais.droga;
            string __pontoreal = Gerais.pontoreal;

            // The baseline row shows 0 unless the plot uses a baseline range.
            float ValorBasal = 0;

            int CurvaAtual = 1;
            int LinhaPonto = 0;
            int MaxCol = 4;
            int PCurva = 0;
            int P0 = 0;
            int P1 = 1;
            int P2 = 2;
            int P3 = 3;

            int Linha = 0; 

            if (_pltContracao.Tipo == e_TiposContracao.Relativa)
            {
                __pontoreal += " (%)";
                _StrContracao += " (%)";
            }

            // The two starting columns hold the label and value of the header rows.
            LVResultado.Columns.Add("");
            LVResultado.Columns.Add("");

            if (_pltContracao.UsarFaixaBasal == true)
            {
                ValorBasal = _pltContracao.ValorBasal;
            }

            ListViewItem itemValBasal;
            itemValBasal = new ListViewItem(new string[] { Gerais.linhabasal, ValorBasal.ToString("#,##0.000") });
            LVResultado.Items.Add(itemValBasal);

            // Linha is the row just after the blank separator: 2 for Maxima (baseline, blank) and
            // 3 for Relativa (baseline, maximum, blank).
            if (_pltContracao.Tipo == e_TiposContracao.Relativa)
            {
                itemValBasal = new ListViewItem(new string[] { Gerais.valormaximo, _pltContracao.ValorMaximo.ToString("#,##0.000") });
                LVResultado.Items.Add(itemValBasal);

                Linha = 3;
            }
            else
            {
                Linha = 2;
            }
            LVResultado.Items.Add("");

            for (int Cont = 0; Cont < _pltContracao.Curvas.Count; Cont++)
            {
                if (_pltContracao.Curvas[Cont].PlotarCurvaComoResposta == true)
                {
                    for (int ContAux = 0; ContAux < MaxCol; ContAux++)
                    {
                        LVResultado.Columns.Add("");
                    }

                    // The first curve creates the title and heading rows, and later curves reuse
                    // them. From the second curve on, one extra column is added as a spacer, so
                    // each later block starts five columns after the previous one.
                    if (CurvaAtual == 1)
                    {
                        LVResultado.Items.Add("");
                        LVResultado.Items.Add("");
                    }
                    else
                    {
                        LVResultado.Columns.Add("");
                    }

                    // Every row is padded to one subitem per column before writing by index, since
                    // SubItems[P] must already exist.
                    while (LVResultado.Items[Linha].SubItems.Count != LVResultado.Columns.Count)
                    {
                        LVResultado.Items[Linha].SubItems.Add("");
                    }
                    while (LVResultado.Items[Linha + 1].SubItems.Count != LVResultado.Columns.Count)
                    {
                        LVResultado.Items[Linha + 1].SubItems.Add("");
                    }

                    // The number is the curve's position in Curvas plus one, so curves that are
                    // not drawn leave gaps in the numbering.
                    LVResultado.Items[Linha].SubItems[PCurva].Text = _StrCurva + " " + (Cont + 1).ToString();
                    LVResultado.Items[Linha + 1].SubItems[P0].Text = __droga;
                    LVResultado.Items[Linha + 1].SubItems[P1].Text = _StrConcentracao;
                    LVResultado.Items[Linha + 1].SubItems[P2].Text = __pontoreal;
                    LVResultado.Items[Linha + 1].SubItems[P3].Text = _StrContracao;

                    // Each entry of Pontos is a vertex array. Rows and drug descriptions are
                    // indexed by YIt, the position within that array.
                    for (int XIt = 0; XIt < _pltContracao.Curvas[Cont].CurvaDoseRespostaOriginal.Pontos.Count; XIt++)
                    {
                        VertexPositionColor[] Ponto = _pltContracao.Curvas[Cont].CurvaDoseRespostaOriginal.Pontos[XIt];

                        for (int YIt = 0; YIt < Ponto.Length; YIt++)
                        {
                            // Points start two rows below the title. For example, with Linha 2,
                            // YIt 0 lands on row 4.
                            LinhaPonto = YIt + Linha + 2;
                            if (LinhaPonto >= LVResultado.Items.Count)
                            {
                                LVResultado.Items.Add("");
                            }
                            while (LVResultado.Items[LinhaPonto].SubItems.Count != LVResultado.Columns.Count)
                            {
                                LVResultado.Items[LinhaPonto].SubItems.Add("");
                            }
                            LVResultado.Items[LinhaPonto].SubItems[P0].Text =
                                _pltContracao.Curvas[Cont].DrogasUtilizadas[YIt].Descricao;
                            LVResultado.Items[LinhaPonto].SubItems[P1].Text =
                                Ponto[YIt].Position.X.ToString("#,##0.000");
                            LVResultado.Items[LinhaPonto].SubItems[P2].Text =
                                Ponto[YIt].Position.Y.ToString("#,##0.000");
                            // The fourth column is the fitted value at the point's X, computed
                            // from the curve's coefficients A, B and C using the formula printed
                            // at the end of the grid.
                            LVResultado.Items[LinhaPonto].SubItems[P3].Text =
                                clAjustarSigmoide.CalcularFormula(Ponto[YIt].Position.X, new double[] {
                                _pltContracao.Curvas[Cont].CoefEncontradoA,
                                _pltContracao.Curvas[Cont].CoefEncontradoB,
                                _pltContracao.Curvas[Cont].CoefEncontradoC }).ToString("##0.000");
                        }
                    }
                    // One increment here plus one per coefficient leaves a blank row after the
                    // last point. For example, if the last point is on row 6, CoefA goes on row 8.
                    LinhaPonto++;
                    for (int CoefIndex = 0; CoefIndex < 3; CoefIndex++)
                    {
                        LinhaPonto++;
                        // Rows created here are padded immediately. Rows that already exist are
                        // padded by the loop that follows.
                        while (LinhaPonto >= LVResultado.Items.Count)
                        {
                            LVResultado.Items.Add("");
                            while (LVResultado.Items[LVResultado.Items.Count - 1].SubItems.Count != LVResultado.Columns.Count)
                            {
                                LVResultado.Items[LVResultado.Items.Count - 1].SubItems.Add("");
                            }
                        }
                        while (LVResultado.Items[LinhaPonto].SubItems.Count != LVResultado.Columns.Count)
                        {
                            LVResultado.Items[LinhaPonto].SubItems.Add("");
                        }
                        if (CoefIndex == 0)
                        {
                            LVResultado.Items[LinhaPonto].SubItems[P0].Text = "CoefA";
                            LVResultado.Items[LinhaPonto].SubItems[P1].Text = _pltContracao.Curvas[Cont].CoefEncontradoA.ToString();
                        }
                        else if (CoefIndex == 1)
                        {
                            LVResultado.Items[LinhaPonto].SubItems[P0].Text = "CoefB";
                            LVResultado.Items[LinhaPonto].SubItems[P1].Text = _pltContracao.Curvas[Cont].CoefEncontradoB.ToString();
                        }
                        else if (CoefIndex == 2)
                        {
                            LVResultado.Items[LinhaPonto].SubItems[P0].Text = "CoefC";
                            LVResultado.Items[LinhaPonto].SubItems[P1].Text = _pltContracao.Curvas[Cont].CoefEncontradoC.ToString();
                        }
                    }

                    CurvaAtual++;

                    // Shifts the next block five columns right: four data columns plus the spacer.
                    // The second curve therefore writes subitems 5 to 8.
                    PCurva += MaxCol + 1;
                    P0 += MaxCol + 1;
                    P1 += MaxCol + 1;
                    P2 += MaxCol + 1;
                    P3 += MaxCol + 1;
                }
            }

            // The formula row is added once, after all curve blocks, with the formula in its
            // second column.
            LVResultado.Items.Add("");
            LVResultado.Items.Add(Idiomas.RetornaMensagem("formulautilizada", typeof(Gerais)) + ":");
            LVResultado.Items[LVResultado.Items.Count - 1].SubItems.Add(
                "CoefA / ((e^[(CoefB - X)/CoefC]) + 1)");
        }

        #endregion

        #region Exportar para o Excel

        public int ExportarExcel(ListView LVResultado)
        {
            return ExportarExcel(LVResultado, 0);
        }

        /// <summary>
        /// Exports from the given starting row and returns the row value that Exportar reports, so
        /// callers can chain further exports.
        /// </summary>
        public int ExportarExcel(ListView LVResultado, int LinhaInicial)
        {
            ExportarContracao _ExpContracao = new ExportarContracao(LVResultado);
            
            LinhaInicial = _ExpContracao.Exportar(LinhaInicial);
            _ExpContracao.Dispose();
            _ExpContracao = null;

            return LinhaInicial;
        }
        #endregion

        #region Calcular Contração Novamente

        /// <summary>
        /// Runs the plot's calculation again with its current inputs, and does nothing when no plot
        /// exists.
        /// </summary>
        public void Calcular()
        {
            if(_Plotagem != null)
            {
                pltContracao PltCon = (pltContracao)_Plotagem;
                PltCon.Calcular();
            }
        }

        /// <summary>
        /// Called with the name of a node that changed. Each of the reference, control curve and
        /// baseline is re-attached when its name matches and the node is configured. One
        /// calculation then runs, and the form is told to show the results and record the
        /// recalculation. If the changed node is both the reference and the baseline, both are
        /// updated before that single calculation.
        /// </summary>
        public void Recalcular(string Referencia)
        {
            bool _Calcular = false;
            pltContracao _Temp = (pltContracao)_Plotagem;
            if(_NomeReferencia == Referencia && _Configurado == true)
            {
                clTreeNode _No = SelecionarNode(TreeView.Nodes, _NomeReferencia);
                if(_No != null)
                {
                    _Temp.CanalSelecionado = this._CanalReferencia;
                    _Temp.SetReferencia(_No);
                    _Calcular = true;
                }
            }
            if (_NomeReferenciaCurvaControle == Referencia && _Configurado == true)
            {
                _Temp.SetCurvaControle(SelecionarNode(TreeView.Nodes, _NomeReferenciaCurvaControle), 
                                        _CanalReferenciaCurvaControle);
                _Calcular = true;
            }

            if (_LinhaBasal == Referencia && _Configurado == true)
            {
                clTreeNode _No = SelecionarNode(TreeView.Nodes, _LinhaBasal);
                if (_No != null)
                {
                    if (_No.GetType() == typeof(clFaixa))
                    {
                        _Temp.ValorBasal = (_No as clFaixa).FaixaUnica.ValorI;
                        _Calcular = true;
                    }
                    else if(_No.GetType() == typeof(clMedia))
                    {
                        // A clMedia without results leaves the baseline and the calculate flag
                        // unchanged.
                        if ((_No as clMedia).Resultados.Count > 0)
                        {
                            _Temp.ValorBasal = (_No as clMedia).Resultados[0];
                            _Calcular = true;
                        }
                    }
                }
            }

            if(_Calcular == true)
            {
                _Temp.Calcular();

                _FormularioExperimento.MostrarResultadoCalculos(this.Text);
                _FormularioExperimento.AdicionarRecalcular(this.Text);
            }
        }

        #endregion

        #region Atalhos para Eventos de Mouse

        /// <summary>
        /// Mouse handling belongs to the plot, so binding and unbinding are forwarded to it.
        /// </summary>
        internal override void VincularEventosMouse()
        {
            _Plotagem.VincularEventosMouse();
        }

        internal override void DesvincularEventosMouse()
        {
            _Plotagem.DesvincularEventosMouse();
        }

        #endregion

        #region Destrutor da Classe

        /// <summary>
        /// Unbinds mouse events first, while _Plotagem still points to the plot, then drops the
        /// local reference and disposes the base.
        /// </summary>
        public override void Dispose()
        {
            DesvincularEventosMouse();

            _pltContracao = null;

            base.Dispose();
        }

        #endregion

        #endregion
        
        #region Eventos da Classe

        public event frmExperimento.ParametrosIntGeralHandler GraficoChanged;

        #endregion

        #region Implementação Interface IResultado
                
        /// <summary>
        /// Returns a new empty list on each read. The other signal-related members of this
        /// interface likewise return 0, null or nothing.
        /// </summary>
        public List<int> Canal
        {
            get { return new List<int>(); }
        }

        public ClasseBase Plotagem
        {
            get { return _Plotagem; }
        }        

        public int CanalSelecionado
        {
            get { return 0; }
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

        public int SelectedIndex
        {
            get { return 0; }
        }

        public int RetornarIndexSinal(pltSinal Sinal)
        {
            return 0;
        }

        #endregion

        #region Classes de Suporte

        /// <summary>
        /// A drug entry that raises PropertyChanged with the property's name on every set, even
        /// when the value is the same.
        /// </summary>
        public class clDrogas : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;

            private bool _Usar;
            private string _Descricao;
            private float _Concentracao;
            private float _Tempo;
            private bool _Manual;

            /// <summary>
            /// Defaults give a used, non-manual entry with an empty description and zero
            /// concentration and time.
            /// </summary>
            public clDrogas()
            {
                Usar = true;
                Manual = false;
                Descricao = "";
                Concentracao = Tempo = 0;
            }

            #region Propriedades

            public bool Usar
            {
                get
                {
                    return _Usar;
                }
                set
                {
                    _Usar = value;
                    NotifyPropertyChanged("Usar");
                }
            }
            public string Descricao
            {
                get
                {
                    return _Descricao;
                }
                set
                {
                    // A null value is ignored and the previous text is kept. Because the
                    // constructor sets "", Descricao is never null.
                    if (value == null)
                    {
                        return;
                    }
                    _Descricao = value;
                    NotifyPropertyChanged("Descricao");
                }
            }
            public float Concentracao
            {
                get
                {
                    return _Concentracao;
                }
                set
                {
                    _Concentracao = value;
                    NotifyPropertyChanged("Concentracao");
                }
            }
            public float Tempo
            {
                get
                {
                    return _Tempo;
                }
                set
                {
                    _Tempo = value;
                    NotifyPropertyChanged("Tempo");
                }
            }

            public bool Manual
            {
                get
                {
                    return _Manual;
                }
                set
                {
                    _Manual = value;
                    NotifyPropertyChanged("Manual");
                }
            }

            #endregion

            #region Nomear Propriedade

            private void NotifyPropertyChanged(String name)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(name));
                }
            }

            #endregion

            /// <summary>
            /// Assigns through the target's setters, so the target raises a PropertyChanged for
            /// each of the five properties.
            /// </summary>
            public void CopyTo(clDrogas Droga)
            {
                Droga.Usar = _Usar;
                Droga.Descricao = _Descricao;
                Droga.Concentracao = _Concentracao;
                Droga.Tempo = _Tempo;
                Droga.Manual = _Manual;
            }

            /// <summary>
            /// The copy is a new object with no PropertyChanged subscribers.
            /// </summary>
            public clDrogas Clone()
            {
                clDrogas _Novo = new clDrogas();
                this.CopyTo(_Novo);

                return _Novo;
            }

            /// <summary>
            /// Appends one row to the first table. Booleans are written as text, Concentracao is
            /// scaled by 100 to an int, and Tempo by 1000 to a long. For example, a concentration
            /// of 0.125 becomes 12.5 and Convert.ToInt32 rounds that to 12, while a time of 2.5
            /// becomes 2500.
            /// </summary>
            public void Salvar(DataSet Tabela)
            {
                Tabela.Tables[0].Rows.Add(
                    _Usar.ToString(),
                    _Descricao,
                    Convert.ToInt32(_Concentracao * 100),
                    Convert.ToInt64(_Tempo * 1000),
                    _Manual.ToString());
            }
        }

        /// <summary>
        /// Carries one snapshot of the parameters from Salvar or SalvarExpress into Salvando, which
        /// writes its fields in schema column order.
        /// </summary>
        private class clDados
        {
            public string Nome;
            public bool Configurado;
            public string NomeReferencia;
            public int CanalReferencia;
            public e_TiposContracao TipoContracao;
            public bool CalcularContracao;
            public bool UmaCurvaPorTrecho;
            public string NomeReferenciaCurvaControle;
            public int CanalReferenciaCurvaControle;
            public bool UsarLinhaBasal;
            public string LinhaBasal;
            public string Resultados;
            public int ComprimentoCurva;
            public int SuavizacaoCurva;
        }

        #endregion
    }
}
