// Stand-in for DevExpress (DevExpress.XtraBars.Bar): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class Bar {
    ToolStrip strip;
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
    public List<BarItemLink> ItemLinks { get; } = new List<BarItemLink>();
    public bool Visible { get; set; } = true;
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
        if (strip == null) { strip = new ToolStrip { Dock = System.Windows.Forms.DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden }; host.Controls.Add(strip); }
        strip.Visible = Visible;
        strip.Items.Clear();
        foreach (var link in ItemLinks) strip.Items.Add(link.Item.CreateToolStripItem());
    }
}
