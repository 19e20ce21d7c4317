// Stand-in for DevExpress (DevExpress.XtraRichEdit.PopupMenuShowingEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraRichEdit;

public delegate void PopupMenuShowingEventHandler(object sender, PopupMenuShowingEventArgs e);
