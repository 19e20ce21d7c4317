// Stand-in for DevExpress (DevExpress.XtraEditors.DropDownButton): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class DropDownButton : SimpleButton {
    public DropDownArrowStyle DropDownArrowStyle { get; set; }
    public IDXDropDownControl DropDownControl { get; set; }
    /// <summary>Opens the drop-down control below the button.</summary>
    protected override void OnClick(EventArgs e) { base.OnClick(e); DropDownControl?.Show(null, this, new Point(0, Height)); }
}
