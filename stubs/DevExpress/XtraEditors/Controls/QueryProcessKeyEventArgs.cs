// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.QueryProcessKeyEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public class QueryProcessKeyEventArgs : EventArgs {
    public QueryProcessKeyEventArgs(Keys keyData) { KeyData = keyData; }
    public Keys KeyData { get; }
    public bool IsNeededKey { get; set; }
}
