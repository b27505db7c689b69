/*
 * Holds the error sub-items of one ItemErro and keeps each sub-item's parent link and position
 * index in step with its place in the list. Add, the removal hook and the clear hooks set or reset
 * those links. Every change then passes an invalidation request up to the owning item. Column
 * layout comes from the owning item, so Colunas stays null until SetParent has been called. Draw
 * hands each sub-item the same vertical offset, in list order.
 */
using System;
using System.Collections.Generic;

namespace CALTETEC.Controles.ControleErro
{
    #region Classe SubItens
    class ColecaoSubItemsErro : System.Collections.CollectionBase
    {
        #region Eventos
        public delegate void SubItemAddHandler(SubItemErro SubItem);
        public event SubItemAddHandler SubItemAdd;
        /// <summary>
        /// Exceptions thrown by handlers are swallowed, so a failing subscriber cannot stop Add
        /// from indexing, storing and invalidating.
        /// </summary>
        void InvokeSubItemAdd(SubItemErro SubItem)
        {
            try
            {
                if (SubItemAdd != null)
                    SubItemAdd.Invoke(SubItem);
            }
            catch { }
        }



        #endregion

        #region Propriedades
        public SubItemErro this[int index]
        {
            get
            {
                return (SubItemErro)List[index];
            }
            set
            {
                List[index] = value;
            }
        }
        private ItemErro _Parent = null;
        public ItemErro ItemParent
        {
            get
            {
                return _Parent;
            }
        }
        public ColecaoColunas Colunas
        {
            get
            {
                // With no owner, there is no column layout to share.
                if (_Parent == null)
                    return null;
                else
                    return _Parent.Colunas;
            }
        }

        #endregion

        #region Métodos

        public void SetParent(ItemErro Item)
        {
            _Parent = Item;
        }
        /// <summary>
        /// Does nothing while no owner is set, so sub-items can be added before the collection is
        /// attached.
        /// </summary>
        public void ParentInvalidate()
        {
            if (_Parent != null)
                _Parent.ParentInvalidate();
        }

        public SubItemErro Add(SubItemErro SubItem)
        {
            SubItem.SetParent(this);
            // The index is taken before the item is appended, so the first item gets 0; indexes of
            // later items are renumbered when an earlier one is removed.
            SubItem.SetIndex(List.Count);

            List.Add(SubItem);

            InvokeSubItemAdd(SubItem);

            ParentInvalidate();

            return SubItem;

        }



        /// <summary>
        /// Detaches the removed item by giving it index -1 and no parent. Each later item then
        /// takes its new slot; for example, removing index 1 from three items moves the old index 2
        /// to 1.
        /// </summary>
        protected override void OnRemoveComplete(int index, object value)
        {
            SubItemErro SubItem = (SubItemErro)value;
            SubItem.SetIndex(-1);
            SubItem.SetParent(null);
            for (int i = index; i < List.Count; i++)
                ((SubItemErro)List[i]).SetIndex(i);
            base.OnRemoveComplete(index, value);
            ParentInvalidate();
        }
        /// <summary>
        /// Detaching runs here, before the list is emptied, because the items cannot be reached
        /// afterwards. Invalidation waits for OnClearComplete.
        /// </summary>
        protected override void OnClear()
        {
            foreach (SubItemErro SubItem in List)
            {
                SubItem.SetIndex(-1);
                SubItem.SetParent(null);
            }
            base.OnClear();
        }
        protected override void OnClearComplete()
        {
            base.OnClearComplete();
            ParentInvalidate();
        }
        /// <summary>
        /// Every sub-item receives the same Y value.
        /// </summary>
        public void Draw(System.Drawing.Graphics g, int Y)
        {
            for (int i = 0; i < List.Count; i++)
            {
                SubItemErro SubItem = (SubItemErro)List[i];
                SubItem.Draw(g, Y);
            }
        }

        #endregion
    }
    #endregion
}
