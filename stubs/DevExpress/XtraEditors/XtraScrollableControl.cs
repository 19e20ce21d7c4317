// Stand-in for DevExpress (DevExpress.XtraEditors.XtraScrollableControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

/// <summary>A panel that scrolls its controls.</summary>
public class XtraScrollableControl : Panel {
    public XtraScrollableControl() { AutoScroll = true; }
    public DevExpress.Utils.AppearanceObject Appearance { get; } = new DevExpress.Utils.AppearanceObject();
}
