/*
 * Defines a calculation node that registers as the Contracao type and draws through a pltTacograma
 * plot. Saving fills a clDados record and turns it into a single-row XML string built from the
 * contraction schema and converted by the Criptografia helpers. Loading reverses that, restores
 * the name, reference, channel and configured flag, then runs the error check that sets the status
 * and the plotting flag. Validation, cancellation and configuration display go through the base
 * class. Several interface members (results, export, signals, calculation) return empty or fixed
 * values. clDrogas is a bindable record for one drug entry that raises PropertyChanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Reflection;
using CALTETEC.Classes.Plotagem;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Constantes;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Constantes.Erros;
using static CALTETEC.Constantes.Enumeracoes;
using CALTETEC.Classes.Criptografia;
using CALTETEC.Formularios;
using CALTETEC.Controles;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Interfaces;
using CALTETEC.Properties;

namespace CALTETEC.Classes.Calculos.Basicos.Tacograma
{
    internal class clTacograma : clTreeNode, IResultado, ICalculo, ISinal
    {
        /// <summary>
        /// Saved as the integer text of the value, for example Relativa as "1".
        /// </summary>
        internal enum e_TiposContracao { Maxima = 0, Relativa = 1 }

        /// <summary>
        /// The same object as the base _Plotagem, kept with its concrete type so the Configurando
        /// flag can be set.
        /// </summary>
        private pltTacograma _pltVariabilidade;
        private String _Resultados;

        public event frmExperimento.ParametrosIntGeralHandler GraficoChanged;

        /// <summary>
        /// Filled once per instance from the static NomePadrao.
        /// </summary>
        private string _NomePadrao = NomePadrao();

        /// <summary>
        /// Each setter raises PropertyChanged, even when the new value equals the old one, so bound
        /// controls refresh on every assignment.
        /// </summary>
        public class clDrogas : INotifyPropertyChanged
        {
            public event PropertyChangedEventHandler PropertyChanged;

            private bool _Usar;
            private string _Descricao;
            private float _Concentracao;
            private float _Tempo;
            private bool _Manual;

            public clDrogas()
            {
                // Set through the properties, so events fire, but nothing can have subscribed yet.
                Usar = true;
                Manual = false;
                _Descricao = "";
                _Concentracao = _Tempo = 0;
            }

            public bool Usar
            {
                get { return _Usar; }
                set { _Usar = value; NotifyPropertyChanged("Usar"); }
            }

            public string Descricao
            {
                get { return _Descricao; }
                // A null description is ignored: the old value stays and no event is raised.
                // Together with the constructor's "", this keeps _Descricao from ever being null.
                set { if (value == null) { return; }
                _Descricao = value; NotifyPropertyChanged("Descricao"); }
            }

            public float Concentracao
            {
                get { return _Concentracao; }
                set { _Concentracao = value; NotifyPropertyChanged("Concentracao"); }
            }

            public float Tempo
            {
                get { return _Tempo; }
                set { _Tempo = value; NotifyPropertyChanged("Tempo"); }
            }

            public bool Manual
            {
                get { return _Manual; }
                set { _Manual = value; NotifyPropertyChanged("Manual"); }
            }

            private void NotifyPropertyChanged(string name)
            {
                if (PropertyChanged != null) { PropertyChanged(this, new PropertyChangedEventArgs(name)); }
            }

            /// <summary>
            /// Assigns through the target's setters, so the target raises five PropertyChanged
            /// events.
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
            /// Returns a new instance with equal values. Subscribers of the source are not carried
            /// over.
            /// </summary>
            public clTacograma.clDrogas Clone()
            {
                clTacograma.clDrogas Clone = new clTacograma.clDrogas();
                CopyTo(Clone);
                return Clone;
            }

            /// <summary>
            /// Appends one row to the first table of the given DataSet. Concentracao is stored as
            /// an int in hundredths and Tempo as a long in thousandths. Example: Concentracao 1.25
            /// becomes 125 and Tempo 2.5 becomes 2500. Convert rounds to the nearest integer and
            /// throws OverflowException when the scaled value exceeds the target type.
            /// </summary>
            public void Salvar(DataSet Tabela)
            {
                DataRowCollection Rows = Tabela.Tables[0].Rows;
                Rows.Add(new Object[] { Usar.ToString(),
                                        Descricao,
                                        Convert.ToInt32(Concentracao * 100.0f),
                                        Convert.ToInt64(Tempo * 1000.0f),
                                        Manual.ToString() });
            }
        }

        /// <summary>
        /// Flat record whose fields map to the contraction schema's columns. Salvar and
        /// SalvarExpress fill only the name, reference, channel and configured flag; the rest keep
        /// their defaults (null strings, 0, false, Maxima).
        /// </summary>
        private class clDados
        {
            public string Nome,
                          NomeReferencia;

            public bool Configurado;
            public int CanalReferencia;

            public clTacograma.e_TiposContracao TipoContracao;
            public bool CalcularContracao;
            public bool UmaCurvaPorTrecho;

            public string NomeReferenciaCurvaControle;
            public int CanalReferenciaCurvaControle;

            public bool UsarLinhaBasal;
            public string LinhaBasal;

            public string Resultados;

            public int ComprimentoCurva;
            public int SuavizacaoCurva;

            public clDados() { }
        }

        /// <summary>
        /// Constructor with no forms; both constructors set the plot and mark the node as
        /// principal.
        /// </summary>
        public clTacograma() : base("", null, null, CALTETEC.Constantes.Enumeracoes.e_TipoCalculo.Contracao)
        {
            _pltVariabilidade = new pltTacograma(this);
            _Plotagem = _pltVariabilidade;
            _Principal = true;
        }

        public clTacograma(string Texto, CALTETEC.Formularios.frmPrincipal FormularioPrincipal, CALTETEC.Formularios.Experimento.frmExperimento FormularioExperimento)
            : base(Texto, FormularioPrincipal, FormularioExperimento, CALTETEC.Constantes.Enumeracoes.e_TipoCalculo.Contracao)
        {
            _pltVariabilidade = new pltTacograma(this);
            _Plotagem = _pltVariabilidade;
            _Principal = true;
        }

        public override string GetNomePadrao()
        {
            return _NomePadrao;
        }

        public static string NomePadrao()
        {
            return CALTETEC.Constantes.NomesCalculos.basicotacograma;
        }

        public override Image GetIcone()
        {
            return Resources.contracao;
        }

        internal override void MostrarConfiguracoes()
        {
            // The control is created on each call and handed to the base before the plot enters
            // configuring mode.
            ctrlTacograma ctrlVar = new ctrlTacograma(this.Text, _FormularioPrincipal, this);
            base._Configuracoes = ctrlVar;


            _pltVariabilidade.Configurando = true;
            base.MostrarConfiguracoes();
        }

        protected override void EsconderConfiguracoes(bool Cancelado)
        {
            // Leaves configuring mode before the base hides the control, whether or not the edit
            // was cancelled.
            _pltVariabilidade.Configurando = false;
            base.EsconderConfiguracoes(Cancelado);
        }

        /// <summary>
        /// Lets the base fill _Erros first. Any text beyond c_Erro means errors exist, and the user
        /// is asked whether to correct them. Yes returns Alterar so editing continues. No marks the
        /// node as Erro, signals validation and returns Cancelar. With no errors the node becomes
        /// OK and configured.
        /// </summary>
        protected override e_AcaoValidar Validando()
        {
            
            base.Validando();

            ClasseBase Plot = _Plotagem;
            
            if (_Erros != c_Erro)
            {
                _Erros = _Erros + "\r\n " + Idiomas.RetornaMensagem("corrigirerro", typeof(Gerais));
                if (MessageBox.Show(_Erros, Idiomas.RetornaMensagem("erro", typeof(Gerais)), MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
                {
                    return e_AcaoValidar.Alterar;
                }
                else
                {
                    this.AtualizarEstatus(CALTETEC.Constantes.Enumeracoes.e_EstatusCalculo.Erro);
                    InvokeValidado();
                    return e_AcaoValidar.Cancelar;
                }
            }
            else
            {
                this.AtualizarEstatus(CALTETEC.Constantes.Enumeracoes.e_EstatusCalculo.OK);
                _Configurado = true;
                return e_AcaoValidar.Validado;
            }
        }

        protected override void Cancelando()
        {
            // The reload is queued on the form before the base cancel runs.
            FormularioExperimento.AdicionarAcaoSincrona(CarregarParaPlotagem);
            base.Cancelando();
        }

        /// <summary>
        /// True when the renamed or removed reference is either the plot's base control or this
        /// node itself. The cast relies on both constructors assigning a pltTacograma.
        /// </summary>
        public override bool PrecisaResetar(string NomeReferencia)
        {
            return ((pltTacograma)(_Plotagem)).Referencia.PlotagemExperimento.ControleBase.Nome == NomeReferencia ||
                   this.Text == NomeReferencia;
        }

        internal override String Salvar()
        {
            String Retorno = "";
            clTacograma.clDados Dados = new clDados();
            Dados.Nome = Text;
            Dados.NomeReferencia = _NomeReferencia;
            Dados.CanalReferencia = _CanalReferencia;
            Dados.Configurado = _Configurado;
            Retorno = Salvando(Dados);
            Dados = null;
            return Retorno;
        }

        /// <summary>
        /// Same as Salvar except Configurado is always saved as false, so an express copy loads as
        /// unconfigured.
        /// </summary>
        internal override string SalvarExpress()
        {
            String Retorno = "";
            clTacograma.clDados Dados = new clDados();

            Dados.Nome = Text;
            Dados.NomeReferencia = _NomeReferencia;
            Dados.CanalReferencia = _CanalReferencia;
            Dados.Configurado = false;
            Retorno = Salvando(Dados);
            Dados = null;
            return Retorno;
        }

        /// <summary>
        /// Fills one row from the contraction schema. Errors while adding the row are swallowed, so
        /// the XML may hold no rows. The XML, with an iso-8859-1 declaration prepended, is
        /// converted to bytes by Criptografia.Encode and then to a string by ConverterByteEmString.
        /// </summary>
        private string Salvando(clTacograma.clDados Dados)
        {
            DataSet Dataset;
            DataRowCollection Rows;
            String Retorno;

            Dataset = new DataSet();
            Dataset.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.Forca.schContracao.xsd"));

            try
            {
                Rows = Dataset.Tables[0].Rows;
                // Values are positional and must stay in the schema's column order; Carregar reads
                // them back by column name.
                Rows.Add(new Object[] {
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
                    Dados.SuavizacaoCurva
                });
            }
            catch (Exception)
            {
            }
            
            Retorno = CALTETEC.Classes.Criptografia.Criptografia.ConverterByteEmString(CALTETEC.Classes.Criptografia.Criptografia.Encode().GetBytes("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" + Dataset.GetXml()));

            Dataset.Dispose();
            Dataset = null;
            return Retorno;
        }

        /// <summary>
        /// Reverses Salvando: the string becomes bytes, then a stream, then a DataSet read with the
        /// same schema. Only the first row is used, and each of the four fields is restored only if
        /// its column exists. A reload and an error check always follow, even when there are no
        /// rows.
        /// </summary>
        internal override void Carregar(string Dados)
        {
            List<Double> Valores = new List<double>();

            byte[] MyByte = CALTETEC.Classes.Criptografia.Criptografia.ConverterStringEmBytes(Dados);
            MemoryStream CarregarArquivo = new MemoryStream(MyByte);

            DataSet Dataset = new DataSet();
            Dataset.ReadXmlSchema(System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.Forca.schContracao.xsd"));
            Dataset.ReadXml(CarregarArquivo);

            if (Dataset.Tables[0].Rows.Count > 0)
            {
                object bla;

                if (ExisteColuna(Dataset, "nome"))
                {
                    bla = Dataset.Tables[0].Rows[0]["nome"];
                    if (bla != null)
                    {
                        SetNome(bla.ToString());
                    }
                }

                if (ExisteColuna(Dataset, "nomereferencia"))
                {
                    bla = Dataset.Tables[0].Rows[0]["nomereferencia"];
                    if (bla != null)
                    {
                        _NomeReferencia = bla.ToString();
                    }
                }
                if (ExisteColuna(Dataset, "canalreferencia"))
                {
                    bla = Dataset.Tables[0].Rows[0]["canalreferencia"];
                    if (bla != null)
                    {
                        _CanalReferencia = Convert.ToInt32(bla);
                    }
                }
                if (ExisteColuna(Dataset, "configurado"))
                {
                    bla = Dataset.Tables[0].Rows[0]["configurado"];
                    if (bla != null)
                    {
                        _Configurado = Convert.ToBoolean(bla);
                    }
                }


            }

            Dataset.Dispose();
            Dataset = null;

            CarregarArquivo.Close();
            CarregarArquivo.Dispose();
            CarregarArquivo = null;

            CarregarParaPlotagem();
            VerificarErros();
        }

        private void CarregarParaPlotagem()
        {

        }

        public override void Excluir()
        {
        }

        /// <summary>
        /// Runs the base checks first. An empty reference name adds one error code, and a reference
        /// that is not found in the tree adds another. Any error, from the base or from here, sets
        /// the Erro status and turns off plotting; otherwise the node is OK and plots. Returns true
        /// when any error was found.
        /// </summary>
        public override bool VerificarErros()
        {
            bool Retorno = false;
            Retorno = base.VerificarErros();
            DadosErro Erro;
            // The node is looked up before the empty-name test, so an empty name is searched for
            // as well.
            clTreeNode Node = SelecionarNode(TreeView.Nodes, _NomeReferencia);

            if (_NomeReferencia == "")
            {
                Erro = new DadosErro(Nome, "HxA00003");
                _DadosErros.Add(Erro);
                Retorno = true;
            }
            else if (Node == null)
            {
                Erro = new DadosErro(Nome, "HxA00001");
                _DadosErros.Add(Erro);
                Retorno = true;
            }


            if (Retorno)
            {
                AtualizarEstatus(CALTETEC.Constantes.Enumeracoes.e_EstatusCalculo.Erro);
                _Plotar = false;
            }
            else
            {
                AtualizarEstatus(CALTETEC.Constantes.Enumeracoes.e_EstatusCalculo.OK);
                _Plotar = true;
            }
            
            return Retorno;
        }

        public override void AtualizarPosicaoCamera(uint Index)
        {
            // Does nothing when the plot is not a pltTacograma.
            pltTacograma Plt = _Plotagem as pltTacograma;
            if (Plt != null)
            {
                Plt.PosicionarCamera(Index);
            }

        }

        public override uint RetornarIndexCamera()
        {
            // Returns 0 when there is no suitable plot or when the plot throws.
            try
            {
                pltTacograma Plt = _Plotagem as pltTacograma;
                if (Plt != null)
                {
                    return Plt.RetornarIndexCamera();
                }
            }
            catch
            {
            }
            return 0;
        }

        public override void AtualizarTotalPontos()
        {
            // Requires a pltTacograma plot: otherwise the as-cast gives null and the call throws
            // NullReferenceException.
            pltTacograma Plt = _Plotagem as pltTacograma;
            Plt.AtualizarTotalPontos();
        }

        public void BuscarResultados(ListView LVResultado)
        {
            BuscarResultados(LVResultado, true);
        }

        /// <summary>
        /// Clears the list view and adds nothing.
        /// </summary>
        public void BuscarResultados(ListView LVResultado, Boolean Limpar)
        {
            LVResultado.Clear();
        }

        public int ExportarExcel(ListView LVResultado)
        {
            return ExportarExcel(LVResultado, 0);
        }

        public int ExportarExcel(ListView LVResultado, int LinhaInicial)
        {
            int RetornoFinal = 0;

            return RetornoFinal;
        }

        public void Calcular()
        {
            ClasseBase Plotagem = _Plotagem;

            if (Plotagem != null)
            {
            }
        }

        /// <summary>
        /// Acts only when this node is configured and the changed reference is its own and still
        /// exists in the tree. It then restores the saved channel on the plot and asks the form to
        /// show results and queue a recalculation under this node's text.
        /// </summary>
        public void Recalcular(string Referencia)
        {
            bool Redesenhar = false;
            pltTacograma Plt = _Plotagem as pltTacograma;


            if (_NomeReferencia == Referencia && _Configurado)
            {
                clTreeNode Node = SelecionarNode(TreeView.Nodes, _NomeReferencia);
                if (Node != null)
                {
                    Plt.CanalSelecionado = _CanalReferencia;
                    Redesenhar = true;
                }
            }

            if (Redesenhar)
            {
                FormularioExperimento.MostrarResultadoCalculos(Text);
                FormularioExperimento.AdicionarRecalcular(Text);
            }
        }

        internal override void VincularEventosMouse()
        {
            _Plotagem.VincularEventosMouse();
        }

        internal override void DesvincularEventosMouse()
        {
            _Plotagem.DesvincularEventosMouse();
        }

        public override void Dispose()
        {
            // Mouse handlers are unhooked while the plot is still reachable; only the typed
            // reference is dropped here, and _Plotagem is left to the base.
            DesvincularEventosMouse();
            _pltVariabilidade = null;
            base.Dispose();
        }

        /// <summary>
        /// The ISinal members here report no channels or signals: a new empty list on each read,
        /// index 0, and null signals.
        /// </summary>
        public List<int> Canal
        {
            get
            {
                return new List<int>();
            }
        }

        public ClasseBase Plotagem
        {
            get
            {
                return this._Plotagem;
            }
        }

        public int CanalSelecionado
        {
            get
            {
                return 0;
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

        public int SelectedIndex
        {
            get
            {
                return 0;
            }
        }

        public int RetornarIndexSinal(pltSinal Sinal)
        {
            return 0;
        }

    }
}
