/*
 * Exposes a list through a BindingList whose new and removed items are passed to a repository
 * manager. AddingNew asks the manager for a new item and holds it as the pending item. EndNew
 * attaches it at its index, CancelNew drops it, and removing any item first marks it for deletion.
 */
using System.Collections.Generic;
using System.ComponentModel;
using VELVORA.Core.Contracts.Data;

namespace VELVORA.Core.Data
{
    public class RepositoryBindingList<T> : BindingList<T> 
    {
        public RepositoryBindingList(IList<T> list, IRepositoryManager<T> manager) : base(list)
        {
            Manager = manager;
            AddingNew += (sender, e) =>
            {
                // If a previous new item was never ended or cancelled, it is attached at the end
                // (index -1) before the next one replaces it.
                if (newObject != null)
                {
                    Manager.Attach(newObject, -1);
                }
                newObject = manager.CreateNew();
                e.NewObject = newObject;
            };
        }

        public IRepositoryManager<T> Manager { get; }

      
        T newObject = default;

        public override void EndNew(int itemIndex)
        {
            base.EndNew(itemIndex);
            // The base call runs first, and the item is attached only while it is still the
            // pending one at that index.
            var isPendingNewItem = IsPendingNewItem(itemIndex);
            if (isPendingNewItem)
            {
                Manager.Attach(Items[itemIndex], itemIndex);
                newObject = default;
            }
        }

        public override void CancelNew(int itemIndex)
        {
            // Pending status is decided before newObject is cleared, because the check depends on
            // it.
            var isPendingNewItem = IsPendingNewItem(itemIndex);
            if (isPendingNewItem)
            {
                newObject = default;
            }
            base.CancelNew(itemIndex);
            if (isPendingNewItem && Items.Count > itemIndex)
            {
                RemoveAt(itemIndex);
            }
        }

        protected override void RemoveItem(int index)
        {
            Manager.MarkForDelete(Items[index]);
            base.RemoveItem(index);
        }

        bool IsPendingNewItem(int listIndex)
        {
            return (newObject != null && listIndex > -1 && IndexOf(newObject) == listIndex);
        }
    }
}
