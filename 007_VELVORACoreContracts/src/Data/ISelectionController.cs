/*
 * Declares a selection controller over ISelectionItem elements: a current item and a nullable
 * current id, each with its own change event, plus the item list, Reload and NextItem returning
 * bool.
 */
using System;
using System.Collections.Generic;

namespace VELVORA.Core.Contracts.Data
{
    public interface ISelectionController<T> where T : ISelectionItem
    {
        event EventHandler<SelectionChangedEventArgs<T>> CurrentItemChanged;
        event EventHandler<SelectionChangedEventArgs<T>> CurrentIdChanged;

        int? CurrentId { get; set; }
        T CurrentItem { get; set; }

        IList<T> Items { get; }

        void Reload();
        bool NextItem();
    }
}
