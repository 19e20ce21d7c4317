// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotGridFieldOptionsEx): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraPivotGrid;

public class PivotGridFieldOptionsEx {
    public DefaultBoolean AllowExpand { get; set; }
    public DefaultBoolean AllowSort { get; set; }
}
