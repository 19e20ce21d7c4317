// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.RowFilterEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public class RowFilterEventArgs : EventArgs {
    public RowFilterEventArgs(int listSourceRow) { ListSourceRow = listSourceRow; }
    public int ListSourceRow { get; }
    public bool Visible { get; set; } = true;
    public bool Handled { get; set; }
}
