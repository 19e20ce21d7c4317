/*
 * Binds a bar edit item's property to a data source member. It writes the value back on every
 * EditValueChanged, so the source updates at once rather than waiting for validation as the
 * OnValidation mode alone would.
 */
using DevExpress.XtraBars;
using System;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer
{
    public class BarEditItemBinder
    {
        public BarEditItemBinder(BarEditItem item, string valueMember, object bindingSource, string propertyMember)
        {
            {
                Binding binding = item.DataBindings.Add(valueMember, bindingSource, propertyMember, true, DataSourceUpdateMode.OnValidation);

                item.EditValueChanged += (object sender, EventArgs e) =>
                {
                    binding.WriteValue();
                };
            }
        }

    }
}
