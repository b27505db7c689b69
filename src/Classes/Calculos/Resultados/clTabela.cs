/*
 * Holds a text table as a list of column names plus a list of rows, each row a list of strings,
 * exposed directly for callers to fill. Dispose empties each row and both lists, then sets them to
 * null, so the properties return null afterwards.
 */
using System;
using System.Collections.Generic;

namespace CALTETEC.Classes.Calculos.Resultados
{
    class clTabela : IDisposable
    {
        List<String> _Colunas;
        List<List<String>> _Linhas;

        public clTabela()
        {
            _Colunas = new List<string>();
            _Linhas = new List<List<string>>();
        }

        public List<String> Colunas
        {
            get
            {
                return _Colunas;
            }
        }

        public List<List<String>> Linhas
        {
            get
            {
                return _Linhas;
            }
        }

        #region IDisposable Members

        public void Dispose()
        {
            _Colunas.Clear();

            foreach(List<String> _l in _Linhas)
            {
                _l.Clear();
                }

            _Linhas.Clear();

            _Colunas = null;
            _Linhas = null;
        }

        #endregion
    }
}
