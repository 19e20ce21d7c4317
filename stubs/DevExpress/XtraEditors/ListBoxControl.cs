// Stand-in for DevExpress (DevExpress.XtraEditors.ListBoxControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class ListBoxControl : ListBox {
    public bool IncrementalSearch { get; set; }
}
