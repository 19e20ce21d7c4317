// Stand-in for DevExpress (DevExpress.XtraTab.XtraTabPage): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraTab;

public class XtraTabPage : TabPage {
    public XtraTabPageImageOptions ImageOptions { get; } = new XtraTabPageImageOptions();
    public PageAppearance Appearance { get; } = new PageAppearance();
    XtraTabControl owner;
    int index;
    /// <summary>The tab control that holds the page, also while the page is hidden.</summary>
    public XtraTabControl TabControl => Parent as XtraTabControl ?? owner;
    public string Tooltip { get => ToolTipText; set => ToolTipText = value; }
    /// <summary>A hidden page is taken out of its tab control and put back at its place when shown again.</summary>
    public bool PageVisible {
        get => Parent != null || owner == null;
        set {
            if (value == PageVisible) return;
            if (!value) { owner = Parent as XtraTabControl; if (owner == null) return; index = owner.TabPages.IndexOf(this); owner.TabPages.Remove(this); }
            else { owner.TabPages.Insert(Math.Min(index, owner.TabPages.Count), this); owner = null; }
        }
    }
}
