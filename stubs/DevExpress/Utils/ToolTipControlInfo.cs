// Stand-in for DevExpress (DevExpress.Utils.ToolTipControlInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public class ToolTipControlInfo {
    public ToolTipControlInfo() { }
    public ToolTipControlInfo(object obj, string text) { Object = obj; Text = text; }
    public ToolTipControlInfo(object obj, string text, string title) : this(obj, text) { Title = title; }
    public string Title { get; set; }
    public object Object { get; set; }
    public string Text { get; set; }
}
