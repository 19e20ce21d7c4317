// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.RowStyleEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid;

public class RowStyleEventArgs : EventArgs {
    public RowStyleEventArgs(int rowHandle) { RowHandle = rowHandle; }
    public int RowHandle { get; }
    public AppearanceObject Appearance { get; } = new AppearanceObject();
}
