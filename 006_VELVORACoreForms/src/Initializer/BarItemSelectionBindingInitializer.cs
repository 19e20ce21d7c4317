/*
 * Keeps a bar edit item and a selection controller on the same current id, in both directions. The
 * controller argument must implement ISelectionController<T>, or the cast throws.
 */
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using VELVORA.Core.Contracts.Data;
using System;

namespace VELVORA.Core.Forms.Initializer
{
    public class BarItemSelectionBindingInitializer<T> where T : ISelectionItem
    {
        public BarItemSelectionBindingInitializer(BarEditItem edit, object selectionController)
        {
            ISelectionController<T> typedController = (ISelectionController<T>)selectionController;

            edit.Edit.EditValueChanged += (object sender, EventArgs e) =>
            {
                PopupBaseEdit p = sender as PopupBaseEdit;
                // The (int?) unboxing requires the editor value to be null or a boxed int; null
                // clears the controller's current id.
                typedController.CurrentId = (int?)p.EditValue;
            };

            typedController.CurrentItemChanged += (object sender, SelectionChangedEventArgs<T> e) => edit.EditValue = typedController.CurrentId;
        }
    }
}
