using System;
using System.Collections.Generic;
using System.Linq;
using CALTETEC.Classes.Calculos.Basicos.Filtros;
using CALTETEC.Classes.Calculos.Basicos.Interpolar;
using CALTETEC.Classes.Calculos.Basicos.Media;
using CALTETEC.Classes.Calculos;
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
            var Sinal = ((ISinal)Calculo).RetornarSinal(0);
            var Lista = new List<Vector3>();
            for (int t = 0; t < Sinal.TrechoMemoria.Count; t++)
                for (int i = 0; i < Sinal.TrechoMemoria[t].TotalPontos; i++)
                    Lista.Add(Sinal.TrechoMemoria[t].RetornaPonto(i).Position);
            return Lista;
        }

        static void Verificar(clTreeNode Calculo, string Erros)
        {
            Assert.True(Calculo.Estatus == e_EstatusCalculo.OK, Calculo.Estatus + " " + Erros);
        }

        [Fact]
        public void MediaTotalDeUmSenoDeslocado()
        {
            Cenario.Executar(Pasta => Cenario.EscreverSinal(Pasta, 10, 100, t => 2 + Math.Sin(2 * Math.PI * 5 * t)), (Principal, Experimento, Sinais) =>
            {
                var c = Cenario.Adicionar(Principal, Experimento, "mfBMedia_Click");
                var Config = (ctrlMedia)c._Configuracoes;
                Config.Referencia = Sinais.Text;
                Config.TipoMedia = clMedia.e_TiposMedia.Total;
                Verificar(c, Cenario.Aceitar(Experimento, c));
                var Linhas = Cenario.Resultados(Experimento, c);
                Console.WriteLine(string.Join("|", Linhas.Select(L => string.Join(",", L))));
                Assert.Equal("2.000", Linhas.Single()[1]);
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
                Config.TipoFiltro = e_Filtros.passabaixa;
                Config.Frequencia1 = 10;
                Verificar(c, Cenario.Aceitar(Experimento, c));
                var P = Pontos(c);
                Console.WriteLine(P.Count + " " + string.Join(";", P.Take(20).Select(v => v.X + ":" + v.Y)));
                Assert.Equal(400, P.Count);
                // The filter delays the wave but keeps its size; the 40 Hz steps of up to 1.2 are gone.
                var Fim = P.Skip(200).ToList();
                Assert.InRange(Fim.Max(v => v.Y), 0.9, 1.1);
                Assert.InRange(Fim.Min(v => v.Y), -1.1, -0.9);
                Assert.True(Enumerable.Range(1, 199).All(i => Math.Abs(Fim[i].Y - Fim[i - 1].Y) < 0.08));
            });
        }

        [Fact]
        public void InterpolarAoDobroDaTaxa()
        {
            Cenario.Executar(Pasta => Cenario.EscreverSinal(Pasta, 10, 100, t => 3 * t), (Principal, Experimento, Sinais) =>
            {
                var c = Cenario.Adicionar(Principal, Experimento, "mfBInterpolar_Click");
                var Config = (ctrlInterpolar)c._Configuracoes;
                Config.Referencia = Sinais.Text;
                Config.TaxaReamostragem = 200;
                Verificar(c, Cenario.Aceitar(Experimento, c));
                var P = Pontos(c);
                Console.WriteLine(P.Count + " " + string.Join(";", P.Take(20).Select(v => v.X + ":" + v.Y)));
                Assert.InRange(P.Count, 198, 200);
                Assert.Equal(5f, P[1].X, 3);
                Assert.Equal(0.015f, P[1].Y, 3);
            });
        }
    }
}
