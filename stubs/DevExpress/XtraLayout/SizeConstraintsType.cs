// Stand-in for DevExpress (DevExpress.XtraLayout.SizeConstraintsType): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public enum SizeConstraintsType {
    Default, SupportHorzAlignment, Custom
}
