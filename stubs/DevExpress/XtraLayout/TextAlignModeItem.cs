// Stand-in for DevExpress (DevExpress.XtraLayout.TextAlignModeItem): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraLayout;

public enum TextAlignModeItem { UseParentOptions, AutoSize, CustomSize, AutoSizeInLayoutControl }
