using System;
using System.Windows.Forms;
using CALTETEC.Classes.Calculos.Basicos.Experimento;
using Microsoft.Xna.Framework;
using Xunit;
using Xunit.Abstractions;

namespace CALTETEC.Tests
{
    public class PlotagemTests
    {
        private readonly ITestOutputHelper Saida;
        public PlotagemTests(ITestOutputHelper S) { Saida = S; }

        [Fact]
        public void Explorar()
        {
            Cenario.Executar(Pasta => Cenario.EscreverSinal(Pasta, 1, 2000, t => 2 * Math.Sin(2 * Math.PI * 5 * t), t => 1), (Principal, Experimento, Sinais) =>
            {
                pltExperimento Plot = (pltExperimento)Sinais._Plotagem;
                pltSinal S = Plot.SinalSelecionado;
                var Ctrl = Experimento.ctrlXNAControl1;
                Saida.WriteLine("sinais " + Plot.Sinais.Count + " sel " + Plot.SelectedIndex + " ctrl " + Ctrl.Width + "x" + Ctrl.Height + " dev " + (Ctrl.Device != null));
                var V = S.ViewPort;
                Saida.WriteLine("vp " + V._Viewport.X + "," + V._Viewport.Y + " " + V._Viewport.Width + "x" + V._Viewport.Height + " cam " + V._Camera.Position + " look " + V._Camera.LookAt);
                Saida.WriteLine("grades " + S.Grades.TempoDivisao + " " + S.Grades.ValorDivisao + " mult " + S.Grades.MultiplicadorDivisaoVerticalWorld + " " + S.Grades.MultiplicadorDivisaoHorizontalWorld);
                var W = Ctrl.GetPickedPosition(V, new Vector2(100, 100));
                Saida.WriteLine("pick " + W + " t " + S.RetornarTempo(W.X) + " v " + S.RetornarValor(W.Y) + " calc " + S.CalcularValor(S.RetornarTempo(W.X)));
            });
        }
    }
}
