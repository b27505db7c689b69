using System;

using CALTETEC.Classes.AbrirArquivos.Memoria;


namespace CALTETEC.Classes.AbrirArquivos.Carregar
{
    /// <summary>
    /// Classe auxiliar usada para carregar arquivos do EMG
    /// </summary>
    internal class AuxiliarCarregarCanal : CanalBase, IDisposable
        {
        /// <summary>
        /// Estrutura que guarda algumas variáveis que são usadas para carregar valores do disco para a memória.
        /// </summary>
        public struct s_DadosCarregando
            {
            /// <summary>
            /// Guarda a posição atual em que se encontra para a fotográfia dos pontos.
            /// </summary>
            public int Posicao;
            /// <summary>
            /// Guarda o intervalo usado para pegar os pontos.
            /// </summary>
            public float Intervalo;
            /// <summary>
            /// Diz se está trabalhando com alta resolução
            /// </summary>
            public bool AltaVelocidade;
            /// <summary>
            /// Guarda os valores do último ponto lido
            /// </summary>
            public float XAnterior;
            /// <summary>
            /// Guarda o número do trecho
            /// </summary>
            public int Trecho;
            }

        /// <summary>
        /// Cria uma nova instância padrão.
        /// </summary>
        public AuxiliarCarregarCanal()
            : base()
            {
            }

        /// <summary>
        /// Cria uma nova instância padrão.
        /// </summary>
        /// <param name="NumeroCanal">Determina o número de sinais que irão pertencer a este objeto.</param>
        public AuxiliarCarregarCanal(int NumeroCanal)
            : base(NumeroCanal)
            {
            }

        /// <summary>
        /// Retira a instância da classe da memória.
        /// </summary>
        public void Dispose()
            {
            }
        }
    }
