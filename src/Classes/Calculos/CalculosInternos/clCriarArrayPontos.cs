namespace CALTETEC.Classes.Calculos.CalculosInternos
{
    /// <summary>
    /// Classe que cria uma matriz de pontos paralela em memória
    /// </summary>
    internal static class clCriarArrayPontos
    {
        /// <summary>
        /// Cria a matriz de pontos.
        /// </summary>
        /// <param name="ValorInicial">Valor inicial</param>
        /// <param name="ValorFinal">Valor final</param>
        /// <param name="TotalPontos">Total de pontos</param>
        /// <returns>Matriz paralela</returns>
        public static double[] Pontos(float ValorInicial, float ValorFinal, int TotalPontos)
            {
            //Cria uma copia do valor inicial para modula-lo
            float ValorInicialC = ValorInicial;

            //Verifica se algum valor esta trocado entre si
            if (ValorInicial > ValorFinal)
                {
                // Start and end are swapped, so the array always rises: (5, 1) yields the same
                // points as (1, 5).
                ValorInicial = ValorFinal;
                ValorFinal = ValorInicialC;

                //Atualiza o valor tambem
                ValorInicialC = ValorInicial;
                }

            //Cria a matriz
            double[] Retornar = new double[TotalPontos];

            //Calcula a media
            float Media = (((ValorFinal - ValorInicial) / (TotalPontos - 1)));

            for (int i = 0; i < Retornar.Length; i++)
                {
                Retornar[i] = ValorInicialC;

                // Repeated float addition adds up rounding error, so the last point may differ
                // slightly from ValorFinal.
                ValorInicialC = ValorInicialC + Media;
                }

            return Retornar;
            }
        }
    }
