// Stand-in for DevExpress (DevExpress.XtraEditors.HyperlinkLabelControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

/// <summary>A label whose &lt;href=...&gt; link raises HyperlinkClick when clicked.</summary>
public class HyperlinkLabelControl : LabelControl {
    public HyperlinkLabelControl() { Cursor = Cursors.Hand; }
    protected override void OnClick(EventArgs e) {
        base.OnClick(e);
        var m = System.Text.RegularExpressions.Regex.Match(Text ?? "", "<href=([^>]*)>");
        HyperlinkClick?.Invoke(this, new HyperlinkClickEventArgs(m.Success ? m.Groups[1].Value : PlainText));
    }
    public event HyperlinkClickEventHandler HyperlinkClick;
}
