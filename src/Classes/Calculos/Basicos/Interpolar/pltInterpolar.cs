/*
 * Shows a signal resampled at a fixed rate by linear interpolation, next to the reference signal
 * it is computed from. Both pltSinal plots draw through this object's ViewPort. While Configurando
 * is true the reference plot is drawn and gets mouse input; otherwise the interpolated one does.
 * SetReferencia loads the source data. IniciarFiltro stores the rate and then either computes at
 * once while loading or queues the calculation on the experiment form. Calcular rebuilds every
 * output chunk through InterpolacaoLinear and then resets. A settings change on either plot copies
 * its line-drawing mode to the other and queues a reset of this plot.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using CALTETEC.Constantes;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Classes.AbrirArquivos.Memoria;
using System.Windows.Forms;
using static CALTETEC.Controles.Grafico.Camera;
using CALTETEC.Classes.AbrirArquivos.Carregar;
using CALTETEC.Classes.Plotagem;
using CALTETEC.Interfaces;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Controles.Grafico;
using static CALTETEC.Constantes.Enumeracoes;


namespace CALTETEC.Classes.Calculos.Basicos.Interpolar
{
    /// <summary>
    /// Puts a reference plot and an interpolated output plot behind one IPlotagemExperimento. Most
    /// interface calls read from the output plot, while mouse, camera-index and point-count calls
    /// pick the plot for the current mode.
    /// </summary>
    internal class pltInterpolar : ClasseBase, IPlotagemExperimento, IEventosMouse
    {
        public delegate void GeralHanlder();

        #region Variáveis
        /// <summary>
        /// Source signal shown during configuration; SetReferencia fills its chunk memory, channel
        /// and markings from the chosen experiment plot.
        /// </summary>
        public pltSinal _pltReferencia = null;

        /// <summary>
        /// Output signal; Calcular replaces its chunks with resampled ones, and PlotagemExperimento
        /// exposes it to callers.
        /// </summary>
        public pltSinal _pltInterpolado = null;

        /// <summary>
        /// Resampling rate stored by IniciarFiltro; InterpolacaoLinear turns it into a sample
        /// spacing of 1000 divided by this value.
        /// </summary>
        private decimal _TaxaReamostragem = 0;
        #endregion

        #region Construtores/Destrutor
        public pltInterpolar(clTreeNode ControleBase)
            : base(ControleBase, true)
        {
            // Both plots start black and use this object's ViewPort, so panning or zooming the
            // view moves both; only the output plot's Scrolled event is forwarded.
            _pltInterpolado = new pltSinal(ControleBase);
            _pltInterpolado.PlotagemExperimento.CorTracado = Color.Black;
            _pltInterpolado.ViewPortExterno = ViewPort;
            _pltInterpolado.UsarViewPortExterno = true;


            _pltReferencia = new pltSinal(ControleBase);
            _pltReferencia.PlotagemExperimento.CorTracado = Color.Black;
            _pltReferencia.ViewPortExterno = ViewPort;
            _pltReferencia.UsarViewPortExterno = true;

            _pltInterpolado.Scrolled += new frmExperimento.UsoGeralHandler(InvokeScrolled);
        }
       
        #endregion

        #region Propriedades
        public override bool Configurando
        {
            get
            {
                return _Configurando;
            }
            set
            {
                _Configurando = value;
                // Entering configuration detaches the sync handler from the output plot, draws the
                // output plot red, limits its camera movement to the chunk and hides its sprites.
                if ( value )
                {
                    _pltInterpolado.ConfiguracoesAlteradas -= new pltSinal.ConfiguracoesAlteradasHandler(_PlotagemReferencia_ConfiguracoesAlteradas);
                    _pltInterpolado.PlotagemExperimento.CorTracado = Color.Red;
                    _pltInterpolado.CameraMovedApenasTrecho = true;
                    _pltInterpolado.PlotarSprites = false;
                }
                else
                {
                    // Leaving configuration detaches the handler from the reference plot, restores
                    // black drawing and sprites, refreshes the sprite positions, and then attaches
                    // the handler to the output plot.
                    if ( _pltReferencia != null )
                    {
                        _pltReferencia.ConfiguracoesAlteradas -= new pltSinal.ConfiguracoesAlteradasHandler(_PlotagemReferencia_ConfiguracoesAlteradas);
                    }
                    _pltInterpolado.PlotagemExperimento.CorTracado = Color.Black;

                    _pltInterpolado.CameraMovedApenasTrecho = false;
                    _pltInterpolado.PlotarSprites = true;
                    _pltInterpolado.AtualizarPosicaoSprites();
                    _pltInterpolado.ConfiguracoesAlteradas += new pltSinal.ConfiguracoesAlteradasHandler(_PlotagemReferencia_ConfiguracoesAlteradas);
                }
            }
        }

        /// <summary>
        /// Camera limits are kept on the output plot only; the reference plot draws through the
        /// same ViewPort.
        /// </summary>
        public override s_LimitesCameras LimiteCamera
        {
            set
            {
                _pltInterpolado.LimiteCamera = value;
            }
            get
            {
                return _pltInterpolado.LimiteCamera;
            }
        }
        #endregion

        #region Eventos Mouse
        internal override void VincularEventosMouse()
        {
            // All five mouse events, and the base registration, are registered only when an event
            // manager is present.
            if ( _GerenciaEventos != null )
            {
                _GerenciaEventos.AdicionarMouseDown(this);
                _GerenciaEventos.AdicionarMouseUP(this);
                _GerenciaEventos.AdicionarMouseMove(this);
                _GerenciaEventos.AdicionarMouseShaked(this);
                _GerenciaEventos.AdicionarMouseWheel(this);

                base.VincularEventosMouse();
            }
        }   
        #endregion

        #region Controle Gráfico
        public void SetReferencia(IPlotagemExperimento Referencia)
        {
            // A null reference turns plotting off for the control and leaves the stored data as it
            // is.
            if ( Referencia == null )
            {
                _ControleBase.Plotar = false;
                return;
            }
            _ControleBase.Plotar = true;
            _pltReferencia.TrechoMemoria = Referencia.PlotagemExperimento.TrechoMemoria;
            _pltReferencia.CanalArquivo = Referencia.PlotagemExperimento.CanalArquivo;
            AtualizarTotalPontos();

            // The marking list is cleared and refilled with clones, so repeated calls don't pile
            // up markings.
            _pltReferencia.MarcacoesOriginais.Clear();
            for ( int x = 0; x < Referencia.PlotagemExperimento.MarcacoesOriginais.Count; x++ )
            {
                _pltReferencia.MarcacoesOriginais.Add(Referencia.PlotagemExperimento.MarcacoesOriginais[x].Clone());
            }


            // Grid divisions are set only while configuring or loading. A control that is already
            // configured takes the output plot's divisions. A new one takes the source plot's
            // camera position and divisions.
            if (_Configurando || Carregando )
            {
                if (_ControleBase.Configurado)
                {
                    _pltReferencia.Grades.TempoDivisao = _pltInterpolado.PlotagemExperimento.Grades.TempoDivisao;
                    _pltReferencia.Grades.ValorDivisao = _pltInterpolado.PlotagemExperimento.Grades.ValorDivisao;
                }
                else
                {
                    ViewPort._Camera.PosicionarCamera(Referencia.PlotagemExperimento.ViewPort._Camera.Position.X, Referencia.PlotagemExperimento.ViewPort._Camera.Position.Y);
                    _pltReferencia.Grades.TempoDivisao = Referencia.PlotagemExperimento.Grades.TempoDivisao;
                    _pltReferencia.Grades.ValorDivisao = Referencia.PlotagemExperimento.Grades.ValorDivisao;
                }
                // In configuration the sync handler goes on the reference plot, which is then
                // reset and given the source chunk bounds. When a configured control is loading,
                // the handler goes on the output plot instead.
                if (_Configurando)
                {
                    _pltReferencia.ConfiguracoesAlteradas += new pltSinal.ConfiguracoesAlteradasHandler(_PlotagemReferencia_ConfiguracoesAlteradas);
                    _pltReferencia.Resetar();
                    _pltReferencia.TrechoInicial = Referencia.PlotagemExperimento.TrechoInicial;
                    _pltReferencia.TrechoFinal = Referencia.PlotagemExperimento.TrechoFinal;
                }
                else if ( Carregando && _ControleBase.Configurado )
                {
                    _pltInterpolado.ConfiguracoesAlteradas += new pltSinal.ConfiguracoesAlteradasHandler(_PlotagemReferencia_ConfiguracoesAlteradas);
                }
            }
            ForcarCameraMoved = true;
        }

        /// <summary>
        /// Both child plots get the graphics control before the base class does.
        /// </summary>
        internal override void SetControleGrafico(ctrlXNAControl Controle)
        {
            _pltInterpolado.SetControleGrafico(Controle);
            _pltReferencia.SetControleGrafico(Controle);
            base.SetControleGrafico(Controle);
        }
      
        /// <summary>
        /// Copies PlotarEmLinha from whichever plot raised the event to the other one, so both draw
        /// in the same mode. Any other sender copies nothing. In every case a reset of this plot is
        /// queued on the form.
        /// </summary>
        void _PlotagemReferencia_ConfiguracoesAlteradas(object sender)
        {
            if ( _pltReferencia == sender)
            {
                _pltInterpolado.PlotarEmLinha = _pltReferencia.PlotarEmLinha;
            }
            else if ( _pltInterpolado == sender)
            {
                _pltReferencia.PlotarEmLinha = _pltInterpolado.PlotarEmLinha;
            }
            _ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(this));
        }
        #endregion

        #region Renderização

        /// <summary>
        /// The reference plot's device is reset only while configuring, which is also the only time
        /// it is drawn; the output plot is reset before the base whenever it exists.
        /// </summary>
        internal override void ResetDevice()
        {
            if (Configurando && _pltReferencia != null && _pltReferencia.PlotagemExperimento != null)
            {
                _pltReferencia.PlotagemExperimento.ResetDevice();
            }
            if ( _pltInterpolado != null )
            {
                _pltInterpolado.ResetDevice();
            }
            base.ResetDevice();
        }

        /// <summary>
        /// The base resizes first, then the reference plot only in configuration, and the output
        /// plot whenever it exists.
        /// </summary>
        internal override void Resize()
        {
            base.Resize();
            if (Configurando && _pltReferencia != null && _pltReferencia.PlotagemExperimento != null)
            {
                _pltReferencia.PlotagemExperimento.Resize();
            }
            if ( _pltInterpolado != null )
            {
                _pltInterpolado.Resize();
            }
        }

        protected override void Rendering(GraphicsDevice Device, byte Nivel)
        {
            // The reference is drawn only in configuration and only when it has chunk memory. The
            // output is drawn in configuration or when the calculation status is OK, and is hidden
            // under any other status.
            if (Configurando && _pltReferencia != null && _pltReferencia.TrechoMemoria != null)
            {
                _pltReferencia.Render(Device, Nivel);
            }
            if (_pltInterpolado != null)
            {
                if (Configurando || _ControleBase.Estatus == e_EstatusCalculo.OK )
                {
                    _pltInterpolado.Render(Device, Nivel);
                }
            }
        }
        
        /// <summary>
        /// The sprite pass draws exactly one plot: the reference in configuration, otherwise the
        /// output.
        /// </summary>
        internal override void Render(SpriteBatch spriteBatch, byte Nivel)
        {
            if ( Configurando )
            {
                if ( _pltReferencia != null && _pltReferencia.PlotagemExperimento != null )
                {
                    _pltReferencia.PlotagemExperimento.Render(spriteBatch, Nivel);
                }
            }
            else if (_pltInterpolado != null)
            {
                _pltInterpolado.Render(spriteBatch, Nivel);
            }
        }

        /// <summary>
        /// Camera moves go to the output plot whenever it exists and to the reference plot only
        /// while configuring.
        /// </summary>
        protected override void CameraMoving()
        {
            if (Configurando && _pltReferencia != null)
            {
                _pltReferencia.PlotagemExperimento.CameraMoved();
            }
            if ( _pltInterpolado != null )
            {
                _pltInterpolado.CameraMoved();
            }
        }

        protected override void Resetando()
        {
            if (_pltInterpolado != null && _pltInterpolado.PlotagemExperimento != null)
            {
                // In configuration the output plot first takes the reference plot's grid divisions
                // so both grids match, and the reference is reset; then the output is reset and
                // the camera update rerun.
                if (_pltReferencia != null && _pltReferencia.PlotagemExperimento != null && Configurando )
                {
                    _pltInterpolado.Grades.TempoDivisao = _pltReferencia.PlotagemExperimento.Grades.TempoDivisao;
                    _pltInterpolado.Grades.ValorDivisao = _pltReferencia.PlotagemExperimento.Grades.ValorDivisao;
                    _pltReferencia.PlotagemExperimento.Resetar();
                }
                _pltInterpolado.Resetar();
                CameraMoved();
            }
            // The reference is reset again here, so in configuration with an output plot present
            // it is reset twice.
            if (Configurando && _pltReferencia != null)
            {
                _pltReferencia.PlotagemExperimento.Resetar();
            }
        }
        #endregion

        #region Filtro
        /// <summary>
        /// Same as IniciarFiltro.
        /// </summary>
        public void IniciarCalculo(decimal Taxa)
        {
            IniciarFiltro(Taxa);
        }

        public void IniciarFiltro(decimal Taxa)
        {
            // The rate is stored before either branch, so a queued calculation later uses the
            // latest value.
            _TaxaReamostragem = Taxa;

            // While loading, the calculation runs at once; otherwise the control is queued on the
            // experiment form as an ICalculo.
            if (Carregando )
            {
                Calcular();
                return;
            }
            _ControleBase.FormularioExperimento.AdicionarCalcular(this._ControleBase as ICalculo);
        }

        public void Calcular()
        {
            // Nothing is computed when the reference has no chunks or when its first chunk is
            // already marked Calculado; only the first chunk is checked.
            if ( _pltReferencia == null || _pltReferencia.PlotagemExperimento == null || _pltReferencia.PlotagemExperimento.TrechoMemoria == null || _pltReferencia.PlotagemExperimento.TrechoMemoria.Count == 0 || _pltReferencia.PlotagemExperimento.TrechoMemoria[0].Calculado )
            {
                return;
            }

            try
            {
                // On the first run the output channel is created from the reference channel
                // through CopyTo, and the output plot's chunk list is bound to that channel's
                // Trechos. Later runs dispose and remove the existing chunks from the front until
                // the list is empty.
                if ( _pltInterpolado.CanalArquivo == null )
                {
                    _pltInterpolado.CanalArquivo = new CanaisArquivo();
                    _pltReferencia.CanalArquivo.CopyTo(_pltInterpolado.CanalArquivo);
                    _pltInterpolado.TrechoMemoria = _pltInterpolado.CanalArquivo.Trechos;
                }
                else
                {
                    while ( _pltInterpolado.TrechoMemoria.Count > 0 )
                    {
                        TrechoMemoria Trecho = _pltInterpolado.TrechoMemoria[0];
                        _pltInterpolado.TrechoMemoria.RemoveAt(0);
                        Trecho.Dispose();
                        Trecho = null;
                    }
                }
                // One output chunk is produced per reference chunk, in order, so chunk indexes
                // match between the two signals, even for chunks too short to interpolate.
                for (int x = 0; x < _pltReferencia.PlotagemExperimento.TrechoMemoria.Count; x++)
                {
                    _pltInterpolado.CanalArquivo.Trechos.Add(InterpolacaoLinear(_pltReferencia.PlotagemExperimento.TrechoMemoria[x]));
                }
                _pltInterpolado.CanalArquivo.Trechos.FinalizarCarregamento();

                _pltInterpolado.MarcacoesOriginais.Clear();
                // Only markings whose Tempo lies within the reference data's MenorX to MaiorX
                // range, ends included, are cloned onto the output.
                for ( int x = 0; x < _pltReferencia.MarcacoesOriginais.Count; x++)
                {
                    if (_pltReferencia.MarcacoesOriginais[x].Tempo >= _pltReferencia.TrechoMemoria.MenorX && _pltReferencia.MarcacoesOriginais[x].Tempo <= _pltReferencia.TrechoMemoria.MaiorX)
                    {
                        _pltInterpolado.MarcacoesOriginais.Add(_pltReferencia.MarcacoesOriginais[x].Clone());
                    }
                }

                // The output takes the reference's visible chunk range, and then the plot is reset
                // with the new data.
                _pltInterpolado.TrechoInicial = _pltReferencia.TrechoInicial;
                _pltInterpolado.TrechoFinal = _pltReferencia.TrechoFinal;

                Resetar();

            }
            catch
            {
                // A failed run leaves the output empty rather than half-built.
                if ( _pltInterpolado != null && _pltInterpolado.TrechoMemoria != null )
                {
                    while ( _pltInterpolado.TrechoMemoria.Count > 0 )
                    {
                        TrechoMemoria Trecho = _pltInterpolado.TrechoMemoria[0];
                        _pltInterpolado.TrechoMemoria.RemoveAt(0);
                        Trecho.Dispose();
                    }
                }
            }
        }

        /// <summary>
        /// Resamples one chunk onto evenly spaced times and returns a new TrechoMemoria; a chunk
        /// with zero or one point yields an empty chunk.
        /// </summary>
        private TrechoMemoria InterpolacaoLinear(TrechoMemoria Trecho)
        {
            if (Trecho.TotalPontos <= 1)
            {
                return new TrechoMemoria();
            }
            // The spacing is 1000 / rate, truncated to three decimals. A rate of 3 gives 333.3333;
            // times 1000 that is 333333.3, cast to 333333, then divided back to 333.333.
            float Intervalo = 1000 / (float)_TaxaReamostragem;
            Intervalo = Convert.ToSingle((int)(Intervalo * 1000)) / 1000;
            TrechoMemoria TrechoInterpolado = null;

            float[] PontosBase = new float[2];
            float[] PontosEixoY = new float[2];

            List<float> PontosDesenhar = new List<float>();
            float TempoDeslocamento = 0;
            int UltimoValor = 0;

            PontosBase[0] = Trecho.TempoInicial;
            PontosBase[1] = Trecho.RetornaPonto(1).Position.X;
            // The first grid time is aligned to a multiple of Intervalo. If TempoInicial already
            // is one it is used as is; otherwise the remainder is subtracted and the result is
            // rounded to a whole number. With TempoInicial 10.5 and Intervalo 4, the remainder 2.5
            // gives 8, so the first grid time can come before the first sample. C# % keeps the
            // dividend's sign, so -10.5 gives -8, which is negative and moves up one interval to
            // -4.
            TempoDeslocamento = (PontosBase[0] % Intervalo);
            if (TempoDeslocamento == 0)
            {
                TempoDeslocamento = PontosBase[0];
            }
            else
            {
                TempoDeslocamento = (float)Math.Round((double)(PontosBase[0] - TempoDeslocamento));
                if (TempoDeslocamento < 0)
                {
                    TempoDeslocamento += Intervalo;
                }
            }
            // Grid times run from the start up to and including TempoFinal. The new chunk is sized
            // to their count and starts at the first of them.
            while (TempoDeslocamento <= Trecho.TempoFinal)
            {
                PontosDesenhar.Add(TempoDeslocamento);
                TempoDeslocamento += Intervalo;
            }
            TrechoInterpolado = new TrechoMemoria((long)PontosDesenhar.Count, false);
            TrechoInterpolado.Interval = Intervalo;
            TrechoInterpolado.TempoInicial = PontosDesenhar[0];
            // Each pair of neighbouring samples forms a segment. Grid times from UltimoValor up to
            // the segment's end time get y0 + slope * (t - x0). UltimoValor keeps the index of the
            // first grid time past the previous segment, so each grid time is written at most
            // once.
            for( int x = 1; x < Trecho.TotalPontos; x++)
            {
                PontosBase[0] = Trecho.RetornaPonto(x - 1).Position.X;
                PontosBase[1] = Trecho.RetornaPonto(x).Position.X;
                PontosEixoY[0] = Trecho.RetornaPonto(x - 1).Position.Y;
                PontosEixoY[1] = Trecho.RetornaPonto(x).Position.Y;

                for (int y = UltimoValor; y < PontosDesenhar.Count; y++)
                {
                    UltimoValor = y;
                    if (PontosDesenhar[y] > PontosDesenhar[PontosDesenhar.Count - 1] || PontosDesenhar[y] > PontosBase[1])
                    {
                        break;
                    }
                    // Example: samples (0,0) and (10,5) with Intervalo 4 give grid times 0, 4 and
                    // 8. The slope is 0.5, so t=4 gets 0 + 0.5 * 4 = 2.
                    float Coeficiente = (PontosEixoY[1] - PontosEixoY[0]) / (PontosBase[1] - PontosBase[0]);
                    float b = PontosEixoY[0] + Coeficiente * (PontosDesenhar[y] - PontosBase[0]);
                    TrechoInterpolado.Add(PontosDesenhar[y], b);
                }
                // The segment walk stops as soon as every grid time has a value.
                if (TrechoInterpolado.TotalPontos == PontosDesenhar.Count)
                {
                    break;
                }
            }
            PontosDesenhar.Clear();
            PontosDesenhar = null;
            PontosBase = null;
            PontosEixoY = null;
            return TrechoInterpolado;
        }
        #endregion

        #region Modificadores
        /// <summary>
        /// Camera positioning goes to the reference plot in configuration, otherwise to the output
        /// plot.
        /// </summary>
        public void PosicionarCamera(uint IndexPonto)
        {
            if (Configurando)
            {
                _pltReferencia.PosicionarCamera(IndexPonto);
            }
            else
            {
                _pltInterpolado.PosicionarCamera(IndexPonto);
            }
        }
        
        public uint RetornarIndexCamera()
        {
            // Any exception while finding the nearest point makes this return index 0.
            try
            {
                if ( Configurando )
                {
                    return _pltReferencia.RetornarIndexPontoMaisProximoCamera();
                }
                return _pltInterpolado.RetornarIndexPontoMaisProximoCamera();
            }
            catch
            {
                return 0;
            }
        }
        #endregion

        #region Modificadores
        /// <summary>
        /// Reports the point count of the plot active for the mode, or 0 when that plot or its
        /// chunk memory is missing.
        /// </summary>
        public void AtualizarTotalPontos()
        {
            if ( Configurando )
            {
                if (_pltReferencia != null && _pltReferencia.TrechoMemoria != null)
                {
                    ControleBase.InvokeTotalDePontos(_pltReferencia.TrechoMemoria.TotalPontos);
                }
                else
                {
                    ControleBase.InvokeTotalDePontos(0);
                }
            }
            else
            {
                if (_pltInterpolado != null && _pltInterpolado.TrechoMemoria != null)
                {
                    ControleBase.InvokeTotalDePontos(_pltInterpolado.TrechoMemoria.TotalPontos);
                }
                else
                {
                    ControleBase.InvokeTotalDePontos(0);
                }
            }
        }
        #endregion
        
        #region Destructor
        internal override void Dispose()
        {
            // Each plot's chunk memory reference is cleared before the plot is disposed. Both
            // fields end null, and the base is disposed last.
            if (_pltReferencia != null)
            {
                _pltReferencia.TrechoMemoria = null;
                _pltReferencia.Dispose();
            }
            _pltReferencia = null;
            if (_pltInterpolado != null)
            {
                _pltInterpolado.TrechoMemoria = null;
                _pltInterpolado.Dispose();
            }
            _pltInterpolado = null;

            base.Dispose();
        }
        #endregion

        #region IPlotagemExperimento Members
        /// <summary>
        /// Callers see the output plot as this experiment's plot; assigning just replaces the
        /// field.
        /// </summary>
        public pltSinal PlotagemExperimento
        {
            get
            {
                return _pltInterpolado;
            }
            set
            {
                _pltInterpolado = value;
            }
        }

        /// <summary>
        /// Grid multipliers and the time and value conversions below come from the output plot and
        /// return 0 when it is null.
        /// </summary>
        public float MultiplicadorDivisaoHorizontal()
        {
            if (_pltInterpolado != null)
            {
                return _pltInterpolado.PlotagemExperimento.Grades.MultiplicadorDivisaoHorizontalWorld;
            }

            return 0;
        }

        public float MultiplicadorDivisaoVertical()
        {
            if (_pltInterpolado != null)
            {
                return _pltInterpolado.PlotagemExperimento.Grades.MultiplicadorDivisaoVerticalWorld;
            }
            return 0;
        }

        public float RetornarTempo(float PosicaoNaTela)
        {
            if (_pltInterpolado != null)
            {
                return _pltInterpolado.PlotagemExperimento.RetornarTempo(PosicaoNaTela);
            }
            return 0;
        }

        public float RetornarPosicaoWorld(float Tempo)
        {
            if (_pltInterpolado != null && _pltInterpolado.PlotagemExperimento.TrechoMemoria != null)
            {
                return _pltInterpolado.PlotagemExperimento.RetornarPosicaoWorldX(Tempo);
            }
            return 0;
        }
        
        public float CalcularValor(float Tempo  )
        {
            if (_pltInterpolado != null && _pltInterpolado.TrechoMemoria != null)
            {
                return _pltInterpolado.TrechoMemoria.CalcularValor(Tempo);
            }
            return 0;
        }

        /// <summary>
        /// Checks only the plot active for the mode; returns false when that plot is null.
        /// </summary>
        public bool MouseDentroAreaUtil()
        {
            if (Configurando && _pltReferencia != null )
            {
                return _pltReferencia.MouseDentroAreaUtil();
            }
            if (!Configurando && _pltInterpolado != null)
            {
                return _pltInterpolado.MouseDentroAreaUtil();
            }
            return false;
        }

        public float RetornarValor(float PosicaoWorld)
        {
            if (_pltInterpolado != null)
            {
                return _pltInterpolado.PlotagemExperimento.RetornarValor(PosicaoWorld);
            }
            return 0;
        }

        public float RetornarValorWorld(float Valor)
        {
            if (_pltInterpolado != null)
            {
                return _pltInterpolado.PlotagemExperimento.RetornarValorWorld(Valor);
            }
            return 0;
        }
        #endregion
       
        #region IEventosMouse Members

        /// <summary>
        /// Each mouse handler forwards the event to the plot active for the mode. When that plot
        /// handles it, the handler takes over its cursor and returns true; otherwise it returns
        /// false.
        /// </summary>
        public bool MouseDown(object sender, MouseEventArgs e)
        {
            if (Configurando && _pltReferencia != null)
            {
                if( _pltReferencia.PlotagemExperimento.MouseDown(sender, e))
                {
                    _Cursor = _pltReferencia.PlotagemExperimento.Cursor;
                    return true;
                }
            }
            else if (!Configurando && _pltInterpolado != null)
            {
                if( _pltInterpolado.MouseDown(sender, e))
                {
                    _Cursor = _pltInterpolado.Cursor;
                    return true;
                }
            }
            return false;
        }

        public bool MouseUp(object sender, MouseEventArgs e)
        {
            if (Configurando && _pltReferencia != null)
            {
                if (_pltReferencia.PlotagemExperimento.MouseUp(sender, e))
                {
                    _Cursor = _pltReferencia.PlotagemExperimento.Cursor;
                    return true;
                }
            }
            else if (!Configurando && _pltInterpolado != null)
            {
                if( _pltInterpolado.MouseUp(sender,e))
                {
                    _Cursor = _pltInterpolado.Cursor;
                    return true;
                }
            }
            return false;
        }

        public bool MouseMove(object sender, MouseEventArgs e)
        {
            if (Configurando && _pltReferencia != null)
            {
                if (_pltReferencia.PlotagemExperimento.MouseMove(sender, e))
                {
                    _Cursor = _pltReferencia.PlotagemExperimento.Cursor;
                    return true;
                }
            }
            else if (!Configurando && _pltInterpolado != null)
            {
                if (_pltInterpolado.MouseMove(sender, e))
                {
                    // A handled move in normal mode also copies the output plot's forced camera
                    // update flag up to this object.
                    ForcarCameraMoved = _pltInterpolado.ForcarCameraMoved;
                    _Cursor = _pltInterpolado.Cursor;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Shake events are forwarded without changing the cursor.
        /// </summary>
        public bool MouseShaked(object sender)
        {
            if (Configurando && _pltReferencia != null)
            {
                return _pltReferencia.PlotagemExperimento.MouseShaked(sender);
            }
            if ( !Configurando && _pltInterpolado != null )
            {
                return _pltInterpolado.MouseShaked(sender);
            }
            return false;
        }

        public bool MouseWheel(object sender, MouseEventArgs e)
        {
            if (Configurando && _pltReferencia != null)
            {
                if( _pltReferencia.PlotagemExperimento.MouseWheel(sender, e))
                {
                    _Cursor = _pltReferencia.PlotagemExperimento.Cursor;
                    return true;
                }
            }
            else if (!Configurando && _pltInterpolado != null)
            {
                if ( _pltInterpolado.MouseWheel(sender, e))
                {
                    _Cursor = _pltInterpolado.Cursor;
                    return true;
                }
            }
            return false;
        }
        #endregion
    }
}
