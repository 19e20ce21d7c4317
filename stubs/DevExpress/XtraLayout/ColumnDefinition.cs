// Stand-in for DevExpress (DevExpress.XtraLayout.ColumnDefinition): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public class ColumnDefinition {
    public SizeType SizeType { get; set; } = SizeType.Absolute;
    public double Width { get; set; }
}
