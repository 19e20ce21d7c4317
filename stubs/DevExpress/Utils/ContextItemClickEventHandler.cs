// Stand-in for DevExpress (DevExpress.Utils.ContextItemClickEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public delegate void ContextItemClickEventHandler(object sender, ContextItemClickEventArgs e);
