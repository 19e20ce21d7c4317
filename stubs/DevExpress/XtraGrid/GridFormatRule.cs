// Stand-in for DevExpress (DevExpress.XtraGrid.GridFormatRule): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid;

public class GridFormatRule {
    public string Name { get; set; }
    public string Description { get; set; }
    public GridColumn Column { get; set; }
    public FormatConditionRuleBase Rule { get; set; }
    public bool ApplyToRow { get; set; }
}
