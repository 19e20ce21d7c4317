// Stand-in for DevExpress (DevExpress.XtraCharts.CustomDrawSeriesPointEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraCharts;

public delegate void CustomDrawSeriesPointEventHandler(object sender, CustomDrawSeriesPointEventArgs e);
