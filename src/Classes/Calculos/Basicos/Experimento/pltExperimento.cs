/*
 * Holds one pltSinal per channel of an experiment and shows them one at a time, with
 * _SelectedIndex choosing the signal that gets drawing, camera updates, mouse input and the
 * IPlotagemExperimento conversions. Settings that concern every signal (Configurando, graphic
 * control, event manager, device reset, resize, reset) are passed down to all of them. The channel
 * menu is built in SetControleGrafico from the current list, AdicionarSinal appends to it once it
 * exists, and its IndexChanged calls SelecionarSinal, so signals can be added before or after the
 * graphic control is set. Salvar and Carregar keep each signal's settings by its position in the
 * list, joined with '|'.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

using CALTETEC.Classes.AbrirArquivos.Memoria;
using CALTETEC.Classes.Plotagem;
using CALTETEC.Controles.Grafico;
using CALTETEC.Formularios.Experimento;
using CALTETEC.Interfaces;

namespace CALTETEC.Classes.Calculos.Basicos.Experimento
{
    /// <summary>
    /// Plotagem de um experimento: um pltSinal por canal, cada um com o seu próprio viewport e
    /// câmera. Só o sinal selecionado é desenhado e recebe o mouse; o menu de canais troca a seleção.
    /// </summary>
    internal class pltExperimento : ClasseBase, IEventosMouse, IPlotagemExperimento
    {
        /// <summary>
        /// Separador das configurações de cada sinal dentro da string salva
        /// </summary>
        private const char c_Separador = '|';

        #region Eventos
        /// <summary>
        /// Disparado quando o sinal selecionado muda, com o novo índice
        /// </summary>
        public event frmExperimento.ParametrosIntGeralHandler GraficoChanged;
        /// <summary>
        /// Repassa o AtualizarScroll do sinal selecionado
        /// </summary>
        internal event pltSinal.ConfiguracoesAlteradasHandler AtualizarScroll;

        /// <summary>
        /// Handler exceptions are swallowed, so a failing subscriber does not reach the caller of
        /// SelecionarSinal, such as the channel menu's mouse handling.
        /// </summary>
        private void InvokeGraficoChanged(int Index)
        {
            try
            {
                if (GraficoChanged != null)
                    GraficoChanged(Index);
            }
            catch { }
        }

        /// <summary>
        /// Only reached for the selected signal, because Sinal_AtualizarScroll filters by sender
        /// first.
        /// </summary>
        private void InvokeAtualizarScroll(object sender)
        {
            try
            {
                if (AtualizarScroll != null)
                    AtualizarScroll(sender);
            }
            catch { }
        }
        #endregion

        #region Variáveis
        private List<pltSinal> _Sinais;
        /// <summary>
        /// AdicionarSinal never changes this, so after loading channels it stays -1 until
        /// SelecionarSinal is called, and until then nothing is drawn.
        /// </summary>
        private int _SelectedIndex;
        private bool _PlotarMenuCanais;
        /// <summary>
        /// Null until SetControleGrafico receives a non-null control; every use checks for null.
        /// </summary>
        private clMenuCanais _MenuCanais;
        /// <summary>
        /// Passed to the channel menu's AjustarMedidas on the first graphic control and on every
        /// Resize.
        /// </summary>
        private ClasseBase.s_Bordas _Bordas;
        #endregion

        #region Construtores
        internal pltExperimento(clExperimento ControleBase)
            : base(ControleBase, true)
        {
            _Sinais = new List<pltSinal>();
            _SelectedIndex = -1;
            _PlotarMenuCanais = true;
            _Bordas = new ClasseBase.s_Bordas(35, 30, 60, 22);
        }
        #endregion

        #region Propriedades
        /// <summary>
        /// Sinais do experimento, na ordem dos canais
        /// </summary>
        public List<pltSinal> Sinais
        {
            get { return _Sinais; }
        }

        /// <summary>
        /// Índice do sinal selecionado; -1 quando nenhum está selecionado
        /// </summary>
        public int SelectedIndex
        {
            get { return _SelectedIndex; }
        }

        /// <summary>
        /// Sinal selecionado; null quando nenhum está selecionado
        /// </summary>
        public pltSinal SinalSelecionado
        {
            get
            {
                // The range check also covers an index that has outlived its signal, returning
                // null instead of throwing.
                if (_SelectedIndex >= 0 && _SelectedIndex < _Sinais.Count)
                    return _Sinais[_SelectedIndex];
                return null;
            }
        }

        #region IPlotagemExperimento
        /// <summary>
        /// As conversões de tempo e valor são as do sinal selecionado
        /// </summary>
        public pltSinal PlotagemExperimento
        {
            get { return SinalSelecionado; }
            // A value that is not in the list, or null, gives IndexOf -1, which SelecionarSinal
            // ignores, so the selection stays as it was.
            set { SelecionarSinal(_Sinais.IndexOf(value)); }
        }

        /// <summary>
        /// With no selected signal every conversion returns 0 and MouseDentroAreaUtil returns
        /// false, so callers get neutral values instead of a null reference.
        /// </summary>
        public float MultiplicadorDivisaoHorizontal() { return SinalSelecionado == null ? 0 : SinalSelecionado.MultiplicadorDivisaoHorizontal(); }
        public float MultiplicadorDivisaoVertical() { return SinalSelecionado == null ? 0 : SinalSelecionado.MultiplicadorDivisaoVertical(); }
        public float RetornarTempo(float PosicaoWorld) { return SinalSelecionado == null ? 0 : SinalSelecionado.RetornarTempo(PosicaoWorld); }
        public float RetornarPosicaoWorld(float Tempo) { return SinalSelecionado == null ? 0 : SinalSelecionado.RetornarPosicaoWorld(Tempo); }
        public float CalcularValor(float Tempo) { return SinalSelecionado == null ? 0 : SinalSelecionado.CalcularValor(Tempo); }
        public float RetornarValor(float PosicaoWorld) { return SinalSelecionado == null ? 0 : SinalSelecionado.RetornarValor(PosicaoWorld); }
        public float RetornarValorWorld(float Valor) { return SinalSelecionado == null ? 0 : SinalSelecionado.RetornarValorWorld(Valor); }
        public bool MouseDentroAreaUtil() { return SinalSelecionado != null && SinalSelecionado.MouseDentroAreaUtil(); }
        #endregion

        /// <summary>
        /// Indica se o menu de canais é desenhado e recebe o mouse
        /// </summary>
        public bool PlotarMenuCanais
        {
            get { return _PlotarMenuCanais; }
            set { _PlotarMenuCanais = value; }
        }

        public override bool Configurando
        {
            get { return base.Configurando; }
            set
            {
                base.Configurando = value;
                // Each signal is set in its own try, so one that throws does not keep the rest
                // from getting the value; signals added later copy _Configurando in
                // AdicionarSinal.
                foreach (pltSinal l_Sinal in _Sinais)
                {
                    try
                    {
                        l_Sinal.Configurando = value;
                    }
                    catch { }
                }
            }
        }

        public override Color CorFundo
        {
            get
            {
                // The background follows the selected signal, and the base color is used only
                // while nothing is selected.
                pltSinal l_Sinal = SinalSelecionado;
                if (l_Sinal != null)
                    return l_Sinal.CorFundo;
                return base.CorFundo;
            }
        }
        #endregion

        #region Sinais
        /// <summary>
        /// Adiciona um sinal para o canal. Um canal nulo (que não pôde ser carregado) não é
        /// adicionado.
        /// </summary>
        public void AdicionarSinal(CanaisArquivo Canal)
        {
            // Because null channels are skipped, a signal's position can differ from its channel's
            // position in the file; the menu names and Salvar/Carregar all go by position in
            // _Sinais.
            if (Canal == null)
                return;

            pltSinal l_Sinal = new pltSinal(_ControleBase);
            l_Sinal.CanalArquivo = Canal;
            l_Sinal.TrechoMemoria = Canal.Trechos;
            l_Sinal._PosicionarPrimeiroPonto = true;
            // Both handlers are removed again in DescartarSinal; they must stay paired so a
            // removed signal cannot queue resets on this plot.
            l_Sinal.ConfiguracoesAlteradas += new pltSinal.ConfiguracoesAlteradasHandler(Sinal_ConfiguracoesAlteradas);
            l_Sinal.AtualizarScroll += new pltSinal.ConfiguracoesAlteradasHandler(Sinal_AtualizarScroll);
            _Sinais.Add(l_Sinal);

            // A signal added after the event manager or graphic control was set is wired here; one
            // added before is wired later by SetGerenciaEventos and SetControleGrafico.
            if (_GerenciaEventos != null)
                l_Sinal.SetGerenciaEventos(_GerenciaEventos);
            if (_ControleGrafico != null)
            {
                l_Sinal.SetControleGrafico(_ControleGrafico);
                HabilitarEdicao(l_Sinal);
            }
            try
            {
                l_Sinal.Configurando = _Configurando;
            }
            catch { }
            // Without a menu yet, SetControleGrafico builds the entries from the whole list later.
            // The index is the new signal's, so a third signal without a title is listed as "Canal
            // 3".
            if (_MenuCanais != null)
                _MenuCanais.Add(NomeCanal(Canal, _Sinais.Count - 1));
        }

        /// <summary>
        /// The experiment's own channels are the ones whose markers the user may edit. A signal
        /// whose side menu could not be made (no viewport yet) gets it on the next control.
        /// </summary>
        private static void HabilitarEdicao(pltSinal Sinal)
        {
            try
            {
                Sinal.HabilitarEdicao = true;
            }
            catch { }
        }

        private static string NomeCanal(CanaisArquivo Canal, int Index)
        {
            // A null, empty or whitespace-only title falls back to a 1-based name: index 0 gives
            // "Canal 1".
            if (Canal.Titulo != null && Canal.Titulo.Trim() != "")
                return Canal.Titulo;
            return "Canal " + (Index + 1).ToString();
        }

        /// <summary>
        /// Seleciona o sinal do índice. Um índice fora da lista não muda nada.
        /// </summary>
        public void SelecionarSinal(int Index)
        {
            // Out-of-range values, -1 included, are ignored, so a selection cannot be cleared
            // here; only Limpar sets _SelectedIndex back to -1.
            if (Index < 0 || Index >= _Sinais.Count)
                return;

            _SelectedIndex = Index;
            // The menu is set only when it differs and has an entry at that index, so a menu with
            // fewer entries than signals is never given an invalid index.
            if (_MenuCanais != null && _MenuCanais.SelectedIndex != Index && Index < _MenuCanais.Count)
                _MenuCanais.SelectedIndex = Index;

            ForcarCameraMoved = true;
            if (_ControleBase != null)
            {
                _ControleBase.AtualizarTotalPontos();
                // The reset is queued only while a graphic control is attached.
                if (_ControleBase.FormularioExperimento != null && _ControleGrafico != null)
                    _ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(this));
            }
            InvokeGraficoChanged(Index);
        }

        /// <summary>
        /// Remove todos os sinais
        /// </summary>
        public void Limpar()
        {
            // The index is cleared first, so SinalSelecionado returns null while the signals are
            // being removed and disposed.
            _SelectedIndex = -1;
            if (_MenuCanais != null)
                _MenuCanais.Clear();
            // Signals are taken off from the end, each unsubscribed and disposed after it leaves
            // the list.
            while (_Sinais.Count > 0)
            {
                pltSinal l_Sinal = _Sinais[_Sinais.Count - 1];
                _Sinais.RemoveAt(_Sinais.Count - 1);
                DescartarSinal(l_Sinal);
            }
        }

        private void DescartarSinal(pltSinal Sinal)
        {
            // Removal with a new delegate works because delegates compare equal by target and
            // method.
            Sinal.ConfiguracoesAlteradas -= new pltSinal.ConfiguracoesAlteradasHandler(Sinal_ConfiguracoesAlteradas);
            Sinal.AtualizarScroll -= new pltSinal.ConfiguracoesAlteradasHandler(Sinal_AtualizarScroll);
            try
            {
                Sinal.Dispose();
            }
            catch { }
        }

        private void Sinal_ConfiguracoesAlteradas(object sender)
        {
            if (_ControleBase != null && _ControleBase.FormularioExperimento != null)
                _ControleBase.FormularioExperimento.AdicionarPlotagemResetar(new frmExperimento.clResetar(this));
        }

        private void Sinal_AtualizarScroll(object sender)
        {
            // Scroll changes from signals that are not selected are dropped.
            if (sender == SinalSelecionado)
                InvokeAtualizarScroll(sender);
        }

        private void _MenuCanais_IndexChanged(object sender, clMenuCanais.IndexChangedEventArgs e)
        {
            // Only an actual change of entry selects a signal.
            if (e.NewIndex != e.OldIndex)
                SelecionarSinal(e.NewIndex);
        }
        #endregion

        #region Salvar e Carregar
        /// <summary>
        /// Configurações de todos os sinais, na ordem dos canais, separadas por '|'
        /// </summary>
        public object Salvar()
        {
            // Positions follow _Sinais: three signals give "a|b|c", and an empty list gives "",
            // which Carregar ignores.
            string[] l_Configuracoes = new string[_Sinais.Count];
            for (int i = 0; i < _Sinais.Count; i++)
            {
                l_Configuracoes[i] = _Sinais[i].Salvar();
            }
            return string.Join(c_Separador.ToString(), l_Configuracoes);
        }

        /// <summary>
        /// Restaura o que Salvar devolveu. Cada parte vai para o sinal da mesma posição.
        /// </summary>
        public void Carregar(string Dados)
        {
            if (Dados == null || Dados == "")
                return;

            // Extra parts or extra signals are ignored: three parts with two signals load only the
            // first two, and signals without a part keep their current settings.
            string[] l_Configuracoes = Dados.Split(c_Separador);
            for (int i = 0; i < l_Configuracoes.Length && i < _Sinais.Count; i++)
            {
                _Sinais[i].Carregar(l_Configuracoes[i]);
            }
        }
        #endregion

        #region Métodos da XNA
        internal override void SetControleGrafico(ctrlXNAControl Controle)
        {
            // The base call comes first because the menu below is built from the ViewPort it sets;
            // with a null control the signals still receive it, but the menu is left untouched.
            base.SetControleGrafico(Controle);
            foreach (pltSinal l_Sinal in _Sinais)
            {
                l_Sinal.SetControleGrafico(Controle);
                HabilitarEdicao(l_Sinal);
            }
            if (_ControleGrafico == null)
                return;

            try
            {
                // The menu is created and subscribed once; later calls clear and refill it from
                // the list, re-measure it and restore the selection.
                if (_MenuCanais == null)
                {
                    _MenuCanais = new clMenuCanais(_ControleGrafico, ViewPort);
                    _MenuCanais.IndexChanged += new clMenuCanais.IndexChangedHandler(_MenuCanais_IndexChanged);
                }
                _MenuCanais.Clear();
                for (int i = 0; i < _Sinais.Count; i++)
                {
                    _MenuCanais.Add(NomeCanal(_Sinais[i].CanalArquivo, i));
                }
                _MenuCanais.AjustarMedidas(ViewPort, _Bordas);
                // The selection is restored only when the menu has an entry at that index.
                if (_SelectedIndex >= 0 && _SelectedIndex < _MenuCanais.Count)
                    _MenuCanais.SelectedIndex = _SelectedIndex;
            }
            catch (Exception) { }
        }

        public override void SetGerenciaEventos(clGerenciaEventos GerenciaEventos)
        {
            base.SetGerenciaEventos(GerenciaEventos);
            foreach (pltSinal l_Sinal in _Sinais)
            {
                l_Sinal.SetGerenciaEventos(GerenciaEventos);
            }
        }

        internal override void ResetDevice()
        {
            base.ResetDevice();
            foreach (pltSinal l_Sinal in _Sinais)
            {
                l_Sinal.ResetDevice();
            }
        }

        internal override void Resize()
        {
            // The base resize runs before the menu is re-measured against the updated ViewPort.
            base.Resize();
            foreach (pltSinal l_Sinal in _Sinais)
            {
                l_Sinal.Resize();
            }
            if (_MenuCanais != null)
                _MenuCanais.AjustarMedidas(ViewPort, _Bordas);
        }

        protected override void Resetando()
        {
            // Every signal is reset, not only the selected one, so switching later shows a reset
            // view.
            foreach (pltSinal l_Sinal in _Sinais)
            {
                l_Sinal.Resetar();
            }
        }

        internal override bool AtualizarCamera()
        {
            pltSinal l_Sinal = SinalSelecionado;
            bool l_Moveu = false;
            // The selected signal updates first and the base after it; with |= both always run,
            // and the result is true if either camera moved.
            if (l_Sinal != null)
                l_Moveu = l_Sinal.AtualizarCamera();
            l_Moveu |= base.AtualizarCamera();
            return l_Moveu;
        }

        protected override void CameraMoving()
        {
            // Camera movement is forwarded only to the selected signal.
            pltSinal l_Sinal = SinalSelecionado;
            if (l_Sinal != null)
                l_Sinal.CameraMoved();
        }

        /// <summary>
        /// O sinal selecionado usa o seu próprio viewport e efeito
        /// </summary>
        internal override void Render(GraphicsDevice Device, byte Nivel)
        {
            pltSinal l_Sinal = SinalSelecionado;
            if (l_Sinal != null)
                l_Sinal.Render(Device, Nivel);
        }

        internal override void Render(SpriteBatch spriteBatch, byte Nivel)
        {
            pltSinal l_Sinal = SinalSelecionado;
            // At level 2 the menu is drawn after the signal, so it stays on top.
            if (l_Sinal != null)
                l_Sinal.Render(spriteBatch, Nivel);
            // O menu é desenhado uma vez, no último nível.
            if (_PlotarMenuCanais && _MenuCanais != null && Nivel == 2)
            {
                try
                {
                    _MenuCanais.Render(spriteBatch);
                }
                catch { }
            }
        }
        #endregion

        #region Eventos do Mouse
        internal override void VincularEventosMouse()
        {
            if (_GerenciaEventos != null)
            {
                // Five kinds of mouse event are registered; the flag records that the binding was
                // made.
                _GerenciaEventos.AdicionarMouseDown(this);
                _GerenciaEventos.AdicionarMouseUP(this);
                _GerenciaEventos.AdicionarMouseMove(this);
                _GerenciaEventos.AdicionarMouseShaked(this);
                _GerenciaEventos.AdicionarMouseWheel(this);
                _EventosMouseVinculados = true;
            }
        }

        public bool MouseDown(object sender, MouseEventArgs e)
        {
            // The menu has priority: a press it handles never reaches the signal, and the cursor
            // goes back to the default.
            if (_PlotarMenuCanais && _MenuCanais != null && _MenuCanais.MouseDown(sender, e))
            {
                _Cursor = Cursors.Default;
                return true;
            }
            pltSinal l_Sinal = SinalSelecionado;
            if (l_Sinal != null && l_Sinal.MouseDown(sender, e))
            {
                _Cursor = l_Sinal.Cursor;
                return true;
            }
            return false;
        }

        public bool MouseUp(object sender, MouseEventArgs e)
        {
            if (_PlotarMenuCanais && _MenuCanais != null && _MenuCanais.MouseUp(sender, e))
            {
                _Cursor = Cursors.Default;
                return true;
            }
            pltSinal l_Sinal = SinalSelecionado;
            if (l_Sinal != null && l_Sinal.MouseUp(sender, e))
            {
                _Cursor = l_Sinal.Cursor;
                return true;
            }
            return false;
        }

        public bool MouseMove(object sender, MouseEventArgs e)
        {
            if (_PlotarMenuCanais && _MenuCanais != null && _MenuCanais.MouseMove(sender, e))
            {
                _Cursor = Cursors.Default;
                return true;
            }
            // Unlike the other events, the cursor is taken from the signal even when it does not
            // handle the move, so hovering can still change it.
            pltSinal l_Sinal = SinalSelecionado;
            if (l_Sinal != null)
            {
                bool l_Tratado = l_Sinal.MouseMove(sender, e);
                _Cursor = l_Sinal.Cursor;
                return l_Tratado;
            }
            return false;
        }

        public bool MouseShaked(object sender)
        {
            // Shake and wheel go straight to the selected signal; the channel menu does not take
            // part.
            pltSinal l_Sinal = SinalSelecionado;
            if (l_Sinal != null && l_Sinal.MouseShaked(sender))
            {
                _Cursor = l_Sinal.Cursor;
                return true;
            }
            return false;
        }

        public bool MouseWheel(object sender, MouseEventArgs e)
        {
            pltSinal l_Sinal = SinalSelecionado;
            if (l_Sinal != null && l_Sinal.MouseWheel(sender, e))
            {
                _Cursor = l_Sinal.Cursor;
                return true;
            }
            return false;
        }
        #endregion

        #region Dispose
        internal override void Dispose()
        {
            // The signals are disposed before the menu, and the menu's handler is removed before
            // its Dispose; clearing both events drops every subscriber before the base disposes.
            Limpar();
            if (_MenuCanais != null)
            {
                _MenuCanais.IndexChanged -= new clMenuCanais.IndexChangedHandler(_MenuCanais_IndexChanged);
                try
                {
                    _MenuCanais.Dispose();
                }
                catch { }
                _MenuCanais = null;
            }
            GraficoChanged = null;
            AtualizarScroll = null;
            base.Dispose();
        }
        #endregion
    }
}
