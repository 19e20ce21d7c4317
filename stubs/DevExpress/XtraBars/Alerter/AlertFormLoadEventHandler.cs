// Stand-in for DevExpress (DevExpress.XtraBars.Alerter.AlertFormLoadEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Alerter;

public delegate void AlertFormLoadEventHandler(object sender, AlertFormLoadEventArgs e);
