// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.Events.GetCustomRowCellStyleEventArgs): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.XtraVerticalGrid.Rows;

namespace DevExpress.XtraVerticalGrid.Events;

public class GetCustomRowCellStyleEventArgs : EventArgs {
    public GetCustomRowCellStyleEventArgs(BaseRow row, int recordIndex) { Row = row; RecordIndex = recordIndex; }
    public BaseRow Row { get; }
    public int RecordIndex { get; }
    public AppearanceObject Appearance { get; } = new AppearanceObject();
}
