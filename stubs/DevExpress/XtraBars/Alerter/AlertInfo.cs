// Stand-in for DevExpress (DevExpress.XtraBars.Alerter.AlertInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Alerter;

/// <summary>What an alert window shows.</summary>
public class AlertInfo {
    public AlertInfo(string caption, string text) { Caption = caption; Text = text; }
    public AlertInfo(string caption, string text, Image image) : this(caption, text) { Image = image; }
    public string Caption { get; set; }
    public string Text { get; set; }
    public string HotTrackedText { get; set; }
    public Image Image { get; set; }
    public object Tag { get; set; }
}
