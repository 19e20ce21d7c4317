// Stand-in for DevExpress (DevExpress.XtraLayout.TabbedGroup): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraLayout.Utils;

namespace DevExpress.XtraLayout;

public class TabbedGroup : BaseLayoutItem {
    TabControl headers;
    LayoutGroup selected;
    public LayoutGroupCollection TabPages { get; } = new LayoutGroupCollection();
    public LayoutGroup SelectedTabPage { get => selected ?? TabPages.FirstOrDefault(); set { if (selected == value) return; var changing = new LayoutTabPageChangingEventArgs(SelectedTabPage, value); SelectedPageChanging?.Invoke(this, changing); if (changing.Cancel) return; selected = value; SelectedPageChanged?.Invoke(this, EventArgs.Empty); Owner?.PerformLayout(); } }
    public int SelectedTabPageIndex { get => TabPages.IndexOf(SelectedTabPage); set => SelectedTabPage = TabPages[value]; }
    public AppearanceTabPage AppearanceTabPage { get; } = new AppearanceTabPage();
    internal IEnumerable<BaseLayoutItem> Flatten() => new BaseLayoutItem[] { this }.Concat(TabPages.SelectMany(p => p.Flatten()));
    /// <summary>Shows tab headers and the items of the selected page.</summary>
    internal override void Arrange(Point origin, bool visible) {
        visible &= Visibility != LayoutVisibility.Never;
        // Tab headers here are a plain TabControl, 24 pixels tall, that holds only the page texts,
        // with the pages laid out below it; DevExpress draws its own tab headers instead.
        if (headers == null && Owner != null) { headers = new TabControl(); headers.SelectedIndexChanged += (s, e) => { if (headers.SelectedIndex >= 0 && headers.SelectedIndex < TabPages.Count) SelectedTabPage = TabPages[headers.SelectedIndex]; }; Owner.Controls.Add(headers); }
        var inner = new Point(origin.X + Location.X, origin.Y + Location.Y + 24);
        if (headers != null) {
            if (headers.TabPages.Count != TabPages.Count) { headers.TabPages.Clear(); foreach (var p in TabPages) headers.TabPages.Add(p.Text); }
            headers.Bounds = new Rectangle(origin.X + Location.X, origin.Y + Location.Y, Size.Width, 24);
            headers.Visible = visible;
            if (SelectedTabPageIndex >= 0) headers.SelectedIndex = SelectedTabPageIndex;
        }
        foreach (var page in TabPages) { page.Parent = null; page.Arrange(inner, visible && page == SelectedTabPage); }
    }
    public event EventHandler SelectedPageChanged;
    public event LayoutTabPageChangingEventHandler SelectedPageChanging;
}
