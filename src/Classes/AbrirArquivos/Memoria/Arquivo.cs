/*
 * Keeps a path string and an ordered list of CanaisArquivo items through CollectionBase's inner
 * List. The indexer and Add cast and append items, and Add returns the same item it received.
 * Clear() goes through OnClear, which disposes every item while it is still in the list. Dispose
 * empties the list one item at a time.
 */
using System;
using System.Collections.Generic;

namespace CALTETEC.Classes.AbrirArquivos.Memoria
{
    /// <summary>
    /// Representação de um arquivo em memória.
    /// </summary>
    internal class Arquivo : System.Collections.CollectionBase, IDisposable
    {
        private string _CaminhoNode;
        /// <summary>
        /// Cria um novo objeto arquivo na memória.
        /// </summary>
        /// <param name="CaminhoNode">Caminho em que o arquivo se encontra.</param>
        internal Arquivo(string CaminhoNode)
        {
            _CaminhoNode = CaminhoNode;
        }
        public string CaminhoNode
        { 
            get
            {
                return _CaminhoNode;
            }
            set
            {
                _CaminhoNode = value;
            }
        }
        #region "Métodos de ColecaoDeCanais"
        /// <summary>
        /// Casts each stored item back to CanaisArquivo; an index outside 0..Count-1 throws from
        /// the inner list.
        /// </summary>
        public CanaisArquivo this[int index]
        {
            get
            {
                return (CanaisArquivo)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public CanaisArquivo Add(CanaisArquivo Canal)
        {
            List.Add(Canal);
            return Canal;
        }
        /// <summary>
        /// CollectionBase calls OnClear before it empties the list, so each item is disposed while
        /// it is still present.
        /// </summary>
        protected override void OnClear()
        {
            foreach (CanaisArquivo Canal in List)
            {
                Canal.Dispose();
            }

            base.OnClear();
        }
        public void Dispose()
        {
            // Each item is taken from the front and removed before it is disposed, so an exception
            // in one Dispose leaves only the items not yet reached. OnClear is not used, so no
            // item is disposed twice.
            while (List.Count > 0)
            {
                CanaisArquivo Canal = (CanaisArquivo)List[0];
                List.RemoveAt(0);    
                Canal.Dispose();
                Canal = null;
            }
        }
        #endregion
    }
}
