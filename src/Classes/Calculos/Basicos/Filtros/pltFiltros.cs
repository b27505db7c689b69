/*
 * Filters a reference signal plot and manages the plots that show the result. Three pltSinal
 * objects share this object's ViewPort: _pltReferencia holds the input copied by SetReferencia,
 * _pltFiltrado holds the output built by Calcular, and _pltRemovido holds the leading points cut
 * off before a transient range. IniciarFiltro stores the filter type and frequencies and then runs
 * Calcular, either at once or queued on the experiment form; Calcular ends with Resetar. While
 * Configurando is true, the reference, the removed part and the transient range are drawn and
 * receive mouse input. Otherwise only the filtered plot does. SetarRemoverFaixaTransiente creates
 * the vertical range whose time marks where filtering starts.
 */
using System;
using System.Collections.Generic;
using NationalInstruments.Analysis.Dsp.Filters;
using System.Drawing.Design;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using CALTETEC.Classes.AbrirArquivos.Memoria;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Controles.Grafico;
using CALTETEC.Classes.Plotagem;
using CALTETEC.Constantes;
using CALTETEC.Interfaces;
using CALTETEC.Classes.Calculos.Basicos.Faixa;
using static CALTETEC.Constantes.Enumeracoes;

namespace CALTETEC.Classes.Calculos.Basicos.Filtros {
  #region Classe de Plotagem

  /// <summary>
  /// Plot object for a filter calculation. Its IPlotagemExperimento members answer from the
  /// filtered plot, which lets later calculations use it as their own reference.
  /// </summary>
  internal class pltFiltros : ClasseBase, IPlotagemExperimento, IEventosMouse {
    /// <summary>
    /// _pltReferencia is the input signal, _pltFiltrado is the output of Calcular, and _pltRemovido
    /// is the part before the transient cut, filtered separately.
    /// </summary>
    public pltSinal _pltReferencia, _pltFiltrado, _pltRemovido;
    /// <summary>
    /// Filter type and cutoff values set by IniciarFiltro. For e_Filtros.media, _Frequencia1 is the
    /// window length in points, not a frequency.
    /// </summary>
    private e_Filtros _Filtro;
    private double _Frequencia1, _Frequencia2;
    /// <summary>
    /// Vertical range whose TempoI marks the start of the kept signal. It is null when no transient
    /// cut is requested, and Calcular then keeps every point.
    /// </summary>
    public pltFaixa _FaixaCorteTransiente;

    /// <summary>
    /// Creates the three child plots. Each one is bound to this object's ViewPort, so all three pan
    /// and zoom together.
    /// </summary>
    public pltFiltros(clTreeNode ControleBase)
      : base(ControleBase, true) {
      _pltFiltrado = new pltSinal(ControleBase);
      // Sets the default trace colour; the Configurando setter switches this plot between red and
      // black.
      _pltFiltrado.PlotagemExperimento.CorTracado = Color.Black;
      _pltFiltrado.UsarViewPortExterno = true;
      // ViewPortExterno is assigned while Carregando is true. The flag is cleared again straight
      // after.
      _pltFiltrado.Carregando = true;
      _pltFiltrado.ViewPortExterno = ViewPort;
      _pltFiltrado.Carregando = false;

      _pltReferencia = new pltSinal(ControleBase);
      _pltReferencia.PlotagemExperimento.CorTracado = Color.Black;
      _pltReferencia.UsarViewPortExterno = true;
      _pltReferencia.Carregando = true;
      _pltReferencia.ViewPortExterno = ViewPort;
      _pltReferencia.Carregando = false;

      _pltRemovido = new pltSinal(ControleBase);
      // The removed part is drawn in gold so it stands apart from the black reference and the red
      // filtered trace shown during configuration.
      _pltRemovido.PlotagemExperimento.CorTracado = Color.Gold;
      _pltRemovido.UsarViewPortExterno = true;
      _pltRemovido.Carregando = true;
      _pltRemovido.ViewPortExterno = ViewPort;
      _pltRemovido.Carregando = false;

      _FaixaCorteTransiente = null;
    }

    #region Propriedades da Classe de Plotagem Quando Configurando

    /// <summary>
    /// The getter comes from the base, but the setter writes the _Configurando field directly. It
    /// switches the filtered plot between configuration view (red, no sprites) and result view
    /// (black, sprites).
    /// </summary>
    public override bool Configurando {
      get {
        return base.Configurando;
      }
      set {
        _Configurando = value;

        // Entering configuration removes the filtered plot's handler, so only the reference plot,
        // subscribed in SetReferencia, pushes display changes.
        if (value) {
          _pltFiltrado.ConfiguracoesAlteradas -= new pltSinal.ConfiguracoesAlteradasHandler(_PlotagemReferencia_ConfiguracoesAlteradas);
          _pltFiltrado.PlotagemExperimento.CorTracado = Color.Red;
          _pltFiltrado.CameraMovedApenasTrecho = true;
          _pltFiltrado.PlotarSprites = false;
        } else {
          // Leaving configuration moves the subscription from the reference plot to the filtered
          // plot.
          if (_pltReferencia != null)
            _pltReferencia.ConfiguracoesAlteradas -= new pltSinal.ConfiguracoesAlteradasHandler(_PlotagemReferencia_ConfiguracoesAlteradas);

          _pltFiltrado.PlotagemExperimento.CorTracado = Color.Black;
          _pltFiltrado.CameraMovedApenasTrecho = false;
          _pltFiltrado.PlotarSprites = true;
          // Sprites were hidden during configuration, so their positions are refreshed before they
          // are shown again.
          _pltFiltrado.AtualizarPosicaoSprites();
          _pltFiltrado.ConfiguracoesAlteradas += new pltSinal.ConfiguracoesAlteradasHandler(_PlotagemReferencia_ConfiguracoesAlteradas);
        }
      }
    }

    /// <summary>
    /// Camera limits are kept on the filtered plot, because that is the plot shown outside
    /// configuration.
    /// </summary>
    public override Camera.s_LimitesCameras LimiteCamera {
      get {
        return _pltFiltrado.LimiteCamera;
      }
      set {
        _pltFiltrado.LimiteCamera = value;
      }
    }

    public double Frequencia1 {
      get { return _Frequencia1; }
    }

    public double Frequencia2 {
      get { return _Frequencia2; }
    }
    #endregion

    /// <summary>
    /// Registers this object for every mouse event with the event manager. The base registration
    /// also runs only when a manager exists.
    /// </summary>
    internal override void VincularEventosMouse() {
      if (_GerenciaEventos != null) {
        _GerenciaEventos.AdicionarMouseDown(this);
        _GerenciaEventos.AdicionarMouseUP(this);
        _GerenciaEventos.AdicionarMouseMove(this);
        _GerenciaEventos.AdicionarMouseShaked(this);
        _GerenciaEventos.AdicionarMouseWheel(this);

        base.VincularEventosMouse();
      }
    }

    /// <summary>
    /// Copies the source plot's data into _pltReferencia. A null source turns plotting off for the
    /// control and changes nothing else.
    /// </summary>
    public void SetReferencia(IPlotagemExperimento Referencia) {
      if (Referencia == null) {
        _ControleBase.Plotar = false;
        return;
      } else
        _ControleBase.Plotar = true;

      // TrechoMemoria and CanalArquivo are assigned from the source, not copied. The reference
      // plot therefore reads the source's segments directly.
      _pltReferencia.TrechoMemoria = Referencia.PlotagemExperimento.TrechoMemoria;
      _pltReferencia.CanalArquivo = Referencia.PlotagemExperimento.CanalArquivo;
      Referencia.PlotagemExperimento.CanalArquivo.CopyTo(_pltReferencia.CanalArquivo);
      // Reports the new point count before the marks are copied.
      AtualizarTotalPontos();

      // Marks are cloned one by one, so later edits on this plot leave the source's marks
      // unchanged.
      _pltReferencia.MarcacoesOriginais.Clear();
      for (int i = 0; i < Referencia.PlotagemExperimento.MarcacoesOriginais.Count; i++)
        _pltReferencia.MarcacoesOriginais.Add(Referencia.PlotagemExperimento.MarcacoesOriginais[i].Clone());

      // Camera and grid are set up only during configuration. An already configured control keeps
      // the reference plot's camera position; a new one starts where the source plot's camera is.
      if (_Configurando) {
        if (_ControleBase.Configurado)
          ViewPort._Camera.PosicionarCamera(_pltReferencia.PlotagemExperimento.ViewPort._Camera.Position.X, _pltReferencia.PlotagemExperimento.ViewPort._Camera.Position.Y);
        else
          ViewPort._Camera.PosicionarCamera(Referencia.PlotagemExperimento.ViewPort._Camera.Position.X, Referencia.PlotagemExperimento.ViewPort._Camera.Position.Y);

        _pltReferencia.Grades.TempoDivisao = Referencia.PlotagemExperimento.Grades.TempoDivisao;
        _pltReferencia.Grades.ValorDivisao = Referencia.PlotagemExperimento.Grades.ValorDivisao;
        _pltReferencia.ConfiguracoesAlteradas += new pltSinal.ConfiguracoesAlteradasHandler(_PlotagemReferencia_ConfiguracoesAlteradas);
        // TrechoInicial and TrechoFinal are copied after Resetar, so the reset does not overwrite
        // them.
        _pltReferencia.Resetar();

        _pltReferencia.TrechoInicial = Referencia.PlotagemExperimento.TrechoInicial;
        _pltReferencia.TrechoFinal = Referencia.PlotagemExperimento.TrechoFinal;
      } else if (Carregando && _ControleBase.Configurado)
        _pltFiltrado.ConfiguracoesAlteradas += new pltSinal.ConfiguracoesAlteradasHandler(_PlotagemReferencia_ConfiguracoesAlteradas);

      // Sets ForcarCameraMoved after the reference is updated.
      ForcarCameraMoved = true;
    }

    /// <summary>
    /// Passes the graphics control to every child plot and to the transient range, if present, so
    /// they all draw on the same device.
    /// </summary>
    internal override void SetControleGrafico(ctrlXNAControl Controle) {
      _pltFiltrado.SetControleGrafico(Controle);
      _pltReferencia.SetControleGrafico(Controle);
      _pltRemovido.SetControleGrafico(Controle);

      base.SetControleGrafico(Controle);

      if (_FaixaCorteTransiente != null)
        _FaixaCorteTransiente.SetControleGrafico(Controle);
    }

    /// <summary>
    /// Rebuilds the transient range from scratch. Any existing range is disposed first, and a new
    /// one is created only when Setar is true.
    /// </summary>
    public void SetarRemoverFaixaTransiente(Boolean Setar) {
      // Faixa de Corte Transiente
      if (_FaixaCorteTransiente != null)
        _FaixaCorteTransiente.Dispose();

      _FaixaCorteTransiente = null;
      if (Setar) {
        // The range starts with status Setado and is given this object as its reference. Its time
        // and value conversions therefore go through the IPlotagemExperimento methods below.
        clFaixa.s_Faixa _Faixa = new clFaixa.s_Faixa();
        _Faixa.Estatus = e_EstatusCalculoFaixa.Setado;
        _FaixaCorteTransiente = new pltFaixa(_ControleBase);
        _FaixaCorteTransiente.Carregando = Carregando;

        _FaixaCorteTransiente.SetFaixas(_Faixa);
        _FaixaCorteTransiente.SetReferencia(this);
        _FaixaCorteTransiente.FaixaUnica.Formato = e_FormatoCalculoFaixa.Vertical;

        _FaixaCorteTransiente.UsarViewPortExterno = true;
        _FaixaCorteTransiente.ViewPortExterno = ViewPort;

        _FaixaCorteTransiente.SetControleGrafico(ControleGrafico);
        int j, p;
        // Places both range edges on the start time of the first non-empty filtered segment. The
        // reference is used only when the filtered plot has no segments at all. If the filtered
        // plot has segments but all are empty, the times are left unset.
        if (_pltFiltrado != null && _pltFiltrado.TrechoMemoria != null && _pltFiltrado.TrechoMemoria.Count > 0) {
          for (j = 0; j < _pltFiltrado.TrechoMemoria.Count; j++)
            if (_pltFiltrado.TrechoMemoria[j].TotalPontos > 0) {
              _FaixaCorteTransiente.FaixaUnica.TempoI = _FaixaCorteTransiente.FaixaUnica.TempoF = _pltFiltrado.TrechoMemoria[j].TempoInicial;
              break;
            }
        } else if (_pltReferencia != null && _pltReferencia.TrechoMemoria != null && _pltReferencia.TrechoMemoria.Count > 0)
          for (p = 0; p < _pltReferencia.TrechoMemoria.Count; p++)
            if (_pltReferencia.TrechoMemoria[p].TotalPontos > 0) {
              _FaixaCorteTransiente.FaixaUnica.TempoI = _FaixaCorteTransiente.FaixaUnica.TempoF = _pltReferencia.TrechoMemoria[p].TempoInicial;
              break;
            }

        _FaixaCorteTransiente.CameraMoved();
        // Moving the range later triggers _FaixaCorteTransiente_FaixaSetada, which queues a
        // recalculation.
        _FaixaCorteTransiente.FaixaSetada += new pltFaixa.FaixaSelecionadaHandler(_FaixaCorteTransiente_FaixaSetada);

        // Carregando was copied from this object at creation; it is cleared once the range is
        // fully set up.
        _FaixaCorteTransiente.Carregando = false;
      }
    }

    /// <summary>
    /// Queues the owning control (as ICalculo) for recalculation, so Calcular reruns with the new
    /// TempoI.
    /// </summary>
    void _FaixaCorteTransiente_FaixaSetada(Object sender) {
      _ControleBase.FormularioExperimento.AdicionarCalcular((ICalculo)_ControleBase);
    }

    /// <summary>
    /// Enables the "remove transient" checkbox only when the filtered plot has segments. Otherwise
    /// it unchecks and disables the box. Nothing happens when the control has no settings panel.
    /// </summary>
    private void VerificarSePodeCriarAFaixaCorte() {
      if (_ControleBase._Configuracoes != null)
        if (_pltFiltrado == null || _pltFiltrado.PlotagemExperimento == null || _pltFiltrado.PlotagemExperimento.TrechoMemoria.Count == 0) {
          ((ctrlFiltros)_ControleBase._Configuracoes).chbRemoverTransiente.Enabled = false;
          ((ctrlFiltros)_ControleBase._Configuracoes).chbRemoverTransiente.Checked = false;
        } else
          ((ctrlFiltros)_ControleBase._Configuracoes).chbRemoverTransiente.Enabled = true;
    }

    /// <summary>
    /// Keeps line mode (PlotarEmLinha) the same on all three plots. Whichever plot raised the event
    /// is copied to the other; the removed plot then copies the reference. A plot reset is queued
    /// on the experiment form afterwards.
    /// </summary>
    void _PlotagemReferencia_ConfiguracoesAlteradas(object sender) {
      if (_pltReferencia == sender)
        _pltFiltrado.PlotarEmLinha = _pltReferencia.PlotarEmLinha;
      else if (_pltFiltrado == sender)
        _pltReferencia.PlotarEmLinha = _pltFiltrado.PlotarEmLinha;

      _pltRemovido.PlotarEmLinha = _pltReferencia.PlotarEmLinha;

      _ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new CALTETEC.Formularios.Experimento.frmExperimento.clResetar(this));
    }

    /// <summary>
    /// The reference, removed plot and range exist on the device only in configuration. The removed
    /// plot is reset only when a range exists. The filtered plot is always reset, and the base
    /// last.
    /// </summary>
    internal override void ResetDevice() {
      if (_Configurando) {
        if (_pltReferencia != null && _pltReferencia.PlotagemExperimento != null)
          _pltReferencia.PlotagemExperimento.ResetDevice();

        if (_pltRemovido != null && _pltRemovido.PlotagemExperimento != null && _FaixaCorteTransiente != null)
          _pltRemovido.PlotagemExperimento.ResetDevice();

        if (_FaixaCorteTransiente != null)
          _FaixaCorteTransiente.ResetDevice();
      }

      if (_pltFiltrado != null)
        _pltFiltrado.ResetDevice();

      base.ResetDevice();
    }

    /// <summary>
    /// Unlike ResetDevice, the base resizes first. The child plots then follow the same
    /// configuration rules.
    /// </summary>
    internal override void Resize() {
      base.Resize();
      if (_Configurando) {
        if (_pltReferencia != null && _pltReferencia.PlotagemExperimento != null)
          _pltReferencia.PlotagemExperimento.Resize();

        if (_FaixaCorteTransiente != null)
          _FaixaCorteTransiente.Resize();

        if (_pltRemovido != null && _pltRemovido.PlotagemExperimento != null && _FaixaCorteTransiente != null)
          _pltRemovido.PlotagemExperimento.Resize();
      }
      if (_pltFiltrado != null)
        _pltFiltrado.Resize();
    }

    /// <summary>
    /// During configuration the range, the reference and then the removed part are drawn, in that
    /// order. The removed part is drawn only when a range exists and it has segments. The filtered
    /// plot is drawn while configuring, or once the calculation status is OK.
    /// </summary>
    protected override void Rendering(GraphicsDevice Device, Byte Nivel) {
      if (_Configurando) {
        if (_FaixaCorteTransiente != null)
          _FaixaCorteTransiente.Render(Device, Nivel);

        if (_pltReferencia != null && _pltReferencia.TrechoMemoria != null)
          _pltReferencia.Render(Device, Nivel);

        if (_FaixaCorteTransiente != null && _pltRemovido != null && _pltRemovido.TrechoMemoria != null && _pltRemovido.TrechoMemoria.Count > 0)
          _pltRemovido.Render(Device, Nivel);
      }

      if (_pltFiltrado != null && _pltFiltrado.TrechoMemoria != null && _pltFiltrado.TrechoMemoria.Count > 0)
        if (_Configurando || _ControleBase.Estatus == e_EstatusCalculo.OK)
          _pltFiltrado.Render(Device, Nivel);
    }

    /// <summary>
    /// Sprite pass: during configuration the reference and range sprites are drawn, but not the
    /// filtered plot's, since PlotarSprites is off then. Outside configuration only the filtered
    /// sprites are drawn.
    /// </summary>
    internal override void Render(SpriteBatch spriteBatch, Byte Nivel) {
      if (_Configurando) {
        if (_pltReferencia != null && _pltReferencia.PlotagemExperimento != null)
          _pltReferencia.PlotagemExperimento.Render(spriteBatch, Nivel);

        if (_FaixaCorteTransiente != null)
          _FaixaCorteTransiente.Render(spriteBatch, Nivel);
      } else if (_pltFiltrado != null)
        _pltFiltrado.Render(spriteBatch, Nivel);
    }

    /// <summary>
    /// Passes camera movement to every plot that is visible in the current mode. The removed part
    /// is updated only when it has data and a range exists.
    /// </summary>
    protected override void CameraMoving() {
      if (_Configurando && _pltReferencia != null)
        _pltReferencia.PlotagemExperimento.CameraMoved();

      if (_pltFiltrado != null)
        _pltFiltrado.CameraMoved();

      if (_Configurando) {
        if (_FaixaCorteTransiente != null)
          _FaixaCorteTransiente.CameraMoved();

        if (_pltRemovido != null && _pltRemovido.PlotagemExperimento != null && _FaixaCorteTransiente != null && _pltRemovido.TrechoMemoria.Count > 0)
          _pltRemovido.CameraMoved();
      }
    }

    /// <summary>
    /// Resets the plots. During configuration the filtered plot first takes the reference's grid
    /// divisions. The removed part is then reset on the filtered plot's grid with camera adjustment
    /// and first-point positioning turned off, so it follows the filtered plot's view instead of
    /// moving it.
    /// </summary>
    protected override void Resetando() {
      if (_pltFiltrado != null && _pltFiltrado.PlotagemExperimento != null) {
        if (_pltReferencia != null && _pltReferencia.PlotagemExperimento != null && _Configurando) {
          _pltFiltrado.Grades.TempoDivisao = _pltReferencia.PlotagemExperimento.Grades.TempoDivisao;
          _pltFiltrado.Grades.ValorDivisao = _pltReferencia.PlotagemExperimento.Grades.ValorDivisao;

          // When both plots exist during configuration, the reference is reset here and again at
          // the next step.
          _pltReferencia.PlotagemExperimento.Resetar();
        }

        _pltFiltrado._AjustarLimiteCameraNoReset = true;
        _pltFiltrado.Resetar();
      }

      if (_Configurando && _pltReferencia != null)
        _pltReferencia.PlotagemExperimento.Resetar();

      if (_FaixaCorteTransiente != null && _pltRemovido.TrechoMemoria != null && _pltRemovido.TrechoMemoria.Count > 0) {
        _FaixaCorteTransiente.Resetar();
        _pltRemovido._AjustarLimiteCameraNoReset = false;
        _pltRemovido._PosicionarPrimeiroPonto = false;
        _pltRemovido.Grades.TempoDivisao = _pltFiltrado.Grades.TempoDivisao;
        _pltRemovido.Grades.ValorDivisao = _pltFiltrado.Grades.ValorDivisao;
        _pltRemovido.Resetar();
      }
    }

    /// <summary>
    /// Overload for interactive use: the calculation is queued rather than run at once.
    /// </summary>
    public void IniciarFiltro(e_Filtros Filtro, double Frequencia1, double Frequencia2) {
      IniciarFiltro(Filtro, Frequencia1, Frequencia2, false);
    }

    /// <summary>
    /// Stores the filter settings. During loading Calcular runs at once on this thread; otherwise
    /// it is queued as a synchronous action on the experiment form.
    /// </summary>
    public void IniciarFiltro(e_Filtros Filtro, double Frequencia1, double Frequencia2, bool Carregando) {
      _Filtro = Filtro;
      _Frequencia1 = Frequencia1;
      _Frequencia2 = Frequencia2;

      if (Carregando)
        Calcular();
      else
        _ControleBase.FormularioExperimento.AdicionarAcaoSincrona(new CALTETEC.Formularios.Experimento.frmExperimento.UsoGeralHandler(Calcular));
    }

    /// <summary>
    /// Builds the filtered plot from the reference. It returns without change when there is no
    /// reference data or when the reference's first segment is flagged Calculado.
    /// </summary>
    public void Calcular() {
      if (_pltReferencia == null || _pltReferencia.PlotagemExperimento == null || _pltReferencia.PlotagemExperimento.TrechoMemoria == null ||
          _pltReferencia.PlotagemExperimento.TrechoMemoria.Count == 0 || _pltReferencia.PlotagemExperimento.TrechoMemoria[0].Calculado)
        return;

      int NPonto = 0, NPontosRemovidos = 0, h = 0, TotalNPontosRemovidos = 0;
      // ChecaCorte stays true only until the first point at or after TempoI is found. From then
      // on, every later point and segment is kept whole.
      bool ChecaCorte = _FaixaCorteTransiente != null;
      try {
        // Any exception from here on clears both output plots in the catch block.
        LimparPlotagens();

        IFilter _Filtrar = null;
        // Interval is taken as milliseconds. For example, an Interval of 0.5 gives 1 / 0.0005 =
        // 2000 Hz as the sampling rate.
        double FrequenciaAmost = 1f / (_pltReferencia.PlotagemExperimento.TrechoMemoria[0].Interval / 1000.0f);

        // Third-order Butterworth filters. Low and high pass use only _Frequencia1, while band
        // pass and band stop use _Frequencia1 to _Frequencia2. Moving average (media) leaves
        // _Filtrar null.
        switch (_Filtro) {
          case e_Filtros.passabaixa:
            _Filtrar = new ButterworthLowpassFilter(3, FrequenciaAmost, _Frequencia1);
            break;

          case e_Filtros.passaalta:
            _Filtrar = new ButterworthHighpassFilter(3, FrequenciaAmost, _Frequencia1);
            break;

          case e_Filtros.passafaixa:
            _Filtrar = new ButterworthBandpassFilter(3, FrequenciaAmost, _Frequencia1, _Frequencia2);
            break;

          case e_Filtros.cortafaixa:
            _Filtrar = new ButterworthBandstopFilter(3, FrequenciaAmost, _Frequencia1, _Frequencia2);
            break;
        }

        // Any other filter type returns here with both outputs already cleared, and
        // VerificarSePodeCriarAFaixaCorte is skipped.
        if (_Filtrar == null && _Filtro != e_Filtros.media)
          return;

        double[] SinalBruto = null;
        VertexPositionColor[] T;
        TrechoMemoria Trechopltfiltrado = null;
        pltSinal ReferAux = null;

        if (_Filtro != e_Filtros.media) {
          for (int i = 0; i < _pltReferencia.PlotagemExperimento.TrechoMemoria.Count; i++) {
            ReferAux = _pltReferencia.PlotagemExperimento;
            NPonto = (int)ReferAux.TrechoMemoria[i].TotalPontos;
            NPontosRemovidos = 0;
            TotalNPontosRemovidos = 0;
            h = 0;

            // Scans the point blocks (_Pontos) for the first point with X >= TempoI. h counts
            // whole blocks before it, and NPontosRemovidos counts the points skipped inside block
            // h. For example, with 4-point blocks, X = 0..7 and TempoI = 5, block 0 is removed
            // whole, h = 1, one point of block 1 is skipped, and 5 points are removed in total.
            if (ChecaCorte) {
              for (int j = 0; j < ReferAux.TrechoMemoria[i]._Pontos.Count; j++) {
                NPontosRemovidos = 0;
                for (int M = 0; M < ReferAux.TrechoMemoria[i]._Pontos[j].Length; M++) {
                  if (ReferAux.TrechoMemoria[i]._Pontos[j][M].Position.X >= _FaixaCorteTransiente.FaixaUnica.TempoI) {
                    ChecaCorte = false;
                    break;
                  } else {
                    NPonto--;
                    NPontosRemovidos++;
                    TotalNPontosRemovidos++;
                  }
                }
                if (!ChecaCorte)
                  break;
                h++;
              }

              // The removed points are the first TotalNPontosRemovidos points of the segment by
              // linear index. They are filtered as one array and go to _pltRemovido with their
              // original times.
              if (NPontosRemovidos > 0 || h > 0) {
                Trechopltfiltrado = new TrechoMemoria((long)TotalNPontosRemovidos, ReferAux.TrechoMemoria[i].Calculado);
                Trechopltfiltrado.Interval = ReferAux.TrechoMemoria[i].Interval;
                Trechopltfiltrado.TempoInicial = ReferAux.TrechoMemoria[i].TempoInicial;
                SinalBruto = new double[TotalNPontosRemovidos];

                for (int n = 0; n < TotalNPontosRemovidos; n++) SinalBruto[n] = ReferAux.TrechoMemoria[i].RetornaPonto(n).Position.Y;

                SinalBruto = _Filtrar.FilterData(SinalBruto);

                for (int n = 0; n < SinalBruto.Length; n++)
                  Trechopltfiltrado.Add(ReferAux.TrechoMemoria[i].RetornaPonto(n).Position.X, (float)SinalBruto[n]);

                _pltRemovido.CanalArquivo.Trechos.Add(Trechopltfiltrado);
              }
            }

            // Runs for every segment once the cut is found, or when no range exists. A segment
            // that lies entirely before TempoI adds nothing to the filtered plot.
            if (!ChecaCorte) {
              Trechopltfiltrado = new TrechoMemoria((long)NPonto, ReferAux.TrechoMemoria[i].Calculado);
              Trechopltfiltrado.Interval = ReferAux.TrechoMemoria[i].Interval;
              Trechopltfiltrado.TempoInicial = ReferAux.TrechoMemoria[i].TempoInicial;

              // Starts at block h. Only that first block skips NPontosRemovidos points, and the
              // count is reset to 0 afterwards. Each block is passed to FilterData as a separate
              // array.
              for (int m = h; m < ReferAux.TrechoMemoria[i]._Pontos.Count; m++) {
                T = ReferAux.TrechoMemoria[i]._Pontos[m];
                SinalBruto = new double[T.Length - NPontosRemovidos];

                for (int n = NPontosRemovidos; n < T.Length; n++) SinalBruto[n - NPontosRemovidos] = T[n].Position.Y;

                SinalBruto = _Filtrar.FilterData(SinalBruto);

                for (int n = 0; n < SinalBruto.Length; n++)
                  Trechopltfiltrado.Add(T[n + NPontosRemovidos].Position.X, (float)SinalBruto[n]);

                NPontosRemovidos = 0;
              }

              _pltFiltrado.CanalArquivo.Trechos.Add(Trechopltfiltrado);
            }

            ReferAux = null;
            Trechopltfiltrado = null;
            T = null;
            SinalBruto = null;
          }

          // The removed plot is finalized only when a range was used; the filtered plot is
          // finalized for both paths below.
          if (_FaixaCorteTransiente != null)
            _pltRemovido.CanalArquivo.Trechos.FinalizarCarregamento();
        } else {
          // Centred moving average over a circular buffer of ceil(_Frequencia1) values. Soma
          // always equals the sum of the buffer, and QtdCache counts the real values in it. A
          // window of 0 gives an empty buffer, so the first access throws and the catch clears the
          // plots.
          double[] CacheMedia = new double[(int)Math.Ceiling(_Frequencia1)];
          int IndexCacheMedia = 0;
          // Number of points to read before output starts. For a window of 5, MetadeDoCache is 3,
          // so the first output is the mean of points 0..2, which is the truncated window centred
          // on point 0.
          int MetadeDoCache = (int)(((_Frequencia1 - 1.0f) / 2.0f) + 1);
          bool AcumulaCacheComeco = false;
          double Soma = 0;
          int QtdCache = 0;

          Vector3 P;

          // The buffer, sum and start flag live outside the segment loop. Once output has started,
          // later segments emit from their first point and carry the previous segment's values in
          // the average.
          for (int i = 0; i < _pltReferencia.PlotagemExperimento.TrechoMemoria.Count; i++) {
            ReferAux = _pltReferencia.PlotagemExperimento;
            NPonto = (int)ReferAux.TrechoMemoria[i].TotalPontos;
            NPontosRemovidos = 0;
            h = 0;

            Trechopltfiltrado = new TrechoMemoria((long)ReferAux.TrechoMemoria[i].TotalPontos, ReferAux.TrechoMemoria[i].Calculado);
            Trechopltfiltrado.Interval = ReferAux.TrechoMemoria[i].Interval;
            Trechopltfiltrado.TempoInicial = ReferAux.TrechoMemoria[i].TempoInicial;

            for (int m = 0; m < ReferAux.TrechoMemoria[i].TotalPontos; m++) {
              P = ReferAux.TrechoMemoria[i].RetornaPonto(m).Position;

              // Subtracts the value about to be overwritten. It is 0 while the buffer is still
              // filling, so the sum stays exact.
              Soma -= CacheMedia[IndexCacheMedia];
              Soma += P.Y;
              CacheMedia[IndexCacheMedia] = P.Y;
              IndexCacheMedia++;

              if (QtdCache < CacheMedia.Length)
                QtdCache++;

              if (IndexCacheMedia == CacheMedia.Length)
                IndexCacheMedia = 0;

              // Output starts when the write index reaches MetadeDoCache modulo the buffer length,
              // that is, after MetadeDoCache points have been read (or after a wrap, for short
              // windows).
              if (!AcumulaCacheComeco && MetadeDoCache % CacheMedia.Length == IndexCacheMedia)
                AcumulaCacheComeco = true;

              if (AcumulaCacheComeco)
                Trechopltfiltrado.Add((float)(Soma / QtdCache));
            }

            // Output lags input by MetadeDoCache - 1 points, so the last segment is padded at the
            // end. Each extra output drops the oldest value and averages what is left. For a
            // window of 5 over 10 points, the last two outputs are the means of points 6..9 and
            // 7..9.
            if(i == _pltReferencia.PlotagemExperimento.TrechoMemoria.Count -1)
              while (Trechopltfiltrado.TotalPontos != ReferAux.TrechoMemoria[i].TotalPontos) {
                Soma -= CacheMedia[IndexCacheMedia];
                CacheMedia[IndexCacheMedia] = 0;
                QtdCache--;
                IndexCacheMedia++;

                if (IndexCacheMedia == CacheMedia.Length)
                  IndexCacheMedia = 0;

                Trechopltfiltrado.Add((float)(Soma / QtdCache));
              }


            _pltFiltrado.TrechoMemoria.Add(Trechopltfiltrado);
          }
        }

        // Common to both paths: finalizes the filtered segments, copies the reference's channel
        // settings, and keeps only the marks that fall within the reference's time range (MenorX
        // to MaiorX).
        _pltFiltrado.CanalArquivo.Trechos.FinalizarCarregamento();

        _pltReferencia.CanalArquivo.CopyTo(_pltFiltrado.CanalArquivo);
        _pltFiltrado.MarcacoesOriginais.Clear();
        for (int i = 0; i < _pltReferencia.MarcacoesOriginais.Count; i++)
          if (_pltReferencia.MarcacoesOriginais[i].Tempo >= _pltReferencia.TrechoMemoria.MenorX && _pltReferencia.MarcacoesOriginais[i].Tempo <= _pltReferencia.TrechoMemoria.MaiorX)
            _pltFiltrado.MarcacoesOriginais.Add(_pltReferencia.MarcacoesOriginais[i].Clone());

        _pltFiltrado.TrechoInicial = _pltReferencia.TrechoInicial;
        _pltFiltrado.TrechoFinal = _pltReferencia.TrechoFinal;

        // Resetar rebuilds the display for the new data.
        Resetar();
      } catch {
        LimparPlotagens();
      }

      // Runs after success and after failure alike, so the checkbox always matches whether
      // filtered data now exists.
      VerificarSePodeCriarAFaixaCorte();
    }

    /// <summary>
    /// Empties both output plots. A plot without a channel gets a new CanaisArquivo and its
    /// TrechoMemoria is pointed at that channel's list. Otherwise each segment is removed from the
    /// front and disposed, and the marks are cleared.
    /// </summary>
    private void LimparPlotagens() {
      if (_pltFiltrado.CanalArquivo == null) {
        _pltFiltrado.CanalArquivo = new CanaisArquivo();
        _pltFiltrado.TrechoMemoria = _pltFiltrado.CanalArquivo.Trechos;
      } else {
        while (_pltFiltrado.TrechoMemoria.Count > 0) {
          TrechoMemoria Trecho = _pltFiltrado.TrechoMemoria[0];
          _pltFiltrado.TrechoMemoria.RemoveAt(0);
          Trecho.Dispose();
          Trecho = null;
        }

        _pltFiltrado.MarcacoesOriginais.Clear();
      }

      if (_pltRemovido.CanalArquivo == null) {
        _pltRemovido.CanalArquivo = new CanaisArquivo();
        _pltRemovido.TrechoMemoria = _pltRemovido.CanalArquivo.Trechos;
      } else {
        while (_pltRemovido.TrechoMemoria.Count > 0) {
          TrechoMemoria Trecho = _pltRemovido.TrechoMemoria[0];
          _pltRemovido.TrechoMemoria.RemoveAt(0);
          Trecho.Dispose();
          Trecho = null;
        }

        _pltRemovido.MarcacoesOriginais.Clear();
      }
    }

    /// <summary>
    /// Moves the camera on the plot shown in the current mode: the reference while configuring,
    /// otherwise the filtered plot.
    /// </summary>
    public void PosicionarCamera(UInt32 IndexPonto) {
      if (Configurando)
        _pltReferencia.PosicionarCamera(IndexPonto);
      else
        _pltFiltrado.PosicionarCamera(IndexPonto);
    }

    /// <summary>
    /// Returns the index of the point nearest the camera on the visible plot, or 0 if the lookup
    /// throws.
    /// </summary>
    public UInt32 RetornarIndexCamera() {
      try {
        if (_Configurando)
          return _pltReferencia.RetornarIndexPontoMaisProximoCamera();
        else
          return _pltFiltrado.RetornarIndexPontoMaisProximoCamera();
      } catch { }

      return 0;
    }

    /// <summary>
    /// Sends the visible plot's point count to the control: the reference while configuring,
    /// otherwise the filtered plot. Sends 0 when that plot or its segments are missing.
    /// </summary>
    public void AtualizarTotalPontos() {
      if (_Configurando) {
        if (_pltReferencia != null && _pltReferencia.TrechoMemoria != null)
          ControleBase.InvokeTotalDePontos(_pltReferencia.TrechoMemoria.TotalPontos);
        else
          ControleBase.InvokeTotalDePontos(0);
      } else {
        if (_pltFiltrado != null && _pltFiltrado.TrechoMemoria != null)
          ControleBase.InvokeTotalDePontos(_pltFiltrado.TrechoMemoria.TotalPontos);
        else
          ControleBase.InvokeTotalDePontos(0);
      }
    }

    #region Metodo Dispose

    /// <summary>
    /// TrechoMemoria is set to null on each plot before it is disposed. For the reference, that
    /// list belongs to the source plot assigned in SetReferencia. The range and all child plot
    /// fields are cleared before the base is disposed.
    /// </summary>
    internal override void Dispose() {
      if (_pltReferencia != null) {
        _pltReferencia.TrechoMemoria = null;
        _pltReferencia.Dispose();
      }
      _pltReferencia = null;

      if (_pltFiltrado != null) {
        _pltFiltrado.TrechoMemoria = null;
        _pltFiltrado.Dispose();
      }
      _pltFiltrado = null;

      if (_FaixaCorteTransiente != null)
        _FaixaCorteTransiente.Dispose();
      _FaixaCorteTransiente = null;

      if (_pltRemovido != null) {
        _pltRemovido.TrechoMemoria = null;
        _pltRemovido.Dispose();
      }
      _pltRemovido = null;

      base.Dispose();
    }
    #endregion
    #region Metodos seguindo Interface IPlotagemExperimento
    #region Propriedades

    /// <summary>
    /// Exposes the filtered plot as this object's signal, so other code that reads
    /// PlotagemExperimento sees the filter output.
    /// </summary>
    public pltSinal PlotagemExperimento {
      get {
        return _pltFiltrado;
      }
      set {
        _pltFiltrado = value;
      }
    }
    #endregion
    #region Metodos

    /// <summary>
    /// This and the following conversion methods answer from the filtered plot. They fall back to
    /// the reference only when _pltFiltrado is null during configuration with reference data, and
    /// return 0 otherwise.
    /// </summary>
    public float MultiplicadorDivisaoHorizontal() {
      if (_pltFiltrado != null) return _pltFiltrado.PlotagemExperimento.Grades.MultiplicadorDivisaoHorizontalWorld;
      else if (_Configurando && _pltReferencia != null && _pltReferencia.PlotagemExperimento != null &&
               _pltReferencia.PlotagemExperimento.TrechoMemoria != null) return _pltReferencia.PlotagemExperimento.Grades.MultiplicadorDivisaoHorizontalWorld;
      return 0;
    }

    public float MultiplicadorDivisaoVertical() {
      if (_pltFiltrado != null) return _pltFiltrado.PlotagemExperimento.Grades.MultiplicadorDivisaoVerticalWorld;
      else if (_Configurando && _pltReferencia != null && _pltReferencia.PlotagemExperimento != null &&
               _pltReferencia.PlotagemExperimento.TrechoMemoria != null) return _pltReferencia.PlotagemExperimento.Grades.MultiplicadorDivisaoVerticalWorld;
      return 0;
    }

    public float RetornarTempo(float PosicaoNaTela) {
      if (_pltFiltrado != null) return _pltFiltrado.PlotagemExperimento.RetornarTempo(PosicaoNaTela);
      else if (_Configurando && _pltReferencia != null && _pltReferencia.PlotagemExperimento != null &&
               _pltReferencia.PlotagemExperimento.TrechoMemoria != null) return _pltReferencia.PlotagemExperimento.RetornarTempo(PosicaoNaTela);
      return 0;
    }

    public float RetornarPosicaoWorld(float Tempo) {
      // Also requires the filtered plot's segments to exist before it answers from that plot.
      if (_pltFiltrado != null && _pltFiltrado.PlotagemExperimento.TrechoMemoria != null) return _pltFiltrado.PlotagemExperimento.RetornarPosicaoWorldX(Tempo);
      else if (_Configurando && _pltReferencia != null && _pltReferencia.PlotagemExperimento != null &&
               _pltReferencia.PlotagemExperimento.TrechoMemoria != null) return _pltReferencia.PlotagemExperimento.RetornarPosicaoWorldX(Tempo);
      return 0f;
    }

    public float CalcularValor(float Tempo) {
      // Interpolates the signal value at a time from the filtered segments; falls back to the
      // reference under the same conditions.
      if (_pltFiltrado != null && _pltFiltrado.TrechoMemoria != null) return _pltFiltrado.TrechoMemoria.CalcularValor(Tempo);
      else if (_Configurando && _pltReferencia != null && _pltReferencia.PlotagemExperimento != null &&
               _pltReferencia.PlotagemExperimento.TrechoMemoria != null) return _pltReferencia.TrechoMemoria.CalcularValor(Tempo);
      return 0;
    }

    /// <summary>
    /// While configuring, the reference decides whether the mouse is in the usable area; otherwise
    /// the filtered plot decides. It is false when that plot is missing.
    /// </summary>
    public Boolean MouseDentroAreaUtil() {
      if (_Configurando && _pltReferencia != null) return _pltReferencia.MouseDentroAreaUtil();

      return (!_Configurando && _pltFiltrado != null && _pltFiltrado.MouseDentroAreaUtil());
    }

    public float RetornarValor(float PosicaoWorld) {
      if (_pltFiltrado != null) return _pltFiltrado.PlotagemExperimento.RetornarValor(PosicaoWorld);
      else if (_Configurando && _pltReferencia != null && _pltReferencia.PlotagemExperimento != null &&
               _pltReferencia.PlotagemExperimento.TrechoMemoria != null) return _pltReferencia.PlotagemExperimento.RetornarValor(PosicaoWorld);
      return 0f;
    }

    public float RetornarValorWorld(float Valor) {
      if (_pltFiltrado != null) return _pltFiltrado.PlotagemExperimento.RetornarValorWorld(Valor);
      else if (_Configurando && _pltReferencia != null && _pltReferencia.PlotagemExperimento != null &&
               _pltReferencia.PlotagemExperimento.TrechoMemoria != null) return _pltReferencia.PlotagemExperimento.RetornarValorWorld(Valor);
      return 0f;
    }
    #endregion
    #endregion
    #region Metodos seguindo a Interface IEventosMouse

    /// <summary>
    /// While configuring, the reference gets the event first and then the transient range. Outside
    /// configuration only the filtered plot gets it. The first one that handles the event supplies
    /// the cursor and stops the search.
    /// </summary>
    public bool MouseDown(object sender, MouseEventArgs e) {
      if (_Configurando) {
        if (_pltReferencia != null && _pltReferencia.PlotagemExperimento.MouseDown(sender, e)) {
          _Cursor = _pltReferencia.PlotagemExperimento.Cursor;
          return true;
        }

        if (_FaixaCorteTransiente != null && _FaixaCorteTransiente.MouseDown(sender, e)) {
          _Cursor = _FaixaCorteTransiente.Cursor;
          return true;
        }
      } else if (_pltFiltrado != null && _pltFiltrado.MouseDown(sender, e)) {
        _Cursor = _pltFiltrado.Cursor;
        return true;
      }

      return false;
    }

    public bool MouseUp(object sender, MouseEventArgs e) {
      if (_Configurando) {
        if (_pltReferencia != null && _pltReferencia.PlotagemExperimento.MouseUp(sender, e)) {
          _Cursor = _pltReferencia.PlotagemExperimento.Cursor;
          return true;
        }

        if (_FaixaCorteTransiente != null && _FaixaCorteTransiente.MouseUp(sender, e)) {
          _Cursor = _FaixaCorteTransiente.Cursor;
          return true;
        }
      } else if (_pltFiltrado != null && _pltFiltrado.MouseUp(sender, e)) {
        _Cursor = _pltFiltrado.Cursor;
        return true;
      }

      return false;
    }

    /// <summary>
    /// Same order as MouseDown. In result view it also copies ForcarCameraMoved from the filtered
    /// plot, so a pan made there reaches this object.
    /// </summary>
    public bool MouseMove(object sender, MouseEventArgs e) {
      if (_Configurando) {
        if (_pltReferencia != null && _pltReferencia.PlotagemExperimento.MouseMove(sender, e)) {
          _Cursor = _pltReferencia.PlotagemExperimento.Cursor;
          return true;
        }

        if (_FaixaCorteTransiente != null && _FaixaCorteTransiente.MouseMove(sender, e)) {
          _Cursor = _FaixaCorteTransiente.Cursor;
          return true;
        }
      } else if (_pltFiltrado != null && _pltFiltrado.MouseMove(sender, e)) {
        ForcarCameraMoved = _pltFiltrado.ForcarCameraMoved;
        _Cursor = _pltFiltrado.Cursor;
        return true;
      }

      return false;
    }

    /// <summary>
    /// Passed to the visible plot without changing the cursor; returns false when that plot is
    /// missing.
    /// </summary>
    public bool MouseShaked(object sender) {
      if (_Configurando && _pltReferencia != null) return _pltReferencia.PlotagemExperimento.MouseShaked(sender);

      return (!_Configurando && _pltFiltrado != null && _pltFiltrado.MouseShaked(sender));
    }

    /// <summary>
    /// While configuring, only the reference plot gets the wheel event, not the transient range.
    /// </summary>
    public bool MouseWheel(object sender, MouseEventArgs e) {
      if (_Configurando && _pltReferencia != null) {
        if (_pltReferencia.PlotagemExperimento.MouseWheel(sender, e)) {
          _Cursor = _pltReferencia.PlotagemExperimento.Cursor;
          return true;
        }
      } else if (!_Configurando && _pltFiltrado != null && _pltFiltrado.MouseWheel(sender, e)) {
        _Cursor = _pltFiltrado.Cursor;
        return true;
      }
      return false;
    }

    #endregion

    public delegate void GeralHanlder();
  }
  #endregion
}
