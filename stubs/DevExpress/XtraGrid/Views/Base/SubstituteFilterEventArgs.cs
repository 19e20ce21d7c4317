// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.SubstituteFilterEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public class SubstituteFilterEventArgs : EventArgs {
}
