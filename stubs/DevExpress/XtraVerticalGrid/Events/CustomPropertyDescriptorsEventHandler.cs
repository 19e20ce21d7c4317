// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.Events.CustomPropertyDescriptorsEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraVerticalGrid.Events;

public delegate void CustomPropertyDescriptorsEventHandler(object sender, CustomPropertyDescriptorsEventArgs e);
