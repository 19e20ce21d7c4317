// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridOptionsPrint): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

public class GridOptionsPrint {
    public bool PrintSelectedRowsOnly { get; set; }
    public bool PrintFooter { get; set; } = true;
    public bool PrintDetails { get; set; }
    public bool ExpandAllGroups { get; set; } = true;
    public bool ExpandAllDetails { get; set; }
    public bool AutoWidth { get; set; } = true;
    public bool AllowMultilineHeaders { get; set; }
    public bool EnableAppearanceEvenRow { get; set; }
    public bool EnableAppearanceOddRow { get; set; }
}
