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
}
