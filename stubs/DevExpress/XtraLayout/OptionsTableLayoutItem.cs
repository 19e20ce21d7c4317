// Stand-in for DevExpress (DevExpress.XtraLayout.OptionsTableLayoutItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public class OptionsTableLayoutItem {
    public int ColumnIndex { get; set; }
    public int RowIndex { get; set; }
    public int ColumnSpan { get; set; } = 1;
    public int RowSpan { get; set; } = 1;
}
