// Stand-in for DevExpress (DevExpress.XtraLayout.LayoutGroup): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout;

/// <summary>
/// Holds child items whose positions are relative to the group and offsets them by a caption height
/// fixed at 20 pixels when borders and text show. Unlike DevExpress, the group draws no border,
/// caption or expand button, and collapsing only hides the children.
/// </summary>
public class LayoutGroup : BaseLayoutItem {
    bool expanded = true;
    public LayoutGroupItemCollection Items { get; }
    public LayoutGroup() { Items = new LayoutGroupItemCollection(this); }
    public OptionsItemText OptionsItemText { get; } = new OptionsItemText();
    public DevExpress.Utils.GroupStyle GroupStyle { get; set; }
    public bool GroupBordersVisible { get; set; } = true;
    public DefaultBoolean EnableIndentsWithoutBorders { get; set; }
    public bool ExpandButtonVisible { get; set; }
    public bool Expanded { get => expanded; set { if (expanded == value) return; expanded = value; Owner?.RaiseGroupExpandChanged(this); Owner?.PerformLayout(); } }
    public LayoutGroupViewInfo ViewInfo => new LayoutGroupViewInfo(this);
    internal int CaptionHeight => GroupBordersVisible && TextVisible ? 20 : 0;
    internal IEnumerable<BaseLayoutItem> Flatten() => new BaseLayoutItem[] { this }.Concat(Items.SelectMany(i => i is LayoutGroup g ? g.Flatten() : i is TabbedGroup t ? t.Flatten() : new[] { i }));
    internal override void Arrange(Point origin, bool visible) {
        visible &= Visibility != LayoutVisibility.Never && Visibility != LayoutVisibility.OnlyInCustomization;
        var inner = new Point(origin.X + Location.X, origin.Y + Location.Y + CaptionHeight);
        foreach (var item in Items) item.Arrange(inner, visible && Expanded);
    }
    public void Remove(BaseLayoutItem item) => Items.Remove(item);
    /// <summary>Inserts an item at the place of another and moves the items behind it aside.</summary>
    internal void Insert(BaseLayoutItem item, BaseLayoutItem baseItem, InsertType insertType) {
        if (baseItem == null || !Items.Contains(baseItem)) { item.Location = new Point(0, Items.Count == 0 ? 0 : Items.Max(i => i.Location.Y + i.Size.Height)); Items.Add(item); return; }
        var b = baseItem.Location;
        var vertical = insertType == InsertType.Top || insertType == InsertType.Bottom;
        var shift = vertical ? item.Size.Height : item.Size.Width;
        var at = insertType switch { InsertType.Top => b, InsertType.Left => b, InsertType.Bottom => new Point(b.X, b.Y + baseItem.Size.Height), _ => new Point(b.X + baseItem.Size.Width, b.Y) };
        foreach (var i in Items) if (vertical ? i.Location.Y >= at.Y : i.Location.Y == at.Y && i.Location.X >= at.X) i.Location = vertical ? new Point(i.Location.X, i.Location.Y + shift) : new Point(i.Location.X + shift, i.Location.Y);
        item.Location = at;
        Items.Add(item);
    }
    /// <summary>Enables or disables all items of the group.</summary>
    public override bool Enabled { get => base.Enabled; set { base.Enabled = value; foreach (var item in Items) item.Enabled = value; } }
}
