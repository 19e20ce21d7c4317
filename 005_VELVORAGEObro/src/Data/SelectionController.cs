/*
 * Keeps a current selection within the item list that an IRepositoryItemLoader exposes as its
 * DataSource. The selection can be set by item or by id, or moved forward with NextItem. Every
 * real change raises CurrentItemChanged and then CurrentIdChanged, and each Loaded event of the
 * loader's model is passed on as ItemsChanged. Reload refreshes the model with its active filter
 * and falls back to the first item when the previous selection is gone.
 */
using System;
using System.Collections.Generic;
using VELVORA.Core.Contracts.Data;
using System.Linq;
using VELVORA.Core.Data;
using VELVORA.Core.Forms.Editors;


namespace VELVORA.GEObüro.Data
{
    public class SelectionController<T> : ISelectionController<T>
        where T : ISelectionItem
    {
        public event EventHandler<SelectionChangedEventArgs<T>> CurrentItemChanged;

        public event EventHandler ItemsChanged;

        public int? CurrentId
        {
            get
            {
                return CurrentItem?.Id;
            }
            set
            {
                // An id found in no item sets CurrentItem to default, the same as assigning null.
                if (value != CurrentId)
                    CurrentItem = value == null ? default(T) : GetItemFrom(value.Value);
            }
        }

        T GetItemFrom(int id)
        {
            return Items.FirstOrDefault(item => item.Id == id);
        }

        public event EventHandler<SelectionChangedEventArgs<T>> CurrentIdChanged;

        public T CurrentItem
        {
            get
            {
                return currentItem;
            }
            set
            {
                // Assigning is a no-op when the value equals the current item, or when null is
                // assigned while nothing is selected, so no events fire in those cases.
                if (CurrentItemBeNulled(value) || CurrentItemBeNewValue(value))
                {
                    currentItem = value;

                    OnCurrentItemChanged();
                    OnCurrentIdChanged();
                }
            }
        }

        bool CurrentItemBeNulled(object value)
        {
            return currentItem != null && value == null;
        }

        bool CurrentItemBeNewValue(object value)
        {
            return value != null && value.Equals(currentItem) == false;
        }
        public IList<T> Items
        {
            get
            {
                // Null when the loader's DataSource is not an IList<T>.
                return loader.DataSource as IList<T>;
            }
        }

        public SelectionController(IRepositoryItemLoader loader)
        {
            this.loader = loader;
            // The subscription lives as long as the model, and each Loaded event is passed on as
            // ItemsChanged.
            this.loader.Model.Loaded += (sender, e) =>
            {
                OnItemsChanged();
            };
        }

        protected virtual void OnCurrentIdChanged()
        {
            CurrentIdChanged?.Invoke(this, new SelectionChangedEventArgs<T>(CurrentItem));
        }

        protected virtual void OnItemsChanged()
        {
            ItemsChanged?.Invoke(this, EventArgs.Empty);
        }

        void OnCurrentItemChanged()
        {
            if (CurrentItemChanged != null)
            {
                CurrentItemChanged(this, new SelectionChangedEventArgs<T>(CurrentItem));
            }
        }

        public void Reload()
        {
            var lastCurrentItem = CurrentItem;
            // Assumes the loader's model is a FilterModel; the cast throws otherwise. The active
            // filter is read before Invalidate so that Load can reapply it.
            var model = (FilterModel)loader.Model;
            var active = model.ActiveFilter;
            model.Invalidate();
            model.Load(active);

            var newCurrentItem = Items.FirstOrDefault(item => Equals(item, lastCurrentItem));
            // If the previous item is still present, nothing is assigned and no selection event
            // fires; otherwise the first item is selected, or default when the list is empty.
            if (newCurrentItem == null)
            {
                CurrentItem = Items.Count > 0 ? Items[0] : default(T);
            }
        }

        protected virtual bool Equals(T item1,
                                      T item2)
        {
            return item1.Equals(item2);
        }

        public bool NextItem()
        {
            if (Items.Count > 0)
            {
                var index = Items.IndexOf(CurrentItem);
                // If the current item is not in the list, IndexOf gives -1 and the first item is
                // selected. At the end, Math.Min keeps the last item: with 3 items at index 2 the
                // target is min(3, 2) = 2, so nothing changes.
                CurrentItem = Items[Math.Min(index + 1, Items.Count - 1)];
            }
            return Items.Count > 0;
        }

        readonly IRepositoryItemLoader loader;
        T currentItem;
    }
}
