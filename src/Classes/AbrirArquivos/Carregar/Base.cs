using System;
using System.Windows.Forms;

namespace CALTETEC.Classes.AbrirArquivos.Carregar
{
    /// <summary>
    /// Implementa a classe base para carregar os dados de um determinado arquivo
    /// </summary>
    abstract class Base
    {
        /// <summary>
        /// Delegate para Escrever o estatus do Carregamento
        /// </summary>
        protected Suporte.EscreverEstatusHandler _EscreverEstatus;
        /// <summary>
        /// Delegate para Atualizar a progressão do carregamento
        /// </summary>
        protected Suporte.ProgressaoHandler _Progressao;

        protected Suporte.EstiloProgressaoHanlder _AlterarEstilo;


        /// <summary>
        /// Variável que indica se será abortado o carregamento ou não
        /// </summary>
        protected bool _Abortar;
        /// <summary>
        ///  Armazena o caminho do Arquivo 
        /// </summary>
        protected string _CaminhoArquivo;

        /// <summary>
        /// Objeto que implementa a leitura do arquivo de texto, seja AQT ou AQCAD. 
        /// </summary>
        protected System.IO.StreamReader _Ler;

        protected System.IO.FileStream _Arquivo;
        /// <summary>
        /// Coleção de Canais em Memória.
        /// </summary>
        protected Memoria.Arquivo _Canais;

        /// <summary>
        /// Separador de Decimais que pode ser usado na Leitura do Arquivo
        /// </summary>
        protected string _SeparadorDecimal;

        protected ColecaoInfExperimento _DadosDeCadaCanais;

        protected int _TotalCanais;

        #region Abstracts

        abstract public void Processar(DadosExperimento Experimento, bool Integridade);

        #endregion

        #region Construtor
        /// <summary>
        /// Stores the three callbacks, any of which may be null, and prepares an empty channel
        /// collection for the given node path.
        /// </summary>
        public Base(Suporte.EscreverEstatusHandler EscreverEstatus,Suporte.ProgressaoHandler Progressao,Suporte.EstiloProgressaoHanlder EstiloProgressao, string CaminhoNode) 
        {
            _EscreverEstatus = EscreverEstatus;
            _Progressao = Progressao;
            _AlterarEstilo = EstiloProgressao;

            _Abortar = false;

            _Canais = new Memoria.Arquivo(CaminhoNode);
            _TotalCanais = 0;
            _DadosDeCadaCanais = new ColecaoInfExperimento();

            // The machine's decimal separator replaces the file's own separator before parsing, so
            // a file written with "," still parses where "." is expected, and the reverse.
            _SeparadorDecimal = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
        }
        #endregion

        #region Properties

        public Memoria.Arquivo Canais
        {
            get { return _Canais; }
        }

        internal int TotalCanais
        {
            get { return _TotalCanais; }
        }

        public ColecaoInfExperimento DadosDeCadaCanal
        {
            get { return _DadosDeCadaCanais; }
        }

        #endregion

        public void Abortar() 
        {
            _Abortar = true;
        }

        #region Função Padrão para Abrir Arquivo

        /// <summary>
        /// Abre o arquivo, passando o caminho por parâmetro.
        /// </summary>
        /// <param name="Caminho">O Caminho do Arquivo</param>
        public virtual void AbrirArquivo(string Caminho) 
        {
            // Opens the file with the reader's default encoding; the newer layout reopens it
            // itself with code page 1252.
            _CaminhoArquivo = Caminho;
            _Ler = new System.IO.StreamReader(Caminho);
        }
        #endregion

        /// <summary>
        /// Fecha o arquivo e libera os recursos
        /// </summary>
        public void FecharArquivo()
        {
            // Each close is wrapped in its own try so a reader or stream that was never opened, or
            // is already null, does not stop the rest of the cleanup.
            _CaminhoArquivo = "";

            try
            {
                _Ler.Close();
                _Ler.Dispose();
            }
            catch { }
            _Ler = null;
            try
            {

            _Arquivo.Close();
            _Arquivo.Dispose();
            }
            catch { }
            _Arquivo = null;

            // Forces a collection so the large buffers of a finished load are reclaimed before the
            // next file is opened.
            GC.Collect();
        }

        #region Funções Auxiliares

        /// <summary>
        /// Envia o estado corrente para subscritor do evento
        /// </summary>
        protected void Escrever() 
        {
            Escrever("");
        }

        /// <summary>
        /// Envia o estado corrente para os subscritores do evento
        /// </summary>
        /// <param name="Texto">Estado Corrente</param>
        protected void Escrever(string Texto) 
        {
            // Status, progress and style updates are optional; a null callback is skipped
            // silently.
            if (_EscreverEstatus != null) 
            {
                _EscreverEstatus(Texto);
            }
        }


        /// <summary>
        /// Estado Corrente da Barra de Progresso.
        /// Envia um Evento para os Subscritores
        /// </summary>
        /// <param name="Valor">Estado Corrente da Barra de Progresso 0 - 100%</param>
        protected void AtualizarProgressao(int Valor) 
        {
            if (_Progressao != null) 
            {
                _Progressao(Valor);
            }
        }
        #endregion

        protected void AlterandoEstilo(ProgressBarStyle Estilo)
        {
            if (_AlterarEstilo != null)
            {
                _AlterarEstilo(Estilo);
            }
        }
    }
}
