using System;
using System.Reflection;
using System.Windows.Forms;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using CALTETEC.Controles.Grafico;
using CALTETEC.Formularios.Experimento;
using Microsoft.Xna.Framework;
using Xunit;

namespace CALTETEC.Tests
{
    public class PlotagemTests
    {
        private static string Sinal(string Pasta)
        {
            // Channel 0: a 5 Hz sine of amplitude 2; channel 1: a ramp of 3 per second.
            return Cenario.EscreverSinal(Pasta, 1, 2000, t => 2 * Math.Sin(2 * Math.PI * 5 * t), t => 3 * t);
        }

        private static void Chamar(frmExperimento Experimento, string Metodo, params object[] Argumentos)
        {
            typeof(frmExperimento).GetMethod(Metodo, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Experimento, Argumentos);
        }

        /// <summary>
        /// The mouse over the analysis window's plot, as the window hands it on.
        /// </summary>
        private static void Mouse(frmExperimento Experimento, string Evento, MouseButtons Botao, float X, float Y)
        {
            Chamar(Experimento, "ctrlXNAControl1_Mouse" + Evento, Experimento.ctrlXNAControl1, new MouseEventArgs(Botao, 1, (int)X, (int)Y, 0));
        }

        /// <summary>
        /// Picks a screen point on the signal's plot and checks it against the orthographic camera
        /// (one world unit per pixel, Y up, camera at the viewport's centre) and the grid (50 px per
        /// division); the time and value found go back to the same screen point. Returns them.
        /// </summary>
        private static Vector2 Escolher(ctrlXNAControl Controle, pltSinal S, float X, float Y)
        {
            ctrlXNAControl.Viewports V = S.ViewPort;
            Vector3 Mundo = Controle.GetPickedPosition(V, new Vector2(X, Y));
            Assert.Equal(V._Camera.Position.X + X - V._Viewport.Width / 2f, Mundo.X, 0.01);
            Assert.Equal(V._Camera.Position.Y - Y + V._Viewport.Height / 2f, Mundo.Y, 0.01);
            Vector2 TempoValor = new Vector2(S.RetornarTempo(Mundo.X), S.RetornarValor(Mundo.Y));
            Assert.Equal(Mundo.X * S.Grades.TempoDivisao / 50, TempoValor.X, 0.1);
            Assert.Equal(Mundo.Y * S.Grades.ValorDivisao / 50, TempoValor.Y, 0.001);
            Vector3 Tela = Controle.GetPickedPositionScreen(V, new Vector2(S.RetornarPosicaoWorld(TempoValor.X), S.RetornarValorWorld(TempoValor.Y)));
            Assert.Equal(X, Tela.X, 0.05);
            Assert.Equal(Y, Tela.Y, 0.05);
            return TempoValor;
        }

        [Fact]
        public void PontoDaTelaDaTempoEValorAntesEDepoisDoZoomDeAreaEDoUndo()
        {
            Cenario.Executar(Sinal, (Principal, Experimento, Sinais) =>
            {
                pltSinal S = ((pltExperimento)Sinais._Plotagem).SinalSelecionado;
                ctrlXNAControl Controle = Experimento.ctrlXNAControl1;
                clMenuLateral Menu = Janelas.Campo<clMenuLateral>(S, "_MenuLateral");
                // The plot opens on the first sample: time 0, value sin(0) = 0.
                Assert.Equal(new Vector2(0, 0), Escolher(Controle, S, S.ViewPort._Viewport.Width / 2f, S.ViewPort._Viewport.Height / 2f));
                Vector2 Inicio = Escolher(Controle, S, 200, 100), Fim = Escolher(Controle, S, 400, 300), Centro = Escolher(Controle, S, 300, 200);

                // Right and left buttons together pick the area zoom; a left drag marks the area.
                Mouse(Experimento, "Move", MouseButtons.None, 200, 100);
                Mouse(Experimento, "Down", MouseButtons.Right, 200, 100);
                Mouse(Experimento, "Down", MouseButtons.Left, 200, 100);
                Mouse(Experimento, "Up", MouseButtons.Left, 200, 100);
                Mouse(Experimento, "Up", MouseButtons.Right, 200, 100);
                Mouse(Experimento, "Down", MouseButtons.Left, 200, 100);
                Mouse(Experimento, "Move", MouseButtons.Left, 400, 300);
                Assert.True(Janelas.Esperar(() => Menu.TexturaZoom != null));
                Mouse(Experimento, "Up", MouseButtons.Left, 400, 300);
                Assert.True(Janelas.Esperar(() => S.Grades.TempoDivisao != 1000));

                // The marked area fills the area inside the borders (60 left, 22 right, 35 top,
                // 30 bottom) and the camera is on its centre.
                Assert.Equal((Fim.X - Inicio.X) * 50 / (S.ViewPort._Viewport.Width - 82), S.Grades.TempoDivisao, 0.1);
                Assert.Equal((Inicio.Y - Fim.Y) * 50 / (S.ViewPort._Viewport.Height - 65), S.Grades.ValorDivisao, 0.001);
                Assert.Equal(Centro.X, S.RetornarTempo(S.ViewPort._Camera.Position.X), 0.5);
                Assert.Equal(Centro.Y, S.RetornarValor(S.ViewPort._Camera.Position.Y), 0.001);
                Vector2 Zoom = Escolher(Controle, S, 200, 100);
                Assert.True(Zoom.X > Inicio.X && Zoom.Y < Inicio.Y);

                // The side menu's undo button brings back the scale and the camera.
                Vector2 Undo = Menu.BotaoUndo.Posicao + new Vector2(2, 2);
                Mouse(Experimento, "Move", MouseButtons.None, Undo.X, Undo.Y);
                Mouse(Experimento, "Down", MouseButtons.Left, Undo.X, Undo.Y);
                Mouse(Experimento, "Up", MouseButtons.Left, Undo.X, Undo.Y);
                Assert.True(Janelas.Esperar(() => S.Grades.TempoDivisao == 1000 && S.Grades.ValorDivisao == 1));
                Assert.Equal(Inicio, Escolher(Controle, S, 200, 100));
            });
        }

        [Fact]
        public void SinalAdicionadoEhSelecionadoEConvertidoPeloExperimento()
        {
            Cenario.Executar(Sinal, (Principal, Experimento, Sinais) =>
            {
                pltExperimento Plot = (pltExperimento)Sinais._Plotagem;
                Assert.Equal(Plot.Sinais[0], Plot.SinalSelecionado);

                // The user adds the second channel in the signal's settings.
                Experimento.tvCalculos.SelectedNode = Sinais;
                Chamar(Experimento, "tvCalculos_NodeMouseDoubleClick", Experimento.tvCalculos, new TreeNodeMouseClickEventArgs(Sinais, MouseButtons.Left, 2, 0, 0));
                Assert.True(Janelas.Esperar(() => Sinais._Configuracoes != null && Sinais._Configuracoes.Visible));
                Janelas.Campo<ListView>(Sinais._Configuracoes, "lCanais").Items[1].Checked = true;
                Cenario.Aceitar(Experimento, Sinais);
                Assert.Equal(2, Plot.Sinais.Count);
                Assert.Equal(0, Plot.SelectedIndex);

                // An index past the list changes nothing.
                Plot.SelecionarSinal(1);
                Plot.SelecionarSinal(2);
                Assert.Equal(1, Plot.SelectedIndex);
                Assert.Same(Plot.Sinais[1], Plot.SinalSelecionado);
                // The experiment converts through the ramp: 500 ms, value 1.5.
                Assert.Equal(1.5f, Plot.CalcularValor(500), 3);
                Assert.Equal(500f, Plot.RetornarTempo(Plot.RetornarPosicaoWorld(500)), 2);
                Assert.Equal(1.5f, Plot.RetornarValor(Plot.RetornarValorWorld(1.5f)), 3);
                Assert.Equal(500 * Plot.MultiplicadorDivisaoVertical(), Plot.RetornarPosicaoWorld(500), 2);
            });
        }
    }
}
