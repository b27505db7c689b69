/*
 * Adds, to the partial NewDataSet class, an empty constructor and a private, member-less nested
 * table class.
 */
#pragma warning disable 1591

namespace cmdDataSet {
    
    
    public partial class NewDataSet {
        #region Contrutores
        public NewDataSet() {
        }
        #endregion
        #region Subclasse de tabela
        /// <summary>
        /// Being private, only NewDataSet's own code can create instances.
        /// </summary>
        private class schSelecaoDataTable {
            public schSelecaoDataTable() {
            }
        }
        #endregion
    }
}
