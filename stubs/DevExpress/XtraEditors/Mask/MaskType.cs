// Stand-in for DevExpress (DevExpress.XtraEditors.Mask.MaskType): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Mask;

public enum MaskType {
    None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Simple
}
