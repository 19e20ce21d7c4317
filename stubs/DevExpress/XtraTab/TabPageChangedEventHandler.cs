// Stand-in for DevExpress (DevExpress.XtraTab.TabPageChangedEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTab;

public delegate void TabPageChangedEventHandler(object sender, TabPageChangedEventArgs e);
