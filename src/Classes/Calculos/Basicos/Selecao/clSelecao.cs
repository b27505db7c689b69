/*
 * Implements a "selection" calculation node: the user places pairs of vertical markers (a start
 * and an end time) over a reference signal, and the node turns the samples lying between each pair
 * into a new channel of its own. During configuration the markers live in the pltSelecao plot. On
 * validation they are sorted by start time into the flat list _Faixas (even index = start marker,
 * odd index = end marker), written back to the plot, and then FinalizarConfiguracao copies the
 * matching samples into _CanalTracado. That channel becomes the node's own signal, which other
 * nodes reach through ISinal. State is saved as XML built from embedded schemas and passed through
 * the Criptografia helpers; loading reverses this and rebuilds the channel when the node was
 * configured. The nested c_Selecao pairs two pltFaixa markers and re-raises their events, tagged
 * by which marker fired.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using CALTETEC.Classes.AbrirArquivos.Memoria;
using CALTETEC.Classes.Criptografia;
using CALTETEC.Constantes.Erros;
using static CALTETEC.Constantes.Enumeracoes;
using CALTETEC.Constantes;
using CALTETEC.Classes;
using Microsoft.Xna.Framework.Graphics;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Classes.Plotagem;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Classes.Calculos.Basicos.Faixa;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Interfaces;
using CALTETEC.Formularios.Calculos;
using CALTETEC.Controles.Grafico;
using CALTETEC.Formularios;
using CALTETEC.Properties;
using Microsoft.Xna.Framework;
using System.Drawing;
using System.IO;
using System.Reflection;
using Color = Microsoft.Xna.Framework.Graphics.Color;

namespace CALTETEC.Classes.Calculos.Basicos.Selecao
{
  /// <summary>
  /// A tree node that is both a calculation (clTreeNode) and a signal source (ISinal), so other
  /// calculations can take its output channel as their reference.
  /// </summary>
  internal class clSelecao : clTreeNode, ISinal
  {
    /// <summary>
    /// Camera position captured when the configuration opens; EsconderConfiguracoes moves the
    /// camera back to it if the user cancels.
    /// </summary>
    private PointF _PontoCamera;
    private ToolStripMenuItem _MenuExportarTracado;
    /// <summary>
    /// Flat list of markers taken from the plot: entries 2k and 2k+1 are the start and end of the
    /// k-th selection, ordered by start time. CopiarParaPlotagem depends on this even-count,
    /// pairwise layout.
    /// </summary>
    private List<clFaixa.s_Faixa> _Faixas;
    public event CALTETEC.Formularios.Experimento.frmExperimento.ParametrosIntGeralHandler GraficoChanged;
    /// <summary>
    /// Resolved once per instance from the localized name returned by the static NomePadrao.
    /// </summary>
    private string _NomePadrao = NomePadrao();
    /// <summary>
    /// Output channel built by FinalizarConfiguracao. It is disposed and recreated on every
    /// finalisation and disposed again in Excluir.
    /// </summary>
    private CanaisArquivo _CanalTracado;
    /// <summary>
    /// Index of the reference channel as reported by the configuration control; it is only stored,
    /// saved and loaded here.
    /// </summary>
    private int _IndexCanalReferencia;

    /// <summary>
    /// Selections can be inserted more than once, the node is principal and plotted, and an export
    /// entry is added to the node's context menu.
    /// </summary>
    public clSelecao(string Texto, frmPrincipal FormularioPrincipal, frmExperimento FormularioExperimento)
      : base(Texto, FormularioPrincipal, FormularioExperimento, e_TipoCalculo.Selecao)
    {
      _MultiplasInsercoes = true;
      _Plotagem = new pltSelecao(this);
      _Faixas = new List<clFaixa.s_Faixa>();
      _Principal = true;
      _Plotar = true;
      _MenuExportarTracado = new ToolStripMenuItem(Idiomas.RetornaMensagem("exportartracado", typeof(Gerais)));
      _MenuExportarTracado.Click += new EventHandler(_MenuExportarTracado_Click);
      _Menu.Items.Add(_MenuExportarTracado);
    }

    public string NomeReferencia
    {
      get
      {
        return _NomeReferencia;
      }
    }

    /// <summary>
    /// Always a one-element list holding 1, because the node exposes a single output channel.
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
      get
      {
        return _Plotagem;
      }
    }

    /// <summary>
    /// Channel number chosen on the reference node; Validando and VerificarErros treat 0 as "no
    /// channel chosen".
    /// </summary>
    public int CanalSelecionado
    {
      get 
      {
        return _CanalReferencia;
      }
    }

    public override Image GetIcone()
    {
      return Resources.selecao;
    }

    /// <summary>
    /// Rebuilds _Faixas from the plot's current selections, sorted by start time. Selection sort
    /// over clones: each pass finds the smallest start time, appends that selection's start and end
    /// markers, and removes it from the temporary list. Example: start times 5, 2, 8 give _Faixas =
    /// [start2, end2, start5, end5, start8, end8]. The strict "&lt;" keeps the earlier selection
    /// first when two start times tie. Cloning first means removing entries never touches the
    /// plot's own list.
    /// </summary>
    private void CopiarDaPlotagem()
    {
      float MenorValor = 0F;
      int IndexMenorValor = 0;

      // Existing markers are disposed before the list is rebuilt, so no stale s_Faixa instances
      // survive.
      while (_Faixas.Count > 0) { clFaixa.s_Faixa Remover = _Faixas[0]; _Faixas.RemoveAt(0); Remover.Dispose(); Remover = null; }

      List<c_Selecao> SelecoesPlotagem = ((pltSelecao)_Plotagem).Selecoes;
      List<c_Selecao> SelecoesTemp = new List<c_Selecao>();
      foreach (c_Selecao Faixa in SelecoesPlotagem)
      {
        SelecoesTemp.Add(Faixa.Clone(_FormularioPrincipal));
      }

      while (SelecoesTemp.Count > 0)
      {
        MenorValor = SelecoesTemp[0].Faixa1.FaixaUnica.TempoI;
        IndexMenorValor = 0;
        for (int x = 1; x < SelecoesTemp.Count; x++)
        {
          if (SelecoesTemp[x].Faixa1.FaixaUnica.TempoI < MenorValor)
          {
            MenorValor = SelecoesTemp[x].Faixa1.FaixaUnica.TempoI;
            IndexMenorValor = x;
          }
        }

        // The start marker is appended before the end marker, which keeps the pairwise layout
        // described on _Faixas.
        _Faixas.Add(SelecoesTemp[IndexMenorValor].Faixa1.FaixaUnica.Clone());
        _Faixas.Add(SelecoesTemp[IndexMenorValor].Faixa2.FaixaUnica.Clone());

        SelecoesTemp.RemoveAt(IndexMenorValor);
      }
    }

    /// <summary>
    /// Replaces the plot's selections with new ones built from _Faixas, reading entries two at a
    /// time. _Plotar is false during the rebuild and set back to true afterwards.
    /// </summary>
    private void CopiarParaPlotagem()
    {
      _Plotar = false;
      pltSelecao Plotagem = (pltSelecao)_Plotagem;
      while (Plotagem.Selecoes.Count > 0) { c_Selecao Faixa = Plotagem.Selecoes[0]; Plotagem.Selecoes.RemoveAt(0); Faixa.Dispose(); Faixa = null; }

      // x steps by 2, so _Faixas[x + 1] is the end marker paired with start marker _Faixas[x].
      for (int x = 0; x < _Faixas.Count; x += 2)
      {
        Plotagem.NovaSelecao();
        Plotagem.Selecoes[Plotagem.Selecoes.Count - 1].Faixa1.SetFaixas(_Faixas[x]);
        Plotagem.Selecoes[Plotagem.Selecoes.Count - 1].Faixa2.SetFaixas(_Faixas[x + 1]);
      }
      _Plotar = true;
    }

    /// <summary>
    /// Opens the configuration panel over the selection plot. It stores the camera, creates the
    /// ctrlSelecao and, when already configured, preloads it and lets the reference signal draw
    /// into this plot's viewport. It then redraws every selection and records this node as the
    /// temporary principal.
    /// </summary>
    internal override void MostrarConfiguracoes()
    {
      clTreeNode Referencia = null;

      // Saved before anything moves the camera, so a cancel can restore the view.
      _PontoCamera.X = _Plotagem.ViewPort._Camera.Position.X;
      _PontoCamera.Y = _Plotagem.ViewPort._Camera.Position.Y;

      pltSelecao Plotagem = (pltSelecao)_Plotagem;
      ctrlSelecao Configuracoes = new ctrlSelecao(Text, _FormularioPrincipal, Plotagem);
      Configuracoes.Carregando = true;
      Configuracoes.ItemAnalise = this;
      _Configuracoes = Configuracoes;

      // Preloading happens only for a node that was validated before and has a non-empty reference
      // name; a new node opens with an empty control.
      if ((_NomeReferencia != null) && (_NomeReferencia != ""))
      {
        if (_Configurado)
        {
          Configuracoes.Referencia = _NomeReferencia;
          Configuracoes.Canal = _CanalReferencia;
          // The reference signal renders inside this node's viewport while configuring.
          // EsconderConfiguracoes undoes both assignments.
          Plotagem.PlotagemReferencia.PlotagemExperimento.ViewPortExterno = Plotagem.ViewPort;
          Plotagem.PlotagemReferencia.PlotagemExperimento.UsarViewPortExterno = true;
        }
      }

      // Plot stays in configuring mode until FinalizarConfiguracao or EsconderConfiguracoes clears
      // it.
      Plotagem.Configurando = true;

      VincularEventosMouse();

      // Each selection's two markers are re-placed at their stored times and its fill is rebuilt.
      // Every selection after the first is also set to the unselected colour.
      for (int y = 0; y < Plotagem.Selecoes.Count; y++)
      {
        Plotagem.AtualizarTempo(Plotagem.Selecoes[y].Faixa1.FaixaUnica.TempoI, Plotagem.Selecoes[y], true);
        Plotagem.AtualizarTempo(Plotagem.Selecoes[y].Faixa2.FaixaUnica.TempoI, Plotagem.Selecoes[y], false);
        if (y > 0)
        {
          Plotagem.Selecoes[y].RemoverSelecaoFaixa();
        }
        Plotagem.CriarPreenchimento(Plotagem.Selecoes[y]);
      }

      Plotagem.Resetar();

      base.MostrarConfiguracoes();

      // Carregando is cleared only after the base class has shown the panel, so setup changes are
      // not treated as user edits.
      Configuracoes.Carregando = false;

      if (Referencia != null)
      {
        if (Plotagem.Selecoes[0].Faixa1.FaixaUnica.Estatus == e_EstatusCalculoFaixa.OK)
        {
          Plotagem.SelecionarFaixa(0);
        }
      }
      FormularioExperimento.SetarPrincipalTemp(this);
    }

    /// <summary>
    /// EventosVinculados guards against subscribing the plot's mouse handlers twice.
    /// </summary>
    internal override void VincularEventosMouse()
    {
      if ((_Plotagem != null) && (!_Plotagem.EventosVinculados)) { _Plotagem.VincularEventosMouse(); }
    }

    internal override void DesvincularEventosMouse()
    {
      if (_Plotagem != null) { _Plotagem.DesvincularEventosMouse(); }
    }

    /// <summary>
    /// Runs the checks when the user confirms: a reference is chosen, every marker has status OK,
    /// and a channel is chosen. Each failure adds a DadosErro and appends its description to
    /// _Erros, and the message box is shown when _Erros differs from c_Erro. Answering Yes returns
    /// Alterar to keep editing. Answering No marks the node as Erro, raises Validado and cancels.
    /// On success the markers are sorted and the output channel is rebuilt.
    /// </summary>
    protected override e_AcaoValidar Validando()
    {
      base.Validando();

      ctrlSelecao Configuracoes = (ctrlSelecao)_Configuracoes;
      pltSelecao Plotagem = ((pltSelecao)_Plotagem);

      if ((Configuracoes.Referencia == null) || (Configuracoes.Referencia == ""))
      {
        DadosErro Erro = new DadosErro(Nome, "HxA00003");
        _DadosErros.Add(Erro);
        _Erros += Erro.Descricao + "\r\n";
      }

      // Range status is checked on every selection, and the error is added once.
      for (int x = 0; x < Plotagem.Selecoes.Count; x++)
      {
        if ((Plotagem.Selecoes[x].Faixa1.FaixaUnica.Estatus != e_EstatusCalculoFaixa.OK) || (Plotagem.Selecoes[x].Faixa2.FaixaUnica.Estatus != e_EstatusCalculoFaixa.OK))
        {
          DadosErro Erro = new DadosErro(Nome, "HxA00004");
          _DadosErros.Add(Erro);
          _Erros += Erro.Descricao + "\r\n";
          break;
        }
      }

      if (((ctrlSelecao)_Configuracoes).Canal == 0)
      {
        DadosErro Erro = new DadosErro(Nome, "HxA00008");
        _DadosErros.Add(Erro);
        _Erros += Erro.Descricao + "\r\n";
      }

      // Appended messages make _Erros differ from c_Erro; that difference is what shows the error
      // box.
      if (_Erros != c_Erro)
      {
        _Erros += "\r\n " + Idiomas.RetornaMensagem("corrigirerro", typeof(Gerais));
        if (MessageBox.Show(_Erros, Idiomas.RetornaMensagem("erro", typeof(Gerais)), MessageBoxButtons.YesNo, MessageBoxIcon.Error) == DialogResult.Yes)
        {
          return e_AcaoValidar.Alterar;
        }
        AtualizarEstatus(e_EstatusCalculo.Erro);
        InvokeValidado();
        return e_AcaoValidar.Cancelar;
      }

      // _Configurado must be true before FinalizarConfiguracao, which returns early otherwise.
      // CopiarDaPlotagem has to run before CopiarParaPlotagem so the plot is rebuilt from the
      // freshly sorted copy.
      AtualizarEstatus(e_EstatusCalculo.OK);
      _Configurado = true;
      _NomeReferencia = Configuracoes.Referencia;

      CopiarDaPlotagem();
      CopiarParaPlotagem();

      // Channel fields are stored before FinalizarConfiguracao and the queued recalculation, which
      // rely on the chosen channel.
      _CanalReferencia = Configuracoes.Canal;
      _IndexCanalReferencia = Configuracoes.IndexCanalSelecionado;			
      
      // A rename in the dialog is queued so nodes that reference this one by its old name are
      // updated.
      if (Text != Configuracoes.Nome)
      {
        FormularioExperimento.AdicionarMudarNomeReferencia(Text, Configuracoes.Nome);
      }

      FinalizarConfiguracao();
      FormularioExperimento.AdicionarRecalcular(Text);

      _Configurado = true;
      // Queued so nodes referring to this one rebind to the rebuilt output signal.
      FormularioExperimento.AdicionarRecriarVinculos(this);

      return e_AcaoValidar.Validado;

    }

    /// <summary>
    /// Restores the plot when the dialog is cancelled. A node that was never validated just resets
    /// its plot. A validated node with a channel gets its markers back from _Faixas, the last
    /// validated state, and the camera limits of its output plot. In every case a plot reset is
    /// queued on the experiment form.
    /// </summary>
    protected override void Cancelando()
    {
      if (!_Configurado)
      {
        _Plotagem.Resetar();
      }
      else if (_CanalReferencia != 0)
      {
        CopiarParaPlotagem();
        _Plotagem.ViewPort._Camera.SetLimiteCamera(((pltSelecao)_Plotagem).PlotagemExperimento.LimiteCamera);
      }
      base.Cancelando();
      FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(this.Plotagem));
    }

    /// <summary>
    /// Builds the output channel from the reference signal in two passes over the same loops. The
    /// first pass counts the matching samples for each (selection, source segment) pair and creates
    /// a TrechoMemoria of that size. The second pass fills those segments in the same order. The
    /// new channel then replaces the output plot's data, and markers and totals are updated. Does
    /// nothing unless _Configurado is true.
    /// </summary>
    private void FinalizarConfiguracao()
    {
      if (!_Configurado) { return; }

      pltSelecao Plotagem = (pltSelecao)_Plotagem;
      pltSinal Sinal = Plotagem.PlotagemReferencia.PlotagemExperimento;

      // The previous output channel is disposed before a new one replaces it.
      if (_CanalTracado != null)
      {
        _CanalTracado.Dispose();
        _CanalTracado = null;
      }

      _CanalTracado = new CanaisArquivo();

      bool SelecaoOk = true;
      // For each selection, scans the reference segments and counts samples whose X lies between
      // the start marker's TempoI and the end marker's TempoI, inclusive. Example: a segment with
      // X = 0,1,…,9 and a selection from 2.5 to 6 matches 3, 4, 5 and 6, so a 4-point segment is
      // created.
      for (int x = 0; x < Plotagem.Selecoes.Count; x++)
      {
        SelecaoOk = true;
        for (int y = 0; y < Sinal.TrechoMemoria.Count; y++)
        {
          int TotalTempos = 0;
          float TempoAtual;
          // Segments whose final time is before the selection's start are skipped entirely.
          if (Plotagem.Selecoes[x].Faixa1.FaixaUnica.TempoI <= Sinal.TrechoMemoria[y].TempoFinal)
          {
            TempoAtual = Sinal.TrechoMemoria[y].TempoInicial;
            for (int w = 0; w < Sinal.TrechoMemoria[y].TotalPontos; w++)
            {
              // The X of each point replaces the TempoInicial set just above, so that initial
              // value only remains when the segment has no points.
              TempoAtual = Sinal.TrechoMemoria[y].RetornaPonto(w).Position.X ;
              if ((TempoAtual >= Plotagem.Selecoes[x].Faixa1.FaixaUnica.TempoI) && (TempoAtual <= Plotagem.Selecoes[x].Faixa2.FaixaUnica.TempoI))
              {
                TotalTempos++;
              }
              else if (TempoAtual > Plotagem.Selecoes[x].Faixa2.FaixaUnica.TempoI)
              {
                // The scan treats X as ascending: the first sample past the end marker ends this
                // segment and, through SelecaoOk, the remaining segments for this selection.
                SelecaoOk = false;
                break;
              }
            }
            if (TotalTempos > 0)
            {
              // A segment is created only when something matched, so the number of created
              // segments equals the number of (selection, segment) pairs with at least one sample.
              _CanalTracado.Trechos.Add(new TrechoMemoria((long)TotalTempos, Sinal.TrechoMemoria[y].Calculado));
            }
            if (!SelecaoOk)
            {
              break;
            }
          }
        }
      }			

      // Second pass: it must use exactly the same conditions and break points as the first,
      // otherwise TrechoAtual would index a segment whose size was counted for different samples.
      // Contador restarts for each source segment.
      int Contador = 0;
      int TrechoAtual = 0;
      SelecaoOk = true;
      for (int x = 0; x < Plotagem.Selecoes.Count; x++)
      {
        for (int y = 0; y < Sinal.TrechoMemoria.Count; y++)
        {
          float TempoAtual;
          if (Plotagem.Selecoes[x].Faixa1.FaixaUnica.TempoI <= Sinal.TrechoMemoria[y].TempoFinal)
          {
            TempoAtual = Sinal.TrechoMemoria[y].TempoInicial;
            Contador = 0;
            for (int w = 0; w < Sinal.TrechoMemoria[y].TotalPontos; w++)
            {
              VertexPositionColor Ponto = Sinal.TrechoMemoria[y].RetornaPonto(w);
              TempoAtual = Ponto.Position.X;
              if ((Ponto.Position.X >= Plotagem.Selecoes[x].Faixa1.FaixaUnica.TempoI) && (Ponto.Position.X <= Plotagem.Selecoes[x].Faixa2.FaixaUnica.TempoI))
              {
                if (Contador == 0)
                {
                  // The sampling interval is copied from the source segment on that segment's
                  // first matching sample.
                  _CanalTracado.Trechos[TrechoAtual].Interval = Sinal.TrechoMemoria[y].Interval;
                }
                _CanalTracado.Trechos[TrechoAtual].Add(Ponto.Position.X, Ponto.Position.Y);
                Contador++;
              }
              else if (TempoAtual > Plotagem.Selecoes[x].Faixa2.FaixaUnica.TempoI)
              {
                SelecaoOk = false;
                break;
              }
            }

            // Moves on to the next segment created by the first pass, which only created one when
            // a sample matched.
            if (Contador > 0)
            {
              TrechoAtual++;
            }
            
            // SelecaoOk is reset here so the next selection starts clean; the first pass instead
            // resets it at the top of each selection.
            if (!SelecaoOk)
            {
              SelecaoOk = true;
              break;
            }
          }
        }
      }
      // Called once, after all samples have been added to every segment.
      _CanalTracado.Trechos.FinalizarCarregamento();

      // While Carregar runs, the grid divisions restored from the saved plot configuration are
      // kept; otherwise they are copied from the reference signal.
      if (!Carregando)
      {
        Plotagem.PlotagemExperimento.Grades.TempoDivisao = Sinal.Grades.TempoDivisao;
        Plotagem.PlotagemExperimento.Grades.ValorDivisao = Sinal.Grades.ValorDivisao;
      }

      Plotagem.Configurando = false;
      // The output plot's previous segment data is disposed before the new channel's segments take
      // its place.
      if (Plotagem.PlotagemExperimento.TrechoMemoria != null)
      {
        Plotagem.PlotagemExperimento.TrechoMemoria.Dispose();
        Plotagem.PlotagemExperimento.TrechoMemoria = null;
      }

      Plotagem.PlotagemExperimento.TrechoMemoria = _CanalTracado.Trechos;
      Plotagem.PlotagemExperimento.CanalArquivo = _CanalTracado;
      Plotagem.PlotagemExperimento._PosicionarPrimeiroPonto = true;
      Plotagem.PlotagemExperimento.MarcacoesOriginais.Clear();
      // An original mark is copied only if its time falls inside some output segment. The break
      // stops a mark from being added twice when segments overlap in time.
      for (int x = 0; x < Sinal.MarcacoesOriginais.Count; x++)
      {
        for (int y = 0; y < _CanalTracado.Trechos.Count; y++)
        {
          if ((Sinal.MarcacoesOriginais[x].Tempo >= _CanalTracado.Trechos[y].TempoInicial) && (Sinal.MarcacoesOriginais[x].Tempo <= _CanalTracado.Trechos[y].TempoFinal))
          {
            Plotagem.PlotagemExperimento.MarcacoesOriginais.Add(Sinal.MarcacoesOriginais[x].Clone()); ;
            break;
          }
        }
      }

      // Data of the reference plot's channel is copied into the new channel after its segments
      // were assigned.
      Plotagem.PlotagemReferencia.PlotagemExperimento.CanalArquivo.CopyTo(Plotagem.PlotagemExperimento.CanalArquivo);
      // The new point total is reported before the plot resets, mouse events are rebound, the
      // camera is updated and Validado is raised.
      InvokeTotalDePontos(Plotagem.PlotagemExperimento.TrechoMemoria.TotalPontos);
      Plotagem.PlotagemExperimento.Resetar();
      VincularEventosMouse();
      Plotagem.CameraMoved();
      InvokeValidado();
    }

    /// <summary>
    /// Leaves configuring mode. A cancel also moves the camera back to the position saved in
    /// MostrarConfiguracoes. The reference signal always stops drawing into this node's viewport.
    /// </summary>
    protected override void EsconderConfiguracoes(bool Cancelado)
    {
      pltSelecao Plotagem = ((pltSelecao)_Plotagem);

      Plotagem.Configurando = false;

      base.EsconderConfiguracoes(Cancelado);

      if (Cancelado)
      {
        _Plotagem.ViewPort._Camera.PosicionarCamera(_PontoCamera.X, _PontoCamera.Y);
        Plotagem.CameraMoved();
      }

      Plotagem.PlotagemReferencia.PlotagemExperimento.UsarViewPortExterno = false;
      Plotagem.PlotagemReferencia.PlotagemExperimento.ViewPortExterno = null;
    }

    public override string GetNomePadrao()
    {
      return _NomePadrao;
    }

    /// <summary>
    /// Localized default name for selection nodes, looked up in the NomesCalculos resource set.
    /// </summary>
    public static string NomePadrao()
    {
      return Idiomas.RetornaMensagem("basicoselecao", typeof(NomesCalculos));
    }

    /// <summary>
    /// Gathers the node's full state into clDados for Salvando. The markers are serialized
    /// separately by SalvarFaixas and nested as one string.
    /// </summary>
    internal override string Salvar()
    {
      string Dados = "";
      clDados mDados = new clDados();
      mDados.Nome = Text;
      mDados.NomeReferencia = _NomeReferencia;
      mDados.Configurado = _Configurado;
      mDados.IndexCanalReferencia = _IndexCanalReferencia;
      mDados.Faixas = SalvarFaixas();
      mDados.Acao = ((pltSelecao)_Plotagem).Acao;
      mDados.ConfiguracaoPlotagem = ((pltSelecao)_Plotagem).Salvar();
      mDados.Canal = _CanalReferencia;
      
      Dados = Salvando(mDados);
      mDados = null;

      return Dados;
    }

    /// <summary>
    /// Saves the reference, plot settings and action but stores Configurado false, no markers and
    /// channel 0. Loading such data therefore skips the reference lookup and the rebuild, and
    /// VerificarErros then reports the channel error for a named reference.
    /// </summary>
    internal override string SalvarExpress()
    {
      string Dados = "";
      clDados mDados = new clDados();
      mDados.Nome = Text;
      mDados.NomeReferencia = _NomeReferencia;
      mDados.Configurado = false;
      mDados.IndexCanalReferencia = _IndexCanalReferencia;
      mDados.Faixas = "";
      mDados.Acao = ((pltSelecao)_Plotagem).Acao;
      mDados.ConfiguracaoPlotagem = ((pltSelecao)_Plotagem).Salvar();  
      mDados.Canal = 0;

      Dados = Salvando(mDados);
      mDados = null;

      return Dados;
    }

    /// <summary>
    /// Writes one row whose values follow the column order of the embedded schSelecao.xsd; Carregar
    /// reads the same columns by name. Acao is stored as its integer value.
    /// </summary>
    private string Salvando(clDados Dados)
    {
      DataSet Tabela = new DataSet();
      Tabela.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schSelecao.xsd"));
      DataRowCollection Linhas = Tabela.Tables[0].Rows;
      Linhas.Add(new object[] 
      { Dados.Nome,
        Dados.NomeReferencia,
        Dados.Faixas,
        ((int)Dados.Acao).ToString("0"),
        Dados.ConfiguracaoPlotagem,
        Dados.Configurado.ToString(),
        Dados.Canal.ToString(),
        Dados.IndexCanalReferencia.ToString()
      });

      // An ISO-8859-1 XML declaration is prepended, the text goes through CriptografarParaByte
      // with _Senha as both arguments, and the bytes are turned back into a string.
      string Retorno = Criptografia.Criptografia.ConverterByteEmString(Criptografia.Criptografia.CriptografarParaByte("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" + Tabela.GetXml(), _Senha, _Senha));
      Tabela.Dispose();
      Tabela = null;

      return Retorno;

    }

    /// <summary>
    /// Each s_Faixa writes its own rows into a table shaped by schDadosFaixa.xsd in _Faixas order,
    /// so CarregarFaixas restores the start/end pairs in the same order.
    /// </summary>
    private string SalvarFaixas()
    {
      DataSet Tabela = new DataSet();
      Tabela.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schDadosFaixa.xsd"));
      for (int x = 0; x < _Faixas.Count; x++)
      {
        _Faixas[x].Salvar(Tabela);
      }

      string Retorno = Criptografia.Criptografia.ConverterByteEmString(Criptografia.Criptografia.CriptografarParaByte("<?xml version=\"1.0\" encoding=\"iso-8859-1\"?>\r\n\r\n" + Tabela.GetXml(), _Senha, _Senha));
      Tabela.Dispose();
      Tabela = null;

      return Retorno;
    }

    /// <summary>
    /// Restores state written by Salvar or SalvarExpress. Null or empty input returns at once
    /// without touching state. Each column is read only if it exists, so data missing a column
    /// leaves the current value. Any exception inside the block is swallowed, yet VerificarErros
    /// still runs and Carregando is cleared.
    /// </summary>
    internal override void Carregar(string Dados)
    {
      if ((Dados == null) || (Dados == "")) { return; }
      Carregando = true;

      try
      {
        pltSelecao Plotagem = (pltSelecao)_Plotagem;
        pltSelecao.e_Setando Acao = pltSelecao.e_Setando.Nenhum;
        clTreeNode Referencia = null;
        byte[] BytesParaCopiar = Criptografia.Criptografia.ConverterStringEmBytes(Dados);
        MemoryStream Secundario = new MemoryStream(Criptografia.Criptografia.DescriptografarParaBytes(BytesParaCopiar, _Senha, _Senha));
        DataSet Tabela = new DataSet();
        Tabela.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schSelecao.xsd"));
        Tabela.ReadXml(Secundario);

        object Temp = null;
        // Entries are cleared here without being disposed; CarregarFaixas then appends the loaded
        // markers.
        _Faixas.Clear();

        if (Tabela.Tables[0].Rows.Count > 0)
        {
          if (ExisteColuna(Tabela, "nome"))
          {
            Temp = Tabela.Tables[0].Rows[0]["nome"];
            if (Temp != null) { SetNome(Temp.ToString()); }
          }
          if (ExisteColuna(Tabela, "nomereferencia"))
          {
            Temp = Tabela.Tables[0].Rows[0]["nomereferencia"];
            if (Temp != null) { _NomeReferencia = Temp.ToString(); }
          }
          if (ExisteColuna(Tabela, "selecoes"))
          {
            Temp = Tabela.Tables[0].Rows[0]["selecoes"];
            if ((Temp != null) && ((Temp.ToString() != "")))
            {
              CarregarFaixas(Temp.ToString());
            }
          }
          if (ExisteColuna(Tabela, "acao"))
          {
            Temp = Tabela.Tables[0].Rows[0]["acao"];
            if (Temp != null)
            {
              // The stored integer is cast straight to e_Setando and applied to the plot.
              Acao = (pltSelecao.e_Setando)Convert.ToInt32(Temp);
              Plotagem.Acao = Acao;
            }
          }

          if (ExisteColuna(Tabela, "configgrafico"))
          {
            Temp = Tabela.Tables[0].Rows[0]["configgrafico"];
            if (Temp != null)
            {
              ((pltSelecao)_Plotagem).Carregar(Temp.ToString());
            }
          }

          if (ExisteColuna(Tabela, "configurado"))
          {
            Temp = Tabela.Tables[0].Rows[0]["configurado"];
            if (Temp != null)
            {
              _Configurado = Convert.ToBoolean(Temp);
            }
          }

          // The reference lookup here needs _NomeReferencia and _Configurado, which must already
          // have been read from their columns above.
          if (ExisteColuna(Tabela, "canal"))
          {
            Temp = Tabela.Tables[0].Rows[0]["canal"];
            if (Temp != null)
            {
              _CanalReferencia = Convert.ToInt32(Temp);
              if (_Configurado)
              {
                // The reference node is found by name in the tree. If it or its channel is
                // missing, the plot's reference is left unchanged and VerificarErros reports the
                // problem.
                Referencia = FormularioExperimento.SelecionarNode(TreeView.Nodes, _NomeReferencia);
                if (Referencia != null)
                {
                  IPlotagemExperimento PlotagemSinal = ((ISinal)Referencia).RetornarSinalPeloCanal(_CanalReferencia);
                  if (PlotagemSinal != null)
                  {
                    Plotagem.SetarPlotagemReferencia(PlotagemSinal);
                  }
                }
              }
            }
          }
          if (ExisteColuna(Tabela, "indexcanalreferencia"))
          {
            Temp = Tabela.Tables[0].Rows[0]["indexcanalreferencia"];
            if (Temp != null)
            {
              _IndexCanalReferencia = Convert.ToInt32(Temp);
            }
          }
        }

        Tabela.Dispose();
        Tabela = null;

        Secundario.Close();
        Secundario.Dispose();
        Secundario = null;

        // A configured node rebuilds its plot markers and output channel from the loaded data;
        // FinalizarConfiguracao keeps the restored grid because Carregando is still true.
        if (_Configurado)
        {
          CopiarParaPlotagem();
          FinalizarConfiguracao();
        }
      }
      catch
      {
      }

      VerificarErros();
      Carregando = false;
    }

    /// <summary>
    /// Decodes the nested marker string like Carregar does and appends one s_Faixa per table row,
    /// in row order.
    /// </summary>
    private void CarregarFaixas(string Dados)
    {
      byte[] BytesParaCopiar = Criptografia.Criptografia.ConverterStringEmBytes(Dados);
      MemoryStream Secundario = new MemoryStream(Criptografia.Criptografia.DescriptografarParaBytes(BytesParaCopiar, _Senha, _Senha));
      DataSet Tabela = new DataSet();
      Tabela.ReadXmlSchema(Assembly.GetExecutingAssembly().GetManifestResourceStream("CALTETEC.Constantes.Schemas.Calculos.schDadosFaixa.xsd"));
      Tabela.ReadXml(Secundario);

      pltSelecao Plotagem = (pltSelecao)_Plotagem;

      clFaixa.s_Faixa Novo = null;
      for (int y = 0; y < Tabela.Tables[0].Rows.Count; y++)
      {
        Novo = new clFaixa.s_Faixa();
        Novo.Carregar(Tabela, y);
        _Faixas.Add(Novo);
      }
    }

    /// <summary>
    /// Follows a rename of the referenced node; other names are ignored.
    /// </summary>
    internal override void MudarNomeReferencia(string NomeAntigo, string NomeNovo)
    {
      if (_NomeReferencia == NomeAntigo)
      {
        _NomeReferencia = NomeNovo;
      }
    }

    /// <summary>
    /// Unsubscribes the mouse handlers of both this plot and its output plot, and disposes the
    /// output channel.
    /// </summary>
    public override void Excluir()
    {
      DesvincularEventosMouse();
      ((pltSelecao)_Plotagem).PlotagemExperimento.DesvincularEventosMouse();

      if (_CanalTracado != null)
      {
        _CanalTracado.Dispose();
      }
      _CanalTracado = null;

      FormularioExperimento.SelecionarNode(FormularioExperimento.tvCalculos.Nodes, _NomeReferencia);
    }

    /// <summary>
    /// Recomputes this node's status. With a reference name it reports, in order of precedence, a
    /// missing node (HxA00001), a node not OK (HxA00002) or a node with no signal on the channel
    /// (HxA00008). A separate check adds HxA00008 again when the channel is 0. An empty name
    /// reports HxA00003. Status becomes Erro if anything was added, otherwise OK.
    /// </summary>
    public override bool VerificarErros()
    {
      bool Erro = false;

      Erro = base.VerificarErros();

      if (_NomeReferencia != "")
      {
        clTreeNode Temp = SelecionarNode(TreeView.Nodes, _NomeReferencia);
        if (Temp == null)
        {
          DadosErro Erro2 = new DadosErro(Nome, "HxA00001");
          // The "<a>" placeholder in the message text is replaced with the reference name.
          Erro2.Descricao = Erro2.Descricao.Replace("<a>", _NomeReferencia);
          _DadosErros.Add(Erro2);
          Erro = true;
        }
        else if (Temp.Estatus != e_EstatusCalculo.OK)
        {
          DadosErro Erro2 = new DadosErro(Nome, "HxA00002");
          Erro2.Descricao = Erro2.Descricao.Replace("<a>", _NomeReferencia);
          _DadosErros.Add(Erro2);
          Erro = true;
        }
        else if (((ISinal)Temp).RetornarSinalPeloCanal(_CanalReferencia) == null)
        {
          DadosErro Erro2 = new DadosErro(Nome, "HxA00008");
          _DadosErros.Add(Erro2);
          Erro = true;
        }

        if (_CanalReferencia == 0)
        {
          DadosErro Erro2 = new DadosErro(Nome, "HxA00008");
          _DadosErros.Add(Erro2);
          Erro = true;
        }
      }
      else
      {
        DadosErro Erro2 = new DadosErro(Nome, "HxA00003");
        _DadosErros.Add(Erro2);
        Erro = true;
      }

      if (Erro)
      {
        AtualizarEstatus(e_EstatusCalculo.Erro);
      }
      else
      {
        AtualizarEstatus(e_EstatusCalculo.OK);
      }

      return Erro;
    }

    /// <summary>
    /// Index is ignored: a configured node returns its single output plot, an unconfigured one
    /// returns null.
    /// </summary>
    public pltSinal RetornarSinal(int Index)
    {
      if ((_Configurado))
      {
        return ((pltSelecao)_Plotagem).PlotagemExperimento;
      }
      return null;
    }

    /// <summary>
    /// Reports the output's point count, or 0 when the plot, output plot or its segments are
    /// missing.
    /// </summary>
    public void SelecionarGrafico(int Index)
    {
      if ((((pltSelecao)_Plotagem) != null) && (((pltSelecao)_Plotagem).PlotagemExperimento != null) && (((pltSelecao)_Plotagem).PlotagemExperimento.TrechoMemoria != null))
      {
        InvokeTotalDePontos(((pltSelecao)_Plotagem).PlotagemExperimento.TrechoMemoria.TotalPontos);
      }
      else
      {
        InvokeTotalDePontos(0);
      }
    }

    public int SelectedIndex
    {
      // Always 0, since there is only one output signal.
      get { return 0; }
    }

    /// <summary>
    /// Canal is ignored; this behaves like RetornarSinal.
    /// </summary>
    public pltSinal RetornarSinalPeloCanal(int Canal)
    {
      pltSelecao PlotagemEscolhida = (pltSelecao)_Plotagem;

      if ((_Configurado))
      {

        return PlotagemEscolhida.PlotagemExperimento;

      }

      return null;
    }

    /// <summary>
    /// Always returns 0 whatever signal is passed.
    /// </summary>
    public int RetornarIndexSinal(pltSinal Sinal)
    {
      pltSelecao PlotagemEscolhida = (pltSelecao)_Plotagem;

      return 0;
    }

    /// <summary>
    /// True when the given name matches the text of the control behind the output plot or behind
    /// the reference signal's plot.
    /// </summary>
    public override bool PrecisaResetar(string NomeReferencia)
    {
      bool Retorno = false;
      pltSelecao Plotagem = (pltSelecao)_Plotagem;

      Retorno |= (Plotagem.PlotagemExperimento.ControleBase.Text == NomeReferencia);
      Retorno |= (Plotagem.PlotagemReferencia.PlotagemExperimento.ControleBase.Text == NomeReferencia);

      return Retorno;
    }

    /// <summary>
    /// Called after a node is rebuilt. If it is this node's reference and this node is configured,
    /// the selection plot takes the new signal for the stored channel, and an error check is
    /// queued.
    /// </summary>
    public override void RecriarVinculos(clTreeNode Referencia)
    {
      if (_NomeReferencia == Referencia.Text)
      {
        if (_Configurado)
        {
          pltSinal PlotagemSinal = ((ISinal)Referencia).RetornarSinalPeloCanal(_CanalReferencia);
          ((pltSelecao)_Plotagem).SetarPlotagemReferencia(PlotagemSinal);
          FormularioExperimento.AdicionarAcaoSincrona(new frmExperimento.UsoGeralHandler(FormularioExperimento.VerificarErros));
        }
      }
    }

    /// <summary>
    /// Opens the export dialog for this node's output signal only. Nothing happens if no experiment
    /// node is found above this one.
    /// </summary>
    private void _MenuExportarTracado_Click(object sender, EventArgs e)
    {
      clExperimento Experimento = RetornarNodeExperimento();

      if (Experimento != null)
      {
        List<pltSinal> PlotagemTracados = new List<pltSinal>();
        PlotagemTracados.Add(((pltSelecao)_Plotagem).PlotagemExperimento);

        frmExportarTracado Formulario = new frmExportarTracado(_FormularioPrincipal._ProjetoAberto.CaminhoProjeto + _FormularioPrincipal._ProjetoAberto.Experimentos.Pasta, Experimento.CaminhoNode, PlotagemTracados, _FormularioPrincipal);
        Formulario.ShowDialog();

        PlotagemTracados.Clear();
        PlotagemTracados = null;
      }
    }

    /// <summary>
    /// Moves the camera to the given index only when the plot is a pltSelecao.
    /// </summary>
    public override void AtualizarPosicaoCamera(UInt32 Index)
    {
      if ((_Plotagem as pltSelecao) != null)
      {
        (_Plotagem as pltSelecao).PosicionarCamera(Index);
      }
    }

    /// <summary>
    /// Any exception from the plot is swallowed and 0 returned, the same value used when there is
    /// no pltSelecao.
    /// </summary>
    public override UInt32 RetornarIndexCamera()
    {
      try
      {
        if ((_Plotagem as pltSelecao) != null)
        {
          return (_Plotagem as pltSelecao).RetornarIndexCamera();
        }
      }
      catch
      {
      }

      return 0;
    }

    public override void AtualizarTotalPontos()
    {
      (_Plotagem as pltSelecao).AtualizarTotalPontos();
    }

    /// <summary>
    /// Base disposal runs first; then every marker is disposed, the list and menu item are released
    /// and GraficoChanged subscribers are dropped.
    /// </summary>
    public override void Dispose()
    {
      base.Dispose();

      while (_Faixas.Count > 0)
      {
        clFaixa.s_Faixa Remover = _Faixas[0];
        _Faixas.RemoveAt(0);
        Remover.Dispose();
        Remover = null;
      }
      _Faixas = null;
      GraficoChanged = null;

      _MenuExportarTracado = null;
    }

    /// <summary>
    /// One selection: _Faixa1 is its start marker and _Faixa2 its end marker. Their value, set and
    /// selected events are re-raised with a flag telling which marker fired, and the pair is shown
    /// as selected by colour.
    /// </summary>
    internal class c_Selecao : IDisposable
    {
      public event ValorAlteradoHandler ValorAlterado;
      public event FaixaSetadaHandler FaixaSetada;
      public event FaixaSelecionadaHandler FaixaSelecionada;

      public pltFaixa _Faixa1;
      public pltFaixa _Faixa2;

      private clTreeNode Referencia;

      /// <summary>
      /// Vertex array for the selection's shaded fill; the constructor gives all six vertices a
      /// translucent orange.
      /// </summary>
      public VertexPositionColor[] _Triangulos;

      private Color _CorFaixa = Color.Orange;
      private Color _CorFaixaSelecionada = Color.Green;

      /// <summary>
      /// Listener exceptions are caught and dropped, so a failing subscriber never propagates back
      /// into the marker that raised the event. The other two Invoke methods do the same.
      /// </summary>
      private void InvokeValorAlterado(EventoValorMudado e)
      {
        try
        {
          if (ValorAlterado != null)
          {
            this.ValorAlterado(this, e);
          }
        }
        catch
        {
        }
      }

      private void InvokeFaixaSetada(EventoFaixaSetada e)
      {
        try
        {
          if (FaixaSetada != null)
          {
            this.FaixaSetada(this, e);
          }
        }
        catch
        {
        }
      }

      /// <summary>
      /// The Faixa argument is ignored; listeners always receive this selection.
      /// </summary>
      private void InvokeFaixaSelecionada(object Faixa)
      {
        try
        {
          if (FaixaSelecionada != null)
          {
            this.FaixaSelecionada(this);
          }
        }
        catch
        {
        }
      }

      public c_Selecao(clTreeNode Referencia)
      {
        this.Referencia = Referencia;
      }

      /// <summary>
      /// Builds a working pair on the given control and viewport. The start marker begins in
      /// SetandoXI status and the end marker in NaoSetado. Both are vertical, draw in the shared
      /// external viewport and are placed by clicking. Carregando is applied only during setup and
      /// cleared at the end.
      /// </summary>
      public c_Selecao(clTreeNode Referencia, ctrlXNAControl ControleGrafico, frmPrincipal FormularioPrincipal, ctrlXNAControl.Viewports ViewPort, bool Carregando)
        : this(Referencia)
      {
        clFaixa.s_Faixa Faixa = new clFaixa.s_Faixa();
        Faixa.Estatus = e_EstatusCalculoFaixa.SetandoXI;
        _Faixa1 = new pltFaixa(Referencia);
        _Faixa1.Carregando = Carregando;
        _Faixa1.SetFaixas(Faixa);
        _Faixa1.SetReferencia((pltSelecao)((clSelecao)Referencia)._Plotagem);
        _Faixa1.FaixaUnica.Formato = e_FormatoCalculoFaixa.Vertical;
        _Faixa1.UsarViewPortExterno = true;
        _Faixa1.ViewPortExterno = ViewPort;
        _Faixa1.SetControleGrafico(ControleGrafico);
        _Faixa1.Resetar();
        _Faixa1.SetarNoClique = true;

        Faixa = new clFaixa.s_Faixa();
        Faixa.Estatus = e_EstatusCalculoFaixa.NaoSetado;
        _Faixa2 = new pltFaixa(Referencia);
        _Faixa2.Carregando = Carregando;
        _Faixa2.SetFaixas(Faixa);
        _Faixa2.SetReferencia((pltSelecao)((clSelecao)Referencia)._Plotagem);
        _Faixa2.UsarViewPortExterno = true;
        _Faixa2.ViewPortExterno = ViewPort;
        _Faixa2.FaixaUnica.Formato = e_FormatoCalculoFaixa.Vertical;
        _Faixa2.SetControleGrafico(ControleGrafico);
        _Faixa2.Resetar();
        _Faixa2.SetarNoClique = true;

        _Triangulos = new VertexPositionColor[6];
        Color Cor = Color.Orange;
        // Alpha 70 out of 255 keeps the fill translucent over the signal.
        Cor = new Color(Cor.R, Cor.G, Cor.B, 70);
        for (int y = 0; y < 6; y++)
        {
          _Triangulos[y].Color = Cor;
        }
        CriarEventos();
        _Faixa1.Carregando = false;
        _Faixa2.Carregando = false;

        // New selections start in the unselected colour.
        this.RemoverSelecaoFaixa();
      }

      /// <summary>
      /// Replacing a marker moves the value and set subscriptions from the old marker to the new
      /// one. FaixaSelecionada is not rewired here; CriarEventos handles that.
      /// </summary>
      public pltFaixa Faixa1
      {
        set
        {
          if (_Faixa1 != null)
          {
            _Faixa1.AtualizarValor -= new pltFaixa.AtualizarValorHandler(_Faixa1_AtualizarValor);
            _Faixa1.FaixaSetada -= new pltFaixa.FaixaSelecionadaHandler(_Faixa1_FaixaSetada);
          }
          _Faixa1 = value;
          _Faixa1.AtualizarValor += new pltFaixa.AtualizarValorHandler(_Faixa1_AtualizarValor);
          _Faixa1.FaixaSetada += new pltFaixa.FaixaSelecionadaHandler(_Faixa1_FaixaSetada);
        }
        get
        {
          return _Faixa1;
        }
      }

      public pltFaixa Faixa2
      {
        set
        {
          if (_Faixa2 != null)
          {
            _Faixa2.AtualizarValor -= new pltFaixa.AtualizarValorHandler(_Faixa2_AtualizarValor);
            _Faixa2.FaixaSetada -= new pltFaixa.FaixaSelecionadaHandler(_Faixa2_FaixaSetada);
          }
          _Faixa2 = value;
          _Faixa2.AtualizarValor += new pltFaixa.AtualizarValorHandler(_Faixa2_AtualizarValor);
          _Faixa2.FaixaSetada += new pltFaixa.FaixaSelecionadaHandler(_Faixa2_FaixaSetada);
        }
        get
        {
          return _Faixa2;
        }
      }

      public Color CorFaixa
      {
        set
        {
          _CorFaixa = value;
        }
        get
        {
          return _CorFaixa;
        }
      }

      public Color CorFaixaSelecionada
      {
        set
        {
          _CorFaixaSelecionada = value;
        }
        get
        {
          return _CorFaixaSelecionada;
        }
      }

      /// <summary>
      /// RemoverEventos runs first so repeated calls never subscribe a handler twice.
      /// </summary>
      public void CriarEventos()
      {
        RemoverEventos();

        _Faixa1.AtualizarValor += new pltFaixa.AtualizarValorHandler(_Faixa1_AtualizarValor);
        _Faixa1.FaixaSetada += new pltFaixa.FaixaSelecionadaHandler(_Faixa1_FaixaSetada);
        _Faixa1.FaixaSelecionada += new pltFaixa.FaixaSelecionadaHandler(InvokeFaixaSelecionada);

        _Faixa2.AtualizarValor += new pltFaixa.AtualizarValorHandler(_Faixa2_AtualizarValor);
        _Faixa2.FaixaSetada += new pltFaixa.FaixaSelecionadaHandler(_Faixa2_FaixaSetada);
        _Faixa2.FaixaSelecionada += new pltFaixa.FaixaSelecionadaHandler(InvokeFaixaSelecionada);
      }

      public void RemoverEventos()
      {
        if (_Faixa1 != null)
        {
          _Faixa1.AtualizarValor -= new pltFaixa.AtualizarValorHandler(_Faixa1_AtualizarValor);
          _Faixa1.FaixaSetada -= new pltFaixa.FaixaSelecionadaHandler(_Faixa1_FaixaSetada);
          _Faixa1.FaixaSelecionada -= new pltFaixa.FaixaSelecionadaHandler(InvokeFaixaSelecionada);
        }

        if (_Faixa2 != null)
        {
          _Faixa2.AtualizarValor -= new pltFaixa.AtualizarValorHandler(_Faixa2_AtualizarValor);
          _Faixa2.FaixaSetada -= new pltFaixa.FaixaSelecionadaHandler(_Faixa2_FaixaSetada);
          _Faixa2.FaixaSelecionada -= new pltFaixa.FaixaSelecionadaHandler(InvokeFaixaSelecionada);
        }
      }

      void _Faixa1_FaixaSetada(object sender)
      {
        InvokeFaixaSetada(new EventoFaixaSetada(true));
      }

      void _Faixa2_FaixaSetada(object sender)
      {
        InvokeFaixaSetada(new EventoFaixaSetada(false));
      }

      void _Faixa1_AtualizarValor(object sender, pltFaixa.EventoAtualizar e)
      {
        EventoValorMudado Evento = new EventoValorMudado(true, e);
        InvokeValorAlterado(Evento);
      }

      void _Faixa2_AtualizarValor(object sender, pltFaixa.EventoAtualizar e)
      {
        EventoValorMudado Evento = new EventoValorMudado(false, e);
        InvokeValorAlterado(Evento);
      }

      public void SelecionarFaixa()
      {
        _Faixa1.FaixaUnica.SetColor(_CorFaixaSelecionada);
        _Faixa2.FaixaUnica.SetColor(_CorFaixaSelecionada);
      }

      public void RemoverSelecaoFaixa()
      {
        _Faixa1.FaixaUnica.SetColor(_CorFaixa);
        _Faixa2.FaixaUnica.SetColor(_CorFaixa);
      }

      public void Resetar()
      {
        _Faixa1.Resetar();
        _Faixa2.Resetar();
      }

      /// <summary>
      /// Returns an independent pair: both markers are cloned, the vertex structs are copied into a
      /// new array, and handlers are wired to the clones. The copy starts with no subscribers of
      /// its own.
      /// </summary>
      public c_Selecao Clone(frmPrincipal FormularioPrincipal)
      {
        c_Selecao Retorno = new c_Selecao(this.Referencia);

        Retorno._Faixa1 = _Faixa1.Clone();
        Retorno._Faixa2 = _Faixa2.Clone();

        Retorno._Triangulos = new VertexPositionColor[_Triangulos.Length];
        for (int x = 0; x < _Triangulos.Length; x++)
        {
          Retorno._Triangulos[x] = _Triangulos[x];
        }

        Retorno.CriarEventos();

        Retorno._Faixa1.Resetar();
        Retorno._Faixa2.Resetar();

        return Retorno;
      }

      /// <summary>
      /// Label text such as " - I:1,234.500 / F:2,000.000" for start 1234.5 and end 2000 under a
      /// culture that groups with commas. It shows zeros when either marker is null.
      /// </summary>
      public string RetornarDados
      {
        get
        {
          if ((_Faixa1 != null) && (_Faixa2 != null))
          {
            return " - I:" + _Faixa1.FaixaUnica.TempoI.ToString("#,##0.000") +
              " / F:" + _Faixa2.FaixaUnica.TempoI.ToString("#,##0.000");
          }
          else
          {
            return " - I:" + (0).ToString("#,##0.000") +
              " / F:" + (0).ToString("#,##0.000");
          }
        }
      }

      public delegate void ValorAlteradoHandler(c_Selecao sender, EventoValorMudado e);
      public delegate void FaixaSetadaHandler(c_Selecao sender, EventoFaixaSetada e);
      public delegate void FaixaSelecionadaHandler(c_Selecao sender);

      /// <summary>
      /// Carries the marker's update data plus a flag that is true when the start marker changed
      /// and false for the end marker.
      /// </summary>
      public class EventoValorMudado : EventArgs
      {
        private bool _ValorMudadoFaixa1;
        private pltFaixa.EventoAtualizar _Valor;

        public EventoValorMudado(bool ValorMudadoFaixa1, pltFaixa.EventoAtualizar e)
        {
          _ValorMudadoFaixa1 = ValorMudadoFaixa1;
          _Valor = e;
        }

        public bool ValorMudadoFaixa1
        {
          get { return _ValorMudadoFaixa1; }
        }

        public pltFaixa.EventoAtualizar Valor
        {
          get { return _Valor; }
        }
      }

      /// <summary>
      /// True when the start marker was set, false for the end marker.
      /// </summary>
      public class EventoFaixaSetada : EventArgs
      {
        private bool _Faixa1;

        public EventoFaixaSetada(bool Faixa1)
        {
          _Faixa1 = Faixa1;
        }

        public bool Faixa1
        {
          get { return _Faixa1; }
        }
      }

      /// <summary>
      /// Handlers are removed before the markers are disposed, so the disposed markers keep no
      /// references back to this selection.
      /// </summary>
      public void Dispose()
      {
        this.RemoverEventos();
        if (_Faixa1 != null) { _Faixa1.Dispose(); }
        _Faixa1 = null;
        if (_Faixa2 != null) { _Faixa2.Dispose(); }
        _Faixa2 = null;
        _Triangulos = null;
        Referencia = null;
      }
    }

    /// <summary>
    /// Plain container that Salvar and SalvarExpress fill and Salvando turns into a schema row.
    /// </summary>
    private class clDados
    {
      public string Nome;
      public bool Configurado;
      public string NomeReferencia;
      public int IndexCanalReferencia;
      public string Faixas;
      public pltSelecao.e_Setando Acao;
      public string ConfiguracaoPlotagem;
      public int Canal;
    }
  }
}
