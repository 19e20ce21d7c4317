// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.Events.GetCustomRowCellEditEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid.Events;

public class GetCustomRowCellEditEventArgs : EventArgs {
    public GetCustomRowCellEditEventArgs(BaseRow row, int recordIndex, RepositoryItem repositoryItem) { Row = row; RecordIndex = recordIndex; RepositoryItem = repositoryItem; }
    public BaseRow Row { get; }
    public int RecordIndex { get; }
    public RepositoryItem RepositoryItem { get; set; }
}
