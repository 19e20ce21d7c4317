// Stand-in for DevExpress (DevExpress.XtraTab.TabPageEventHandler): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraTab;

public delegate void TabPageEventHandler(object sender, TabPageEventArgs e);
