/*
 * A calculation node that derives a signal from another node's signal, chosen by node name and
 * channel, through a pltInterpolar plot object created in IniciarVariaveis. Configuration goes
 * through ctrlInterpolar. MostrarConfiguracoes copies the stored settings into it, Validando
 * checks them and copies them back, and Cancelando restores the stored reference. Salvar and
 * Carregar round-trip the settings through a dataset built from an embedded schema, with the rate
 * stored multiplied by 100. Through ISinal it exposes one channel, 1, whose signal is the
 * interpolated plot, so other nodes can use it as their reference.
 */
using System;
using System.Text;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Data;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Constantes.Erros;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Classes.Criptografia;
using CALTETEC.Classes.Plotagem;
using CALTETEC.Interfaces;
using CALTETEC.Formularios.Calculos;
using CALTETEC.Controles.Grafico;

namespace CALTETEC.Classes.Calculos.Basicos.Interpolar
{
    class clInterpolar : clTreeNode,ICalculo,ISinal
    {
        public event frmExperimento.ParametrosIntGeralHandler GraficoChanged;
        /// <summary>
        /// Read from the localized name once, when the instance is constructed.
        /// </summary>
        private string _NomePadrao = NomePadrao();
        //variaveis padrao
        private decimal _TaxaReamostragem = 100;
        private ToolStripMenuItem _MenuExportarTracado;

        public clInterpolar()
            : base("", null, null, Constantes.Enumeracoes.e_TipoCalculo.Interpolar)
        {
            this.IniciarVariaveis();
        }

        public clInterpolar(string Texto, CALTETEC.Formularios.frmPrincipal FormularioPrincipal, CALTETEC.Formularios.Experimento.frmExperimento FormularioExperimento)
            : base(Texto, FormularioPrincipal, FormularioExperimento, Constantes.Enumeracoes.e_TipoCalculo.Interpolar)
        {
            this.IniciarVariaveis();
        }

        /// <summary>
        /// The plot object is created first because most overrides below cast _Plotagem to
        /// pltInterpolar. The export item is appended to the node's context menu.
        /// </summary>
        private void IniciarVariaveis()
        {
            _Plotagem = new pltInterpolar(this);
            _Principal = true;
            this._MenuExportarTracado = new ToolStripMenuItem(Idiomas.RetornaMensagem("exportartracado", typeof(Constantes.Gerais)));
            this._MenuExportarTracado.Click += new EventHandler(_MenuExportarTracado_Click);
            this._Menu.Items.Add(this._MenuExportarTracado);
        }

        public override string GetNomePadrao()
        {
            return _NomePadrao;
        }

        /// <summary>
        /// Hides the base member and returns the localized default name of this calculation type.
        /// </summary>
        public static new string NomePadrao()
        {
            return Idiomas.RetornaMensagem("basicointerpolar", typeof(Constantes.NomesCalculos));
        }

        public override System.Drawing.Image GetIcone()
        {
            return CALTETEC.Properties.Resources.interpolar;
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
        /// The control's Configurando flag is raised only while stored values are copied in. The
        /// plot's flag stays raised until EsconderConfiguracoes clears it. The reference and
        /// channel are copied only when a reference name exists, so a new node keeps the control's
        /// defaults.
        /// </summary>
        internal override void MostrarConfiguracoes()
        {
            ctrlInterpolar Inter = new ctrlInterpolar(this.Text, _FormularioPrincipal);

            ((pltInterpolar)_Plotagem).Configurando = true;
            Inter.Configurando = true;
            Inter.ItemAnalise = this;
            if (this._NomeReferencia != "")
            {
                Inter.Referencia = this._NomeReferencia;
                Inter.Canal = _CanalReferencia;
            }
            Inter.TaxaReamostragem = this._TaxaReamostragem;
            _Configuracoes = Inter;
            Inter.Configurando = false;

            base.MostrarConfiguracoes();
            // Runs after the base shows the configuration, and marks this node as the experiment
            // form's temporary principal.
            this.FormularioExperimento.SetarPrincipalTemp(this);
        }

        /// <summary>
        /// Clears the plot's configuring flag before the base hides the configuration.
        /// </summary>
        protected override void EsconderConfiguracoes(bool Cancelado)
        {
            CALTETEC.Classes.Calculos.Basicos.Interpolar.pltInterpolar plt = (CALTETEC.Classes.Calculos.Basicos.Interpolar.pltInterpolar)_Plotagem;

            plt.Configurando = false;
            
            base.EsconderConfiguracoes(Cancelado);
        }

        protected override e_AcaoValidar Validando()
        {
            // Base validation runs first. Any message appended to _Erros makes it differ from
            // c_Erro, and that difference is the error test below.
            base.Validando();
            ctrlInterpolar Interpolar = (ctrlInterpolar)_Configuracoes;
            pltInterpolar pInter = (pltInterpolar)_Plotagem;

            // A missing reference adds error HxA00003 to both the error list and the text shown to
            // the user.
            if (Interpolar.Referencia == null || Interpolar.Referencia == "")
            {
                DadosErro Dados = new DadosErro(Nome, "HxA00003");
                _DadosErros.Add(Dados);
                _Erros = _Erros + Dados.Descricao + "\r\n";
            }

            if (_Erros != c_Erro)
            {
                _Erros = _Erros + "\r\n " + Idiomas.RetornaMensagem("corrigirerro", typeof(Constantes.Gerais));
                // Yes keeps the user editing (Alterar). No marks the node as erroneous, signals
                // validation and returns Cancelar.
                if (MessageBox.Show(_Erros, Idiomas.RetornaMensagem("erro", typeof(Constantes.Gerais)), MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                {
                    return e_AcaoValidar.Alterar;
                }
                else
                {
                    AtualizarEstatus(Constantes.Enumeracoes.e_EstatusCalculo.Erro);
                    InvokeValidado();
                    return e_AcaoValidar.Cancelar;
                }
            }

            // On success the control's values become the stored settings. The plot's camera
            // handler joins the synchronous actions, and this node is queued for recalculation.
            _Configurado = true;
            //salvando as variaveis            
            _NomeReferencia = Interpolar.Referencia;
            _CanalReferencia = Interpolar.Canal;
            _TaxaReamostragem = Interpolar.TaxaReamostragem;
            //vincula o metodo na lista de acoes sincrona
            FormularioExperimento.AdicionarAcaoSincrona(new frmExperimento.UsoGeralHandler(pInter.CameraMoved));
            FormularioExperimento.AdicionarRecalcular(Text);
            AtualizarEstatus(Constantes.Enumeracoes.e_EstatusCalculo.OK);

            return e_AcaoValidar.Validado;
        }

        /// <summary>
        /// A node that was configured before gets its plot reference reset to the stored node and
        /// channel, and its mouse events are rebound. An unconfigured node instead runs
        /// VerificarErros so its status shows the missing setup.
        /// </summary>
        protected override void Cancelando()
        {
            if (_Configurado)
            {
                pltInterpolar plt = (pltInterpolar)_Plotagem;
                CALTETEC.Interfaces.ISinal No = (CALTETEC.Interfaces.ISinal)FormularioExperimento.SelecionarNode(TreeView.Nodes, _NomeReferencia);
                if (No != null)
                {
                    plt.SetReferencia(No.RetornarSinalPeloCanal(_CanalReferencia));
                }

                this.DesvincularEventosMouse();
                this.VincularEventosMouse();
                
            }
            else
            {
                VerificarErros();
            }
            base.Cancelando();
        }

        /// <summary>
        /// The event manager is also passed to the interpolated plot's experiment plot before mouse
        /// events are bound.
        /// </summary>
        public override void SetarClasseEventosMouse(clGerenciaEventos Gereciador)
        {
            base.SetarClasseEventosMouse(Gereciador);
            ((pltInterpolar)_Plotagem)._pltInterpolado.PlotagemExperimento.SetGerenciaEventos(Gereciador);
            _Plotagem.VincularEventosMouse();
        }

        internal override string Salvar()
        {
            string Conteudo = "";
            clDados Dados = new clDados();
            Dados.Nome = Text;
            Dados.NomeReferencia = _NomeReferencia;
            Dados.CanalReferencia = _CanalReferencia;
            Dados.TaxaReamostragem = _TaxaReamostragem;
            Dados.Configurado = _Configurado;
            Dados.ConfiguracaoGrafico = ((CALTETEC.Classes.Calculos.Basicos.Interpolar.pltInterpolar)_Plotagem)._pltInterpolado.Salvar();

            Conteudo = Salvando(Dados);

            Dados = null;
            
            return Conteudo;
        }

        /// <summary>
        /// Same as Salvar except Configurado is written as false. On reload, Carregar then neither
        /// links the reference channel nor unbinds the reference plot's mouse events.
        /// </summary>
        internal override string SalvarExpress()
        {
            string Conteudo = "";
            clDados Dados = new clDados();
            Dados.Nome = Text;
            Dados.NomeReferencia = _NomeReferencia;
            Dados.CanalReferencia = _CanalReferencia;
            Dados.TaxaReamostragem = _TaxaReamostragem;
            Dados.Configurado = false;
            Dados.ConfiguracaoGrafico = ((CALTETEC.Classes.Calculos.Basicos.Interpolar.pltInterpolar)_Plotagem)._pltInterpolado.Salvar();

            Conteudo = Salvando(Dados);

            Dados = null;

            return Conteudo;
        }

        /// <summary>
        /// Writes one row whose values must follow the schema's column order: name, reference,
        /// rate, configured flag, graph settings, channel. The rate is multiplied by 100, so 100 is
        /// written as "10000". An XML declaration is prepended before the text is encoded and
        /// converted to a string.
        /// </summary>
        private string Salvando(clDados Dados)
        {
            DataSet Dados_Export = new DataSet();
            Dados_Export.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schInterpolar.xsd"));
            DataRowCollection arr_dx = Dados_Export.Tables[0].Rows;
            arr_dx.Add(Dados.Nome, Dados.NomeReferencia, Convert.ToString(Dados.TaxaReamostragem * 100), Dados.Configurado.ToString(), Dados.ConfiguracaoGrafico, Dados.CanalReferencia.ToString());

            string iXml = Criptografia.Criptografia.ConverterByteEmString(Criptografia.Criptografia.Encode().GetBytes("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" + Dados_Export.GetXml()));
            Dados_Export.Dispose();
            Dados_Export = null;

            return iXml;
        }

        /// <summary>
        /// Reverses Salvando. Each column is applied only if it exists and is not blank, so a
        /// missing column keeps the current value. Carregando stays true for the whole load.
        /// </summary>
        internal override void Carregar(string Dados)
        {
            Carregando = true;

            byte[] iBytes = Criptografia.Criptografia.ConverterStringEmBytes(Dados);
            object TemDados;
            float PCX = 0, PCY = 0;
            MemoryStream iMemoria = new MemoryStream(iBytes);
            DataSet Dados_Import = new DataSet();
            Dados_Import.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schInterpolar.xsd"));
            Dados_Import.ReadXml(iMemoria);

                        if (Dados_Import.Tables[0].Rows.Count > 0)
                        {
                            if (clTreeNode.ExisteColuna(Dados_Import, "nome"))
                            {
                                TemDados = Dados_Import.Tables[0].Rows[0]["nome"];
                                if (TemDados != null)
                                {
                                    this.SetNome(TemDados.ToString());
                                }
                            }

                            if (clTreeNode.ExisteColuna(Dados_Import, "nomereferencia"))
                            {
                                TemDados = Dados_Import.Tables[0].Rows[0]["nomereferencia"];
                                if (TemDados != null)
                                {
                                    _NomeReferencia = TemDados.ToString();
                                }
                            }

                            if (clTreeNode.ExisteColuna(Dados_Import, "configurado"))
                            {
                                TemDados = Dados_Import.Tables[0].Rows[0]["configurado"];
                                if (TemDados != null && TemDados.ToString().Trim() != "")
                                {
                                    _Configurado = Convert.ToBoolean(TemDados);
                                }
                            }

                            if (clTreeNode.ExisteColuna(Dados_Import, "taxa"))
                            {
                                TemDados = Dados_Import.Tables[0].Rows[0]["taxa"];
                                if (TemDados != null && TemDados.ToString().Trim() != "")
                                {
                                    // Undoes the ×100 from Salvando, so "10000" becomes 100.
                                    _TaxaReamostragem = Convert.ToDecimal(TemDados) / 100;
                                }
                            }

                            if (clTreeNode.ExisteColuna(Dados_Import, "configgrafico"))
                            {
                                TemDados = Dados_Import.Tables[0].Rows[0]["configgrafico"];
                                if (TemDados != null)
                                {
                                    ((CALTETEC.Classes.Calculos.Basicos.Interpolar.pltInterpolar)_Plotagem)._pltInterpolado.Carregar(TemDados.ToString());
                                    // The camera position is read from the interpolated plot's own
                                    // viewport here. CarregarParaPlotagem later replaces that
                                    // viewport, and the position is then applied to the shared
                                    // one.
                                    PCX = ((pltInterpolar)this._Plotagem)._pltInterpolado.ViewPort._Camera.Position.X;
                                    PCY = ((pltInterpolar)this._Plotagem)._pltInterpolado.ViewPort._Camera.Position.Y;
                                }
                            }

                            // The channel is read last because linking the reference needs the
                            // name and configured flag read above.
                            if (clTreeNode.ExisteColuna(Dados_Import, "canalreferencia"))
                            {
                                TemDados = Dados_Import.Tables[0].Rows[0]["canalreferencia"];
                                if (TemDados != null && (TemDados).ToString().Trim() != "")
                                {
                                    _CanalReferencia = Convert.ToInt32(TemDados);
                                    if (_NomeReferencia != "" && _Configurado)
                                    {
                                        object Node = FormularioExperimento.SelecionarNode(FormularioExperimento.tvCalculos.Nodes, _NomeReferencia);
                                        if (Node != null)
                                        {
                                            ((pltInterpolar)_Plotagem).SetReferencia(((ISinal)Node).RetornarSinalPeloCanal(_CanalReferencia));
                                        }
                                    }
                                }
                            }
                        }

            Dados_Import.Dispose();
            Dados_Import = null;
            iMemoria.Close(); iMemoria.Dispose(); iMemoria = null;
            // Errors are checked before plotting. CarregarParaPlotagem returns early when the
            // reference node is missing.
            this.VerificarErros();
            this.CarregarParaPlotagem();
            _Plotagem.ViewPort._Camera.PosicionarCamera(PCX, PCY);
            Carregando = false;

        }

        public override void Excluir()
        {
        }

        /// <summary>
        /// True only when no configuration is open, the interpolated plot exists and the changed
        /// node is this node's reference.
        /// </summary>
        public override bool PrecisaResetar(string NomeReferencia)
        {
            bool Resetar = false;
            pltInterpolar pInter = (pltInterpolar)_Plotagem;
            if (_Configuracoes == null && pInter._pltInterpolado != null)
            {
                Resetar = NomeReferencia == _NomeReferencia;
            }
            return Resetar;
        }

        internal override void MudarNomeReferencia(string NomeAntigo, string NomeNovo)
        {
            if (NomeAntigo == this._NomeReferencia)
            {
                _NomeReferencia = NomeNovo;
            }
        }

        /// <summary>
        /// Does nothing when the reference node is not found. Otherwise it takes that node's
        /// experiment plot as the reference. A configured node unbinds the reference plot's mouse
        /// events, starts the calculation at the stored rate, and makes the interpolated plot draw
        /// in the container's viewport.
        /// </summary>
        private void CarregarParaPlotagem()
        {
            pltInterpolar plt = ((pltInterpolar)(_Plotagem));
            clTreeNode No = FormularioExperimento.SelecionarNode(TreeView.Nodes, _NomeReferencia);
            if (No == null)
            {
                return;
            }
            CALTETEC.Interfaces.IPlotagemExperimento refexpe = (CALTETEC.Interfaces.IPlotagemExperimento)No._Plotagem;
            plt.SetReferencia(refexpe.PlotagemExperimento);
            if (_Configurado) { plt._pltReferencia.PlotagemExperimento.DesvincularEventosMouse(); }
            plt.IniciarCalculo(_TaxaReamostragem);

            plt._pltInterpolado.ViewPort = plt.ViewPort;
            plt._pltInterpolado.UsarViewPortExterno = true;
        }

        public override void Dispose()
        {
            base.Dispose();
        }

        /// <summary>
        /// An empty reference name adds HxA00003. A name with no matching node adds HxA00001.
        /// Either error sets the status to Erro and turns plotting off; otherwise status is OK and
        /// plotting is on.
        /// </summary>
        public override bool VerificarErros()
        {
            bool temerro = false;
            temerro = base.VerificarErros();
            //Verifica se o canal de referencia ainda existe
            object No = SelecionarNode(TreeView.Nodes, _NomeReferencia);
            if (_NomeReferencia == "")
            {
                DadosErro Dados = new DadosErro(Nome, "HxA00003");
                _DadosErros.Add(Dados);
                temerro = true;
            }
            else if (No == null)
            {
                DadosErro Dados = new DadosErro(Nome, "HxA00001");
                _DadosErros.Add(Dados);
                temerro = true;
            }

            if (temerro == true)
            {
                AtualizarEstatus(Constantes.Enumeracoes.e_EstatusCalculo.Erro);
                _Plotar = false;
            }
            else
            {
                AtualizarEstatus(Constantes.Enumeracoes.e_EstatusCalculo.OK);
                _Plotar = true;
            }

            return temerro;
        }

        private void _MenuExportarTracado_Click(object sender, EventArgs e)
        {
                // Export runs only when the owning experiment node is found. The interpolated
                // signal is the single exported item.
                clExperimento Exp = RetornarNodeExperimento();
                if (Exp != null)
                {
                    List<pltSinal> Itens = new List<pltSinal>();
                    Itens.Add(((pltInterpolar)_Plotagem)._pltInterpolado);

                    frmExportarTracado Exportar = new frmExportarTracado(_FormularioPrincipal._ProjetoAberto.CaminhoProjeto + _FormularioPrincipal._ProjetoAberto.Experimentos.Pasta, Exp.CaminhoNode, Itens, _FormularioPrincipal);
                    Exportar.ShowDialog();

                    Itens.Clear();
                    Itens = null;
                }
        }

        public override void AtualizarPosicaoCamera(uint Index)
        {
            pltInterpolar pInter = _Plotagem as pltInterpolar;
            if (pInter != null)
            {
                pInter.PosicionarCamera(Index);
            }
        }

        /// <summary>
        /// Any exception, including _Plotagem not being a pltInterpolar, yields 0.
        /// </summary>
        public override uint RetornarIndexCamera()
        {
            try
            {
                pltInterpolar pInter = _Plotagem as pltInterpolar;
                return pInter.RetornarIndexCamera();
            }
            catch
            {
            }
            return 0;
        }

        public override void AtualizarTotalPontos()
        {
            (_Plotagem as pltInterpolar).AtualizarTotalPontos();
        }


        public void Calcular()
        {
            pltInterpolar plt = (pltInterpolar)_Plotagem;
            plt.Calcular();
        }

        /// <summary>
        /// Acts only when the changed node is this node's reference, this node is configured and no
        /// configuration is open. The reference plot is fetched again before recalculating. Queuing
        /// this node's own name, as Validando does, lets recalculation continue to nodes that use
        /// this one as their reference.
        /// </summary>
        public void Recalcular(string Referencia)
        {
            pltInterpolar pInter = (pltInterpolar)_Plotagem;
            //verifica se a referencia é referente a este nó
            if (_NomeReferencia == Referencia && _Configurado == true && _Configuracoes == null)
            {
                object o = this.SelecionarNode(this.TreeView.Nodes, _NomeReferencia);
                if (o is ISinal)
                {
                    pInter.SetReferencia((CALTETEC.Interfaces.IPlotagemExperimento)((CALTETEC.Interfaces.ISinal)o).Plotagem);
                    pInter.Calcular();

                    this.FormularioExperimento.AdicionarRecalcular(this.Text);
                }
            }
        }

        //InterfaceSinal      
        public List<int> Canal
        {
            // A new one-element list holding channel 1 on each call.
            get
            {
                List<int> Canais = new List<int>();
                Canais.Add(1);
                return Canais;
            }
        }

        public ClasseBase Plotagem
        {
            get
            {
                return _Plotagem;
            }
        }


        public int CanalSelecionado
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// The index is ignored. There is only the interpolated signal.
        /// </summary>
        public pltSinal RetornarSinal(int Index)
        {
            return ((pltInterpolar)_Plotagem)._pltInterpolado;
        }

        public void SelecionarGrafico(int Index)
        {
        }

        public int SelectedIndex
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// The channel is ignored, so any channel returns the interpolated signal.
        /// </summary>
        public pltSinal RetornarSinalPeloCanal(int Canal)
        {
            return ((pltInterpolar)_Plotagem)._pltInterpolado;
        }

        public int RetornarIndexSinal(pltSinal Sinal)
        {
            pltInterpolar pInter = (pltInterpolar)_Plotagem;
            return 0;
        }
        //Fim InterfaceSinal

        class clDados
        {
            /// <summary>
            /// Holds the values that Salvando writes into the schema's single row.
            /// </summary>
            public string Nome;
            public bool Configurado;
            public string NomeReferencia;
            public int CanalReferencia;
            public decimal TaxaReamostragem;
            public string ConfiguracaoGrafico;
        }
    }
}
