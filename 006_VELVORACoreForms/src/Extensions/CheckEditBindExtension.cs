/*
 * Binds a CheckEdit's EditValue to an object's property with formatting on, writing back to the
 * source on each property change.
 */
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace VELVORA.Core.Forms.Extensions
{
    public static class CheckEditBindExtension
    {
        public static Binding BindToPoco(this CheckEdit edit, object bindTo, string propertyName)
        {
            return edit.DataBindings.Add("EditValue", bindTo, propertyName, true, DataSourceUpdateMode.OnPropertyChanged);
        }
    }
}
