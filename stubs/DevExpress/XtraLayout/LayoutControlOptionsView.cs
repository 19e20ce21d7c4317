// Stand-in for DevExpress (DevExpress.XtraLayout.LayoutControlOptionsView): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public class LayoutControlOptionsView {
    public bool UseDefaultDragAndDropRendering { get; set; } = true;
    public bool DrawItemBorders { get; set; }
    public bool UseParentAutoScaleFactor { get; set; }
    public bool AlwaysScrollActiveControlIntoView { get; set; } = true;
    public ControlMaxSizeCalcMode ControlDefaultMaxSizeCalcMode { get; set; }
}
