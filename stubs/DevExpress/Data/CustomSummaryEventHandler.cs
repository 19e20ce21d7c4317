// Stand-in for DevExpress (DevExpress.Data.CustomSummaryEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Data;

public delegate void CustomSummaryEventHandler(object sender, CustomSummaryEventArgs e);
