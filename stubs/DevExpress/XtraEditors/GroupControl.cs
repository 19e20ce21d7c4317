// Stand-in for DevExpress (DevExpress.XtraEditors.GroupControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class GroupControl : PanelControl {
    /// <summary>Kept as set; the stand-in draws no caption.</summary>
    public bool ShowCaption { get; set; } = true;
}
