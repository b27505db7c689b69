/*
 * Keeps DadosColuna columns in insertion order and gives each added column the shared recalculate,
 * invalidate and size-changed callbacks plus its position. CalcularColunas lays the columns out
 * left to right, feeding each column's width into the next column's start X. If any column reports
 * a size change, it raises one size-changed notification for the whole pass. Draw passes the
 * Graphics to every column in order. Exceptions thrown by subscribers of either event are
 * swallowed.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

#endregion

namespace CALTETEC.Controles.ControleErro
{
    /// <summary>
    /// Enumera e armazena as colunas.
    /// </summary>
    internal class ColecaoColunas : CollectionBase
    {
        #region Delegates

        internal delegate void ColunaAdicionadaHandler(DadosColuna Coluna);
        public event ColunaAdicionadaHandler ColunaAdicionada;

        internal delegate void TamanhoChangedHandler();
        public event TamanhoChangedHandler TamanhoChanged;

        #endregion

        #region Auxiliares

        private void InvokeColunaAdicionada(DadosColuna Coluna)
        {
            try
            {
                if (ColunaAdicionada != null)
                    ColunaAdicionada(Coluna);
            }
            catch
            { }
        }

        private void InvokeTamanhoChanged()
        {
            try
            {
                if (TamanhoChanged != null)
                    TamanhoChanged();
            }
            catch
            { }
        }

        #endregion

        #region Construtor

        public ColecaoColunas(ctrlItemErro.GeralHandler Recalcular, ctrlItemErro.GeralHandler Invalidate)
        {
            _Recalcular = Recalcular;
            _Invalidate = Invalidate;
            // Columns receive this wrapper rather than the event itself, so handlers subscribed
            // after a column was added are still reached, because the event is read when the
            // wrapper runs.
            _TamanhoChanged = InvokeTamanhoChanged;
        }

        #endregion

        #region Campos

        private ctrlItemErro.GeralHandler _Recalcular;
        private ctrlItemErro.GeralHandler _Invalidate;
        private TamanhoChangedHandler _TamanhoChanged;

        public DadosColuna this[int index]
        {
            get { return ((DadosColuna)List[index]); }
            set { List[index] = value; }
        }

        #endregion

        #region Métodos

        public DadosColuna Add(DadosColuna Coluna)
        {
            Coluna.SetRecalcular(_Recalcular);
            Coluna.SetInvalidate(_Invalidate);
            // The index is the count before the add, which is the slot the column takes: the first
            // column gets 0 and the third gets 2.
            Coluna.SetIndex(List.Count);
            Coluna.SetTamanhoChanged(_TamanhoChanged);
            List.Add(Coluna);
            InvokeColunaAdicionada(Coluna);
            return Coluna;
        }

        public void CalcularColunas(PointF Inicial,int TamanhoTotal)
        {
            float Alterar=Inicial.X;
            bool Atualizar = false;
            foreach (DadosColuna Coluna in List)
            {
                // Each column starts where the previous one ended. With Inicial.X = 10 and widths
                // 50 and 30, the columns start at 10 and 60.
                Alterar += Coluna.Calcular(new PointF(Alterar,Inicial.Y),TamanhoTotal).Width;
                Atualizar |= Coluna.TamanhoMudou;
            }
            // One notification covers the whole pass, however many columns changed.
            if (Atualizar)
                if (_TamanhoChanged != null)
                    _TamanhoChanged();
        }

        public void Draw(Graphics Grafico)
        {
            foreach (DadosColuna Coluna in List)
                Coluna.Draw(Grafico);
        }

        #endregion
    }
}
