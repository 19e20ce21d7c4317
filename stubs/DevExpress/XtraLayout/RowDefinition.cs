// Stand-in for DevExpress (DevExpress.XtraLayout.RowDefinition): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public class RowDefinition {
    public SizeType SizeType { get; set; } = SizeType.Absolute;
    public double Height { get; set; }
}
