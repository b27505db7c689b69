/*
 * Declares contracts used across the program. They cover a calculation that can run and be rerun
 * from a reference string, and mouse handlers that each return a bool. They also cover conversions
 * between time, value and world positions on an experiment plot, and result listing and Excel
 * export through a ListView. The last is a signal source exposing its channels, a selected graph
 * and a change event. Only signatures are given here; all behaviour comes from the implementing
 * classes.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace CALTETEC.Interfaces
{
    interface ICalculo
    {
        void Calcular();
        void Recalcular(string Referencia);
    }

    interface IEventosMouse
    { 
        bool MouseDown(object sender, MouseEventArgs e);
        bool MouseUp(object sender, MouseEventArgs e);
        bool MouseMove(object sender, MouseEventArgs e);
        bool MouseShaked(object sender);
        bool MouseWheel(object sender, MouseEventArgs e);
    }
    
    interface IPlotagemExperimento
    {
        CALTETEC.Classes.Calculos.Basicos.Experimento.pltSinal PlotagemExperimento{get;set;}
        float MultiplicadorDivisaoHorizontal();
        float MultiplicadorDivisaoVertical();
        float RetornarTempo(float PosicaoWorld);
        float RetornarPosicaoWorld(float Tempo);
        float CalcularValor(float Tempo);
        float RetornarValor(float PosicaoWorld);
        float RetornarValorWorld(float Valor);
        bool MouseDentroAreaUtil();
    }

    interface IResultado
    {
        void BuscarResultados(ListView LVResultado);
        void BuscarResultados(ListView LVResultado, bool LimparLista);
        int ExportarExcel(ListView LVResultado);
        int ExportarExcel(ListView LVResultado, int LinhaInicial);
    }

    interface ISinal
    {
        event CALTETEC.Formularios.Experimento.frmExperimento.ParametrosIntGeralHandler GraficoChanged;

        List<int> Canal { get; }
        CALTETEC.Classes.Plotagem.ClasseBase Plotagem { get; }
        int CanalSelecionado { get; }
        CALTETEC.Classes.Calculos.Basicos.Experimento.pltSinal RetornarSinal(int Index);
        CALTETEC.Classes.Calculos.Basicos.Experimento.pltSinal RetornarSinalPeloCanal(int Canal);
        void SelecionarGrafico(int Index);
        int SelectedIndex { get; }
        int RetornarIndexSinal(CALTETEC.Classes.Calculos.Basicos.Experimento.pltSinal Sinal);
    }
}
