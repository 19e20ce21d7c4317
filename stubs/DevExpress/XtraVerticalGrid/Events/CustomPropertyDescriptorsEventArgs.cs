// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.Events.CustomPropertyDescriptorsEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraVerticalGrid.Events;

public class CustomPropertyDescriptorsEventArgs : EventArgs {
    public CustomPropertyDescriptorsEventArgs(object source, PropertyDescriptorCollection properties) { Source = source; Properties = properties; }
    public object Source { get; }
    public PropertyDescriptorCollection Properties { get; set; }
}
