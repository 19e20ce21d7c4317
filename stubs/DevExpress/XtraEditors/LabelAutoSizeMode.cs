// Stand-in for DevExpress (DevExpress.XtraEditors.LabelAutoSizeMode): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraEditors;

public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }
