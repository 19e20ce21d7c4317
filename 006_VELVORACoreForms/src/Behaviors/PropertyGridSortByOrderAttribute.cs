/*
 * Makes a property grid show properties in the order returned by the source object's TypeConverter
 * instead of its own sorting. Built-in sorting is switched off, and each descriptor request is
 * answered with the converter's property collection.
 */
using DevExpress.XtraVerticalGrid;
using DevExpress.XtraVerticalGrid.Events;
using System.ComponentModel;

namespace VELVORA.Core.Forms.Behaviors
{
    public class PropertyGridSortByOrderAttribute
    {
        public PropertyGridSortByOrderAttribute(PropertyGridControl propertyGridControl)
        {
            // NoSort keeps the grid from reordering the collection it receives.
            propertyGridControl.OptionsBehavior.PropertySort = DevExpress.XtraVerticalGrid.PropertySort.NoSort;
            propertyGridControl.CustomPropertyDescriptors += PropertyGridControl_CustomPropertyDescriptors_OrderProperties;
        }

        private void PropertyGridControl_CustomPropertyDescriptors_OrderProperties(object sender, CustomPropertyDescriptorsEventArgs e)
        {
            object source = e.Source;
            // The converter belongs to the runtime type of the object being described, not to a declared
            // type.
            TypeConverter converter = TypeDescriptor.GetConverter(source.GetType());
            // The converter decides which properties appear and in what order.
            PropertyDescriptorCollection properties = converter.GetProperties(source);
            // A null result keeps the grid's default descriptors.
            if (properties != null)
                e.Properties = properties;
        }
    }
}
