// Stand-in for DevExpress (DevExpress.XtraPrinting.ChangeEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPrinting;

public delegate void ChangeEventHandler(object sender, ChangeEventArgs e);
