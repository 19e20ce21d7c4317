using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using System.ComponentModel;

namespace VELVORA.Core.Forms.Behaviors
{
    /// <summary>
    /// Turns off the grid's own sorting, so properties appear in the order the object's
    /// TypeConverter returns them.
    /// </summary>
    public class PropertyGridSortByOrderAttribute
    {
        public PropertyGridSortByOrderAttribute(PropertyGridControl propertyGridControl)
        {
            propertyGridControl.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
            propertyGridControl.CustomPropertyDescriptors += PropertyGridControl_CustomPropertyDescriptors_OrderProperties;
        }

        private void PropertyGridControl_CustomPropertyDescriptors_OrderProperties(object sender, CustomPropertyDescriptorsEventArgs e)
        {
            object obj = ((PropertyGridControl)sender).SelectedObject;
            // The converter belongs to the runtime type of the selected object, not to a declared
            // type.
            TypeConverter converter = TypeDescriptor.GetConverter(obj.GetType());
            e.Properties = converter.GetProperties(obj);
        }
    }
}
