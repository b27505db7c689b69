/*
 * Builds and shows a tacogram, a trace of the spacing between consecutive X positions of a
 * reference signal. Two pltSinal children share this plot's viewport: _pltReferencia holds the
 * data loaded by SetReferencia, and _pltTacograma holds what Calcular derives from it. A
 * clMenuCanais picks the view. Index 0 is the reference, shown only while Configurando is true.
 * Index 1, added by the first Calcular, is the tacogram, which also receives camera, resize, reset
 * and mouse work whenever configuration is off. The reference camera is saved and restored when
 * switching away from and back to index 0.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using CALTETEC.Classes.Plotagem;
using CALTETEC.Interfaces;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Formularios.Experimento;
using System.Windows.Forms;
using CALTETEC.Constantes;
using CALTETEC.Classes.AbrirArquivos.Memoria;
using System.Runtime.CompilerServices;

namespace CALTETEC.Classes.Calculos.Basicos.Tacograma
{
    internal class pltTacograma : ClasseBase, IEventosMouse
    {
        public delegate void GeralHanlder();
        public delegate void IntGeralHandler(int Valor);
        public delegate void MediaTotalHandler(double MediaTotal);

        /// <summary>
        /// Evento que ocorre enquanto o calculo da media está sendo feito, retornando o valor atual.
        /// </summary>
        public event MediaTotalHandler MediaTotal;
        /// <summary>
        /// Evento que ocorre quando o calculo estatistico acaba.
        /// </summary>
        public event GeralHanlder DrogasProcessadas;
        /// <summary>
        /// Evento que ocorre quando o selected index menu canais muda.
        /// </summary>
        public event IntGeralHandler IndexChanged;

        /// <summary>
        /// Each invoker checks for subscribers and swallows any exception a handler throws, so a
        /// failing subscriber cannot break the plot.
        /// </summary>
        private void InvokeMediaTotal(double Valor)
        {
            try
            {
                if (MediaTotal != null)
                {
                    MediaTotal(Valor);
                }
            }
            catch { }
        }
        private void InvokeDrogasProcessadas()
        {
            try
            {
                if (DrogasProcessadas != null)
                {
                    DrogasProcessadas();
                }
            }
            catch { }
        }

        private void InvokeIndexChanged()
        {
            try
            {
                if (IndexChanged != null)
                {
                    // Handlers receive the menu's current index: 0 for the reference, 1 for the
                    // tacogram.
                    IndexChanged(_MenuCanais.SelectedIndex);
                }
            }
            catch { }
        }

        /// <summary>
        /// These hold the camera position of the reference view, restored when the menu returns to
        /// index 0 or configuration starts.
        /// </summary>
        float _XCamera = 0;
        float _YCamera = 0;
        /// <summary>
        /// This is null until SetControleGrafico runs. Many members below dereference it without a
        /// check, so that call must come first.
        /// </summary>
        CALTETEC.Classes.Plotagem.clMenuCanais _MenuCanais;
        private int _CanalSelecionado = -1;
        public pltSinal _pltReferencia;
        public pltSinal _pltTacograma;
        private ClasseBase.s_Bordas _Bordas;
        private clTreeNode _clReferencia;
        public pltTacograma(clTreeNode ControleBase)
            : base(ControleBase, true)
        {
            // Tacograma
            _pltTacograma = new CALTETEC.Classes.Calculos.Basicos.Experimento.pltSinal(ControleBase);
            // Both children are given this plot's ViewPort, so they pan and zoom through the same
            // camera.
            _pltTacograma.PlotagemExperimento.CorTracado = Color.Black;
            _pltTacograma.UsarViewPortExterno = true;
            _pltTacograma.Carregando = true;
            _pltTacograma.ViewPortExterno = ViewPort;
            _pltTacograma.Carregando = false;
            // A settings change in either child queues a reset of this whole plot through the same
            // handler.
            _pltTacograma.ConfiguracoesAlteradas += new pltSinal.ConfiguracoesAlteradasHandler(_pltReferencia_ConfiguracoesAlteradas);
            // Referencia
            _pltReferencia = new CALTETEC.Classes.Calculos.Basicos.Experimento.pltSinal(ControleBase);
            _pltReferencia.ConfiguracoesAlteradas += new pltSinal.ConfiguracoesAlteradasHandler(_pltReferencia_ConfiguracoesAlteradas);
            _pltReferencia.UsarViewPortExterno = true;
            _pltReferencia.Carregando = true;
            _pltReferencia.ViewPortExterno = ViewPort;
            _pltReferencia.Carregando = false;
            // Medidas do menu
            _Bordas = new ClasseBase.s_Bordas(35, 30, 60, 22);
        }

        /// <summary>
        /// Returns the internal reference plot, not the object passed to SetReferencia.
        /// </summary>
        public IPlotagemExperimento Referencia
        {
            get { return _pltReferencia; }
        }
        public int SelectedIndex
        {
            get { return _MenuCanais.SelectedIndex; }
        }
        public float XCamera
        { get { return _XCamera; } set { _XCamera = value; } }
        public float YCamera
        { get { return _YCamera; } set { _YCamera = value; } }
        public override bool Configurando
        {
            get
            {
                return base.Configurando;
            }
            set
            {
                base.Configurando = value;
                if (value)
                {
                    // Entering configuration switches the view back to the reference and moves the
                    // camera to the saved position.
                    if (_MenuCanais.SelectedIndex > 0)
                    {
                        _MenuCanais.SelectedIndex = 0;
                    }
                    ViewPort._Camera.PosicionarCamera(_XCamera, _YCamera);
                }
                else
                {
                    // Salvar sinal de referencia
                    if (_MenuCanais.SelectedIndex == 0)
                    {
                        // Leaving configuration while on the reference stores its camera, so the
                        // next configuration resumes there.
                        _XCamera = _pltReferencia.PosicaoCamera.X;
                        _YCamera = _pltReferencia.PosicaoCamera.Y;
                    }
                }
                // The reported point count depends on both the mode and the menu index, so it is
                // refreshed after every change.
                AtualizarTotalPontos();
            }
        }
        public int CanalSelecionado { set { _CanalSelecionado = value; } }
        void _pltReferencia_ConfiguracoesAlteradas(object sender)
        {
            // The reset is handed to the experiment form as a clResetar rather than done here.
            _ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(this));
        }
        void _MenuCanais_IndexChanged(object sender, CALTETEC.Classes.Plotagem.clMenuCanais.IndexChangedEventArgs e)
        {
            // Selecting the same index again does nothing.
            if (e.NewIndex != e.OldIndex)
            {
                // Leaving index 0 saves the reference camera. Arriving at index 0 schedules the
                // saved position for the next update instead of moving the camera now.
                if (e.OldIndex == 0)
                {
                    _XCamera = this.ViewPort._Camera.Position.X;
                    _YCamera = this.ViewPort._Camera.Position.Y;
                }
                else if (e.NewIndex == 0)
                {
                    ViewPort._Camera.PosicionarProximaAtualizacao(_XCamera, _YCamera);
                }
                // After the switch, the point count is refreshed, a reset is queued and
                // IndexChanged subscribers get the new index.
                AtualizarTotalPontos();
                ForcarCameraMoved = true;
                _ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(this));
                InvokeIndexChanged();
            }
        }
        internal override void SetControleGrafico(CALTETEC.Controles.Grafico.ctrlXNAControl Controle)
        {
            base.SetControleGrafico(Controle);
            // Both children get the same graphics control before the menu is built on this plot's
            // viewport.
            _pltReferencia.SetControleGrafico(Controle);
            _pltTacograma.SetControleGrafico(Controle);
            _MenuCanais = new clMenuCanais(Controle, ViewPort);
            _MenuCanais.IndexChanged += new clMenuCanais.IndexChangedHandler(_MenuCanais_IndexChanged);
            _MenuCanais.AjustarMedidas(ViewPort, _Bordas);
            // The menu starts with only the reference entry; Calcular adds the tacogram entry as
            // index 1.
            _MenuCanais.Add(Gerais.sinaldereferencia);
            _MenuCanais.SelectedIndex = 0;
        }
        protected override void Rendering(GraphicsDevice Device, byte Nivel)
        {
            // The reference is drawn only in configuration at index 0, and the tacogram only when
            // index 1 is selected.
            if (_Configurando && _MenuCanais.SelectedIndex == 0)
            {
                _pltReferencia.Render(Device, Nivel);
            }
            if (_MenuCanais.SelectedIndex == 1)
            {
                _pltTacograma.Render(Device, Nivel);
            }
        }
        internal override void Render(SpriteBatch spriteBatch, byte Nivel)
        {
            if (_MenuCanais.SelectedIndex == 1)
            {
                _pltTacograma.Render(spriteBatch, Nivel);
            }
            if (_Configurando)
            {
                if (_MenuCanais.SelectedIndex == 0)
                {
                    _pltReferencia.Render(spriteBatch, Nivel);
                }
                // The menu is drawn only while configuring and only when Nivel is 2.
                if (Nivel == 2)
                {
                    _MenuCanais.Render(spriteBatch);
                }
            }
        }
        public void SetReferencia(IPlotagemExperimento Referencia)
        {
            // A null reference leaves the current data untouched.
            if (Referencia == null)
            {
                return;
            }
            _pltReferencia.TrechoMemoria = null;
            _pltReferencia.CanalArquivo = null;
            // Calcular later reads these segments and this channel through _pltReferencia.
            _pltReferencia.TrechoMemoria = Referencia.PlotagemExperimento.TrechoMemoria;
            _pltReferencia.CanalArquivo = Referencia.PlotagemExperimento.CanalArquivo;
            ViewPort._Camera.Atualizar();
            // The shared camera moves to where the source plot's camera stands, and the grid
            // divisions are copied so both plots use the same scale.
            ViewPort._Camera.PosicionarCamera(Referencia.PlotagemExperimento.ViewPort._Camera.Position.X,
                                              Referencia.PlotagemExperimento.ViewPort._Camera.Position.Y);
            _pltReferencia.Grades.TempoDivisao = Referencia.PlotagemExperimento.Grades.TempoDivisao;
            _pltReferencia.Grades.ValorDivisao = Referencia.PlotagemExperimento.Grades.ValorDivisao;
            // Current marks are dropped, and the original marks are refilled with clones of the
            // source's before Resetar.
            _pltReferencia.Marcacoes.Clear();
            _pltReferencia.MarcacoesOriginais.Clear();
            for (int i = 0; i < Referencia.PlotagemExperimento.MarcacoesOriginais.Count; i++)
            {
                _pltReferencia.MarcacoesOriginais.Add(Referencia.PlotagemExperimento.MarcacoesOriginais[i].Clone());
            }
            _pltReferencia.Resetar();
        }
        public void IniciarCalculo()
        {
        }
        protected override void CameraMoving()
        {
            // Camera moves, resizes and resets follow the same rule as drawing: the reference in
            // configuration at index 0, and the tacogram at index 1 or outside configuration.
            if (_Configurando && _MenuCanais.SelectedIndex == 0)
            {
                _pltReferencia.CameraMoved();
            }
            if (_MenuCanais.SelectedIndex == 1 || !_Configurando)
            {
                _pltTacograma.CameraMoved();
            }
        }
        internal override void Resize()
        {
            base.Resize();
            if (_Configurando && _MenuCanais.SelectedIndex == 0)
            {
                _pltReferencia.Resize();
            }
            if (_MenuCanais.SelectedIndex == 1 || !_Configurando)
            {
                _pltTacograma.Resize();
            }
            if (_MenuCanais != null)
            {
                // The menu is refitted to the resized viewport with the same borders used when it
                // was built.
                _MenuCanais.AjustarMedidas(ViewPort, _Bordas);
            }
        }
        protected override void Resetando()
        {
            if (_Configurando && _MenuCanais.SelectedIndex == 0)
            {
                _pltReferencia.Resetar();
            }
            if (_MenuCanais.SelectedIndex == 1 || !_Configurando)
            {
                _pltTacograma.Resetar();
            }
        }
        public void Limpar()
        {
        }
        /// <summary>
        /// Vincula os eventos do mouse.
        /// </summary>
        internal override void VincularEventosMouse()
        {
            // Without an event manager nothing is bound and _EventosMouseVinculados is left as it
            // was.
            if (_GerenciaEventos != null)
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
        /// Calcula o tacograma e passa para a variavel pltTacograma.
        /// </summary>
        public void Calcular()
        {
            // On the first run, this creates the output channel and points TrechoMemoria at its
            // Trechos, so the segments added below land in the collection that
            // FinalizarCarregamento works on. Later runs dispose the previous segments one by one
            // and clear the marks.
            if (_pltTacograma.CanalArquivo == null)
            {
                _pltTacograma.CanalArquivo = new CanaisArquivo();
                _pltTacograma.TrechoMemoria = _pltTacograma.CanalArquivo.Trechos;
            }
            else
            {
                while (_pltTacograma.TrechoMemoria.Count > 0)
                {
                    TrechoMemoria Trecho = _pltTacograma.TrechoMemoria[0];
                    _pltTacograma.TrechoMemoria.RemoveAt(0);
                    Trecho.Dispose();
                    Trecho = null;
                }
                _pltTacograma.MarcacoesOriginais.Clear();
            }

            // PontoAtualPlotagem holds the X of the previous reference point across all segments,
            // and TempoOriginalInicial holds the X of the very first one.
            float PontoAtualPlotagem = 0;
            float TempoOriginalInicial = 0;
            float ValorDeReferencia = 0;
            for (int i = 0; i < _pltReferencia.TrechoMemoria.Count; i++)
            {
                TrechoMemoria Trecho = _pltReferencia.TrechoMemoria[i];
                TrechoMemoria NovoTrecho = new TrechoMemoria(Trecho.TotalPontos - 1,true);
                for (int j = 0; j < Trecho.TotalPontos; j++)
                {
                    // The first point of the first segment only seeds the state. Each later point
                    // adds (previous X minus first X, current X minus previous X). Example: X
                    // values 2.0, 2.5, 3.2 give (0, 0.5) and (0.5, 0.7). The previous X carries
                    // over from the end of one segment into the next.
                    if (j > 0 || i > 0)
                    {
                        ValorDeReferencia = Trecho.RetornaPonto(j).Position.X;
                        NovoTrecho.Add(PontoAtualPlotagem - TempoOriginalInicial, ValorDeReferencia - PontoAtualPlotagem);
                    }
                    else
                    {
                        ValorDeReferencia = TempoOriginalInicial = Trecho.RetornaPonto(j).Position.X;
                    }
                    PontoAtualPlotagem = ValorDeReferencia;
                }
                _pltTacograma.TrechoMemoria.Add(NovoTrecho);
            }
            _pltTacograma.CanalArquivo.Trechos.FinalizarCarregamento();

            // Once the segments are finalized, the reference channel's CopyTo is applied to the
            // tacogram's channel.
            _pltReferencia.CanalArquivo.CopyTo(_pltTacograma.CanalArquivo);

            _pltTacograma.MarcacoesOriginais.Clear();
            for (int i = 0; i < _pltReferencia.MarcacoesOriginais.Count; i++)
            {
                // Only marks whose time lies within the reference data's MenorX to MaiorX range,
                // bounds included, are cloned onto the tacogram.
                if (_pltReferencia.MarcacoesOriginais[i].Tempo >= _pltReferencia.TrechoMemoria.MenorX &&
                   _pltReferencia.MarcacoesOriginais[i].Tempo <= _pltReferencia.TrechoMemoria.MaiorX)
                {
                    _pltTacograma.MarcacoesOriginais.Add(_pltReferencia.MarcacoesOriginais[i].Clone());
                }
            }

            _pltTacograma.TrechoInicial = _pltReferencia.TrechoInicial;
            _pltTacograma.TrechoFinal = _pltReferencia.TrechoFinal;
            _pltTacograma._PosicionarPrimeiroPonto = true;
            // The tacogram menu entry is added only once, on the first calculation.
            if (_MenuCanais.Count < 2)
            {
                _MenuCanais.Add(NomesCalculos.basicotacograma);
            }
            Resetar();
        }
        /// <summary>
        /// Retorna o ponto do maior ou menor valor em um no sinal de referencia.
        /// </summary>
        /// <param name="TempoInicial">Tempo inicial.</param>
        /// <param name="TempoFinal">Tempo Final.</param>
        /// <param name="Menor">Se deseja pegar o valor Menos.</param>
        /// <returns></returns>
        private float[] RetornarPonto(float TempoInicial, float TempoFinal, bool Menor)
        {
            // Returns {time, value}. Both stay 0 when no segment ends at or after TempoInicial.
            float Tempo = 0;
            float Valor = 0;
            int IndexInicial = 0;
            // descobrir onde o tempo começa
            for (; IndexInicial < _pltReferencia.PlotagemExperimento.TrechoMemoria.Count; IndexInicial++)
            {
                // This finds the first segment whose TempoFinal is not before TempoInicial.
                if (_pltReferencia.PlotagemExperimento.TrechoMemoria[IndexInicial].TempoFinal >= TempoInicial)
                {
                    break;
                }
            }
            if (IndexInicial == _pltReferencia.PlotagemExperimento.TrechoMemoria.Count)
            {
                return new float[]{ Tempo, Valor };
            }
            TrechoMemoria TempTrecho = _pltReferencia.PlotagemExperimento.TrechoMemoria[IndexInicial];
            int IndexPontoInicial = 0;
            // For a segment that is not Calculado, the start index comes from its time base.
            // TempoInicial 1.5, segment start 1.0 and Interval 0.01 give 0.5 / 0.01 = 50, rounded
            // by Convert.ToInt32. Otherwise the scan starts at point 0.
            if (!TempTrecho.Calculado)
            {
                IndexPontoInicial = Convert.ToInt32((TempoInicial - TempTrecho.TempoInicial) / TempTrecho.Interval);
            }
            for (int i = IndexInicial; i < _pltReferencia.PlotagemExperimento.TrechoMemoria.Count; i++)
            {
                // The loop reads the segment at IndexInicial and breaks after one pass, so only
                // that segment is scanned.
                TempTrecho = _pltReferencia.PlotagemExperimento.TrechoMemoria[IndexInicial];
                for (int j = IndexPontoInicial; j < TempTrecho.TotalPontos; j++)
                {
                    VertexPositionColor Ponto = TempTrecho.RetornaPonto(j);
                    // The scan stops at the first point past TempoFinal.
                    if (Ponto.Position.X > TempoFinal)
                    {
                        break;
                    }
                    if (!Menor)
                    {
                        // The first scanned point always seeds the result. Later points replace it
                        // only when strictly higher, or strictly lower when Menor is true, so ties
                        // keep the earliest time.
                        if (Ponto.Position.Y > Valor || j == IndexPontoInicial)
                        {
                            Tempo = Ponto.Position.X;
                            Valor = Ponto.Position.Y;
                        }
                    }
                    else
                    {
                        if (Ponto.Position.Y < Valor || j == IndexPontoInicial)
                        {
                            Tempo = Ponto.Position.X;
                            Valor = Ponto.Position.Y;
                        }
                    }
                }
                IndexPontoInicial = 0;
                break;
            }
            return new float[] { Tempo, Valor };
        }

        /// <summary>
        /// Seleciona um canal para exibição.
        /// </summary>
        /// <param name="Index">Indice</param>
        public void SelecionarCurva(int Index)
        {
            AtualizarTotalPontos();
            ForcarCameraMoved = true;
        }
        public void PosicionarCamera(uint IndexPonto)
        {
            // Positioning the camera by point index applies to the reference and only while
            // configuring.
            if (_Configurando)
            {
                _pltReferencia.PosicionarCamera(IndexPonto);
            }
        }
        public uint RetornarIndexCamera()
        {
            try
            {
                // Outside configuration, on the tacogram entry, or if the lookup throws, 0 is
                // returned.
                if (_Configurando && _MenuCanais.SelectedIndex == 0)
                {
                    return _pltReferencia.RetornarIndexPontoMaisProximoCamera();
                }
            }
            catch { }
            return 0;
        }
        public void AtualizarTotalPontos()
        {
            // Only the reference view in configuration reports its point count; every other state
            // reports 0.
            if (_pltReferencia != null && _pltReferencia.TrechoMemoria != null &&
                _MenuCanais.SelectedIndex == 0 && _Configurando)
            {
                ControleBase.InvokeTotalDePontos(_pltReferencia.TrechoMemoria.TotalPontos);
            }
            else
            {
                ControleBase.InvokeTotalDePontos(0);
            }
        }
        internal override void Dispose()
        {
            ViewPort = null;
            base.Dispose();
            DrogasProcessadas = null;
            _pltReferencia = null;
        }
        public bool MouseDown(object sender, MouseEventArgs e)
        {
            // In configuration with index 0, the reference gets the event first. If it does not
            // take the event, or index 1 is shown, the channel menu receives it.
            if (_Configurando)
            {
                if (_MenuCanais.SelectedIndex == 0 && _pltReferencia.MouseDown(sender, e))
                {
                    _Cursor = _pltReferencia.Cursor;
                    return true;
                }
                else
                {
                    _MenuCanais.MouseDown(sender, e);
                }
            }
            // Next, the tacogram gets the event when index 1 is shown or configuration is off. The
            // first child that handles it supplies the cursor, and the method returns true.
            if (_pltTacograma != null)
            {
                if (_MenuCanais.SelectedIndex == 1 || !_Configurando)
                {
                    if (_pltTacograma.MouseDown(sender, e))
                    {
                        _Cursor = _pltTacograma.Cursor;
                        return true;
                    }
                }
            }
            // False tells the caller that no child consumed the event.
            return false;
        }
        public bool MouseUp(object sender, MouseEventArgs e)
        {
            if (_Configurando)
            {
                // This follows the same routing as MouseDown.
                if (_MenuCanais.SelectedIndex == 0 && _pltReferencia.MouseUp(sender, e))
                {
                    _Cursor = _pltReferencia.Cursor;
                    return true;
                }
                else
                {
                    _MenuCanais.MouseUp(sender, e);
                }
            }
            if (_pltTacograma != null)
            {
                if (_MenuCanais.SelectedIndex == 1 || !_Configurando)
                {
                    if (_pltTacograma.MouseUp(sender, e))
                    {
                        _Cursor = _pltTacograma.Cursor;
                        return true;
                    }
                }
            }
            return false;
        }
        public bool MouseMove(object sender, MouseEventArgs e)
        {
            if (_Configurando)
            {
                // This follows the same routing as MouseDown.
                if (_MenuCanais.SelectedIndex == 0 && _pltReferencia.MouseMove(sender, e))
                {
                    _Cursor = _pltReferencia.Cursor;
                    return true;
                }
                else
                {
                    _MenuCanais.MouseMove(sender, e);
                }
            }
            if (_pltTacograma != null)
            {
                if (_MenuCanais.SelectedIndex == 1 || !_Configurando)
                {
                    if (_pltTacograma.MouseMove(sender, e))
                    {
                        _Cursor = _pltTacograma.Cursor;
                        return true;
                    }
                }
            }
            return false;
        }
        public bool MouseShaked(object sender)
        {
            // While configuring, shake and wheel go to the reference whatever the menu index is,
            // and they never go to the menu.
            if (_Configurando && _pltReferencia != null && _pltReferencia.MouseShaked(sender))
            {
                _Cursor = _pltReferencia.Cursor;
                return true;
            }
            if (_pltTacograma != null)
            {
                if (_MenuCanais.SelectedIndex == 1 || !_Configurando)
                {
                    if (_pltTacograma.MouseShaked(sender))
                    {
                        _Cursor = _pltTacograma.Cursor;
                        return true;
                    }
                }
            }
            return false;
        }
        public bool MouseWheel(object sender, MouseEventArgs e)
        {
            // This follows the same routing as MouseShaked.
            if (_Configurando && _pltReferencia != null && _pltReferencia.MouseWheel(sender, e))
            {
                _Cursor = _pltReferencia.Cursor;
                return true;
            }
            if (_pltTacograma != null)
            {
                if (_MenuCanais.SelectedIndex == 1 || !_Configurando)
                {
                    if (_pltTacograma.MouseWheel(sender, e))
                    {
                        _Cursor = _pltTacograma.Cursor;
                        return true;
                    }
                }
            }
            return false;
        }
    }
}
