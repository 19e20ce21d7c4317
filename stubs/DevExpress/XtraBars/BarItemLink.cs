// Stand-in for DevExpress (DevExpress.XtraBars.BarItemLink): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class BarItemLink {
    public BarItemLink(BarItem item) { Item = item; item.Links.Add(this); }
    public BarItem Item { get; }
    /// <summary>The sub item whose menu holds the link; null on a bar.</summary>
    public BarItem OwnerItem { get; internal set; }
    public bool BeginGroup { get; set; }
    public string Caption { get => caption ?? Item.Caption; set => caption = value; }
    string caption;
    public bool Visible { get; set; } = true;
    public void Focus() { }
}
