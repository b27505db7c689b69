/*
 * Holds one row of the error control: its sub-item collection, the owning ColecaoItems, a cached
 * height and an outline path. The height is recalculated whenever a sub-item is added, through the
 * collection's SubItemAdd event, and whenever the row is attached to a parent. Invalidation
 * requests are passed up to the parent collection.
 */
using System.Drawing.Drawing2D;

namespace CALTETEC.Controles.ControleErro
{
    class ItemErro
    {
        private ColecaoSubItemsErro _SubItems;
        private CALTETEC.Controles.ControleErro.ColecaoItems _Parent;
        private int _Y;
        private int _Altura;
        private GraphicsPath _Borda;

        public ItemErro()
        {
            _SubItems = new ColecaoSubItemsErro();
            // The sub-item collection gets a back-reference to this row before the add handler is
            // wired.
            _SubItems.SetParent(this);
            _SubItems.SubItemAdd += new ColecaoSubItemsErro.SubItemAddHandler(_SubItems_SubItemAdd);

            _Y = 0;
            _Altura = 0;

        }

        
        public ColecaoSubItemsErro SubItems
        {
            get { return _SubItems; }
        }

        public CALTETEC.Controles.ControleErro.ColecaoItems ItemsColection
        {
            get { return _Parent; }
        }

        public CALTETEC.Controles.ControleErro.ColecaoColunas Colunas
        {
            get {
                // A row that is not attached to a collection has no columns, so callers must
                // handle null.
                if(_Parent == null) { return null; }
                return _Parent.Colunas;
            }
        }

        private int Y
        {
            get {return _Y;}
            set {_Y = value;}
        }

        public int Altura
        {
            get { return _Altura; }
        }

        public GraphicsPath Borda
        {
            get { return _Borda; }
            set { _Borda = value; }
        }

        /// <summary>
        /// Altura becomes the largest Largura among the sub-items, or 0 when there are none. For
        /// example, sub-items with Largura 12, 30 and 18 give 30.
        /// </summary>
        public void RecalcularAltura()
        {
            _Altura = 0;

            foreach (SubItemErro SubItem in _SubItems)
            {
                if (SubItem.Largura > _Altura)
                {
                    _Altura = SubItem.Largura;
                }
            }
        }

        private void _SubItems_SubItemAdd(SubItemErro SubItem)
        {
            RecalcularAltura();
        }

        public void SetParent(ColecaoItems Parent)
        {
            _Parent = Parent;
            RecalcularAltura();
        }

        public void ParentInvalidate()
        {
            // Does nothing while the row is detached.
            if (_Parent != null)
            {
                _Parent.ParentInvalidate();
            }
        }
    }
}
