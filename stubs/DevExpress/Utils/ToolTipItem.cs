// Stand-in for DevExpress (DevExpress.Utils.ToolTipItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

[Serializable]
public class ToolTipItem {
    public string Text { get; set; }
    public DefaultBoolean AllowHtmlText { get; set; }
}
