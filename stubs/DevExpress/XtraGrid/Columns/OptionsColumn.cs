// Stand-in for DevExpress (DevExpress.XtraGrid.Columns.OptionsColumn): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Columns;

/// <summary>
/// Plain properties with no change event, unlike DevExpress options, which derive from BaseOptions.
/// </summary>
public class OptionsColumn {
    public bool AllowEdit { get; set; } = true;
    public bool ReadOnly { get; set; }
    public bool AllowFocus { get; set; } = true;
    public bool TabStop { get; set; } = true;
    public DefaultBoolean Printable { get; set; }
    public bool AllowMove { get; set; } = true;
    public DefaultBoolean AllowSort { get; set; }
    public DefaultBoolean AllowGroup { get; set; }
    public bool ShowCaption { get; set; } = true;
    public bool ShowInCustomizationForm { get; set; } = true;
    public bool AllowIncrementalSearch { get; set; } = true;
    public DefaultBoolean AllowMerge { get; set; }
    public bool AllowShowHide { get; set; } = true;
}
