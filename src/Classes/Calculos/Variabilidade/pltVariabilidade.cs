using CALTETEC.Classes.Plotagem;
using System;
using System.Windows.Forms;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Formularios.Experimento;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using System.Runtime.CompilerServices;

namespace CALTETEC.Classes.Calculos.Variabilidade
{
    /// <summary>
    /// Classe que descreve os parametros de controle de plotagem de uma janela de variabilidade.
    /// </summary>
    internal class pltVariabilidade : ClasseBase, CALTETEC.Interfaces.IEventosMouse
    {

        #region Delegates

        public delegate void GeralHanlder();

        public delegate void IntGeralHandler(int Valor);

        public delegate void MediaTotalHandler(double MediaTotal);

        #endregion

        #region Eventos

        public event MediaTotalHandler MediaTotal;

        public event GeralHanlder DrogasProcessadas;

        public event IntGeralHandler IndexChanged;

        /// <summary>
        /// Dispara o evento de media total
        /// </summary>
        private void InvokeMediaTotal(double Valor)
        {
            // Any exception thrown by a subscriber is swallowed, so a failing handler never
            // interrupts the calculation that raised the event.
            try
            {
                if (MediaTotal != null)
                    MediaTotal(Valor);
            }
            catch { }
        }

        /// <summary>
        /// Dispara o evento de n drogas processadas
        /// </summary>
        private void InvokeDrogasProcessadas()
        {
            // Subscriber exceptions are swallowed here too.
            try
            {
                if (DrogasProcessadas != null)
                    DrogasProcessadas();
            }
            catch { }
        }

        /// <summary>
        /// Dispara o evento de index mudou
        /// </summary>
        private void InvokeIndexChanged()
        {
            // Subscribers receive the menu index after the change, and their exceptions are
            // swallowed.
            try
            {
                if (IndexChanged != null)
                    IndexChanged(_MenuCanais.SelectedIndex);
            }
            catch { }
        }

        #endregion

        #region Variáveis


        private Classes.Plotagem.clMenuCanais _MenuCanais;

        public Classes.Calculos.Basicos.Experimento.pltSinal _pltReferencia;
        private ClasseBase.s_Bordas _Bordas;
        private float _XCamera;
        private float _YCamera;
        private int _CanalSelecionado = -1;
        private clTreeNode _clReferencia;

        #endregion

        #region Construtor

        public pltVariabilidade(clTreeNode ControleBase)
            : base(ControleBase, true)
        {
            _pltReferencia = new Classes.Calculos.Basicos.Experimento.pltSinal(ControleBase);
            _pltReferencia.ConfiguracoesAlteradas += new pltSinal.ConfiguracoesAlteradasHandler(_pltReferencia_ConfiguracoesAlteradas);
            _pltReferencia.UsarViewPortExterno = true;
            // The viewport is assigned while Carregando is true and Carregando is cleared right
            // after, so the reference curve draws into this plot's viewport and shares its camera.
            _pltReferencia.Carregando = true;
            _pltReferencia.ViewPortExterno = ViewPort;
            _pltReferencia.Carregando = false;
            // These border values are passed to the channel menu in SetControleGrafico and Resize
            // to size and place it.
            _Bordas = new ClasseBase.s_Bordas(35, 30, 60, 22);
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Retorna a plotagem de referencia
        /// </summary>
        public Interfaces.IPlotagemExperimento Referencia
        {
            get
            {
                return _pltReferencia;
            }
        }

        /// <summary>
        /// Retorna o index selecionado no canais.
        /// </summary>
        public int SelectedIndex
        {
            get
            {
                return _MenuCanais.SelectedIndex;
            }
        }

        /// <summary>
        /// Seta a posicao da camera em X
        /// </summary>
        public float XCamera
        {
            set
            {
                _XCamera = value;
            }
            get
            {
                return _XCamera;
            }
        }

        /// <summary>
        /// Seta a posicao da camera em Y
        /// </summary>
        public float YCamera
        {
            set
            {
                _YCamera = value;
            }
            get
            {
                return _YCamera;
            }
        }

        /// <summary>
        /// Retorna ou sata o estado de configuracao da plotagem
        /// </summary>
        public override bool Configurando
        {
            get
            {
                return base.Configurando;
            }
            set
            {
                base.Configurando = value;

                // Entering configuration always returns to index 0, the reference signal, and
                // restores the camera saved for it.
                if (value)
                {
                    // Primeiro seta sempre para o sinal 
                    if (_MenuCanais.SelectedIndex > 0)
                        _MenuCanais.SelectedIndex = 0;
                    ViewPort._Camera.PosicionarCamera(_XCamera, _YCamera);
                }
                else
                {
                    // Leaving configuration saves the reference curve's camera only while index 0
                    // is shown, so a drug channel's camera never overwrites it.
                    if (_MenuCanais.SelectedIndex == 0)
                    {
                        _XCamera = _pltReferencia.PosicaoCamera.X;
                        _YCamera = _pltReferencia.PosicaoCamera.Y;
                    }
                }
                // The point count depends on both Configurando and the menu index, so it is
                // recomputed on either transition.
                AtualizarTotalPontos();
            }
            
        }

        /// <summary>
        /// <para>Seta o canal slecionado ao qual esta processando.</para>
        /// <para>Valores em int:</para>
        /// <para>-3 = Esta no grafico que sera feito na plotagem de referencia</para>
        /// <para>-2 = Esta no grafico normalizado</para>
        /// <para>-1 = Esta no grafico de media</para>
        /// <para>0 = Plotagem de referencia</para>
        /// <para> > 0 = Plotagem de uma droga</para>
        /// </summary>
        public int CanalSelecionado
        {
            set
            {
                // Only the stored value is set here. The getter is absent, so the value cannot be
                // read from outside.
                _CanalSelecionado = value;
            }
        }
        #endregion

        #region Eventos RePlotagem

        /// <summary>
        /// Evento quando alguma configuracao ade uma plotagem eh alterado
        /// </summary>
        private void _pltReferencia_ConfiguracoesAlteradas(object sender)
        {
            // forca a plotagem a ser atualizada
            _ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(this));
        }

        /// <summary>
        /// <para>Evento quando o index do menu canais eh alterado.</para>
        /// <para>Identifica a plotagem corrente e desmarca o index do mesmo, e marca o novo</para>
        /// <para>index.</para>
        /// </summary>
        private void _MenuCanais_IndexChanged(object sender, clMenuCanais.IndexChangedEventArgs e)
        {
            // Reselecting the current index does nothing: no camera swap, reset or event.
            if (e.NewIndex != e.OldIndex)
            {
                // Se o index esta indo para referencia seta as coordenadas da camera
                if (e.OldIndex == 0)
                {
                    _XCamera = ViewPort._Camera.Position.X;
                    _YCamera = ViewPort._Camera.Position.Y;
                }
                else
                    if (e.NewIndex == 0)
                        ViewPort._Camera.PosicionarProximaAtualizacao(_XCamera, _YCamera);

                AtualizarTotalPontos();
                // A camera move and a plot reset are forced so the newly selected channel is drawn
                // even though the user did not move the view.
                ForcarCameraMoved = true;
                // forca a plotagem a ser atualizada
                _ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(this));
                // The event is raised last, after the reset has been queued, so subscribers see
                // the new selection.
                InvokeIndexChanged();
            }
        }

        #endregion

        #region Métodos

        internal override void SetControleGrafico(CALTETEC.Controles.Grafico.ctrlXNAControl Controle)
        {

            // The menu is created here, so every member that reads _MenuCanais needs this call to
            // have run first.
            base.SetControleGrafico(Controle);
            _pltReferencia.SetControleGrafico(Controle);
            _MenuCanais = new Classes.Plotagem.clMenuCanais(Controle, ViewPort);
            _MenuCanais.IndexChanged += new Classes.Plotagem.clMenuCanais.IndexChangedHandler(_MenuCanais_IndexChanged);
            // Redimenciona o controle
            _MenuCanais.AjustarMedidas(ViewPort, _Bordas);
            // The first menu item is the signal, which is index 0 and the reference curve
            // throughout this class.
            _MenuCanais.Add(Idiomas.RetornaMensagem("sinal", typeof(CALTETEC.Constantes.Gerais)));
            _MenuCanais.SelectedIndex = 0;
        }

        protected override void Rendering(GraphicsDevice Device, byte Nivel)
        {
        }

        internal override void Render(SpriteBatch spriteBatch, byte Nivel)
        {
        }

        /// <summary>
        /// Seta uma plotagem como referencia para desenhar os dados no mesmo grafico.
        /// </summary>
        private bool SetPlotagemReferencia(Interfaces.IPlotagemExperimento Referencia)
        {
            // A null reference leaves the current plot untouched and returns false.
            if (Referencia == null)
                return false;

            // Limpa o componente, plotagem e monta uma nova a partir da referencia
            _pltReferencia.TrechoMemoria = null;
            _pltReferencia.CanalArquivo = null;
            _pltReferencia.TrechoMemoria = Referencia.PlotagemExperimento.TrechoMemoria;
            _pltReferencia.CanalArquivo = Referencia.PlotagemExperimento.CanalArquivo;
            // The camera is updated before it is moved to the reference's position, so both plots
            // open on the same region.
            ViewPort._Camera.Atualizar();
            ViewPort._Camera.PosicionarCamera(Referencia.PlotagemExperimento.ViewPort._Camera.Position.X, Referencia.PlotagemExperimento.ViewPort._Camera.Position.Y);
            _pltReferencia.Grades.TempoDivisao = Referencia.PlotagemExperimento.Grades.TempoDivisao;
            _pltReferencia.Grades.ValorDivisao = Referencia.PlotagemExperimento.Grades.ValorDivisao;

            // Seta as marcacoes limpas
            _pltReferencia.Marcacoes.Clear();
            _pltReferencia.MarcacoesOriginais.Clear();
            for (int i = 0; i < Referencia.PlotagemExperimento.MarcacoesOriginais.Count; i++)
                _pltReferencia.MarcacoesOriginais.Add(Referencia.PlotagemExperimento.MarcacoesOriginais[i].Clone());

            // The reset rebuilds the curve from the newly assigned data.
            _pltReferencia.Resetar();
            return true;
        }

        /// <summary>
        /// Seta a referencia
        /// </summary>
        public void SetReferencia(clTreeNode Referencia)
        {
        }

        public void IniciarCalculo()
        {
        }

        /// <summary>
        /// Pontua que a camera sofreu modificacao
        /// </summary>
        protected override void CameraMoving()
        {
            // Camera movement is passed to the reference curve only while configuring.
            if (!_Configurando)
                return;

            _pltReferencia.CameraMoved();
            
        }

        /// <summary>
        /// Quando o xna eh redimensionado.
        /// </summary>
        internal override void Resize()
        {
            base.Resize();
            if (_MenuCanais.SelectedIndex == 0)
                _pltReferencia.Resize();

            if (_MenuCanais != null)
                _MenuCanais.AjustarMedidas(ViewPort, _Bordas);
        }

        /// <summary>
        /// Resetando uma plotagem
        /// </summary>
        protected override void Resetando()
        {
            if (!_Configurando)
                return;

            if (_MenuCanais.SelectedIndex == 0)
                _pltReferencia.Resetar();
        }

        public void Limpar()
        {
        }

        internal override void VincularEventosMouse()
        {
            // Mouse events are registered only while configuring, matching the checks in each
            // mouse handler.
            if (_GerenciaEventos != null && _Configurando)
            {
                _GerenciaEventos.AdicionarMouseDown(this);
                _GerenciaEventos.AdicionarMouseUP(this);
                _GerenciaEventos.AdicionarMouseMove(this);
                _GerenciaEventos.AdicionarMouseShaked(this);
                _GerenciaEventos.AdicionarMouseWheel(this);
                _EventosMouseVinculados = true;
            }
        }

        /// <summary>
        /// Retorna o ponto correspondente a pesquisa com a referencia.
        /// </summary>
        /// <param name="Menor">True se for retornar o ponto de menor intensidade do tempo e False se for o maior</param>
        private float[] RetornarPonto(float TempoInicial, float TempoFinal, bool Menor)
        {
            float TempoPico = 0;
            float Retorno = 0;

            // A linear search finds the first memory segment that ends at or after TempoInicial.
            // When none does, the result is {0, 0}.
            int i=0;
            // Pesquisa o primeiro trecho de memoria que esta dentro do intervalo
            for (; i < _pltReferencia.PlotagemExperimento.TrechoMemoria.Count; i++)
            {
                if (_pltReferencia.PlotagemExperimento.TrechoMemoria[i].TempoFinal >= TempoInicial)
                    break;
            }

            if (i != _pltReferencia.PlotagemExperimento.TrechoMemoria.Count)
            {
                CALTETEC.Classes.AbrirArquivos.Memoria.TrechoMemoria TMTemp = 
                    _pltReferencia.PlotagemExperimento.TrechoMemoria[i];
                int ISelecionado = 0;

                // Realiza o calculo do index selecionado
                if(!TMTemp.Calculado)
                    ISelecionado = Convert.ToInt32((TempoInicial - TMTemp.TempoInicial) / TMTemp.Interval);

                for (int j = i; j < _pltReferencia.PlotagemExperimento.TrechoMemoria.Count; j++)
                {
                    TMTemp = _pltReferencia.PlotagemExperimento.TrechoMemoria[j];
                    for (int k = ISelecionado; k < TMTemp.TotalPontos; k++)
                    {
                        VertexPositionColor Vetor = TMTemp.RetornaPonto(k);

                        // Points are in time order, so the scan stops at the first point past
                        // TempoFinal.
                        if (Vetor.Position.X > TempoFinal)
                            break;

                        // Localiza o ponto na comparacao entre os dois
                        if (!Menor)
                        {
                            // The first point scanned always seeds the result, so the comparison
                            // never starts from the initial 0.
                            if (Vetor.Position.Y > Retorno || (j == i && k == ISelecionado))
                            {
                                TempoPico = Vetor.Position.X;
                                Retorno = Vetor.Position.Y;
                            }
                        }
                        else
                        {
                            if (Vetor.Position.Y < Retorno || (j == i && k == ISelecionado))
                            {
                                TempoPico = Vetor.Position.X;
                                Retorno = Vetor.Position.Y;
                            }
                        }
                    }
                    ISelecionado = 0;
                    if (TMTemp.TempoFinal >= TempoFinal)
                        break;
                }
            }

            // Retorna o vetor calculado
            float[] Vetor2 = new float[2];
            Vetor2[0] = TempoPico;
            Vetor2[1] = Retorno;
            return Vetor2;
        }

        /// <summary>
        /// Evento quando o menu de canais eh alterado
        /// </summary>
        public void SelecionarCurva(int Index)
        {
            AtualizarTotalPontos();
            ForcarCameraMoved = true;
        }

        /// <summary>
        /// Vai para o index na curva de referencia.
        /// </summary>
        public void PosicionarCamera(UInt32 IndexPonto)
        {
            if (!_Configurando)
                return;

            _pltReferencia.PosicionarCamera(IndexPonto);
        }

        /// <summary>
        /// Retorna o ponto ao qual a camera esta configurada na referencia.
        /// </summary>
        public UInt32 RetornarIndexCamera()
        {
            try
            {
                // This returns 0 when not configuring, when a drug channel is selected, or when
                // the lookup throws.
                if (_Configurando && _MenuCanais.SelectedIndex == 0)
                    return _pltReferencia.RetornarIndexPontoMaisProximoCamera();
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// Atualiza o total de pontos.
        /// </summary>
        public void AtualizarTotalPontos()
        {            
            // The count is reported only for the reference curve while configuring. In every other
            // case 0 is reported.
            if (_pltReferencia != null && _pltReferencia.TrechoMemoria != null && _MenuCanais.SelectedIndex == 0 && _Configurando)
                ControleBase.InvokeTotalDePontos(_pltReferencia.TrechoMemoria.TotalPontos);
            else
                ControleBase.InvokeTotalDePontos(0);

        }

        internal override void Dispose()
        {
            // The viewport is cleared before the base dispose runs. Clearing DrogasProcessadas
            // drops all of its subscribers.
            ViewPort = null;
            base.Dispose();
            DrogasProcessadas = null;
            _pltReferencia = null;
        }


        #endregion

        #region IEventosMouse Members

        /// <summary>
        /// MouseDown
        /// </summary>
        public bool MouseDown(object sender, MouseEventArgs e)
        {
            // The reference curve gets the click first, and only while index 0 is shown. If it
            // handles the click, its cursor is copied and true is returned. Otherwise the menu
            // gets the click and false is returned.
            if (_Configurando == true)
            {
                if (_MenuCanais.SelectedIndex == 0)
                {
                    if (_pltReferencia.MouseDown(sender, e))
                    {
                        _Cursor = _pltReferencia.Cursor;
                        return true;
                    }
                }
                _MenuCanais.MouseDown(sender, e);
            }
            return false;
        }

        /// <summary>
        /// MouseUp
        /// </summary>
        public bool MouseUp(object sender, MouseEventArgs e)
        {
            if (_Configurando == true)
            {
                if (_MenuCanais.SelectedIndex == 0)
                {
                    if (_pltReferencia.MouseUp(sender, e))
                    {
                        _Cursor = _pltReferencia.Cursor;
                        return true;
                    }
                }
                _MenuCanais.MouseUp(sender, e);
            }
            return false;
        }

        /// <summary>
        /// MouseMove
        /// </summary>
        public bool MouseMove(object sender, MouseEventArgs e)
        {
            if (_Configurando == true)
            {
                if (_MenuCanais.SelectedIndex == 0)
                {
                    if (_pltReferencia.MouseMove(sender, e))
                    {
                        _Cursor = _pltReferencia.Cursor;
                        return true;
                    }
                }
                _MenuCanais.MouseMove(sender, e);
            }
            return false;
        }

        /// <summary>
        /// Mouse Shaked
        /// </summary>
        public bool MouseShaked(object sender)
        {
            if (_Configurando == true)
            {
                // Unlike down, up and move, the shake is passed to the reference curve whatever
                // channel is selected.
                if (_pltReferencia != null && _pltReferencia.MouseShaked(sender))
                {
                    _Cursor = _pltReferencia.Cursor;
                    return true;
                }
            }
            return false;
        }

        public bool MouseWheel(object sender, MouseEventArgs e)
        {
            if (_Configurando == true)
            {
                // The wheel is also passed to the reference curve regardless of the selected
                // channel.
                if (_pltReferencia != null && _pltReferencia.MouseWheel(sender, e))
                {
                    _Cursor = _pltReferencia.Cursor;
                    return true;
                }
            } 
            return false;
        }
        #endregion
    }
}
