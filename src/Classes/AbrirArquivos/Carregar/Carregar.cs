using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using CALTETEC.Classes.AbrirArquivos.Memoria;
using CALTETEC.Constantes.Idiomas;
using CALTETEC.Constantes;
using CALTETEC.Controles.Experimentos;

namespace CALTETEC.Classes.AbrirArquivos.Carregar
{
    /// <summary>
    /// Objeto do thread que faz a abertura de arquivos de dados
    /// </summary>
    class Carregar
    {
        /// <summary>
        /// Stays Aguardando in the shown code, so InvokeProcessar would report Aguardando with zero
        /// channels and null data.
        /// </summary>
        ctrlExperimento.e_Estatus _Estatus = ctrlExperimento.e_Estatus.Aguardando;

        #region Eventos

        /// <summary>
        /// Evento que escreve o estatus de carregando arquivo
        /// </summary>
        Suporte.EscreverEstatusHandler _EscreverEstatus;

        /// <summary>
        /// Evento de progressão da abertura de arquivo ( aberturas que necessitam usar o evento interno um objeto que descende da classe Base )
        /// </summary>
        Suporte.ProgressaoHandler _Progressao;

        /// <summary>
        /// verifica se o processamento deve ser realizado com verificação de integridade dos dados 
        /// ( se concordam os dados com a largura informado e largura real da leitura )
        /// </summary>
        bool _Integridade;

        /// <summary>
        /// Evento que altera o estilo da progressão
        /// </summary>
        Suporte.EstiloProgressaoHanlder _AlterarEstilo;
        #endregion

        #region Processar

        /// <summary>
        /// Evento de processamento
        /// </summary>
        public delegate void ProcessarHandler();

        /// <summary>
        /// Evento que retorna os dados da carga do arquivo
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public delegate void TerminadoHandler(Carregar sender, EventoTerminado e);

        /// <summary>
        /// Evento que retorna os dados da carga do arquivo ( evento genérico que está ouvindo classes descendentes)
        /// </summary>
        TerminadoHandler fx;


        #endregion

        #region Eventos Publicos

        /// <summary>
        /// Evento que retorna os dados da carga do arquivo ( evento público que notifica a tela que está carregando )
        /// </summary>
        public event TerminadoHandler Terminado
        {
            // Synchronized locks this instance, so subscribing and unsubscribing from other
            // threads cannot lose a handler in fx.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add { fx += value; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove { fx -= value; }
        }

        #endregion

        #region Declarao evento meuFx
        /// <summary>
        /// Evento que retorna os dados da carga do arquivo 
        /// </summary>
        /// <param name="e"></param>
        void InvokeTerminado(Carregar sender, EventoTerminado e)
        {
            // Any exception thrown by a subscriber is swallowed, so a failing handler never
            // reaches Processar's catch and never triggers a second Erro notification.
            try
            {
                if (fx != null)
                {
                    // The sender parameter is ignored; subscribers always receive this instance.
                    fx.Invoke(this, e);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Evento que notifica a página principal que os dados foram carregados
        /// </summary>
        void InvokeProcessar()
        {
            try
            {
                if (fx != null)
                {
                    fx.Invoke(this, new EventoTerminado(_Estatus, 0, null));
                }
            }
            catch
            {
            }
        }
        #endregion

        #region Abortar

        /// <summary>
        /// Solicita a interrupção da leitura de arquivo
        /// </summary>
        public void Abortar()
        {
            // The flag is set before forwarding, so an abort requested before _Processando exists
            // is still recorded here.
            _Abortar = true;

            // Null until Processar creates the reader; an abort before then reaches no reader.
            if (_Processando != null)
            {
                _Processando.Abortar();
            }
        }

        /// <summary>
        /// Indica se está abortando a operação
        /// </summary>
        bool _Abortar;

        #endregion

        #region Processando

        /// <summary>
        /// Processa o arquivo indicado de acordo com os preferências passadas
        /// </summary>
        /// <param name="Experimento">Dados informados pelo usuario</param>
        /// <param name="Caminho">Caminho do arquivo</param>
        /// <param name="EscreverEstatus">Delegate para escrever os textos na barra de estatus</param>
        /// <param name="Progressao">Delegate para controlar a barra de progressão</param>
        /// <param name="Integridade">Indica se a árvore de dados deve ser verificada quanto a conformidade dos dados</param>
        public void Processar(DadosExperimento Experimento, string Caminho, Suporte.EscreverEstatusHandler EscreverEstatus, Suporte.ProgressaoHandler Progressao, bool Integridade, Suporte.EstiloProgressaoHanlder AlterarEstilo, string CaminhoNode)
        {
            // Runs synchronously on the caller's thread; Terminado fires on that same thread, so
            // handlers that touch controls must marshal to the UI thread themselves.
            try
            {
                //Definindo procedimentos internos
                _AlterarEstilo = AlterarEstilo;

                //definindo estilo da barra de progressão
                AlterandoEstilo(ProgressBarStyle.Marquee);

                //Transmitindo tela de processamento da página principal
                _EscreverEstatus = EscreverEstatus;
                _Experimento = Experimento;
                _Progressao = Progressao;
                _Integridade = Integridade;
                // Calls the null-checking wrapper, so a null EscreverEstatus delegate is tolerated
                // here.
                EscreverEstatus(Idiomas.RetornaMensagem("preparandoarquivos", typeof(Gerais)));

                //Verifica que o tipo do arquivo foi definido por parte do usuário
                switch (Experimento.TipoArquivo)
                {
                    // Only AQCAD is handled; any other file type falls through the switch and
                    // Terminado is never raised, so a listener waiting for it gets no answer.
                    case Enumeracoes.e_TipoArquivos.AQCAD :
                        // The reader gets the same status, progress and style delegates so it can
                        // report progress while it reads.
                        _Processando = new AQCAD(_EscreverEstatus, _Progressao, _AlterarEstilo, CaminhoNode);
                        // The file must be opened before Processar; TotalCanais, Canais and
                        // DadosDeCadaCanal are read afterwards and depend on both steps.
                        _Processando.AbrirArquivo(Caminho);
                        _Processando.Processar(_Experimento,Integridade);
                        // With the integrity check on, Canais is left null in the result and only
                        // the per-channel data is passed.
                        if (Integridade)
                        {
                            InvokeTerminado(this, new EventoTerminado(ctrlExperimento.e_Estatus.OK, _Processando.TotalCanais, _Processando.DadosDeCadaCanal));
                        }
                        else
                        {
                            InvokeTerminado(this, new EventoTerminado(ctrlExperimento.e_Estatus.OK, _Processando.TotalCanais, _Processando.Canais, _Processando.DadosDeCadaCanal));
                        }
                        break;
 
                }            
            }
            catch (Exception)
            {
                // Any failure in setup, opening or processing ends with Erro, zero channels and
                // null data, so listeners must check Estatus before using Canais or
                // DadosDeCadaCanal.
                InvokeTerminado(this, new EventoTerminado(ctrlExperimento.e_Estatus.Erro, 0, null));
            }
        }

        /// <summary>
        /// Guarda os dados referente ao experimento que foi aberto
        /// </summary>
        DadosExperimento _Experimento;

        /// <summary>
        /// Abrindo arquivo
        /// </summary>
        Base _Processando;

        #endregion

        #region Eventos Internos

        /// <summary>
        /// Estende o evento de escrever estatus com verificação da existencia da chamda de evento
        /// </summary>
        /// <param name="Texto"></param>
        void EscreverEstatus(string Texto)
        {
            // Skips status text when no delegate was given.
            if (_EscreverEstatus != null)
            {
                _EscreverEstatus(Texto);
            }
        }

        /// <summary>
        /// Alterando estilo do evento
        /// </summary>
        /// <param name="Estilo">Estilo a ser aplicado</param>
        void AlterandoEstilo(ProgressBarStyle Estilo)
        {
            // Skips the style change when no delegate was given, so Processar may be called with
            // AlterarEstilo null.
            if (_AlterarEstilo != null)
            {
                _AlterarEstilo(Estilo);
            }
        }

        #endregion

        #region Classe de Eventos

        /// <summary>
        /// Result passed to Terminado; it is immutable once built.
        /// </summary>
        public class EventoTerminado : EventArgs 
        {
            /// <summary>
            /// Used for errors and the integrity-checked path; Canais is always null with this
            /// constructor.
            /// </summary>
            public EventoTerminado(ctrlExperimento.e_Estatus Estatus ,int TotalCanais, ColecaoInfExperimento DadosDeCadaCanal)
            {
                _Estatus = Estatus;
                _Canais = null;
                _TotalCanais = TotalCanais;
                _DadosDeCadaCanal = DadosDeCadaCanal;
            }

            /// <summary>
            /// Used when the integrity check is off, carrying the file's channel object as Canais.
            /// </summary>
            public EventoTerminado(ctrlExperimento.e_Estatus Estatus,int TotalCanais, Arquivo Arquivo, ColecaoInfExperimento DadosDeCadaCanal)
            {
                _Estatus = Estatus;
                _Canais = Arquivo;
                _TotalCanais = TotalCanais;
                _DadosDeCadaCanal = DadosDeCadaCanal;
            }

            ctrlExperimento.e_Estatus _Estatus;

            public ctrlExperimento.e_Estatus Estatus 
            {
                get { return _Estatus; }
            }

            Arquivo _Canais;

            public Arquivo Canais 
            {
                get { return _Canais; }
            }

            int _TotalCanais;

            public int TotalCanais 
            {
                get { return _TotalCanais; }
            }

            ColecaoInfExperimento _DadosDeCadaCanal;

            public ColecaoInfExperimento DadosDeCadaCanal 
            {
                get { return _DadosDeCadaCanal; }
            }

        }

        #endregion

    }
}
