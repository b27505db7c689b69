using System.Collections.Generic;
using System.Drawing;

namespace CALTETEC.Controles.ControleErro
{
    /// <summary>
    /// Classe utilizada para guardar os itens de uma controle
    /// </summary>
    internal class ColecaoItems : System.Collections.CollectionBase
    {

        #region Eventos
        public delegate void ItemHandler(ItemErro Item);
        public event ItemHandler ItemAdd;
        public event ItemHandler ItemRemoved;

        private void InvokeItemAdd(ItemErro Item)
        {
            try
            {
                if (ItemAdd != null)
                {
                    ItemAdd(Item);
                }
            }
            catch { }
        }

        private void InvokeItemRemoved(ItemErro Item)
        {
            try
            {
                if (ItemRemoved != null)
                {
                    ItemRemoved(Item);
                }
            }
            catch { }
        }

        #endregion


        private ctrlItemErro _Parent;
        
        /// <summary>
        /// Cria uma coleção de itens para ser utilizada no controle de erros
        /// </summary>
        public ColecaoItems(ctrlItemErro Parent)
        {
            _Parent = Parent;

            if (_Parent != null)
            {
                // The handler is hooked only when there is a parent; with a null parent, column
                // resizes never reach the items.
                _Parent.Colunas.TamanhoChanged += new ColecaoColunas.TamanhoChangedHandler(Colunas_TamanhoChanged);
            }
        }

        /// <summary>
        /// Obtém/define um item especificado pelo seu indice
        /// </summary>
        /// <param name="index">índice do item</param>
        public ItemErro this[int index]
        {
            get
            {
                return (ItemErro)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        /// <summary>
        /// Obtém a coleção de colunas
        /// </summary>
        public ColecaoColunas Colunas
        {
            get
            {
                if (_Parent == null)
                {
                    return null;
                }

                return _Parent.Colunas;
            }
        }

        /// <summary>
        /// Adiciona um item na coleção
        /// </summary>
        public ItemErro Add(ItemErro Item)
        {
            // The parent is set before the item joins the list and before subscribers are told, so
            // handlers see an item already bound to this collection.
            Item.SetParent(this);
            this.List.Add(Item);
            InvokeItemAdd(Item);
            this.ParentInvalidate();
            return Item;
        }

        /// <summary>
        /// Método que é invocado quando a coleção de colunas é alterada.
        /// </summary>
        private void Colunas_TamanhoChanged()
        {
            ItemErro Item;

            // Each sub-item is told about the column change before its row height is recalculated,
            // because the height depends on the new column layout.
            foreach(object Obj in this.List)
            {
                Item = (ItemErro)Obj;

                foreach (SubItemErro SubItem in Item.SubItems)
                {
                    SubItem.ColunasAlteradas();
                }

                Item.RecalcularAltura();
            }
        }

        /// <summary>
        /// Executa o método invalidate do controle pai.
        /// </summary>
        public void ParentInvalidate()
        {
            if (_Parent != null)
            {
                _Parent.Invalidate();
            }
        }

        /// <summary>
        /// Obtém o ctrlItemErro pai
        /// </summary>
        public ctrlItemErro ErroItemsControl
        {
            get { return _Parent; }
        }

        /// <summary>
        /// Desenha o item de numero "index" na posição Y
        /// </summary>
        public void Draw(Graphics e, int index, int Y)
        {
            ((ItemErro)this.List[index]).SubItems.Draw(e, Y);
        }

        /// <summary>
        /// Items removed through the base collection methods lose their parent link and the control
        /// is repainted.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            ItemErro Item = (ItemErro)value;
            Item.SetParent(null);
            base.OnRemoveComplete(index, value);
            InvokeItemRemoved(Item);
            ParentInvalidate();
        }

        protected override void OnClear()
        {
            // Parent links are cleared while the items are still in the list; once base clearing
            // has run there is nothing left to reach.
            foreach (object Item in this.List)
            {
                ((ItemErro)Item).SetParent(null);
            }
            base.OnClear();
        }

        /// <summary>
        /// The repaint happens only after the clear has completed, so the control never draws rows
        /// that are being removed.
        /// </summary>
        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            ParentInvalidate();
        }
    }
}
