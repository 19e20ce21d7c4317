// Stand-in for DevExpress (DevExpress.XtraBars.BarItemLink): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class BarItemLink {
    public BarItemLink(BarItem item) { Item = item; item.Links.Add(this); }
    public BarItem Item { get; }
    /// <summary>The sub item whose menu holds the link; null on a bar.</summary>
    public BarItem OwnerItem { get; internal set; }
    public bool BeginGroup { get; set; }
    public BarItemPaintStyle UserPaintStyle { get; set; }
    /// <summary>The bar that shows the link; null in a menu.</summary>
    public Bar Bar => Item.Manager?.Bars.FirstOrDefault(b => b.ItemLinks.Contains(this));
    public int ImageIndex { get => imageIndex ?? Item.ImageIndex; set => imageIndex = value; }
    int? imageIndex;
    public string Caption { get => caption ?? Item.Caption; set => caption = value; }
    string caption;
    public bool Visible { get; set; } = true;
    public void Focus() { }
}
