using System;

namespace CALTETEC.Classes.AbrirArquivos.Memoria
{
    /// <summary>
    /// Implementa os Canais de um Arquivo
    /// </summary>
    class CanalBase
    {
        /// <summary>
        /// Título do Canal
        /// </summary>
        protected string _Titulo;
        /// <summary>
        /// Unidade de Medida do Canal
        /// </summary>
        protected string _UnidadeMedida;

        protected int _NumeroCanal;

        /// <summary>
        /// Calibration values read from the newer layout; the older layout never sets them, so they
        /// stay at zero.
        /// </summary>
        protected float _ZeroValueVolts;
        protected float _ValueVolts;
        protected float _Gain;

        public CanalBase()
        {
            _Titulo = "";
            _UnidadeMedida = "";
            _NumeroCanal = 0;
        }

        /// <summary>
        /// Inicia a classe com o número do canal.
        /// </summary>
        /// <param name="NumeroCanal">Número do Canal</param>
        public CanalBase(int NumeroCanal) : this()
        {
            _NumeroCanal = NumeroCanal;
        }

        /// <summary>
        /// Adquire ou altera o título do Canal
        /// </summary>
        public string Titulo
        {
            get { return _Titulo; }
            set { _Titulo = value; }
        }

        /// <summary>
        /// Adquire ou altera a unidade de medida do canal.
        /// </summary>
        public string UnidadeMedida
        {
            get { return _UnidadeMedida; }
            set { _UnidadeMedida = value; }
        }
        /// <summary>
        /// Número do Canal
        /// </summary>
        public int NumeroCanal
        {
            get { return _NumeroCanal;}
            set { _NumeroCanal = value;}
        }

        public float ZeroValueVolts
        {
            get { return _ZeroValueVolts; }
            set { _ZeroValueVolts = value; }
        }

        public float ValueVolts
        {
            get { return _ValueVolts; }
            set { _ValueVolts = value; }
        }

        public float Gain
        {
            get { return _Gain; }
            set { _Gain = value; }
        }

        /// <summary>
        /// Copia os dados do canal corrente para o destino
        /// </summary>
        /// <param name="Destino">Classe de Destino</param>
        public void CopyTo(CanalBase Destino)
        {
            Destino.Titulo = _Titulo;
            Destino.UnidadeMedida = _UnidadeMedida;
            Destino.NumeroCanal = _NumeroCanal;
            Destino.ZeroValueVolts = _ZeroValueVolts;
            Destino.ValueVolts = _ValueVolts;
            Destino.Gain = _Gain;
        }
    }
    /// <summary>
    /// Implementa um Canal de Atividade Vagal do arquivo para ser usado na memória.
    /// </summary>
    class CanaisArquivo : CanalBase, IDisposable
    {
        /// <summary>
        /// Coleção com os Trechos em Memória desse canal
        /// </summary>
        public ColecaoTrechoMemoria Trechos;

        /// <summary>
        /// Coleção de Marcações desse canal
        /// </summary>
        public CALTETEC.Classes.Marcacoes.ColecaoDeMarcacoes Marcacoes;

        /// <summary>
        /// Both collections are created here so channel code can add segments and markers without
        /// null checks; the base constructor leaves the title and unit as empty strings and the
        /// channel number at zero.
        /// </summary>
        public CanaisArquivo():base()
        {
            this.Trechos = new ColecaoTrechoMemoria();
            this.Marcacoes = new CALTETEC.Classes.Marcacoes.ColecaoDeMarcacoes();
        }

        /// <summary>
        /// Disposes the markers first, then the segments, and leaves both fields null, so the
        /// object cannot be used after this call.
        /// </summary>
        public void Dispose()
        {
            this.Marcacoes.Dispose();
            this.Marcacoes = null;
            this.Trechos.Dispose();
            this.Trechos = null;
        }
    }
}
