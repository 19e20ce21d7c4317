/*
 * Carries a selection as a plain object for ISelectionController change events, set in the
 * constructor.
 */
using System;

namespace VELVORA.Core.Contracts.Data
{
    public class SelectionChangedEventArgs<T> : EventArgs
    {
        public object Selection { get; private set; }
        
        public SelectionChangedEventArgs(object selection)
        {
            Selection = selection;
        }
    }
}
