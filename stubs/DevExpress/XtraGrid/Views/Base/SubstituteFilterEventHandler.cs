// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.SubstituteFilterEventHandler): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public delegate void SubstituteFilterEventHandler(object sender, SubstituteFilterEventArgs e);
