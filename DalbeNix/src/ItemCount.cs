using System;
using System.Collections.Generic;
using SymeMex;

namespace DalbeNix
{
    /// <summary>
    /// An item and a count of it: a goal, a price in money, or a recipe's input or output.
    /// </summary>
    public class ItemCount<T> where T : Counted
    {
        public T Item;
        public int Count;
        public ItemCount(T item, int count)
        {
            Item = item;
            Count = count;
        }
        /// <summary>
        /// True once the item's own count reaches this count.
        /// </summary>
        public bool Check()
        {
            return Item.Count >= Count;
        }
    }
    /// <summary>
    /// A list of item counts: costs and inputs are checked and paid from the items' counts,
    /// outputs are received into them.
    /// </summary>
    public class ItemList<T> where T : Counted
    {
        public List<ItemCount<T>> Items = new List<ItemCount<T>>();
        public ItemList()
        {
        }
        public ItemList(T item, int count)
        {
            Items.Add(new ItemCount<T>(item, count));
        }
        public ItemCount<T> this[int index]
        {
            get { return Items[index]; }
        }
        public bool Check()
        {
            foreach (ItemCount<T> item in Items)
            {
                if (!item.Check())
                {
                    return false;
                }
            }
            return true;
        }
        public void Pay()
        {
            foreach (ItemCount<T> item in Items)
            {
                item.Item.Count -= item.Count;
            }
        }
        public void Receive()
        {
            foreach (ItemCount<T> item in Items)
            {
                item.Item.Count += item.Count;
            }
        }
    }
}
