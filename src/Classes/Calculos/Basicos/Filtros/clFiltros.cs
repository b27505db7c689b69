/*
 * A calculation node in the experiment tree that filters the signal of another node, the
 * reference, and keeps the filter type, two frequencies and an optional cut range for removing the
 * transient. Settings are edited in a ctrlFiltros panel: MostrarConfiguracoes fills it, Validando
 * copies accepted values into the fields, and Cancelando puts the plot back to the stored state.
 * The pltFiltros plot does the filtering and drawing. Salvar and Carregar turn the settings into
 * encoded XML and back, following an embedded schema. Through ISinal the node exposes its filtered
 * signal as a single channel, so other nodes can use it as a reference.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Classes.Calculos.Basicos.Faixa;
using CALTETEC.Classes.Criptografia;
using CALTETEC.Classes.Plotagem;
using CALTETEC.Constantes;
using CALTETEC.Constantes.Erros;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Controles.Grafico;
using CALTETEC.Formularios;
using CALTETEC.Formularios.Calculos;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Interfaces;
using CALTETEC.Properties;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Enumeracoes = CALTETEC.Constantes.Enumeracoes;

namespace CALTETEC.Classes.Calculos.Basicos.Filtros
{
    internal class clFiltros : clTreeNode, ICalculo, ISinal
    {
        /// <summary>
        /// Holds the enum's default value until Validando or Carregar assigns it.
        /// </summary>
        private Enumeracoes.e_Filtros _Filtro;
        private readonly string _NomePadrao = NomePadrao();

        /// <summary>
        /// Both frequencies are held as entered. Salvando stores them multiplied by 100 and
        /// Carregar divides by 100, so 40 is written as "4000" and read back as 40.
        /// </summary>
        private double _Frequencia1 = 40;
        private double _Frequencia2 = 70;
        /// <summary>
        /// Cut range used to remove the transient; null means no removal. Values pass between it
        /// and the plot's transient range through CopyTo.
        /// </summary>
        private Faixa.clFaixa.s_Faixa _FaixaCorte = null;
        private ToolStripMenuItem _MenuExportarTracado;


        public clFiltros()
            : base("", null, null, Enumeracoes.e_TipoCalculo.Filtro)
        {
            IniciarVariaveis();
        }

        public clFiltros(string Texto, frmPrincipal FormularioPrincipal, frmExperimento FormularioExperimento)
            : base(Texto, FormularioPrincipal, FormularioExperimento, Enumeracoes.e_TipoCalculo.Filtro)
        {
            IniciarVariaveis();
        }

        /// <summary>
        /// Both constructors call this. It relies on the base constructor having created _Menu, and
        /// it adds the export entry to that node menu.
        /// </summary>
        private void IniciarVariaveis()
        {
            _Plotagem = new pltFiltros(this);
            _Principal = true;

            _MenuExportarTracado = new ToolStripMenuItem(Idiomas.RetornaMensagem("exportartracado", typeof(Constantes.Gerais)));
            _MenuExportarTracado.Click += _MenuExportarTracado_Click;
            _Menu.Items.Add(_MenuExportarTracado);
        }

        public override String GetNomePadrao()
        {
            return _NomePadrao;
        }

        public static String NomePadrao()
        {
            return Idiomas.RetornaMensagem("basicofiltro", typeof(Constantes.NomesCalculos));
        }

        public override Image GetIcone()
        {
            return Resources.filtro;
        }

        internal override void VincularEventosMouse()
        {
            if (_Plotagem != null)
            {
                _Plotagem.VincularEventosMouse();
            }
        }

        internal override void DesvincularEventosMouse()
        {
            if (_Plotagem != null)
            {
                _Plotagem.DesvincularEventosMouse();
            }
        }

        /// <summary>
        /// Turns a translated display name back into the enum by comparing it with the translated
        /// message of each enum name. A name that matches nothing yields passabaixa.
        /// </summary>
        public static Enumeracoes.e_Filtros RetornarFiltro(String NomeFiltro)
        {
            String[] Nomes = Enum.GetNames(typeof(Enumeracoes.e_Filtros));

            for (Int32 x = 0; x < Nomes.Length; x++)
            {
                if (NomeFiltro == Idiomas.RetornaMensagem(Nomes[x], typeof(Constantes.Gerais)))
                {
                    return (Enumeracoes.e_Filtros)Enum.Parse(typeof(Enumeracoes.e_Filtros), Nomes[x]);
                }
            }

            return Enumeracoes.e_Filtros.passabaixa;
        }

        /// <summary>
        /// Fills the panel from the stored fields. Both Configurando flags are raised while the
        /// values are set, and the panel's flag is lowered again before the panel is shown.
        /// </summary>
        internal override void MostrarConfiguracoes()
        {
            ctrlFiltros Configuracoes = new ctrlFiltros(Text, _FormularioPrincipal);
            var Plotagem = (pltFiltros)_Plotagem;

            Plotagem.Configurando = true;
            Configuracoes.Configurando = true;
            Configuracoes.ItemAnalise = this;
            Configuracoes.TipoFiltro = _Filtro;
            Configuracoes.Frequencia1 = _Frequencia1;
            Configuracoes.Frequencia2 = _Frequencia2;

            // A reference and its channel are passed only when a reference name has been chosen.
            if (_NomeReferencia != null && _NomeReferencia != "")
            {
                Configuracoes.Referencia = _NomeReferencia;
                Configuracoes.Canal = _CanalReferencia;
            }

            // For a node configured earlier, the reference plot copies the grid scale of the
            // filtered plot. The remove-transient box is enabled only when the filtered plot has a
            // memory stretch.
            if (_Configurado)
            {
                Plotagem._pltReferencia.Grades.ValorDivisao = Plotagem._pltFiltrado.Grades.ValorDivisao;
                Plotagem._pltReferencia.Grades.TempoDivisao = Plotagem._pltFiltrado.Grades.TempoDivisao;

                if (Plotagem._pltFiltrado.TrechoMemoria != null && Plotagem._pltFiltrado.TrechoMemoria.Count > 0)
                {
                    Configuracoes.chbRemoverTransiente.Enabled = true;
                }
            }

            // A stored cut range ticks the box and is loaded into the plot's transient range. The
            // removed plot is given the filtered plot's grid scale.
            if (_FaixaCorte != null)
            {
                Configuracoes.chbRemoverTransiente.Checked = true;
                _FaixaCorte.CopyTo(Plotagem._FaixaCorteTransiente.FaixaUnica);
                Plotagem._FaixaCorteTransiente.Resetar();
                Plotagem._pltRemovido.Grades.ValorDivisao = Plotagem._pltFiltrado.Grades.ValorDivisao;
                Plotagem._pltRemovido.Grades.TempoDivisao = Plotagem._pltFiltrado.Grades.TempoDivisao;
            }

            _Configuracoes = Configuracoes;
            Configuracoes.Configurando = false;
            base.MostrarConfiguracoes();
            // Runs after base.MostrarConfiguracoes, making this node the experiment form's
            // temporary principal.
            FormularioExperimento.SetarPrincipalTemp(this);
        }

        protected override void EsconderConfiguracoes(Boolean Cancelado)
        {
            var Plotagem = (pltFiltros)_Plotagem;
            Plotagem.Configurando = false;

            base.EsconderConfiguracoes(Cancelado);
        }

        /// <summary>
        /// The result of base.Validando is ignored; errors are collected in _Erros and _DadosErros.
        /// A missing reference adds error HxA00003.
        /// </summary>
        protected override e_AcaoValidar Validando()
        {
            base.Validando();

            var Configuracoes = (ctrlFiltros)_Configuracoes;
            var Plotagem = (pltFiltros)_Plotagem;

            if (Configuracoes.Referencia == null || Configuracoes.Referencia == "")
            {
                DadosErro Dados = new DadosErro(Nome, "HxA00003");
                _DadosErros.Add(Dados);
                _Erros += Dados.Descricao + "\r\n";
            }

            // _Erros differs from c_Erro only when some error text was appended. On Yes the method
            // returns Alterar. On No it marks the node as Erro, raises the validated event and
            // returns Cancelar.
            if (_Erros != c_Erro)
            {
                _Erros += ("\r\n " + Idiomas.RetornaMensagem("corrigirerro", typeof(Constantes.Gerais)));

                if (MessageBox.Show(_Erros, Idiomas.RetornaMensagem("erro", typeof(Constantes.Gerais)), MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                {
                    return e_AcaoValidar.Alterar;
                }

                AtualizarEstatus(Enumeracoes.e_EstatusCalculo.Erro);

                InvokeValidado();
                return e_AcaoValidar.Cancelar;
            }

            // The panel is accepted, so its values become the node's stored state.
            _Configurado = true;
            _NomeReferencia = Configuracoes.Referencia;
            _Filtro = Configuracoes.TipoFiltro;
            _Frequencia1 = Configuracoes.Frequencia1;
            _Frequencia2 = Configuracoes.Frequencia2;
            _CanalReferencia = Configuracoes.Canal;

            // The cut range is rebuilt from the plot's transient range whenever that range object
            // exists, and stays null otherwise.
            _FaixaCorte = null;

            if (Plotagem._FaixaCorteTransiente != null)
            {
                _FaixaCorte = new Faixa.clFaixa.s_Faixa();
                Plotagem._FaixaCorteTransiente.FaixaUnica.CopyTo(_FaixaCorte);
            }

            // Registers the plot's camera handler as a synchronous action and queues this node, by
            // its text, for recalculation.
            FormularioExperimento.AdicionarAcaoSincrona(Plotagem.CameraMoved);
            FormularioExperimento.AdicionarRecalcular(Text);
            AtualizarEstatus(Enumeracoes.e_EstatusCalculo.OK);
            return e_AcaoValidar.Validado;
        }

        /// <summary>
        /// For a node configured earlier, cancelling puts the plot back to the stored reference
        /// channel, cut range and filter settings. For a node never configured it only checks its
        /// errors again.
        /// </summary>
        protected override void Cancelando()
        {
            if (_Configurado)
            {
                var Plotagem = (pltFiltros)_Plotagem;
                var Referencia = (ISinal)FormularioExperimento.SelecionarNode(TreeView.Nodes, _NomeReferencia);

                if (Referencia != null)
                {
                    Plotagem.SetReferencia(Referencia.RetornarSinalPeloCanal(_CanalReferencia));
                }
                // Unbinding before binding keeps the mouse handlers from being attached twice.
                DesvincularEventosMouse();
                VincularEventosMouse();

                if (_FaixaCorte != null)
                {
                    Plotagem.SetarRemoverFaixaTransiente(true);
                    _FaixaCorte.CopyTo(Plotagem._FaixaCorteTransiente.FaixaUnica);
                }

                Plotagem.IniciarFiltro(_Filtro, _Frequencia1, _Frequencia2);
            }
            else
            {
                VerificarErros();
            }

            base.Cancelando();
        }

        /// <summary>
        /// The filtered plot's experiment plotting needs the event manager before the plot's mouse
        /// events are bound.
        /// </summary>
        public override void SetarClasseEventosMouse(clGerenciaEventos Gereciador)
        {
            base.SetarClasseEventosMouse(Gereciador);
            ((pltFiltros)_Plotagem)._pltFiltrado.PlotagemExperimento.SetGerenciaEventos(Gereciador);

            _Plotagem.VincularEventosMouse();
        }

        /// <summary>
        /// Salvar and SalvarExpress build the same record, except that SalvarExpress always stores
        /// Configurado as false.
        /// </summary>
        internal override String Salvar()
        {
            String Dados = "";
            clDados DadosSalvar = new clDados();
            DadosSalvar.Nome = Text;
            DadosSalvar.NomeReferencia = _NomeReferencia;
            DadosSalvar.Filtro = _Filtro;
            DadosSalvar.Frequencia1 = _Frequencia1;
            DadosSalvar.Frequencia2 = _Frequencia2;
            DadosSalvar.Configurado = _Configurado;
            DadosSalvar.ConfiguracaoGrafico = ((pltFiltros)_Plotagem)._pltFiltrado.Salvar();
            DadosSalvar.CanalReferencia = _CanalReferencia;
            DadosSalvar.FaixaCorte = _FaixaCorte;

            Dados = Salvando(DadosSalvar);
            DadosSalvar = null;

            return Dados;
        }

        internal override String SalvarExpress()
        {
            var Dados = "";
            var dd = new clDados();
            dd.Nome = Text;
            dd.NomeReferencia = _NomeReferencia;
            dd.Filtro = _Filtro;
            dd.Frequencia1 = _Frequencia1;
            dd.Frequencia2 = _Frequencia2;
            dd.Configurado = false;
            dd.ConfiguracaoGrafico = ((pltFiltros)_Plotagem)._pltFiltrado.Salvar();
            dd.CanalReferencia = _CanalReferencia;
            dd.FaixaCorte = _FaixaCorte;

            Dados = Salvando(dd);
            dd = null;

            return Dados;
        }

        /// <summary>
        /// Loads the table layout from the embedded schFiltro.xsd and adds a single row. The order
        /// of the values in Rows.Add must match the column order of the schema's first table.
        /// </summary>
        private String Salvando(clDados Dados)
        {
            DataSet Conjunto = new DataSet();
            Conjunto.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schFiltro.xsd"));

            String FaixaCorte = "";

            // With no cut range, an empty string is stored, and Carregar skips an empty value.
            if (Dados.FaixaCorte != null)
            {
                FaixaCorte = Dados.FaixaCorte.Salvar();
            }

            Conjunto.Tables[0].Rows.Add(Dados.Nome,
                                        Dados.NomeReferencia,
                                        ((Int32)Dados.Filtro).ToString(),
                                        Convert.ToString(Dados.Frequencia1 * 100),
                                        Convert.ToString(Dados.Frequencia2 * 100),
                                        Dados.Configurado.ToString(),
                                        Dados.ConfiguracaoGrafico,
                                        Dados.CanalReferencia.ToString(),
                                        FaixaCorte);

            // The XML gets an iso-8859-1 declaration, is turned into bytes by the Criptografia
            // encoding, and those bytes are converted to the returned string.
            String Result = Criptografia.Criptografia.ConverterByteEmString(Criptografia.Criptografia.Encode().GetBytes("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" + Conjunto.GetXml()));
            Conjunto.Dispose();
            Conjunto = null;

            return Result;
        }

        /// <summary>
        /// Reverses Salvando: string to bytes to XML, read with the same schema. Each column is
        /// read only if it exists, and most only when not blank, so a missing value keeps its
        /// default.
        /// </summary>
        internal override void Carregar(String Dados)
        {
            // Carregando stays true until the end, so CarregarParaPlotagem passes it to
            // IniciarFiltro.
            Carregando = true;
            Byte[] Conjunto = Criptografia.Criptografia.ConverterStringEmBytes(Dados);
            Object Valor;
            var PosicaoX = 0f;
            var PosicaoY = 0f;

            MemoryStream _Stream = new MemoryStream(Conjunto);
            DataSet _DataSet = new DataSet();
            _DataSet.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schFiltro.xsd"));
            _DataSet.ReadXml(_Stream);

            if (_DataSet.Tables[0].Rows.Count > 0)
            {
                if (ExisteColuna(_DataSet, "nome"))
                {
                    Valor = _DataSet.Tables[0].Rows[0]["nome"];

                    if (Valor != null)
                    {
                        SetNome(Valor.ToString());
                    }
                }

                if (ExisteColuna(_DataSet, "nomereferencia"))
                {
                    Valor = _DataSet.Tables[0].Rows[0]["nomereferencia"];

                    if (Valor != null)
                    {
                        _NomeReferencia = Valor.ToString();
                    }
                }

                if (ExisteColuna(_DataSet, "configurado"))
                {
                    Valor = _DataSet.Tables[0].Rows[0]["configurado"];

                    if (Valor != null && Valor.ToString().Trim() != "")
                    {
                        _Configurado = Convert.ToBoolean(Valor);
                    }
                }

                if (ExisteColuna(_DataSet, "filtro"))
                {
                    Valor = _DataSet.Tables[0].Rows[0]["filtro"];

                    if (Valor != null && Valor.ToString().Trim() != "")
                    {
                        _Filtro = (Enumeracoes.e_Filtros)Convert.ToInt32(Valor);
                    }
                }

                if (ExisteColuna(_DataSet, "frequencia1"))
                {
                    Valor = _DataSet.Tables[0].Rows[0]["frequencia1"];

                    if (Valor != null && Valor.ToString().Trim() != "")
                    {
                        // Read back with ToSingle, so the stored frequency passes through float
                        // precision before division, e.g. "4000" becomes 40.
                        _Frequencia1 = Convert.ToSingle(Valor) / 100;
                    }
                }

                if (ExisteColuna(_DataSet, "frequencia2"))
                {
                    Valor = _DataSet.Tables[0].Rows[0]["frequencia2"];

                    if (Valor != null && Valor.ToString().Trim() != "")
                    {
                        _Frequencia2 = Convert.ToSingle(Valor) / 100;
                    }
                }

                if (ExisteColuna(_DataSet, "canalreferencia"))
                {
                    Valor = _DataSet.Tables[0].Rows[0]["canalreferencia"];

                    if (Valor != null && Valor.ToString().Trim() != "")
                    {
                        _CanalReferencia = Convert.ToInt32(Valor);
                    }
                }

                if (ExisteColuna(_DataSet, "configgrafico"))
                {
                    Valor = _DataSet.Tables[0].Rows[0]["configgrafico"];

                    if (Valor != null)
                    {
                        ((pltFiltros)_Plotagem)._pltFiltrado.Carregar(Valor.ToString());
                        // The camera position of the loaded chart is noted here and applied again
                        // at the end, after CarregarParaPlotagem has set up the filter.
                        PosicaoX = ((pltFiltros)_Plotagem)._pltFiltrado.ViewPort._Camera.Position.X;
                        PosicaoY = ((pltFiltros)_Plotagem)._pltFiltrado.ViewPort._Camera.Position.Y;
                    }
                }

                if (ExisteColuna(_DataSet, "faixacorte"))
                {
                    Valor = _DataSet.Tables[0].Rows[0]["faixacorte"];

                    if (Valor != null && Valor.ToString() != "")
                    {
                        _FaixaCorte = new Faixa.clFaixa.s_Faixa();
                        _FaixaCorte.Carregar(Valor.ToString());
                    }
                }
            }

            _DataSet.Dispose();
            _DataSet = null;
            _Stream.Close();
            _Stream.Dispose();
            _Stream = null;
            // VerificarErros sets the status and _Plotar before the plot is built from the loaded
            // state.
            VerificarErros();
            CarregarParaPlotagem();
            _Plotagem.ViewPort._Camera.PosicionarCamera(PosicaoX, PosicaoY);
            Carregando = false;
        }

        public override void Excluir()
        {
        }

        /// <summary>
        /// True only while no settings panel is open, the filtered plot exists and the given name
        /// is this node's reference.
        /// </summary>
        public override Boolean PrecisaResetar(String NomeReferencia)
        {
            Boolean Retorno = false;
            var Plotagem = (pltFiltros)_Plotagem;

            if (_Configuracoes == null)
            {
                if (Plotagem._pltFiltrado != null)
                {
                    Retorno = NomeReferencia == _NomeReferencia;
                }
            }

            return Retorno;
        }

        /// <summary>
        /// The reference plot is attached only if the reference node exists and its status is not
        /// Erro. The stored cut range and filter settings are then applied in the same way as in
        /// Cancelando.
        /// </summary>
        private void CarregarParaPlotagem()
        {
            var Plotagem = (pltFiltros)_Plotagem;
            var Referencia = FormularioExperimento.SelecionarNode(TreeView.Nodes, _NomeReferencia);

            if (Referencia != null && Referencia.Estatus != Enumeracoes.e_EstatusCalculo.Erro)
            {
                Plotagem.SetReferencia(((IPlotagemExperimento)FormularioExperimento.SelecionarNode(TreeView.Nodes, _NomeReferencia)._Plotagem).PlotagemExperimento);
            }

            // For a node configured earlier, the reference plot's experiment plotting has its
            // mouse events unbound.
            if (_Configurado)
            {
                Plotagem._pltReferencia.PlotagemExperimento.DesvincularEventosMouse();
            }

            if (_FaixaCorte != null)
            {
                Plotagem.SetarRemoverFaixaTransiente(true);
                _FaixaCorte.CopyTo(Plotagem._FaixaCorteTransiente.FaixaUnica);
            }

            Plotagem.IniciarFiltro(_Filtro, _Frequencia1, _Frequencia2, Carregando);
        }

        public override void Dispose()
        {
            base.Dispose();

            _MenuExportarTracado = null;
        }

        internal override void MudarNomeReferencia(String NomeAntigo, String NomeNovo)
        {
            if (_NomeReferencia == NomeAntigo)
            {
                _NomeReferencia = NomeNovo;
            }
        }

        /// <summary>
        /// Starts from the base result and then checks the reference in order: empty name
        /// (HxA00003), node not found (HxA00001), node not Executado (HxA00002, with &lt;a&gt;
        /// replaced by the reference name). Only the first failing case adds an error. The status
        /// and _Plotar follow the combined result.
        /// </summary>
        public override Boolean VerificarErros()
        {
            Boolean Retorno = false;
            Retorno = base.VerificarErros();
            clTreeNode Referencia = SelecionarNode(TreeView.Nodes, _NomeReferencia);

            if (_NomeReferencia == "")
            {
                DadosErro Dados = new DadosErro(Nome, "HxA00003");
                _DadosErros.Add(Dados);
                Retorno = true;
            }
            else if (Referencia == null)
            {
                DadosErro Dados = new DadosErro(Nome, "HxA00001");
                _DadosErros.Add(Dados);
                Retorno = true;
            }
            else if (Referencia.Estatus != Enumeracoes.e_EstatusCalculo.Executado)
            {
                DadosErro Dados = new DadosErro(Nome, "HxA00002");
                Dados.Descricao = Dados.Descricao.Replace("<a>", _NomeReferencia);
                _DadosErros.Add(Dados);
                Retorno = true;
            }

            if (Retorno)
            {
                AtualizarEstatus(Enumeracoes.e_EstatusCalculo.Erro);
                _Plotar = false;
            }
            else
            {
                AtualizarEstatus(Enumeracoes.e_EstatusCalculo.OK);
                _Plotar = true;
            }

            return Retorno;
        }

        public override void AtualizarPosicaoCamera(UInt32 Index)
        {
            var Teste = _Plotagem as pltFiltros;

            if (Teste != null)
            {
                Teste.PosicionarCamera(Index);
            }
        }

        /// <summary>
        /// Returns 0 when the plot is not a pltFiltros or when the call throws.
        /// </summary>
        public override UInt32 RetornarIndexCamera()
        {
            try
            {
                var Teste = _Plotagem as pltFiltros;
                return Teste.RetornarIndexCamera();
            }
            catch
            {
            }

            return 0;
        }

        public override void AtualizarTotalPontos()
        {
            var Teste = _Plotagem as pltFiltros;
            Teste.AtualizarTotalPontos();
        }

        public event frmExperimento.ParametrosIntGeralHandler GraficoChanged;
        /// <summary>
        /// Filtering is delegated to the plot; nothing happens while there is no plot.
        /// </summary>
        public void Calcular()
        {
            if (_Plotagem != null)
            {
                ((pltFiltros)_Plotagem).Calcular();
            }
        }

        /// <summary>
        /// Acts only for a configured node whose reference is the name given. It refetches the
        /// reference channel's signal, recomputes, and queues this node by its text, as Validando
        /// does.
        /// </summary>
        public void Recalcular(String Referencia)
        {
            if (_Configurado && Referencia == _NomeReferencia)
            {
                var Plotagem = (pltFiltros)_Plotagem;
                var NomeReferencia = SelecionarNode(TreeView.Nodes, _NomeReferencia) as ISinal;

                if (NomeReferencia != null)
                {
                    Plotagem.SetReferencia(NomeReferencia.RetornarSinalPeloCanal(_CanalReferencia));
                    Plotagem.Calcular();
                    FormularioExperimento.AdicionarRecalcular(Text);
                }
            }
        }

        /// <summary>
        /// The node shows a single channel, so this list always holds just 1.
        /// </summary>
        public List<Int32> Canal
        {
            get
            {
                var Canal = new List<int>();
                Canal.Add(1);
                return Canal;
            }
        }
        public ClasseBase Plotagem { get { return this._Plotagem; } }
        /// <summary>
        /// Always 1, matching the single entry in Canal.
        /// </summary>
        public Int32 CanalSelecionado
        {
            get { return 1; }
        }

        /// <summary>
        /// The index is ignored; the filtered plot is the only signal.
        /// </summary>
        public pltSinal RetornarSinal(Int32 Index)
        {
            var Plotagem = (pltFiltros)_Plotagem;
            return Plotagem._pltFiltrado;
        }

        public void SelecionarGrafico(Int32 Index)
        {

        }

        /// <summary>
        /// Always 0, since there is one signal.
        /// </summary>
        public int SelectedIndex
        {
            get { return 0; }
        }

        /// <summary>
        /// The channel is ignored; the filtered plot is returned.
        /// </summary>
        public pltSinal RetornarSinalPeloCanal(Int32 Canal)
        {
            var Plotagem = (pltFiltros)_Plotagem;
            return Plotagem._pltFiltrado;
        }

        /// <summary>
        /// Always 0, whatever signal is passed.
        /// </summary>
        public Int32 RetornarIndexSinal(pltSinal Sinal)
        {
            var Plotagem = (pltFiltros)_Plotagem;
            return 0;
        }

        #region Eventos

        /// <summary>
        /// Opens the export dialog modally for the filtered plot only, but only when the owning
        /// experiment node is found. The folder is the project path joined to the experiments
        /// folder.
        /// </summary>
        private void _MenuExportarTracado_Click(Object sender, EventArgs e)
        {
            clExperimento Experimento = RetornarNodeExperimento();

            if (Experimento != null)
            {
                var ListaSinal = new List<pltSinal>();
                var Plotagem = (pltFiltros)_Plotagem;
                ListaSinal.Add(Plotagem._pltFiltrado);
                var frm = new frmExportarTracado(_FormularioPrincipal._ProjetoAberto.CaminhoProjeto + _FormularioPrincipal._ProjetoAberto.Experimentos.Pasta, Experimento.CaminhoNode, ListaSinal, _FormularioPrincipal);
                frm.ShowDialog();
                ListaSinal.Clear();
                ListaSinal = null;
            }
        }

        #endregion

        #region  Classes Auxiliares

        /// <summary>
        /// Snapshot of the node's state that Salvar and SalvarExpress fill and Salvando writes as
        /// one row.
        /// </summary>
        private class clDados
        {
            public String Nome;
            public Boolean Configurado;
            public String NomeReferencia;
            public Int32 CanalReferencia;
            public Enumeracoes.e_Filtros Filtro;
            public Double Frequencia1;
            public Double Frequencia2;
            public Faixa.clFaixa.s_Faixa FaixaCorte;
            public String ConfiguracaoGrafico;
        }

        #endregion

    }
}
