// Stand-in for DevExpress (DevExpress.XtraTab.TabPageChangingEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTab;

public delegate void TabPageChangingEventHandler(object sender, TabPageChangingEventArgs e);
