// Stand-in for DevExpress (DevExpress.XtraBars.Alerter.AlertClickEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Alerter;

public delegate void AlertClickEventHandler(object sender, AlertClickEventArgs e);
