// Stand-in for DevExpress (DevExpress.XtraTreeList.TreeListOptionsBehavior): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTreeList;

/// <summary>How a tree list behaves: whether it makes its columns from the data and may be edited.</summary>
public class TreeListOptionsBehavior {
    public bool AutoPopulateColumns { get; set; } = true;
    public bool ReadOnly { get; set; }
    public bool Editable { get; set; } = true;
    public TreeListEditorShowMode EditorShowMode { get; set; }
}
