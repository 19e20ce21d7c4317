// Stand-in for DevExpress (DevExpress.XtraBars.Alerter.AlertButtonClickEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Alerter;

public delegate void AlertButtonClickEventHandler(object sender, AlertButtonClickEventArgs e);
