using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer
{
    /// <summary>
    /// Kann es im Repository ein NullInput verhindert werden,
    /// wird ein verbliebener leerer String in NULL umgewandelt falls existent
    /// </summary>
    public class RepositoryItemEmptyValueShouldBeNullInitializer
    {
        /// <summary>
        /// The event handler assumes every sender is a PopupBaseEdit, so the item must only be used
        /// by popup editors.
        /// </summary>
        public RepositoryItemEmptyValueShouldBeNullInitializer(RepositoryItem item)
        {
            item.EditValueChanging += Item_EditValueChanging;
        }

        private void Item_EditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            var edit = (PopupBaseEdit)sender;

            // Ctrl+Delete is queued through BeginInvoke so it is sent after the current value
            // change has finished.
            if (IsEmpty(e.NewValue) && edit.Properties.AllowNullInput != DevExpress.Utils.DefaultBoolean.False)
            {
                // BeginInvoke für den Fall, dass es Notfalls nicht funktioniert :-)
                edit.BeginInvoke(new MethodInvoker(() => SendKeys.Send("^{Delete}")));
            }
        }

        /// <summary>
        /// Only a non-null value whose text is empty counts. null and DBNull are already empty.
        /// </summary>
        private bool IsEmpty(object value)
        {
            return value != null && !DBNull.Value.Equals(value) && value.ToString().Equals(string.Empty);
        }
    }
}
