/*
 * Checks the basic signal calculations by building each one in the analysis window and reading
 * back its points or result rows. It covers mean, low-pass filter, interpolation, time selection,
 * horizontal band, peaks, markers and TPTR. Calculations are built through menu handlers, panel
 * fields and simulated mouse input on the plot. Cenario.EscreverSinal takes the sample spacing in
 * ms, the sample count and a function of time in seconds, so every expected value follows from a
 * formula. Arrastar turns a (time, value) pair into screen coordinates of the plot, and Mouse
 * replays a hover, press, drag and release through frmExperimento's private handlers.
 * AdicionarSelecao and Botao build on these two.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CALTETEC.Classes.Calculos.Basicos.Faixa;
using CALTETEC.Classes.Calculos.Basicos.Filtros;
using CALTETEC.Classes.Calculos.Basicos.TPTR;
using CALTETEC.Classes.Calculos.Basicos.Interpolar;
using CALTETEC.Classes.Calculos.Basicos.Media;
using CALTETEC.Classes.Calculos.Basicos.PicosVales;
using CALTETEC.Classes.Calculos.Basicos.Selecao;
using CALTETEC.Controles;
using CALTETEC.Controles.Grafico;
using CALTETEC.Classes.Plotagem;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Formularios;
using CALTETEC.Formularios.Experimento;
using System.Windows.Forms;
using CALTETEC.Classes.Calculos;
using CALTETEC.Constantes;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Interfaces;
using Microsoft.Xna.Framework;
using Xunit;
using static CALTETEC.Constantes.Enumeracoes;

namespace CALTETEC.Tests
{
    public class CalculosBasicosTests
    {
        /// <summary>
        /// The points (time ms, value) a signal calculation gives on its first channel.
        /// </summary>
        static List<Vector3> Pontos(clTreeNode Calculo)
        {
            // Channel 0 is split into memory segments, each holding TotalPontos points. They are
            // concatenated in order, so a selection of several windows comes back as one list.
            var Sinal = ((ISinal)Calculo).RetornarSinal(0);
            var Lista = new List<Vector3>();
            for (int t = 0; t < Sinal.TrechoMemoria.Count; t++)
                for (int i = 0; i < Sinal.TrechoMemoria[t].TotalPontos; i++)
                    Lista.Add(Sinal.TrechoMemoria[t].RetornaPonto(i).Position);
            return Lista;
        }

        /// <summary>
        /// Types a time in milliseconds into a ctrlTempo box, as a user does.
        /// </summary>
        static void Digitar(object Painel, string Campo, decimal Ms)
        {
            // Sets the Value of the NumericUpDown inside the named ctrlTempo, raising its change
            // as typing would.
            Janelas.Campo<NumericUpDown>(Janelas.Campo<ctrlTempo>(Painel, Campo), "nudValor").Value = Ms;
        }

        /// <summary>
        /// Presses the mouse on the analysis plot at (Tempo ms, Valor) of Sinal, as drawn in
        /// Plotagem's viewport, drags it to Ate ms and lets go there (Ate = Tempo: a click).
        /// </summary>
        internal static void Arrastar(frmExperimento Experimento, ClasseBase Plotagem, pltSinal Sinal, float Tempo, float Valor, float Ate)
        {
            var Controle = Janelas.Campo<ctrlXNAControl>(Experimento, "ctrlXNAControl1");
            // A time maps to world X through RetornarPosicaoWorld, and a value is scaled by
            // MultiplicadorDivisaoHorizontal for world Y. The plot's viewport then projects the
            // point to screen pixels.
            Func<float, Vector3> Tela = T => Controle.GetPickedPositionScreen(Plotagem.ViewPort, new Vector2(Sinal.RetornarPosicaoWorld(T), Valor * Sinal.MultiplicadorDivisaoHorizontal()));
            Mouse(Experimento, Tela(Tempo), Tela(Ate));
        }

        internal static void Mouse(frmExperimento Experimento, Vector3 De, Vector3 Ate)
        {
            var Controle = Janelas.Campo<ctrlXNAControl>(Experimento, "ctrlXNAControl1");
            // The sequence is two button-less moves at the start, a left press there, a move with
            // the button held to the end, and the release at the end. When De equals Ate this is a
            // click.
            foreach (var (Evento, Botao, P) in new[] { ("MouseMove", MouseButtons.None, De), ("MouseMove", MouseButtons.None, De), ("MouseDown", MouseButtons.Left, De), ("MouseMove", MouseButtons.Left, Ate), ("MouseUp", MouseButtons.Left, Ate) })
            {
                // Each handler is called directly with the XNA control as sender; coordinates are
                // rounded to whole pixels.
                typeof(frmExperimento).GetMethod("ctrlXNAControl1_" + Evento, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(Experimento, new object[] { Controle, new MouseEventArgs(Botao, 1, (int)Math.Round(P.X), (int)Math.Round(P.Y), 0) });
                // A 100 ms pause after each event lets the window process it before the next one.
                Janelas.Esperar(() => false, 100);
            }
        }

        /// <summary>
        /// Clicks a button of a signal's side menu.
        /// </summary>
        static void Botao(frmExperimento Experimento, clBotoesAuxiliares B)
        {
            // Aims 2 pixels inside the button's top-left corner.
            var P = new Vector3(B.Posicao.X + 2, B.Posicao.Y + 2, 0);
            Mouse(Experimento, P, P);
        }

        static void Verificar(clTreeNode Calculo, string Erros)
        {
            // The failure message carries the status and the error text.
            Assert.True(Calculo.Estatus == e_EstatusCalculo.OK, Calculo.Estatus + " " + Erros);
        }

        /// <summary>
        /// Adds a selection of the given windows (ms), each placed by a drag at Valor from Folga ms
        /// before its start to Folga ms past its end, then typed in the boxes; accepts it.
        /// </summary>
        static clTreeNode AdicionarSelecao(frmPrincipal Principal, frmExperimento Experimento, clExperimento Sinais, float Folga, float Valor, params (int Inicio, int Fim)[] Faixas)
        {
            var s = Cenario.Adicionar(Principal, Experimento, "mfBSelecao_Click");
            var Selecoes = (pltSelecao)s._Plotagem;
            for (int i = 0; i < Faixas.Length; i++)
            {
                // The first window exists once the panel opens; each further window needs bNova.
                if (i > 0)
                    Janelas.Clicar(s._Configuracoes, "bNova_Click");
                Assert.True(Janelas.Esperar(() => Selecoes.Selecoes.Count == i + 1));
                // The drag runs from Folga ms before the start to Folga ms past the end. A
                // negative Folga, as in MediaSegmentadaACada500ms, keeps it inside the window.
                Arrastar(Experimento, Selecoes, Sinais.RetornarSinal(0), Faixas[i].Inicio - Folga, Valor, Faixas[i].Fim + Folga);
                // The typed times then set both edges, whatever the drag placed.
                Digitar(s._Configuracoes, "tbTempoFinal", Faixas[i].Fim);
                Digitar(s._Configuracoes, "tbTempoInicial", Faixas[i].Inicio);
            }
            Verificar(s, Cenario.Aceitar(Experimento, s));
            return s;
        }

        [Fact]
        public void MediaTotalDeUmSenoDeslocado()
        {
            // The file has 100 samples 10 ms apart, and the 5 Hz sine completes five periods, so
            // the total mean is exactly 2.000.
            Cenario.Executar(Pasta => Cenario.EscreverSinal(Pasta, 10, 100, t => 2 + Math.Sin(2 * Math.PI * 5 * t)), (Principal, Experimento, Sinais) =>
            {
                var c = Cenario.Adicionar(Principal, Experimento, "mfBMedia_Click");
                var Config = (ctrlMedia)c._Configuracoes;
                Config.Referencia = Sinais.Text;
                // TipoMedia is set directly here, unlike AnaliseTests, which goes through the
                // check handler.
                Config.TipoMedia = clMedia.e_TiposMedia.Total;
                Verificar(c, Cenario.Aceitar(Experimento, c));
                var Linhas = Cenario.Resultados(Experimento, c);
                Assert.Equal("2.000", Linhas.Single()[1]);
            });
        }

        [Fact]
        public void MediaSegmentadaACada500ms()
        {
            // A step: 1 up to 2000 ms, 3 after. A window takes the samples up to and including its
            // end; the segment's last sample belongs to none. A window that does not end on a
            // sample (1995 ms) closes at the first sample past it, which opens the next; every
            // 19 ms window so holds two samples.
            string Pares = string.Join(" ", Enumerable.Repeat("1.000", 100)) + " 2.000 " + string.Join(" ", Enumerable.Repeat("3.000", 99));
            // The file has 402 samples from 0 to 4010 ms. With 500 ms windows, eight windows end
            // at 500, 1000 and so on up to 4000 ms: the first four hold only ones, the next four
            // only threes, and 4010 ms is left over.
            Cenario.Executar(Pasta => Cenario.EscreverSinal(Pasta, 10, 402, t => t < 2.005 ? 1 : 3), (Principal, Experimento, Sinais) =>
            {
                // Worked case for 1995 ms. The first window takes 0 to 1990 ms, 200 ones, giving
                // 1.000. The second opens at 2000 ms and runs to 3990 ms, holding one 1 and 199
                // threes, so 598/200 = 2.990.
                foreach (var (Janela, Medias) in new[] { (500, "1.000 1.000 1.000 1.000 3.000 3.000 3.000 3.000"), (1995, "1.000 2.990"), (19, Pares) })
                {
                    var c = Cenario.Adicionar(Principal, Experimento, "mfBMedia_Click");
                    var Config = (ctrlMedia)c._Configuracoes;
                    Config.TipoMedia = clMedia.e_TiposMedia.SeguimentoTempo;
                    // The segment length goes through the ctrlTempoSegmento box.
                    Digitar(Config, "ctrlTempoSegmento", Janela);
                    Verificar(c, Cenario.Aceitar(Experimento, c));
                    Assert.Equal(Medias, string.Join(" ", Cenario.Resultados(Experimento, c).Select(L => L[1])));
                }

                // A selection of two segments, 10-1010 ms and 1500-4000 ms: the second segment's
                // first window counts only its own samples (51 of 1, 149 of 3).
                var s = AdicionarSelecao(Principal, Experimento, Sinais, -100, 1, (10, 1010), (1500, 4000));
                var m = Cenario.Adicionar(Principal, Experimento, "mfBMedia_Click");
                var Segmentos = (ctrlMedia)m._Configuracoes;
                Segmentos.Referencia = s.Text;
                Segmentos.TipoMedia = clMedia.e_TiposMedia.SeguimentoTempo;
                Digitar(Segmentos, "ctrlTempoSegmento", 1995);
                Verificar(m, Cenario.Aceitar(Experimento, m));
                // The only window is 1500 to 3490 ms: (51 + 149·3)/200 = 2.490. The single value
                // shows the first segment, 1000 ms long, fills no 1995 ms window.
                Assert.Equal("2.490", string.Join(" ", Cenario.Resultados(Experimento, m).Select(L => L[1])));
            });
        }

        [Fact]
        public void PassaBaixaTiraOComponenteAlto()
        {
            // 2 Hz plus 40 Hz at 200 Hz sampling; a 10 Hz low-pass keeps only the 2 Hz wave.
            Cenario.Executar(Pasta => Cenario.EscreverSinal(Pasta, 5, 400, t => Math.Sin(2 * Math.PI * 2 * t) + Math.Sin(2 * Math.PI * 40 * t)), (Principal, Experimento, Sinais) =>
            {
                var c = Cenario.Adicionar(Principal, Experimento, "mfBFiltros_Click");
                var Config = (ctrlFiltros)c._Configuracoes;
                Config.Referencia = Sinais.Text;
                // A user who first looks at the moving average and then picks the low-pass.
                Config.TipoFiltro = e_Filtros.media;
                Config.TipoFiltro = e_Filtros.passabaixa;
                // Cutoff of 10 Hz, between the 2 Hz and 40 Hz components.
                Config.Frequencia1 = 10;
                Verificar(c, Cenario.Aceitar(Experimento, c));
                var P = Pontos(c);
                // The output keeps one point per input sample.
                Assert.Equal(400, P.Count);
                // The filter delays the wave but keeps its size; the 40 Hz steps of up to 1.2 are gone.
                var Fim = P.Skip(200).ToList();
                Assert.InRange(Fim.Max(v => v.Y), 0.9, 1.1);
                Assert.InRange(Fim.Min(v => v.Y), -1.1, -0.9);
                // A 2 Hz unit wave sampled every 5 ms moves at most about 2π·2·0.005 ≈ 0.063
                // between neighbours, under 0.08. The 40 Hz part would add steps up to about 1.2.
                Assert.True(Enumerable.Range(1, 199).All(i => Math.Abs(Fim[i].Y - Fim[i - 1].Y) < 0.08));
            });
        }

        [Fact]
        public void InterpolarAoDobroDaTaxa()
        {
            // The file has 100 samples 10 ms apart of 3t, with t in seconds.
            Cenario.Executar(Pasta => Cenario.EscreverSinal(Pasta, 10, 100, t => 3 * t), (Principal, Experimento, Sinais) =>
            {
                var c = Cenario.Adicionar(Principal, Experimento, "mfBInterpolar_Click");
                var Config = (ctrlInterpolar)c._Configuracoes;
                Config.Referencia = Sinais.Text;
                // A 200 Hz rate halves the spacing to 5 ms.
                Config.TaxaReamostragem = 200;
                Verificar(c, Cenario.Aceitar(Experimento, c));
                var P = Pontos(c);
                // 0 to 990 ms at 5 ms gives 199 points, and the range allows one either way at the
                // ends.
                Assert.InRange(P.Count, 198, 200);
                Assert.Equal(5f, P[1].X, 3);
                // The second point lies at 5 ms, where 3 × 0.005 s = 0.015.
                Assert.Equal(0.015f, P[1].Y, 3);
            });
        }
    
        [Fact]
        public void SelecaoDeUmaJanelaDeTempo()
        {
            // The file has 600 samples 10 ms apart, and each value equals its time in seconds.
            Cenario.Executar(Pasta => Cenario.EscreverSinal(Pasta, 10, 600, t => t), (Principal, Experimento, Sinais) =>
            {
                var c = Cenario.Adicionar(Principal, Experimento, "mfBSelecao_Click");
                var Plotagem = (pltSelecao)c._Plotagem;
                Assert.True(Janelas.Esperar(() => Plotagem.Selecoes.Count == 1));
                // The drag runs from 1000 to 2000 ms along value 0.
                Arrastar(Experimento, Plotagem, Sinais.RetornarSinal(0), 1000, 0, 2000);
                // The mouse lands on the sample nearest the pixel: a window of about 1000 ms.
                Assert.InRange(Plotagem.Selecoes[0].Faixa2.FaixaUnica.TempoI - Plotagem.Selecoes[0].Faixa1.FaixaUnica.TempoI, 980, 1020);
                // Times typed in the boxes then move the placed edges.
                Digitar(c._Configuracoes, "tbTempoFinal", 5500);
                Digitar(c._Configuracoes, "tbTempoInicial", 5000);
                Verificar(c, Cenario.Aceitar(Experimento, c));
                var P = Pontos(c);
                // 5000 to 5500 ms inclusive at 10 ms gives 51 samples, and the last one's value is
                // 5.5.
                Assert.Equal(51, P.Count);
                Assert.Equal(5000, P.First().X, 2);
                Assert.Equal(5.5, P.Last().Y, 3);

                // Two windows: 1002-1008 ms holds no sample; the trace is the 2000-2100 ms one alone.
                var d = AdicionarSelecao(Principal, Experimento, Sinais, 500, 0, (1002, 1008), (2000, 2100));
                P = Pontos(d);
                // 2000 to 2100 ms inclusive gives 11 samples.
                Assert.Equal(11, P.Count);
                Assert.Equal(2000, P.First().X, 2);
            });
        }

        [Fact]
        public void FaixaHorizontalNoValorClicado()
        {
            // The file has 100 samples 10 ms apart of a 2 Hz sine: two periods in one second.
            Cenario.Executar(Pasta => Cenario.EscreverSinal(Pasta, 10, 100, t => Math.Sin(2 * Math.PI * 2 * t)), (Principal, Experimento, Sinais) =>
            {
                var c = (clFaixa)Cenario.Adicionar(Principal, Experimento, "mfBFaixa_Click");
                // The wait lasts until the band's plot has a reference signal to be clicked on.
                Assert.True(Janelas.Esperar(() => ((pltFaixa)c._Plotagem).Referencia != null));
                // A click at 500 ms, value 0.5: the band is placed at the clicked value, not at
                // the trace.
                Arrastar(Experimento, c._Plotagem, Sinais.RetornarSinal(0), 500, 0.5f, 500);
                Verificar(c, Cenario.Aceitar(Experimento, c));
                Assert.Equal(0.5, c.FaixaUnica.ValorI, 1);

                // A value typed in the band's box after a click below zero.
                var d = (clFaixa)Cenario.Adicionar(Principal, Experimento, "mfBFaixa_Click");
                Assert.True(Janelas.Esperar(() => ((pltFaixa)d._Plotagem).Referencia != null));
                Arrastar(Experimento, d._Plotagem, Sinais.RetornarSinal(0), 375, -0.5f, 375);
                // The typed 0.25 overrides the -0.5 click.
                Janelas.Campo<NumericUpDown>(d._Configuracoes, "nudValorU").Value = 0.25m;
                Verificar(d, Cenario.Aceitar(Experimento, d));
                Assert.Equal(0.25, d.FaixaUnica.ValorI, 2);

                // Both bands are offered to the peaks of the same signal; above the clicked one, two peaks.
                var Picos = Cenario.Adicionar(Principal, Experimento, "mfBPicosVales_Click");
                var Config = (ctrlPicosVales)Picos._Configuracoes;
                Config.NomeReferencia = Sinais.Text;
                // These pauses let the panel refresh its lists after each change.
                Janelas.Esperar(() => false, 300);
                Config.FaixaAutomatica = false;
                Config.CalcularPicos = true;
                Config.CalcularVales = false;
                Janelas.Esperar(() => false, 300);
                var Bandas = Janelas.Campo<ComboBox>(Config, "cRefFaixaPicos");
                Assert.Equal(new[] { c.Text, d.Text }, Bandas.Items.Cast<string>());
                // Aceitar with no band chosen shows the error; Yes keeps the panel open.
                Janelas.Clicar(Config, "botaoAceitar_Click");
                Janelas.Esperar(() => false, 300);
                Assert.False(Experimento.tvCalculos.Visible);
                Bandas.SelectedIndex = 0;
                Janelas.Esperar(() => false, 300);
                Verificar(Picos, Cenario.Aceitar(Experimento, Picos));
                // The peaks at 125 and 375 ms fall between samples. The nearest samples, at 120
                // and 130 ms, give sin(2π·2·0.12) ≈ 0.998, and both peaks clear the 0.25 band.
                Assert.Equal(new[] { "0.998", "0.998" }, Cenario.Resultados(Experimento, Picos).Select(L => L[1]));
            }, F => F.Text == Idiomas.RetornaMensagem("erro", typeof(Gerais)) ? DialogResult.Yes : DialogResult.OK);
        }

        [Fact]
        public void MarcacoesAdicionarAlterarRemover()
        {
            string Texto = "";
            Cenario.Executar(Pasta =>
            {
                string Arquivo = Cenario.EscreverSinal(Pasta, 10, 100, t => t);
                // A marker block with time 200 and description "inicio" is inserted into the
                // written file before the points section.
                System.IO.File.WriteAllText(Arquivo, System.IO.File.ReadAllText(Arquivo).Replace("[POINTS]", "Time: 200\r\nDescription: inicio\r\n\r\n[POINTS]"));
                return Arquivo;
            }, (Principal, Experimento, Sinais) =>
            {
                pltSinal S = Sinais.RetornarSinal(0);
                Assert.Equal("inicio", S.MarcacoesOriginais[0].Texto);
                var Menu = Janelas.Campo<clMenuLateral>(S, "_MenuLateral");
                // The edit button is pressed first, then the markers button, which opens the
                // markers window held in a private field of the signal.
                Botao(Experimento, Menu.BotaoEdicao);
                Botao(Experimento, Menu.BotaoMarcacoes);
                var Janela = Janelas.Campo<frmMarcacoes>(S, "_frmDadosMarcacoes");
                var Lista = Janelas.Campo<ListView>(Janela, "lvMarcacoes");

                // Texto is what the callback types into each marker data dialog.
                Texto = "fim";
                Janelas.Clicar(Janela, "bAdicionar_Click");
                Janelas.Esperar(() => false, 300);
                // With the add button active, a click at 600 ms places the new marker; 580 to 620
                // ms below allows for pixel rounding.
                Arrastar(Experimento, S, S, 600, 0, 600);
                Assert.True(Janelas.Esperar(() => S.MarcacoesOriginais.Count == 2 && S.MarcacoesOriginais[1].Texto == "fim"));
                Assert.InRange(S.MarcacoesOriginais[1].Tempo, 580, 620);

                Texto = "começo";
                Lista.Items[0].Selected = true;
                Janelas.Clicar(Janela, "bAlterar_Click");
                Assert.Equal("começo", S.MarcacoesOriginais[0].Texto);

                Lista.Items[0].Selected = false;
                Lista.Items[1].Selected = true;
                // A null Texto makes the callback answer Yes to the removal question.
                Texto = null;
                Janelas.Clicar(Janela, "bRemover_Click");
                Assert.Equal("começo", S.MarcacoesOriginais.Cast<CALTETEC.Classes.Marcacoes.DadosMarcacao>().Single().Texto);
                Assert.Single(Lista.Items);

                // The only marker, dragged to 400 ms, is still the only one, now at 400 ms.
                Arrastar(Experimento, S, S, 200, 0.2f, 400);
                Assert.True(Janelas.Esperar(() => S.MarcacoesOriginais.Count == 1 && Math.Abs(S.MarcacoesOriginais[0].Tempo - 400) < 20));

                // With every marker removed, a new one is kept.
                Lista.Items[0].Selected = true;
                Janelas.Clicar(Janela, "bRemover_Click");
                Assert.True(Janelas.Esperar(() => S.MarcacoesOriginais.Count == 0));
                Texto = "novo";
                Janelas.Clicar(Janela, "bAdicionar_Click");
                Janelas.Esperar(() => false, 300);
                Arrastar(Experimento, S, S, 700, 0, 700);
                Assert.True(Janelas.Esperar(() => S.MarcacoesOriginais.Count == 1 && S.MarcacoesOriginais[0].Texto == "novo"));
            }, F =>
            {
                if (F is frmDadosMarcacao)
                {
                    Janelas.Campo<TextBox>(F, "tbSimples").Text = Texto;
                    Janelas.Clicar(F, "bOK_Click");
                    return DialogResult.None;
                }
                // Any other dialog gets Yes while Texto is null, and OK otherwise.
                return Texto == null ? DialogResult.Yes : DialogResult.OK;
            });
        }

        [Fact]
        public void TPTRDeUmaContracaoTriangular()
        {
            // Every 500 ms a twitch: rest at 0, rise of 0.1 per ms to 10, fall of 0.05 per ms to 0.
            Func<double, double> Contracao = t =>
            {
                // u is the millisecond inside each 500 ms period.
                double u = Math.Round(t * 1000) % 500;
                // At rest up to 100 ms, a rise of 0.1 per ms to 10 at 200 ms, a fall of 0.05 per
                // ms to 0 at 400 ms, then rest again.
                return u < 100 ? 0 : u < 200 ? (u - 100) * 0.1 : u < 400 ? 10 - (u - 200) * 0.05 : 0;
            };
            // The file has 2000 samples 1 ms apart, so there are four twitches and four result
            // rows.
            Cenario.Executar(Pasta => Cenario.EscreverSinal(Pasta, 1, 2000, Contracao), (Principal, Experimento, Sinais) =>
            {
                var Picos = Cenario.Adicionar(Principal, Experimento, "mfBPicosVales_Click");
                var ConfigPicos = (ctrlPicosVales)Picos._Configuracoes;
                ConfigPicos.NomeReferencia = Sinais.Text;
                Janelas.Esperar(() => false, 300);
                ConfigPicos.FaixaAutomatica = true;
                ConfigPicos.FrequenciaFaixa = 30;
                ConfigPicos.CalcularPicos = true;
                Janelas.Esperar(() => false, 300);
                Verificar(Picos, Cenario.Aceitar(Experimento, Picos));

                // The base line on the peaks' signal, clicked a little above rest.
                var Faixa = (clFaixa)Cenario.Adicionar(Principal, Experimento, "mfBFaixa_Click");
                Assert.True(Janelas.Esperar(() => ((pltFaixa)Faixa._Plotagem).Referencia?.ControleBase == Picos));
                Janelas.Esperar(() => false, 300);
                // The base line is clicked at 50 ms, value 1, on the peaks' own signal.
                Arrastar(Experimento, Faixa._Plotagem, ((ISinal)Picos).RetornarSinal(0), 50, 1, 50);
                Verificar(Faixa, Cenario.Aceitar(Experimento, Faixa));

                var c = Cenario.Adicionar(Principal, Experimento, "mfBTPTR_Click");
                Janelas.Esperar(() => false, 300);
                var Porcentagem = Janelas.Campo<NumericUpDown>(c._Configuracoes, "nudPorcentagem");
                var Sentido = Janelas.Campo<ComboBox>(c._Configuracoes, "cbReferenciaPorcentagem");
                // Three measures in turn: 100% with direction index 1, 50% with index 1, 50% with
                // index 0.
                foreach (var (P, S) in new[] { (100, 1), (50, 1), (50, 0) })
                {
                    Porcentagem.Value = P;
                    Sentido.SelectedIndex = S;
                    Janelas.Clicar(c._Configuracoes, "bAdicionar_Click");
                }
                Verificar(c, Cenario.Aceitar(Experimento, c));
                var Linhas = Cenario.Resultados(Experimento, c);
                Assert.Equal(4, Linhas.Count);
                foreach (var L in Linhas)
                {
                    // Columns: peak, base, V100%, T100%, T50%, TR50%, fastest rise, fastest fall.
                    Func<int, double> N = i => double.Parse(L[i], System.Globalization.CultureInfo.InvariantCulture);
                    // The height is the peak of 10 minus the measured base. If the base reads 1,
                    // the height is 9: T100% = 9/0.1 = 90 ms, T50% = 45 ms, and TR50% = 4.5/0.05 =
                    // 90 ms.
                    double Altura = 10 - N(1);
                    Assert.Equal(Altura, N(2), 2);
                    Assert.Equal(Altura * 10, N(3), 1);
                    Assert.Equal(Altura * 5, N(4), 1);
                    Assert.Equal(Altura * 10, N(5), 1);
                    // The fastest slopes are those of the formula, printed with five decimals.
                    Assert.Equal("0.10000", L[6]);
                    Assert.Equal("-0.05000", L[7]);
                }
            });
        }

        [Fact]
        public void TPTRSemLimiteInferiorDaErroENaoResultado()
        {
            bool Validando = false;
            // A constant signal, with nothing configured on the TPTR panel.
            Cenario.Executar(Pasta => Cenario.EscreverSinal(Pasta, 10, 100, t => 1), (Principal, Experimento, Sinais) =>
            {
                var c = Cenario.Adicionar(Principal, Experimento, "mfBTPTR_Click");
                Validando = true;
                string Erros = Cenario.Aceitar(Experimento, c);
                Assert.Equal(e_EstatusCalculo.Erro, c.Estatus);
                Assert.NotEqual("", Erros);
                Assert.Empty(Cenario.Resultados(Experimento, c));
            }, F => Validando ? DialogResult.No : DialogResult.OK);
        }
    }
}
