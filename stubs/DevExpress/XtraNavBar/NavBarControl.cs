// Stand-in for DevExpress (DevExpress.XtraNavBar.NavBarControl): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar;

public class NavBarControl : Panel, ISupportInitialize {
    public List<NavBarGroup> Groups { get; } = new List<NavBarGroup>();
    public void BeginInit() { }
    public void EndInit() { }
    public NavBarGroup ActiveGroup { get; set; }
    public string ContentButtonHint { get; set; }
    public NavPaneOptions OptionsNavPane { get; } = new NavPaneOptions();
    public NavBarViewKind PaintStyleKind { get; set; }
    public SkinExplorerBarViewScrollStyle SkinExplorerBarViewScrollStyle { get; set; }
    public NavBarHitInfo CalcHitInfo(Point point) => new NavBarHitInfo(this, point);
    public NavBarControl() { Items = new NavBarItemCollection(this); }
    public NavBarItemCollection Items { get; }
    public LinkSelectionModeType LinkSelectionMode { get; set; }
    public bool NavigationPaneOverflowPanelUseSmallImages { get; set; }
    public event NavBarLinkEventHandler LinkClicked;
    /// <summary>The selected link of the active group, else of the first group that has one.</summary>
    public NavBarItemLink SelectedLink {
        get => ActiveGroup?.SelectedLink ?? Groups.Select(g => g.SelectedLink).FirstOrDefault(l => l != null);
        set { if (value?.Group != null) value.Group.SelectedLink = value; else if (ActiveGroup != null) ActiveGroup.SelectedLink = null; }
    }
    int updateCount;
    public void BeginUpdate() => updateCount++;
    public void EndUpdate() { if (updateCount > 0) updateCount--; if (updateCount == 0) RefreshLinks(); }

    // The links of all groups are listed in a plain list box, made only once a link exists, so
    // nav bars that host group controls instead of links are left as they are.
    ListBox linkList;
    bool refreshing;
    internal void RefreshLinks() {
        if (updateCount > 0 || refreshing) return;
        var links = Groups.Where(g => g.Visible).SelectMany(g => g.ItemLinks).Where(l => l.Item?.Visible != false).ToList();
        if (linkList == null) {
            if (links.Count == 0) return;
            linkList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            linkList.Click += (s, e) => { if (linkList.SelectedItem is NavBarItemLink link) { SelectedLink = link; LinkClicked?.Invoke(this, new NavBarLinkEventArgs(link)); } };
            Controls.Add(linkList);
        }
        refreshing = true;
        try {
            linkList.BeginUpdate();
            linkList.Items.Clear();
            foreach (var link in links) linkList.Items.Add(link);
            linkList.SelectedItem = SelectedLink;
            linkList.EndUpdate();
        } finally { refreshing = false; }
    }
}
