// Stand-in for DevExpress (DevExpress.XtraLayout.TextAlignModeGroup): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public enum TextAlignModeGroup {
    UseParentOptions, AlignLocal, AlignWithChildren, AutoSize, CustomSize
}
