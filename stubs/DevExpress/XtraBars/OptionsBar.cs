// Stand-in for DevExpress (DevExpress.XtraBars.OptionsBar): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class OptionsBar {
    public bool AllowDelete { get; set; } = true;
    public bool AllowCollapse { get; set; } = true;
    public bool AllowRename { get; set; } = true;
    public bool DisableClose { get; set; }
    public bool MultiLine { get; set; }
    public bool UseWholeRow { get; set; }
    public bool DrawDragBorder { get; set; } = true;
    public bool DrawBorder { get; set; } = true;
    public bool AllowQuickCustomization { get; set; } = true;
    public bool DisableCustomization { get; set; }
    public bool RotateWhenVertical { get; set; } = true;
}
