// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridOptionsDetail): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid;

public class GridOptionsDetail {
    public bool AllowExpandEmptyDetails { get; set; }
    public bool ShowDetailTabs { get; set; } = true;
    public bool EnableMasterViewMode { get; set; } = true;
}
