// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.ValidateRowEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Base;

public class ValidateRowEventArgs : EventArgs {
    public ValidateRowEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
    public int RowHandle { get; }
    public object Row { get; }
    public bool Valid { get; set; } = true;
    public string ErrorText { get; set; }
}
