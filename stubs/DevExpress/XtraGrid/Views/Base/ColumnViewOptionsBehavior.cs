// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.ColumnViewOptionsBehavior): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Base;

public class ColumnViewOptionsBehavior {
    public bool ReadOnly { get; set; }
    public bool Editable { get; set; } = true;
    public bool AutoPopulateColumns { get; set; } = true;
    public DefaultBoolean AllowAddRows { get; set; }
    public DefaultBoolean AllowDeleteRows { get; set; }
    public bool FocusLeaveOnTab { get; set; }
    public EditorShowMode EditorShowMode { get; set; }
    public bool AllowIncrementalSearch { get; set; }
    public bool AutoExpandAllGroups { get; set; }
}
