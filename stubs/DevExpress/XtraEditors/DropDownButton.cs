// Stand-in for DevExpress (DevExpress.XtraEditors.DropDownButton): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

public class DropDownButton : SimpleButton {
    public DropDownArrowStyle DropDownArrowStyle { get; set; }
    public IDXDropDownControl DropDownControl { get; set; }
    /// <summary>Kept as set; the stand-in has no separate arrow, so a click opens the drop-down either way.</summary>
    public bool ActAsDropDown { get; set; }
    /// <summary>Opens the drop-down control below the button.</summary>
    protected override void OnClick(EventArgs e) { base.OnClick(e); DropDownControl?.Show(null, this, new Point(0, Height)); }
}
