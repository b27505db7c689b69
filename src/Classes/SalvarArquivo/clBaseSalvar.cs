/*
 * Abstract base for routines that save a list of pltSinal to a path. A subclass implements Salvar,
 * which receives the path and two progress callbacks, and reports the outcome through the
 * onConcluido, onCancelado and onErro events via the protected Invoke helpers. The signal list,
 * path, callbacks and abort flag live in protected fields that the subclass reads while saving.
 * Abortar sets the flag from outside during that work, and Dispose empties the list and drops all
 * event subscribers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CALTETEC.Classes.Calculos.Basicos.Experimento;

namespace CALTETEC.Classes.SalvarArquivo
{
    internal abstract class clBaseSalvar : IDisposable
    {
        public delegate void d_IntGeralHandler(int Valor);
        public delegate void d_StringGeralHandler(string Texto);
        public delegate void d_Geral();
        public delegate void d_Erro(Exception erro);

        #region classes
        /// <summary>
        /// Cursor state for a subclass walking the points. The constructor starts it with
        /// NovoTrecho true and Terminado false, while Trecho, Seguimento and Index start at zero.
        /// </summary>
        protected class clDadosExport //Dados auxiliares para salvar os pontos
        {
            public int Trecho;
            public int Seguimento;
            public int Index;
            public bool NovoTrecho;
            public bool Terminado;

            public clDadosExport()
            {
                NovoTrecho = true;
                Terminado = false;
            }
        }
        #endregion

        #region h_
        /// <summary>
        /// Backing delegates for the events below, kept as fields so Dispose can drop every
        /// subscriber at once.
        /// </summary>
        private d_Geral h_onConcluido;
        private d_Geral h_onCancelado;
        private d_Erro h_onErro;
        #endregion

        #region Delegates
        public event d_Geral onConcluido
        {
            add
            {
                h_onConcluido += value;
            }
            remove
            {
                h_onConcluido -= value;
            }
        }

        public event d_Geral onCancelado
        {
            add
            {
                h_onCancelado += value;
            }
            remove
            {
                h_onCancelado -= value;
            }
        }

        public event d_Erro onErro
        {
            add
            {
                h_onErro += value;
            }
            remove
            {
                h_onErro -= value;
            }
        }
        #endregion

        #region Lista_de_Pontos
        protected List<pltSinal> _Sinais;
        #endregion

        protected string _Caminho;
        protected d_IntGeralHandler _Porcentagem;
        protected d_StringGeralHandler _Texto;
        /// <summary>
        /// Set only by Abortar and never reset here, so once set it stays true for the rest of the
        /// object's life.
        /// </summary>
        protected bool _Abortar;

        #region Invokes
        /// <summary>
        /// Exceptions thrown by a handler are swallowed here and in the two helpers below, so they
        /// never reach the code that raised the event.
        /// </summary>
        protected void InvokeOnConcluido()
        {
            try
            {
                if (h_onConcluido != null)
                    h_onConcluido();
            }
            catch
            {
            }
        }

        protected void InvokeOnCancelado()
        {
            try
            {
                if (h_onCancelado != null)
                    h_onCancelado();
            }
            catch
            {
            }
        }

        protected void InvokeOnErro(Exception Erro)
        {
            try
            {
                if (h_onErro != null)
                    h_onErro(Erro);
            }
            catch
            {
            }
        }
        #endregion

        /// <summary>
        /// Stores the caller's list reference, not a copy, so the Clear in Dispose also empties the
        /// caller's list.
        /// </summary>
        public clBaseSalvar(List<pltSinal> Sinais)
        {
            _Sinais = Sinais;
            _Caminho = "";
            _Porcentagem = null;
            _Texto = null;
        }

        #region Métodos Virtuais
        public abstract void Salvar(string Caminho, d_IntGeralHandler Porcentagem, d_StringGeralHandler Texto);
        #endregion

        #region Métodos
        public void Abortar()
        {
            _Abortar = true;
        }

        public virtual void Dispose()
        {
            _Sinais.Clear();
            _Sinais = null;
            h_onConcluido = null;
            h_onErro = null;
            h_onCancelado = null;
        }
        #endregion
    }
}
