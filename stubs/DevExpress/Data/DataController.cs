// Stand-in for DevExpress (DevExpress.Data.DataController): plain Windows Forms, no look and feel of its own.
using System.Collections;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.Data;

public class DataController {
    readonly ColumnView view;
    public DataController(ColumnView view) { this.view = view; }
    public IList ListSource => view.List;
    public int ListSourceRowCount => view.List.Count;
    public object GetListSourceRow(int listSourceRow) => view.List[listSourceRow];
    public bool IsValidControllerRowHandle(int rowHandle) => view.IsValidRowHandle(rowHandle);
}
