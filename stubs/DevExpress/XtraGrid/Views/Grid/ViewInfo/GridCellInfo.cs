// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.ViewInfo.GridCellInfo): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo;

public class GridCellInfo {
    public GridColumn Column { get; set; }
    public RepositoryItem Editor { get; set; }
    public BaseEditViewInfo ViewInfo { get; set; }
}
