using System;

namespace CALTETEC.Constantes.Erros
{
    /// <summary>
    /// Um erro de um cálculo: o nome do cálculo, o código (chave em ArvoreCalculos_A) e o texto
    /// do erro lido do recurso. Um código sem texto no recurso é mostrado como o próprio código.
    /// </summary>
    internal class DadosErro
    {
        private string _Nome;
        private string _Codigo;
        private string _Descricao;
        private string _OutrasInformacoes;

        public DadosErro(string Nome, string Codigo)
        {
            _Nome = Nome;
            _Codigo = Codigo;
            _Descricao = Idiomas.Idiomas.RetornaMensagem(Codigo, typeof(ArvoreCalculos_A));
            if (_Descricao == null)
                _Descricao = Codigo;
            _OutrasInformacoes = "";
        }

        /// <summary>
        /// Nome do cálculo em que o erro ocorreu
        /// </summary>
        public string Nome
        {
            get { return _Nome; }
        }

        /// <summary>
        /// Código do erro (HxA000nn)
        /// </summary>
        public string Codigo
        {
            get { return _Codigo; }
        }

        /// <summary>
        /// Texto do erro; os chamadores trocam marcadores como "&lt;a&gt;" pelo nome do sinal
        /// </summary>
        public string Descricao
        {
            get { return _Descricao; }
            set { _Descricao = value; }
        }

        /// <summary>
        /// Detalhes técnicos, por exemplo a exceção que causou o erro
        /// </summary>
        public string OutrasInformacoes
        {
            get { return _OutrasInformacoes; }
            set { _OutrasInformacoes = value; }
        }
    }
}
