namespace CALTETEC.Constantes
{
    internal static class Enumeracoes
    {
        /// <summary>
        /// Operacoes para os filtros digitais do sistema
        /// </summary>
        internal enum e_Filtros
        {
            /// <summary>
            /// Operacao para o filtro passa baixa digital (pode gera um atraso no sinal)
            /// </summary>
            passabaixa,
            /// <summary>
            /// Operacao para o filtro passa alta digital (pode gera um atraso no sinal)
            /// </summary>
            passaalta,
            /// <summary>
            /// Operacao para o filtro passa faixa digital (pode gera um atraso no sinal)
            /// </summary>
            passafaixa,
            /// <summary>
            /// Operacao para o filtro corta faixa digital (pode gera um atraso no sinal)
            /// </summary>
            cortafaixa,
            /// <summary>
            /// Operacao para o filtro media digital
            /// </summary>
            media
        }

        /// <summary>
        /// Kinds of calculation that can be applied to an experiment signal.
        /// </summary>
        internal enum e_TipoCalculo
        {
            Experimento,
            Faixa,
            PicosVales,
            Selecao,
            Temporario,
            Media,
            Filtro,
            Comparar,
            TipoFerramenta,
            Interpolar,
            TPTR,
            Contracao,
            Derivada
        }

        public enum e_FormatoCalculoFaixa
        {
            Horizontal,
            Outro,
            Vertical
        }

        /// <summary>
        /// Band setting state: Setado when both ends are set, SetandoXI and SetandoXF while the
        /// start or end is being chosen.
        /// </summary>
        public enum e_EstatusCalculoFaixa
        {
            Setado,
            SetandoXI,
            SetandoXF,
            NaoSetado,
            OK = Setado
        }

        internal enum e_UnidadeFrequencia
        {
            hz,
            bpm
        }

        public enum e_TipoArquivos
        {
            AQCAD
        }

        /// <summary>
        /// Member names are used as folder names with underscores replaced by spaces, so renaming a
        /// member changes the folder looked for on disk.
        /// </summary>
        internal enum e_PastasProjetos
        {
            General_Archives,
            Experiments,
            Analisys
        }

        internal enum e_TipoMedia
        {
            Aritmetica,
            PressaoMediaFormula
        }

        internal enum e_EstatusCalculo
        {
            OK,
            Erro,
            Executado = OK
        }
    }
}
