// Stand-in for DevExpress (DevExpress.XtraLayout.OptionsItemText): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

/// <summary>How the texts of a group's items are placed.</summary>
public class OptionsItemText {
    public int TextToControlDistance { get; set; }
    public TextAlignModeGroup TextAlignMode { get; set; }
}
