/*
 * Runs a derivative calculation as a node of the experiment's calculation tree: the user picks a
 * source node and channel, and the node plots the derivative of that channel's trace through its
 * pltArea. MostrarConfiguracoes opens a ctrlArea editor. Validando copies the chosen reference and
 * channel into the node and queues a recalculation, while Cancelando reloads the stored reference
 * into the plot. The reference fields are persisted through Salvar or SalvarExpress, which build a
 * schema-typed DataSet in Salvando, and Carregar reads them back and reattaches the source trace.
 * Through ISinal the node offers its computed trace as a single channel that other nodes can use
 * as their reference.
 */
using CALTETEC.Classes.Plotagem;
using CALTETEC.Constantes;
using CALTETEC.Controles.Grafico;
using CALTETEC.Formularios;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Interfaces;
using CALTETEC.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Data;
using System.Reflection;
using CALTETEC.Constantes.Erros;
using System.Windows.Forms;
using CALTETEC.Dados_Excel.Exportar;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using Microsoft.Xna.Framework.Graphics;
using CALTETEC.Classes.Criptografia;

namespace CALTETEC.Classes.Calculos.Basicos.Area
{
    /// <summary>
    /// The class implements ISinal as well as ICalculo, so other calculations can pick this node as
    /// their source. Its computed trace is then handed out by RetornarSinal and
    /// RetornarSinalPeloCanal.
    /// </summary>
    class clArea : clTreeNode, IResultado, ICalculo, ISinal
    {
        /// <summary>
        /// Both constructors set the node to Derivada, and pltArea.Calcular acts on no other
        /// member.
        /// </summary>
        public enum e_TipoArea
        {
            Area,
            Derivada,
            Integral,
        }

        private pltArea _pltArea;
        private e_TipoArea _TipoArea;

        /// <summary>
        /// The default name is looked up once, when the instance is built, so a later language
        /// change does not update this field.
        /// </summary>
        private string _NomePadrao = NomePadrao();

        /// <summary>
        /// Holds the four persisted values passed to Salvando; each field maps to a schema column
        /// of the same name in lower case.
        /// </summary>
        private class clDados
        {
            public String Nome;
            public bool Configurado;
            public String NomeReferencia;
            public Int32 CanalReferencia;
        }

        //Eventos
        public event frmExperimento.ParametrosIntGeralHandler GraficoChanged;

        /// <summary>
        /// Both constructors store the same pltArea in _pltArea and _Plotagem, so the base class
        /// and the later (pltArea)_Plotagem casts all reach one plot object.
        /// </summary>
        public clArea()
            : base("", null, null, Constantes.Enumeracoes.e_TipoCalculo.Derivada)
        {
            _pltArea = new pltArea(this);
            _Plotagem = _pltArea;
            _TipoArea = e_TipoArea.Derivada;
        }

        public clArea(String Texto, CALTETEC.Formularios.frmPrincipal FormularioPrincipal,
            CALTETEC.Formularios.Experimento.frmExperimento FormularioExperimento)
            :
            base(Texto, FormularioPrincipal, FormularioExperimento, Constantes.Enumeracoes.e_TipoCalculo.Derivada)
        {
            _pltArea = new pltArea(this);
            _Plotagem = _pltArea;
            _TipoArea = e_TipoArea.Derivada;
        }

        /// <summary>
        /// Métodos IResultado
        /// </summary>
        public List<float> Resultados
        {
            // Each call returns a new, empty list.
            get { return new List<float>(); }
        }

        /// <summary>
        /// Métodos ISinal
        /// </summary>
        public int CanalReferencia
        {
            // This is the channel number of the source signal chosen in the editor, not this
            // node's own channel, which Canal always reports as 1.
            get { return _CanalReferencia; }
        }

        public clArea.e_TipoArea TipoArea
        {
            get { return _TipoArea; }
        }

        public override string GetNomePadrao()
        {
            return _NomePadrao;
        }

        public static String NomePadrao()
        {
            return Constantes.Idiomas.Idiomas.RetornaMensagem("basicoderivada", typeof(NomesCalculos));
        }

        public override Image GetIcone()
        {
            return CALTETEC.Properties.Resources.media;
        }

        /// <summary>
        /// The stored reference and channel are only pushed into the editor after a successful
        /// validation has set _Configurado. Configurando is true during those assignments and false
        /// afterwards. Mouse events are bound before the base class receives the control.
        /// </summary>
        internal override void MostrarConfiguracoes()
        {
            ctrlArea Controle = new ctrlArea(this.Text , _FormularioPrincipal);
            Controle.Configurando = true;
            Controle.ItemAnalise = this;

            if (_Configurado)
            {
                Controle.Referencia = _NomeReferencia;
                Controle.Canal = _CanalReferencia;
            }

            Controle.Configurando = false;
            VincularEventosMouse();
            _Configuracoes = Controle;
            base.MostrarConfiguracoes();
        }

        /// <summary>
        /// The base class hides the editor first, and the mouse handlers are released afterwards.
        /// </summary>
        protected override void EsconderConfiguracoes(Boolean Cancelado)
        {
            base.EsconderConfiguracoes(Cancelado);
            DesvincularEventosMouse();
        }

        /// <summary>
        /// Errors collect in _Erros, and the node counts as failing when _Erros no longer equals
        /// c_Erro after the base check and the empty-reference check. Answering Yes returns Alterar
        /// so the user can keep editing. Answering No marks the node as Erro and returns Cancelar.
        /// </summary>
        protected override e_AcaoValidar Validando()
        {
            base.Validando();

            ctrlArea Controle = (ctrlArea)_Configuracoes;
            pltArea Plotagem = (pltArea)_Plotagem;

            if (Controle.Referencia == "")
            {
                DadosErro Erro = new DadosErro(Nome, "HxA00003");
                _DadosErros.Add(Erro);
                _Erros += Erro.Descricao + "\r\n";
            }

            if (_Erros != c_Erro)
            {
                _Erros += "\r\n " + Constantes.Idiomas.Idiomas.RetornaMensagem("corrigirerro", typeof(Gerais));

                if (MessageBox.Show(_Erros, Constantes.Idiomas.Idiomas.RetornaMensagem("erro", typeof(Gerais)), MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                {
                    return e_AcaoValidar.Alterar;
                }
                else
                {
                    AtualizarEstatus(Constantes.Enumeracoes.e_EstatusCalculo.Erro);
                    InvokeValidado();
                }
                return e_AcaoValidar.Cancelar;
            }

            AtualizarEstatus(Constantes.Enumeracoes.e_EstatusCalculo.OK);

            // The reference and channel leave the editor only after every check has passed, so a
            // rejected or cancelled edit keeps the previous values.
            _NomeReferencia = Controle.Referencia;
            _CanalReferencia = Controle.Canal;

            SetNome(Controle.Nome);
            FinalizarConfiguracao();

            // The node is renamed before the recalculation is queued, so the queue holds the new
            // name.
            FormularioExperimento.AdicionarRecalcular(Text);

            // _Configurado is set last. CarregarParaPlotagem and Recalcular do nothing while it is
            // false.
            _Configurado = true;

            return e_AcaoValidar.Validado;
        }

        private void FinalizarConfiguracao()
        {
            pltArea Grafico = (pltArea)_Plotagem;
        }

        protected override void Cancelando()
        {
            // Reloading is queued as a synchronous action before the base cancel runs, so the plot
            // goes back to the stored reference rather than the one being edited.
            FormularioExperimento.AdicionarAcaoSincrona(CarregarParaPlotagem);
            base.Cancelando();
        }

        /// <summary>
        /// Reset when the source signal resets. The plot's own reference copy belongs to this node,
        /// so its owner is not the source.
        /// </summary>
        public override bool PrecisaResetar(String NomeReferencia)
        {
            // The match is an exact string comparison with the stored source name.
            return _NomeReferencia == NomeReferencia;
        }

        internal override String Salvar()
        {
            string Dados = "";
            clDados Info = new clDados();

            Info.Nome                   = Text;
            Info.NomeReferencia         = _NomeReferencia;
            Info.CanalReferencia        = _CanalReferencia;
            Info.Configurado            = _Configurado;

            Dados = Salvando(Info);

            Info = null;

            return Dados;
        }

        /// <summary>
        /// This writes the same fields as Salvar but always stores Configurado as false. After
        /// Carregar, CarregarParaPlotagem therefore skips the plot and MostrarConfiguracoes does
        /// not refill the editor.
        /// </summary>
        internal override String SalvarExpress()
        {
            string Dados = "";
            clDados Info = new clDados();

            Info.Nome                   = Text;
            Info.NomeReferencia         = _NomeReferencia;
            Info.CanalReferencia        = _CanalReferencia;
            Info.Configurado            = false;

            Dados = Salvando(Info);

            Info = null;

            return Dados;
        }

        /// <summary>
        /// The schema is loaded into the DataSet and the fields of Dados are added as one row;
        /// the output is the XML of that set, encoded.
        /// </summary>
        String Salvando(clDados Dados)
        {
            // Each column is filled only if the schema declares it. An iso-8859-1 XML declaration
            // is put in front of the DataSet XML, which is then converted with Criptografia.Encode
            // and ConverterByteEmString. Carregar reverses this with ConverterStringEmBytes.
            string InformacoesSalvar;
            DataSet DS = new DataSet();
            StreamReader SR;
            SR = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schMedia.xsd"));
            DS.ReadXmlSchema(SR);
            DataRow Linha = DS.Tables[0].NewRow();
            if (ExisteColuna(DS, "nome")) { Linha["nome"] = Dados.Nome; }
            if (ExisteColuna(DS, "nomereferencia")) { Linha["nomereferencia"] = Dados.NomeReferencia; }
            if (ExisteColuna(DS, "canalreferencia")) { Linha["canalreferencia"] = Dados.CanalReferencia; }
            if (ExisteColuna(DS, "configurado")) { Linha["configurado"] = Dados.Configurado; }
            DS.Tables[0].Rows.Add(Linha);
            InformacoesSalvar = Criptografia.Criptografia.ConverterByteEmString(Criptografia.Criptografia.Encode().GetBytes("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" + DS.GetXml().ToString()));

            DS.Dispose();
            DS = null;
            SR.Dispose();
            SR = null;

            return InformacoesSalvar;
        }

        /// <summary>
        /// Only the first row is read. nomereferencia must be read before canalreferencia, because
        /// the channel block uses _NomeReferencia to find the source node.
        /// </summary>
        internal override void Carregar(string Dados)
        {
            byte[] DadosSalvos = Criptografia.Criptografia.ConverterStringEmBytes(Dados);
            MemoryStream DadosCarregados = new MemoryStream(DadosSalvos);

            DataSet DS = new DataSet();
            StreamReader SR;
            SR = new StreamReader(
                Assembly.GetExecutingAssembly().
                GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schMedia.xsd"));
            DS.ReadXmlSchema(SR);
            DS.ReadXml(DadosCarregados);
            if (DS.Tables[0].Rows.Count > 0)
            {
                Object Valor;

                if (ExisteColuna(DS, "nome"))
                {
                    Valor = DS.Tables[0].Rows[0]["nome"];
                    if (Valor != null) { SetNome(Valor.ToString()); }
                }

                if (ExisteColuna(DS, "nomereferencia"))
                {
                    Valor = DS.Tables[0].Rows[0]["nomereferencia"];
                    if (Valor != null) { _NomeReferencia = Valor.ToString(); }
                }

                if (ExisteColuna(DS, "canalreferencia"))
                {
                    Valor = DS.Tables[0].Rows[0]["canalreferencia"];
                    if (Valor != null) 
                    { 
                        _CanalReferencia = Convert.ToInt32(Valor);

                        if (_NomeReferencia != "")
                        {
                            // The source is searched in the experiment form's tvCalculos tree. On
                            // a hit, the plot gets the source trace for the stored channel number,
                            // and the source selects the graph whose channel matches.
                            Object SinalObj = FormularioExperimento.SelecionarNode(FormularioExperimento.tvCalculos.Nodes, _NomeReferencia);
                            if (SinalObj != null)
                            {
                                ISinal Sinal = (ISinal)SinalObj;

                                ((pltArea)_Plotagem).SetReferencia(Sinal.RetornarSinalPeloCanal(_CanalReferencia));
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

                if (ExisteColuna(DS, "configurado"))
                {
                    Valor = DS.Tables[0].Rows[0]["configurado"];
                    if (Valor != null) { _Configurado = Convert.ToBoolean(Valor); }
                }
            }

            DS.Dispose();
            DS = null;
            SR.Dispose();
            SR = null;
            DadosCarregados.Close();
            DadosCarregados.Dispose();
            DadosCarregados = null;

            // The plot is loaded after the DataSet and streams are released. VerificarErros then
            // sets the status and whether the node plots.
            CarregarParaPlotagem();

            VerificarErros();
        }

        void CarregarValores(string Dados)
        {
            byte[] DadosSalvos = Criptografia.Criptografia.ConverterStringEmBytes(Dados);
            MemoryStream DadosCarregados = new MemoryStream(DadosSalvos);

            DataSet DS = new DataSet();
            StreamReader SR;
            SR = new StreamReader(
                Assembly.GetExecutingAssembly().
                GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schMediaValores.xsd"));
            DS.ReadXmlSchema(SR);
            DS.ReadXml(DadosCarregados);
            for (int i = 0; i < DS.Tables[0].Rows.Count; ++i)
            {
                Object Valor;

                if (ExisteColuna(DS, "principal"))
                {
                    Valor = DS.Tables[0].Rows[i]["principal"];
                    if (Valor != null)
                    {
                        if (Valor.ToString() != "")
                        {
                            try
                            {
                                Convert.ToBoolean(Valor);
                            }
                            catch { }
                        }
                    }
                }
            }

            DS.Dispose();
            DS = null;
            SR.Dispose();
            SR = null;
            DadosCarregados.Close();
            DadosCarregados.Dispose();
            DadosCarregados = null;
        }

        /// <summary>
        /// Channels are matched by number, and the matching index is what is passed to
        /// SelecionarGrafico and RetornarSinal. For example, with a source Canal list of [2, 5] and
        /// a stored channel of 5, index 1 is selected. The plot is reset even if the source is not
        /// found.
        /// </summary>
        void CarregarParaPlotagem()
        {
            pltArea Plotagem = (pltArea)_Plotagem;

            if (_Configurado)
            {
                Object Sinal = FormularioExperimento.SelecionarNode(TreeView.Nodes, _NomeReferencia);
                if (Sinal != null)
                {
                    ISinal SinalGerado = (ISinal)Sinal;
                    for (int i = 0; i < SinalGerado.Canal.Count; i++)
                    {
                        if (SinalGerado.Canal[i] == _CanalReferencia)
                        {
                            SinalGerado.SelecionarGrafico(i);
                            Plotagem.SetReferencia(SinalGerado.RetornarSinal(i));
                            break;
                        }
                    }
                }

                Plotagem.Resetar();
            }
        }

        public override void Excluir()
        {
        }

        /// <summary>
        /// An empty reference and a non-empty reference with no matching node raise different error
        /// codes. Errors from the base check also count, and the result sets both the node status
        /// and _Plotar.
        /// </summary>
        public override bool VerificarErros()
        {
            bool Erros = false;

            Erros = base.VerificarErros();

            Object Sinal = SelecionarNode(TreeView.Nodes, _NomeReferencia);
            DadosErro Erro;

            if (_NomeReferencia == "")
            {
                Erro = new DadosErro(Nome, "HxA00003");
                _DadosErros.Add(Erro);
                Erros = true;
            }
            else if (Sinal == null)
            {
                Erro = new DadosErro(Nome, "HxA00001");
                _DadosErros.Add(Erro);
                Erros = true;
            }

            if (Erros)
            {
                AtualizarEstatus(Constantes.Enumeracoes.e_EstatusCalculo.Erro);
                _Plotar = false;
            }
            else
            {
                AtualizarEstatus(Constantes.Enumeracoes.e_EstatusCalculo.OK);
                _Plotar = true;
            }
            return Erros;
        }

        /// <summary>
        /// This keeps the link when the source node is renamed; only an exact match with the old
        /// name is replaced.
        /// </summary>
        internal override void MudarNomeReferencia(string NomeAntigo, string NomeNovo)
        {
            if (_NomeReferencia == NomeAntigo)
            {
                _NomeReferencia = NomeNovo;
            }
        }

        internal override void VincularEventosMouse()
        {
            // Binding is skipped when the plot reports it is already bound, which avoids
            // registering twice. Unbinding in DesvincularEventosMouse is unconditional.
            if (_Plotagem != null && !_Plotagem.EventosVinculados) { _Plotagem.VincularEventosMouse(); }
        }

        internal override void DesvincularEventosMouse()
        {
            if (_Plotagem != null) { _Plotagem.DesvincularEventosMouse(); }
        }

        public void BuscarResultados(ListView LVResultado)
        {
            BuscarResultados(LVResultado, true);
        }

        public void BuscarResultados(ListView LVResultado, bool Limpar)
        {
        }

        public Int32 ExportarExcel(ListView LVResultado)
        {
            return ExportarExcel(LVResultado, 0);
        }

        /// <summary>
        /// LinhaInicial lets the output start after earlier rows; the returned row value comes from
        /// ExportarMedia.Exportar.
        /// </summary>
        public Int32 ExportarExcel(ListView LVResultado, Int32 LinhaInicial)
        {
            Int32 RetornoLinha = 0;
            ExportarMedia Exportar = new ExportarMedia(LVResultado);

            RetornoLinha = Exportar.Exportar(LinhaInicial);

            Exportar.Dispose();
            Exportar = null;

            return RetornoLinha;
        }

        public void Calcular()
        {
            if (_Plotagem != null)
            {
                pltArea Plotagem = (pltArea)_Plotagem;
                Plotagem.Calcular();
            }
        }

        /// <summary>
        /// Unlike CarregarParaPlotagem, this looks up the source trace by channel number through
        /// RetornarSinalPeloCanal. It then queues this node's own name, the same kind of name that
        /// Recalcular compares against.
        /// </summary>
        public void Recalcular(string Referencia)
        {
            pltArea Grafico = (pltArea)_Plotagem;

            if (_NomeReferencia == Referencia && _Configurado)
            {
                ISinal Sinal = SelecionarNode(TreeView.Nodes, _NomeReferencia) as ISinal;

                if (Sinal != null)
                {
                    Grafico.SetReferencia(Sinal.RetornarSinalPeloCanal(_CanalReferencia));
                    Grafico.Calcular();
                    FinalizarConfiguracao();

                    FormularioExperimento.MostrarResultadoCalculos(Text);
                    FormularioExperimento.AdicionarRecalcular(Text);
                }
            }
        }

        public override void Dispose()
        {
            DesvincularEventosMouse();
            base.Dispose();
        }

        #region ISinal Members

        /// <summary>
        /// A new list holding the single channel 1 is built on each call. RetornarSinal and
        /// RetornarSinalPeloCanal ignore their arguments and return the computed trace.
        /// </summary>
        public List<int> Canal
        {
            get
            {
                List<int> Canais = new List<int>();
                Canais.Add(1);

                return Canais;
            }
        }

        public ClasseBase Plotagem
        {
            get { return _Plotagem; }
        }

        public int CanalSelecionado
        {
            get { return 1; }
        }

        public pltSinal RetornarSinal(int Index)
        {
            return ((pltArea)_Plotagem)._pltCalculado;
        }

        public void SelecionarGrafico(int Index)
        {
        }

        public int SelectedIndex
        {
            get { return 0; }
        }

        public pltSinal RetornarSinalPeloCanal(int Canal)
        {
            return ((pltArea)_Plotagem)._pltCalculado;
        }

        public int RetornarIndexSinal(pltSinal Sinal)
        {
            return 0;
        }
        #endregion
    }
}
