// Stand-in for DevExpress (DevExpress.Utils.LayoutAllowEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public delegate void LayoutAllowEventHandler(object sender, LayoutAllowEventArgs e);
