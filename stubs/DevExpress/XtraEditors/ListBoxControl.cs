// Stand-in for DevExpress (DevExpress.XtraEditors.ListBoxControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class ListBoxControl : ListBox, ISupportInitialize {
    public void BeginInit() { }
    public void EndInit() { }
    public bool IncrementalSearch { get; set; }
    /// <summary>The index of the item under the mouse pointer, or -1.</summary>
    public int HotItemIndex { get { var p = PointToClient(Cursor.Position); var i = IndexFromPoint(p); return i == NoMatches ? -1 : i; } }
}
