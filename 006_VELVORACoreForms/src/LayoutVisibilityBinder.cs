/*
 * Binds the Visibility of DevExpress layout items to a bool property of one data source,
 * converting between bool and LayoutVisibility in both directions.
 */
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    public class LayoutVisibilityBinder
    {
        readonly object dataSource;

        public LayoutVisibilityBinder(object dataSource)
        {
            this.dataSource = dataSource;
        }

        public void BindTo(BaseLayoutItem layoutItem, string propertyName)
        {
            Binding visibilityBinding = CreateVisibilityBinding(propertyName);
            AddBinding(layoutItem, visibilityBinding);
        }

        private void AddBinding(BaseLayoutItem layoutItem, Binding visibilityBinding)
        {
            layoutItem.DataBindings.Add(visibilityBinding);
        }

        private Binding CreateVisibilityBinding(string propertyName)
        {
            // Format turns the source's bool into a visibility when pushing to the item; Parse
            // turns the item's visibility back into a bool when writing to the source.
            var visibilityBinding = new Binding("Visibility", dataSource, propertyName);
            visibilityBinding.Format += Binding_Format;
            visibilityBinding.Parse += Binding_Parse;
            return visibilityBinding;
        }

        private void Binding_Parse(object sender, ConvertEventArgs e)
        {
            LayoutVisibility value = (LayoutVisibility)e.Value;
            e.Value = LayoutVisibilityConvertor.ToBoolean(value);
        }

        private void Binding_Format(object sender, ConvertEventArgs e)
        {
            // Unboxing requires the bound property to hold a bool; null or another type throws.
            bool value = (bool)e.Value;
            e.Value = LayoutVisibilityConvertor.FromBoolean(value);
        }
    }
}
