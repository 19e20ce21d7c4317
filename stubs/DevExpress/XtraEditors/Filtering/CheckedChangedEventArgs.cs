// Stand-in for DevExpress (DevExpress.XtraEditors.Filtering.CheckedChangedEventArgs): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Filtering;

public class CheckedChangedEventArgs : EventArgs {
    public CheckedChangedEventArgs(bool isChecked) { IsChecked = isChecked; }
    public bool IsChecked { get; }
}
