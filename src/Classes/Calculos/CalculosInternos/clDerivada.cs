/*
 * Builds a numerical derivative of one plotted signal into another, segment by segment, by
 * dividing each change in Y by the change in X between consecutive points.
 */
namespace CALTETEC.Classes.Calculos.CalculosInternos
{
    class clDerivada
    {
        public clDerivada()
        {
        }

        /// <summary>
        /// If either signal is null, nothing changes; otherwise Destino is cleared and refilled.
        /// Each output point sits at the current sample's X with the slope from the previous
        /// sample: points (0,0), (1,2), (3,8) give (0,0), (1,2), (3,3).
        /// </summary>
        public clDerivada(CALTETEC.Classes.Calculos.Basicos.Experimento.pltSinal Sinal, CALTETEC.Classes.Calculos.Basicos.Experimento.pltSinal Destino)
        {

            if ((Destino == null) || (Sinal == null))
            { return; }

            float XAnterior = 0;
            float YAnterior = 0;
            float YCalculado = 0;



            CALTETEC.Classes.AbrirArquivos.Memoria.TrechoMemoria NovoTrecho;
            Destino.TrechoMemoria.Clear();


            for (int ixTrecho = 0; ixTrecho < Sinal.TrechoMemoria.Count; ixTrecho++)
            {
                NovoTrecho = new CALTETEC.Classes.AbrirArquivos.Memoria.TrechoMemoria(Sinal.TrechoMemoria.TotalPontos, true);

                for (int ixPonto = 0; ixPonto < Sinal.TrechoMemoria[ixTrecho].TotalPontos; ixPonto++)
                {

                    Microsoft.Xna.Framework.Graphics.VertexPositionColor PontoAtual = Sinal.TrechoMemoria[ixTrecho].RetornaPonto(ixPonto);

                    if (ixTrecho == 0 && ixPonto == 0)
                    {
                        XAnterior = PontoAtual.Position.X;
                        YAnterior = PontoAtual.Position.Y;
                        YCalculado = 0;
                    }
                    else
                    {
                        // The first point of each later segment updates nothing, so it repeats the
                        // previous segment's last X and slope. Equal X values give an infinite or
                        // NaN float slope rather than an exception.
                        if (ixPonto != 0)
                        {
                            YCalculado = (PontoAtual.Position.Y - YAnterior) / (PontoAtual.Position.X - XAnterior);
                            XAnterior = PontoAtual.Position.X;
                            YAnterior = PontoAtual.Position.Y;
                        }
                    }
                    NovoTrecho.Add(XAnterior, YCalculado);
                }
                Destino.TrechoMemoria.Add(NovoTrecho);
            }
            // Called once, after every segment has been added.
            Destino.TrechoMemoria.FinalizarCarregamento();



        }
    }
}
