// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.PropertyGridHitInfo): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid;

public class PropertyGridHitInfo {
    public PropertyGridHitInfo(BaseRow row) { Row = row; }
    public BaseRow Row { get; }
}
