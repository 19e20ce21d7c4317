// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.RowClickEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid;

public class RowClickEventArgs : DXMouseEventArgs {
    public RowClickEventArgs(DXMouseEventArgs e, int rowHandle) : base(e.Button, e.Clicks, e.X, e.Y, e.Delta) { RowHandle = rowHandle; }
    public int RowHandle { get; }
}
