using System;
using System.Collections.Generic;
using System.Collections;
using Microsoft.Xna.Framework.Graphics;
using CALTETEC.Controles.Itens_Analise;

namespace CALTETEC.Controles.Itens_Analise
{
    /// <summary>
    /// Collection of analysis items; it stores copies, not the items it is given.
    /// </summary>
    internal class ColecaoItens : CollectionBase,IDisposable
    {
        public delegate void ItemAddedHandler(ColecaoItens sender,ColecaoItens.EventoBasico e);
        /// <summary>
        /// Evento que ocorre quando um item é adicionado
        /// </summary>
        public event ColecaoItens.ItemAddedHandler ItemAdded;
        /// <summary>
        /// Invoca o evento ItemAdded
        /// </summary>
        /// <param name="sender">Objeto requisitando o evento.</param>
        /// <param name="Item">Item adicionado</param>
        public void InvokeItemAdded(ColecaoItens sender, ctrlItemAnalise Item)
        {
            try
            {
                ItemAdded(sender, new ColecaoItens.EventoBasico(Item));
            }
            catch { }
        }
        public class EventoBasico : EventArgs
        {
            private ctrlItemAnalise _Item;
            public EventoBasico(ctrlItemAnalise Item)
            {
                this._Item = Item;
            }
            public ctrlItemAnalise Item{get{return _Item;}}
        }
        
        /// <summary>
        /// Retorna o item desejado.
        /// </summary>
        public ctrlItemAnalise this[int index]
        {
            get
            {
                return ((ctrlItemAnalise)List[index]);
            }
            set
            {
                List[index] = value;
            }
        }
        /// <summary>
        /// Adiciona um item na lista.
        /// </summary>
        /// <param name="Item">Item</param>
        /// <returns>Retorna o index do item adicionado</returns>
        public int Add(ctrlItemAnalise Item)
        {
            // criar um ctrlItemAnalise para cada item
            ctrlItemAnalise NovoItem
                = new ctrlItemAnalise(Item.Text, Item.Configuracoes, Item.Imagem,this.List.Count);
            int Ret = List.Add(NovoItem);
            InvokeItemAdded(this, NovoItem);
            return Ret;
        }
        /// <summary>
        /// Comparison ignores case and surrounding spaces.
        /// </summary>
        public bool Existe(string Texto)
        {
            foreach (ctrlItemAnalise Item in this.List)
            {
                if (Item.Text.Trim().ToLower() == Texto.Trim().ToLower())
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Handlers are detached before the list is cleared.
        /// </summary>
        public void Dispose()
        {
            ItemAdded = null;
            this.Clear();
        }
    }
}
