// Stand-in for DevExpress (DevExpress.XtraNavBar.NavBarGroup): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar;

public class NavBarGroup {
    public NavBarGroup() { ItemLinks = new NavBarItemLinkCollection(this); }
    public NavBarItemLinkCollection ItemLinks { get; }
    NavBarItemLink selectedLink;
    /// <summary>The link shown as selected; null selects none.</summary>
    public NavBarItemLink SelectedLink { get => selectedLink; set { if (selectedLink == value) return; selectedLink = value; (NavBar ?? value?.Item?.NavBar)?.RefreshLinks(); } }
    public Image SmallImage { get; set; }
    public Image LargeImage { get; set; }
    public bool NavigationPaneVisible { get; set; } = true;
    public NavBarImage GroupCaptionUseImage { get; set; }
    public NavBarControl NavBar { get; set; }
    public string Caption { get; set; }
    public string Name { get; set; }
    public NavBarGroupControlContainer ControlContainer { get; set; }
    public bool Expanded { get; set; }
    public bool Visible { get; set; } = true;
    public object Tag { get; set; }
    public int GroupClientHeight { get; set; }
    /// <summary>The stand-in lays out no group client area of its own, so it never raises this.</summary>
    public event NavBarCalcGroupClientHeightEventHandler CalcGroupClientHeight;
}
