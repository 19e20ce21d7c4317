// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Base.ViewColumnFilterInfo): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Base;

public class ViewColumnFilterInfo {
    public ViewColumnFilterInfo(GridColumn column, ColumnFilterInfo filter) { Column = column; Filter = filter; }
    public GridColumn Column { get; }
    public ColumnFilterInfo Filter { get; }
}
