// Stand-in for DevExpress (DevExpress.XtraBars.Bar): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraBars.Controls;

namespace DevExpress.XtraBars;

public class Bar : BarLinksHolder {
    CustomBarControl strip;
    public Bar() { }
    public Bar(BarManager manager) { Manager = manager; manager.Bars.Add(this); }
    public Bar(BarManager manager, string name) : this(manager) { BarName = name; }
    public BarManager Manager { get; set; }
    public string BarName { get; set; }
    public string Text { get; set; }
    public BarDockStyle DockStyle { get; set; }
    public BarCanDockStyle CanDockStyle { get; set; }
    public StandaloneBarDockControl StandaloneBarDockControl { get; set; }
    public OptionsBar OptionsBar { get; } = new OptionsBar();
    public BarItemLinkCollection ItemLinks { get; } = new BarItemLinkCollection();
    /// <summary>The links the designer gives; they become item links when the bar manager's initialization ends.</summary>
    public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
    public bool Visible { get; set; } = true;
    public int DockCol { get; set; }
    public int DockRow { get; set; }
    public Point FloatLocation { get; set; }
    /// <summary>The tool strip that shows the bar.</summary>
    public CustomBarControl GetBarControl() => strip ?? new CustomBarControl(this);
    public BarItemLink AddItem(BarItem item) => InsertItem(null, item);
    /// <summary>Puts an item before a link, or at the end when there is none.</summary>
    public BarItemLink InsertItem(BarItemLink before, BarItem item) {
        if (Manager != null && !Manager.Items.Contains(item)) Manager.Items.Add(item);
        var link = item.CreateLink();
        var index = before == null ? -1 : ItemLinks.IndexOf(before);
        if (index < 0) ItemLinks.Add(link); else ItemLinks.Insert(index, link);
        if (strip != null) Show();
        return link;
    }
    public void SetCurrentStateAsDefault() { }
    public void ClearLinks() { ItemLinks.Clear(); if (strip != null) Show(); }
    public void BeginUpdate() { }
    public void EndUpdate() { if (strip != null) Show(); }
    /// <summary>Shows the bar as a tool strip.</summary>
    internal void Show() {
        var host = (Control)StandaloneBarDockControl ?? Manager?.Form;
        if (host == null) return;
        if (strip == null) { strip = new CustomBarControl(this) { Dock = System.Windows.Forms.DockStyle.Top }; strip.MouseUp += (s, e) => Manager?.OnStripMouseUp(s, e); host.Controls.Add(strip); }
        strip.Visible = Visible;
        strip.Items.Clear();
        foreach (var link in ItemLinks.Where(l => l.Visible)) {
            if (link.BeginGroup && strip.Items.Count > 0) strip.Items.Add(new ToolStripSeparator());
            var item = link.Item.CreateToolStripItem();
            item.Tag = link;
            item.MouseEnter += (s, e) => Manager?.SetHighlightedLink(link);
            item.MouseLeave += (s, e) => Manager?.SetHighlightedLink(null);
            strip.Items.Add(item);
        }
    }
}
