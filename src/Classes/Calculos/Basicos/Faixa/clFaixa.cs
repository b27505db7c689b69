/*
 * Tree node for a range calculation that holds a start and end time and value, shown against a
 * reference signal taken from another node. The node keeps a committed range in _FaixaUnica, while
 * its pltFaixa plot holds the working range the user edits. MostrarConfiguracoes opens a ctrlFaixa
 * and links mouse events, Validando checks the input and clones the plot's range into the node,
 * Cancelando clones the node's range back into the plot, and EsconderConfiguracoes unlinks the
 * mouse. Salvar and Carregar write and read the node as an XML DataSet encrypted with _Senha that
 * nests the range's own serialized string. VerificarErros checks the reference node and channel
 * and sets the status and _Plotar.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using CALTETEC.Classes.Criptografia;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Constantes.Erros;
using static CALTETEC.Constantes.Enumeracoes;
using CALTETEC.Interfaces;
using CALTETEC.Formularios;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Constantes.Idiomas;

namespace CALTETEC.Classes.Calculos.Basicos.Faixa
{
    class clFaixa : clTreeNode
    {
        #region Estruturas
        /// <summary>
        /// Index in s_Faixa.Pontos of the vertex at the start time (X1) and at the end time (X2).
        /// </summary>
        public enum e_PosFaixa { X1, X2 }

        /// <summary>
        /// One range: its times, values, format, status and fixation mode, plus the two vertices
        /// that draw it. It serializes itself to a string that the node embeds in its own save
        /// data.
        /// </summary>
        internal class s_Faixa : IDisposable
        {
            #region Dispose
            /// <summary>
            /// Only drops Pontos; SetColor tolerates that, but CopyTo reads Pontos.Length and needs
            /// the array present.
            /// </summary>
            public void Dispose()
            {
                Pontos = null;
            }
            #endregion

            #region Enum e_Fixacao
            public enum e_Fixacao
            {
                Automatica,
                Manual
            }
            #endregion

            #region Struct s_LimiteFaixa
            public struct s_LimiteFaixa
            {
                public float Limite1;
                public float Limite2;
                public float PosicaoLimite1;
                public float PosicaoLimite2;
                public bool AtivarLimites;
            }
            #endregion

            #region Construtor
            /// <summary>
            /// A new range starts with two orange vertices at the origin, empty text and automatic
            /// fixation.
            /// </summary>
            public s_Faixa()
            {
                Pontos = new Microsoft.Xna.Framework.Graphics.VertexPositionColor[2];
                Pontos[0] = new Microsoft.Xna.Framework.Graphics.VertexPositionColor(Microsoft.Xna.Framework.Vector3.Zero, Microsoft.Xna.Framework.Graphics.Color.Orange);
                Pontos[1] = new Microsoft.Xna.Framework.Graphics.VertexPositionColor(Microsoft.Xna.Framework.Vector3.Zero, Microsoft.Xna.Framework.Graphics.Color.Orange);
                Texto = "";
                Fixacao = e_Fixacao.Automatica;
            }
            #endregion

            #region TempoI
            private float _TempoI;
            public float TempoI
            {
                get { return _TempoI; }
                set
                {
                    _TempoI = value;
                }
            }
            #endregion

            #region TempoF
            private float _TempoF;
            public float TempoF
            {
                get { return _TempoF; }
                set { _TempoF = value; }
            }
            #endregion

            #region ValorI
            public float ValorI;
            #endregion

            #region ValorF
            public float ValorF;
            #endregion

            #region Limites
            public s_LimiteFaixa _Limites;
            #endregion

            #region Texto
            public string Texto;
            #endregion

            #region Fixacao
            public e_Fixacao Fixacao;
            #endregion

            #region Estatus
            public CALTETEC.Constantes.Enumeracoes.e_EstatusCalculoFaixa _Estatus;
            public CALTETEC.Constantes.Enumeracoes.e_EstatusCalculoFaixa Estatus
            {
                get { return _Estatus; }
                set { _Estatus = value; }
            }
            #endregion

            #region Formato
            public CALTETEC.Constantes.Enumeracoes.e_FormatoCalculoFaixa Formato;
            #endregion

            #region Selecionada
            public bool Selecionada;
            #endregion

            #region Pontos
            public Microsoft.Xna.Framework.Graphics.VertexPositionColor[] Pontos;
            #endregion

            #region SetColor
            /// <summary>
            /// Recolors every vertex; does nothing when Pontos has been dropped.
            /// </summary>
            public void SetColor(Microsoft.Xna.Framework.Graphics.Color Cor)
            {
                if (Pontos != null)
                {
                    for (int i = 0; i < Pontos.Length; i++)
                    {
                        Pontos[i].Color = Cor;
                    }
                }
            }
            #endregion

            #region CopyTo
            public void CopyTo(s_Faixa Faixa)
            {
                this.CopyTo(Faixa, false);
            }
            /// <summary>
            /// Copies times, values, status, format, limits and their activation flag, text and
            /// fixation into Faixa. Faixa.Pontos is always replaced by a new array the length of
            /// this one.
            /// </summary>
            public void CopyTo(s_Faixa Faixa, bool ManterCor)
            {
                Faixa._TempoI = this._TempoI;
                Faixa._TempoF = this._TempoF;
                Faixa.ValorI = this.ValorI;
                Faixa.ValorF = this.ValorF;
                Faixa.Estatus = this.Estatus;
                Faixa.Formato = this.Formato;
                Faixa._Limites.Limite1 = this._Limites.Limite1;
                Faixa._Limites.Limite2 = this._Limites.Limite2;
                Faixa._Limites.AtivarLimites = this._Limites.AtivarLimites;
                Faixa.Texto = this.Texto;
                Faixa.Fixacao = this.Fixacao;

                Faixa.Pontos = new Microsoft.Xna.Framework.Graphics.VertexPositionColor[this.Pontos.Length];
                for (int i = 0; i < Faixa.Pontos.Length; i++)
                {
                    // Colors are copied only when ManterCor is false; vertex positions are always
                    // copied component by component.
                    if (!ManterCor)
                    {
                        Faixa.Pontos[i].Color = this.Pontos[i].Color;
                    }

                    Faixa.Pontos[i].Position.X = this.Pontos[i].Position.X;
                    Faixa.Pontos[i].Position.Y = this.Pontos[i].Position.Y;
                    Faixa.Pontos[i].Position.Z = this.Pontos[i].Position.Z;
                }
            }
            #endregion

            #region Clone
            /// <summary>
            /// Builds a new range and copies into it with colors, so the clone shares no vertex
            /// array with this one.
            /// </summary>
            public s_Faixa Clone()
            {
                s_Faixa Faixa = new s_Faixa();

                this.CopyTo(Faixa);

                return Faixa;
            }
            #endregion

            #region Salvar
            /// <summary>
            /// Fills a DataSet built from the embedded schDadosFaixa.xsd schema with one row,
            /// prepends an XML header and turns the text into bytes with Criptografia.Encode() and
            /// then into a string; no password is applied at this level.
            /// </summary>
            public string Salvar()
            {
                DataSet ds = new DataSet();

                ds.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schDadosFaixa.xsd"));
                this.Salvar(ds);

                string Dados = Criptografia.Criptografia.ConverterByteEmString(Criptografia.Criptografia.Encode().GetBytes("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" + ds.GetXml()));
                ds.Dispose();
                ds = null;

                return Dados;
            }

            public void Salvar(DataSet Dataset)
            {
                DataRowCollection dtr = Dataset.Tables[0].Rows;
                // Values go in by column position, so their order must follow the schema. Times
                // are written as whole numbers (12.7 becomes "13"), and values are scaled by 1000
                // and truncated, so 1.2345 is stored as 1234 and loads back as 1.234.
                dtr.Add(new object[]{this._TempoI.ToString("0"),
                                    this._TempoF.ToString("0"),
                                    ((int)(this.ValorI * 1000)).ToString("0"),
                                    ((int)(this.ValorF * 1000)).ToString("0"),
                                    (int)this.Formato,
                                    (int)this.Estatus,
                                    (int)this.Fixacao});
            }
            #endregion

            #region Carregar
            /// <summary>
            /// Empty input leaves the range unchanged; any failure while decoding or reading is
            /// swallowed, keeping whatever fields were already set.
            /// </summary>
            public void Carregar(string Dados)
            {
                if (Dados == null || Dados == "")
                {
                    return;
                }

                try
                {
                    byte[] cDados = Criptografia.Criptografia.ConverterStringEmBytes(Dados);
                    System.IO.MemoryStream mDados = new System.IO.MemoryStream(cDados);
                    DataSet ds = new DataSet();

                    ds.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schDadosFaixa.xsd"));
                    ds.ReadXml(mDados);

                    // Only the first row is read, matching the single row Salvar writes.
                    if (ds.Tables[0].Rows.Count > 0)
                    {
                        this.Carregar(ds, 0);
                    }

                    ds.Dispose();
                    ds = null;

                    mDados.Close();
                    mDados.Dispose();
                    mDados = null;
                }
                catch
                {
                }
            }
            /// <summary>
            /// Each column is optional; a missing column leaves that field as it was, which lets
            /// data without newer columns still load.
            /// </summary>
            public void Carregar(DataSet Dataset, int Linha)
            {
                object o = null;
                if (ExisteColuna(Dataset, "tempoi"))
                {
                    this._TempoI = float.Parse(Dataset.Tables[0].Rows[Linha]["tempoi"].ToString());
                }
                if (ExisteColuna(Dataset, "tempof"))
                {
                    this._TempoF = float.Parse(Dataset.Tables[0].Rows[Linha]["tempof"].ToString());
                }
                if (ExisteColuna(Dataset, "valori"))
                {
                    // Dividing by 1000 undoes the scaling applied in Salvar.
                    this.ValorI = float.Parse(Dataset.Tables[0].Rows[Linha]["valori"].ToString()) / 1000f;
                }
                if (ExisteColuna(Dataset, "valorf"))
                {
                    this.ValorF = float.Parse(Dataset.Tables[0].Rows[Linha]["valorf"].ToString()) / 1000f;
                }
                if (ExisteColuna(Dataset, "formato"))
                {
                    this.Formato = (CALTETEC.Constantes.Enumeracoes.e_FormatoCalculoFaixa)int.Parse(Dataset.Tables[0].Rows[Linha]["formato"].ToString());
                }
                if (ExisteColuna(Dataset, "estatus"))
                {
                    this.Estatus = (CALTETEC.Constantes.Enumeracoes.e_EstatusCalculoFaixa)int.Parse(Dataset.Tables[0].Rows[Linha]["estatus"].ToString());
                }
                if (ExisteColuna(Dataset, "fixacao"))
                {
                    o = Dataset.Tables[0].Rows[Linha]["fixacao"];
                    // Fixation is applied only when the stored text is numeric according to
                    // UsoGeral.ENumero; otherwise the current mode stays.
                    if (o != null && UsoGeral.ENumero(o.ToString()))
                    {
                        this.Fixacao = (e_Fixacao)int.Parse(Dataset.Tables[0].Rows[Linha]["fixacao"].ToString());
                    }
                }
            }
            #endregion
        }
        #endregion

        #region Variaveis

        /// <summary>
        /// The committed range: Validando replaces it with a clone of the plot's range, and
        /// Cancelando and Salvar read from it.
        /// </summary>
        public s_Faixa _FaixaUnica;

        /// <summary>
        /// Set true by both constructors; saved, loaded and passed to the configuration control.
        /// </summary>
        internal bool _SeguimentoUnico;
        /// <summary>
        /// Index of the reference channel, used with RetornarSinal when linking the plot to the
        /// reference node.
        /// </summary>
        private int _IndexCanalReferencia;

        #endregion

        /// <summary>
        /// Localized default name, looked up once per instance when it is created.
        /// </summary>
        private string _NomePadrao = NomePadrao();

        #region Construtores
        /// <summary>
        /// Builds a node with no forms; this constructor creates no pltFaixa, so members that cast
        /// _Plotagem need the other constructor.
        /// </summary>
        public clFaixa() : base("", null, null, e_TipoCalculo.Faixa)
        {
            _FaixaUnica = new s_Faixa();
            this._SeguimentoUnico = true;
            _NomeReferencia = "";
        }
        public clFaixa(string Texto, frmPrincipal FormularioPrincipal, frmExperimento FormularioExperimento)
            : base(Texto, FormularioPrincipal, FormularioExperimento, CALTETEC.Constantes.Enumeracoes.e_TipoCalculo.Faixa)
        {
            // The plot is built from this node and then receives the range, which starts waiting
            // for its start time in horizontal format.
            _Plotagem = new pltFaixa(this);
            this._SeguimentoUnico = true;

            this._FaixaUnica = new s_Faixa();
            this._FaixaUnica.Estatus = CALTETEC.Constantes.Enumeracoes.e_EstatusCalculoFaixa.SetandoXI;
            this._FaixaUnica.Formato = CALTETEC.Constantes.Enumeracoes.e_FormatoCalculoFaixa.Horizontal;

            ((pltFaixa)_Plotagem).SetFaixas(_FaixaUnica);
        }
        #endregion

        #region Dispose
        public override void Dispose()
        {
            base.Dispose();
        }
        #endregion

        #region FaixaUnica

        public s_Faixa FaixaUnica
        {
            get { return _FaixaUnica; }
            set { _FaixaUnica = value; }
        }
        #endregion

        #region Plotagem
        /// <summary>
        /// The node's plot, a pltFaixa when built with a form (see the constructors).
        /// </summary>
        private CALTETEC.Classes.Plotagem.ClasseBase Plotagem
        {
            get { return _Plotagem; }
        }
        #endregion

        #region IndexCanalReferencia

        public int IndexCanalReferencia
        {
            get { return _IndexCanalReferencia; }
        }
        #endregion

        #region GetIcone - Override de ("clTreeNode")
        public override System.Drawing.Image GetIcone()
        {
            return CALTETEC.Properties.Resources.faixa;
        }
        #endregion

        #region MostrarConfiguracoes - Override de ("clTreeNode")
        /// <summary>
        /// Builds the configuration control from the node's saved state, makes the plot editable
        /// and hands off to the base to show it.
        /// </summary>
        internal override void MostrarConfiguracoes()
        {
            ctrlFaixa ctrl = new ctrlFaixa(this.Text, _FormularioPrincipal, this);
            pltFaixa Grafico = (pltFaixa)_Plotagem;

            ctrl.SeguimentoUnico = this._SeguimentoUnico;
            ctrl.ItemAnalise = this;
            ctrl.Referencia = this._NomeReferencia;
            // The stored channel is passed only after a successful validation, because before that
            // _CanalReferencia has not been set from a control.
            if (this._Configurado)
            {
                ctrl.Canal = this._CanalReferencia;
            }

            this._Configuracoes = ctrl;

            this.Text = ctrl.Nome;

            this.VincularEventosMouse();

            Grafico.SetConfigurando(true);

            // When the node is in error although the plot's range reads OK, the range goes back to
            // SetandoXI so the user picks the start again.
            if (_Estatus == e_EstatusCalculo.Erro)
            {
                if (Grafico.FaixaUnica.Estatus == e_EstatusCalculoFaixa.OK)
                {
                    Grafico.FaixaUnica.Estatus = CALTETEC.Constantes.Enumeracoes.e_EstatusCalculoFaixa.SetandoXI;
                }
            }

            base.MostrarConfiguracoes();
        }
        #endregion

        #region VincularEventosMouse - Override de ("clTreeNode")
        /// <summary>
        /// Links the plot's mouse handlers only when the plot exists and EventosVinculados is not
        /// already set.
        /// </summary>
        internal override void VincularEventosMouse()
        {
            if (_Plotagem != null && !_Plotagem.EventosVinculados)
            {
                _Plotagem.VincularEventosMouse();
            }
        }
        #endregion

        #region DesvincularEventosMouse - Override de ("clTreeNode")
        internal override void DesvincularEventosMouse()
        {
            if (_Plotagem != null)
            {
                _Plotagem.DesvincularEventosMouse();
            }
        }
        #endregion

        #region NomePadrao
        public override string GetNomePadrao()
        {
            return _NomePadrao;
        }
        /// <summary>
        /// Static so the field initializer can call it before the constructor body runs.
        /// </summary>
        public static string NomePadrao()
        {
            return CALTETEC.Constantes.Idiomas.Idiomas.RetornaMensagem("basicofaixa", typeof(CALTETEC.Constantes.NomesCalculos));
        }
        #endregion

        #region Validando - Override de ("clTreeNode")
        /// <summary>
        /// Collects input errors after the base validation and, when there are any, asks the user
        /// whether to keep editing. On success it commits the control's and plot's state into the
        /// node and queues a rename and a recalculation in the experiment form.
        /// </summary>
        protected override e_AcaoValidar Validando()
        {
            base.Validando();

            ctrlFaixa ctrl = (ctrlFaixa)_Configuracoes;

            //Referencia
            if (ctrl.Referencia == null || ctrl.Referencia == "")
            {
                DadosErro dadoserro = new DadosErro(this.Nome, "HxA00003");

                _DadosErros.Add(dadoserro);
                _Erros += dadoserro.Descricao + "\r\n";
            }

            // The plot's working range must have reached OK, meaning both ends were set, before
            // the node can be validated.
            if (((pltFaixa)_Plotagem).FaixaUnica.Estatus != CALTETEC.Constantes.Enumeracoes.e_EstatusCalculoFaixa.OK)
            {
                DadosErro dadoserro2 = new DadosErro(this.Nome, "HxA00006");

                _DadosErros.Add(dadoserro2);
                _Erros += dadoserro2.Descricao + "\r\n";
            }


            //Exibir erros
            if (_Erros != c_Erro)
            {
                // Reached when _Erros differs from c_Erro. Answering Yes returns Alterar so
                // editing continues; No marks the node Erro, raises Validado and returns Cancelar
                // without committing.
                _Erros += "\r\n " + Idiomas.RetornaMensagem("corrigirerro", typeof(CALTETEC.Constantes.Gerais));

                if (System.Windows.Forms.MessageBox.Show(_Erros, Idiomas.RetornaMensagem("erro", typeof(CALTETEC.Constantes.Gerais)), MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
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

            // Past this point, the input is accepted and the control's values become the node's
            // state.
            AtualizarEstatus(e_EstatusCalculo.OK);


            this._NomeReferencia = ctrl.Referencia;
            // A clone, so later edits in the plot do not change the committed range until the next
            // validation.
            this._FaixaUnica = ((pltFaixa)_Plotagem).FaixaUnica.Clone();
            this._CanalReferencia = ctrl.Canal;
            this._IndexCanalReferencia = ctrl.IndexCanalSelecionado;


            // A rename is queued with the current Text before the recalculation, which is also
            // queued under that Text, since Text is not changed here.
            if (this.Text != ctrl.Nome)
            {
                FormularioExperimento.AdicionarMudarNomeReferencia(Text, ctrl.Nome);
            }

            FormularioExperimento.AdicionarRecalcular(this.Text);


            this._Configurado = true;

            return e_AcaoValidar.Validado;
        }
        #endregion

        #region Cancelando - Override de ("clTreeNode")
        /// <summary>
        /// Discards the edits: the plot gets a fresh clone of the committed range and is relinked
        /// to the saved reference node, channel and index, then the camera and error state are
        /// refreshed.
        /// </summary>
        protected override void Cancelando()
        {
            base.Cancelando();

            pltFaixa Grafico = ((pltFaixa)_Plotagem);

            Grafico.FaixaUnica = this._FaixaUnica.Clone();

            // If the reference node is missing or is not an ISinal, the plot's reference is
            // cleared.
            clTreeNode _NodeEncontrado = FormularioExperimento.SelecionarNode(TreeView.Nodes, this._NomeReferencia);

            if (_NodeEncontrado != null && _NodeEncontrado is ISinal)
            {
                Grafico.SetReferencia(((ISinal)_NodeEncontrado).RetornarSinalPeloCanal(this._CanalReferencia));
            }
            else
            {
                Grafico.SetReferencia(null);
            }

            Grafico.IndexCanalReferencia = this._IndexCanalReferencia;

            _Plotagem.CameraMoved();

            // Rechecks the reference so status and _Plotar match the restored state.
            this.VerificarErros();
        }
        #endregion

        #region EsconderConfiguracoes - Override de ("clTreeNode")
        /// <summary>
        /// Mouse handlers are unlinked before the base hides the panel, and the plot leaves
        /// configuring mode last.
        /// </summary>
        protected override void EsconderConfiguracoes(bool Cancelado)
        {
            DesvincularEventosMouse();

            base.EsconderConfiguracoes(Cancelado);

            ((pltFaixa)_Plotagem).SetConfigurando(false);
        }
        #endregion

        #region Salvar - Override de ("clTreeNode")
        /// <summary>
        /// Snapshot of the node's fields passed to Salvando, so Salvar and SalvarExpress share one
        /// serializer.
        /// </summary>
        private class clDados
        {
            public string Nome;
            public s_Faixa FaixaUnica;
            public bool SeguimentoUnico;
            public bool Configurado;
            public string NomeReferencia;
            public int IndexCanalReferencia;
            public int CanalSelecionado;
        }

        internal override string Salvar()
        {
            string Dados = "";
            clDados oDados = new clDados();

            oDados.Nome = this.Text;
            oDados.NomeReferencia = this._NomeReferencia;
            oDados.SeguimentoUnico = this._SeguimentoUnico;
            oDados.FaixaUnica = this._FaixaUnica;
            oDados.Configurado = this._Configurado;
            oDados.IndexCanalReferencia = this._IndexCanalReferencia;
            oDados.CanalSelecionado = this._CanalReferencia;

            Dados = this.Salvando(oDados);

            oDados = null;

            return Dados;
        }
        /// <summary>
        /// Same layout as Salvar but with an empty range and Configurado false, so the reference
        /// settings are kept while the range must be set again after loading.
        /// </summary>
        internal override string SalvarExpress()
        {
            string Dados = "";
            clDados oDados = new clDados();

            oDados.Nome = this.Text;
            oDados.NomeReferencia = this._NomeReferencia;
            oDados.SeguimentoUnico = this._SeguimentoUnico;
            oDados.FaixaUnica = new s_Faixa();
            oDados.Configurado = false;
            oDados.IndexCanalReferencia = this._IndexCanalReferencia;
            oDados.CanalSelecionado = this._CanalReferencia;

            Dados = Salvando(oDados);

            oDados = null;

            return Dados;
        }

        /// <summary>
        /// Writes one row, with values in schema column order, into a DataSet built from
        /// schFaixa.xsd, nesting the range's own Salvar string. It then encrypts the XML text with
        /// _Senha passed as both key arguments.
        /// </summary>
        private string Salvando(clDados Dados)
        {
            DataSet ds = new DataSet();

            ds.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schFaixa.xsd"));
            DataRowCollection dtr = ds.Tables[0].Rows;
            dtr.Add(new object[]{Dados.Nome,
                Dados.NomeReferencia,
                Dados.SeguimentoUnico,
                Dados.FaixaUnica.Salvar(),
                Dados.Configurado.ToString(),
                Dados.IndexCanalReferencia.ToString(),
                Dados.CanalSelecionado.ToString()});

            string Retorno = Criptografia.Criptografia.ConverterByteEmString(Criptografia.Criptografia.CriptografarParaByte("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" + ds.GetXml(), this._Senha, this._Senha));
            ds.Dispose();
            ds = null;

            return Retorno;
        }
        #endregion

        #region Carregar - Override de ("clTreeNode")
        /// <summary>
        /// Reverses Salvando: decrypts with _Senha, reads the first row and applies each column
        /// that exists. Any exception is swallowed, leaving the node partly loaded.
        /// </summary>
        internal override void Carregar(string Dados)
        {
            if (Dados == null || Dados == "")
            {
                return;
            }

            try
            {
                byte[] cDados = Criptografia.Criptografia.ConverterStringEmBytes(Dados);
                object o = null;
                System.IO.MemoryStream mDados = new System.IO.MemoryStream(Criptografia.Criptografia.DescriptografarParaBytes(cDados, this._Senha, this._Senha));
                DataSet ds = new DataSet();

                ds.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schFaixa.xsd"));
                ds.ReadXml(mDados);

                if (ds.Tables[0].Rows.Count > 0)
                {
                    if (clTreeNode.ExisteColuna(ds, "nome"))
                    {
                        o = ds.Tables[0].Rows[0]["nome"];
                        if (o != null)
                        {
                            this.SetNome(o.ToString());
                        }
                    }
                    if (clTreeNode.ExisteColuna(ds, "nomereferencia"))
                    {
                        o = ds.Tables[0].Rows[0]["nomereferencia"];
                        if (o != null)
                        {
                            this._NomeReferencia = o.ToString();
                        }
                    }
                    if (clTreeNode.ExisteColuna(ds, "seguimentounico"))
                    {
                        o = ds.Tables[0].Rows[0]["seguimentounico"];
                        if (o != null)
                        {
                            this._SeguimentoUnico = System.Convert.ToBoolean(o);
                        }
                    }
                    // Holds the nested range string parsed by s_Faixa.Carregar; the loaded range
                    // is then handed to the plot.
                    if (clTreeNode.ExisteColuna(ds, "valor"))
                    {
                        o = ds.Tables[0].Rows[0]["valor"];
                        if (o != null)
                        {
                            this._FaixaUnica.Carregar(o.ToString());
                            ((pltFaixa)this._Plotagem).SetFaixas(this._FaixaUnica);
                        }
                    }
                    if (clTreeNode.ExisteColuna(ds, "configurado"))
                    {
                        o = ds.Tables[0].Rows[0]["configurado"];
                        if (o != null)
                        {
                            this._Configurado = System.Convert.ToBoolean(o);
                        }
                    }
                    if (clTreeNode.ExisteColuna(ds, "canalselecionado"))
                    {
                        o = ds.Tables[0].Rows[0]["canalselecionado"];
                        if (o != null)
                        {
                            this._CanalReferencia = System.Convert.ToInt32(o);
                        }
                    }

                    // Relies on nomereferencia having been read above; the reference node is
                    // looked up by that name and cast to ISinal to give the plot the signal for
                    // this channel index.
                    if (clTreeNode.ExisteColuna(ds, "indexcanalreferencia"))
                    {
                        o = ds.Tables[0].Rows[0]["indexcanalreferencia"];
                        if (o != null)
                        {
                            this._IndexCanalReferencia = System.Convert.ToInt32(o);
                            ((pltFaixa)_Plotagem).IndexCanalReferencia = this._IndexCanalReferencia;
                            if (_NomeReferencia != "")
                            {
                                object oNodeReferencia = this.FormularioExperimento.SelecionarNode(FormularioExperimento.tvCalculos.Nodes, _NomeReferencia);
                                if (oNodeReferencia != null)
                                {
                                    ((pltFaixa)_Plotagem).SetReferencia(((CALTETEC.Interfaces.ISinal)oNodeReferencia).RetornarSinal(_IndexCanalReferencia));
                                }
                            }
                        }
                    }
                }

                // After the streams are released, the plot is reset and its range is copied back
                // into _FaixaUnica, so the committed range matches the plot. _Plotar is then set,
                // and VerificarErros may clear it again.
                ds.Dispose();
                ds = null;

                mDados.Close();
                mDados.Dispose();
                mDados = null;

                ((pltFaixa)_Plotagem).Resetar();
                ((pltFaixa)_Plotagem).FaixaUnica.CopyTo(_FaixaUnica);
                _Plotar = true;

                VerificarErros();
            }
            catch
            {
            }
        }
        #endregion

        #region MudarNomeReferencia - Override de ("clTreeNode")
        /// <summary>
        /// Follows a rename of the reference node and, when the plot exists and the new name
        /// resolves to an ISinal, relinks the plot to that node's signal.
        /// </summary>
        internal override void MudarNomeReferencia(string NomeAntigo, string NomeNovo)
        {
            if (this._NomeReferencia == NomeAntigo)
            {
                _NomeReferencia = NomeNovo;
                pltFaixa Grafico = Plotagem as pltFaixa;
                if (Grafico != null)
                {
                    CALTETEC.Interfaces.ISinal ksinal = SelecionarNode(this.TreeView.Nodes, NomeNovo) as CALTETEC.Interfaces.ISinal;
                    if (ksinal != null)
                    {
                        Grafico.SetReferencia(ksinal.RetornarSinal(_IndexCanalReferencia));
                    }
                }
            }
        }
        #endregion

        #region Excluir - Override de ("clTreeNode")
        public override void Excluir()
        {
            // Unlinking must run while _Plotagem is still set, because DesvincularEventosMouse
            // does nothing once it is null.
            DesvincularEventosMouse();

            this._Plotagem.Dispose();
            this._Plotagem = null;

            if (this._FaixaUnica != null)
            {
                this._FaixaUnica.Dispose();
                this._FaixaUnica = null;
            }
        }
        #endregion

        #region RecriarVinculos - Override de ("clTreeNode")
        /// <summary>
        /// Runs for a rebuilt node; only a configured range whose reference name matches it relinks
        /// its plot.
        /// </summary>
        public override void RecriarVinculos(clTreeNode Referencia)
        {
            if (this._NomeReferencia == Referencia.Text && this._Configurado)
            {
                CALTETEC.Classes.Calculos.Basicos.Experimento.pltSinal pReferencia = ((CALTETEC.Interfaces.ISinal)Referencia).RetornarSinal(this._IndexCanalReferencia);
                ((pltFaixa)_Plotagem).SetReferencia(pReferencia);

                // Queues the experiment form's error check as a synchronous action instead of
                // running it now.
                FormularioExperimento.AdicionarAcaoSincrona(new frmExperimento.UsoGeralHandler(this.FormularioExperimento.VerificarErros));
            }
        }
        #endregion

        #region VerificarErros - Override de ("clTreeNode")
        /// <summary>
        /// Adds up to one reference error to the base result: the node is missing (HxA00001), not
        /// OK (HxA00002), or has no signal for the stored channel (HxA00008), checked in that
        /// order. Any error sets status Erro and stops plotting; otherwise status OK and plotting
        /// resume. Returns true when there is an error.
        /// </summary>
        public override bool VerificarErros()
        {
            bool Erro = false;
            Erro |= base.VerificarErros();

            clTreeNode _NodeEncontrado = SelecionarNode(this.TreeView.Nodes, _NomeReferencia);
            if (_NodeEncontrado == null)
            {
                DadosErro dadoserro = new DadosErro(this.Nome, "HxA00001");
                dadoserro.Descricao = dadoserro.Descricao.Replace("<a>", this._NomeReferencia);

                _DadosErros.Add(dadoserro);

                Erro = true;
            }
            else if (_NodeEncontrado.Estatus != e_EstatusCalculo.OK)
            {
                DadosErro dadoserro = new DadosErro(this.Nome, "HxA00002");
                dadoserro.Descricao = dadoserro.Descricao.Replace("<a>", this._NomeReferencia);

                _DadosErros.Add(dadoserro);

                Erro = true;
            }
            else if (((ISinal)_NodeEncontrado).RetornarSinalPeloCanal(this._CanalReferencia) == null)
            {
                DadosErro dadoserro = new DadosErro(this.Nome, "HxA00008");

                _DadosErros.Add(dadoserro);

                Erro = true;
            }

            if (Erro)
            {
                this.AtualizarEstatus(e_EstatusCalculo.Erro);
                this._Plotar = false;
            }
            else
            {
                this.AtualizarEstatus(e_EstatusCalculo.OK);
                this._Plotar = true;
            }

            return Erro;
        }
        #endregion

        #region PrecisaResetar - Override de ("clTreeNode")
        /// <summary>
        /// True when the plot's reference signal belongs to the named node; a missing plot,
        /// reference or control lands in the catch and gives false.
        /// </summary>
        public override bool PrecisaResetar(string NomeReferencia)
        {
            try
            {
                return ((pltFaixa)_Plotagem).Referencia.ControleBase.Nome == NomeReferencia;
            }
            catch
            {
            }

            return false;
        }
        #endregion

        #region AtualizarPosicaoCamera - Override de ("clTreeNode")
        /// <summary>
        /// Moves the reference signal's camera to the given point index when there is a reference,
        /// then lets the plot react to the move.
        /// </summary>
        public override void AtualizarPosicaoCamera(uint Index)
        {
            pltFaixa Grafico = Plotagem as pltFaixa;
            if (Grafico != null)
            {
                if (Grafico.Referencia != null)
                {
                    Grafico.Referencia.PosicionarCamera(Index);
                }
                Grafico.CameraMoved();
            }
        }
        #endregion

        #region RetornarIndexCamera - Override de ("clTreeNode")
        /// <summary>
        /// Index of the reference point nearest the camera; 0 when the plot or its reference is
        /// missing.
        /// </summary>
        public override uint RetornarIndexCamera()
        {
            try
            {
                pltFaixa Grafico = Plotagem as pltFaixa;

                if (Grafico != null)
                {
                    return Grafico.Referencia.RetornarIndexPontoMaisProximoCamera();
                }

            }
            catch
            {
            }

            return 0;
        }
        #endregion
    }
}
