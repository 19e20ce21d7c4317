// Stand-in for DevExpress (DevExpress.XtraNavBar.NavBarItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraNavBar;

public class NavBarItem {
    public NavBarItem() { }
    public NavBarItem(string caption) { Caption = caption; }
    string caption;
    /// <summary>A new caption shows at once in the nav bar's list of links.</summary>
    public string Caption { get => caption; set { caption = value; NavBar?.RefreshLinks(); } }
    public string Name { get; set; }
    public Image LargeImage { get; set; }
    public Image SmallImage { get; set; }
    public object Tag { get; set; }
    public bool Visible { get; set; } = true;
    public bool Enabled { get; set; } = true;
    public NavBarControl NavBar { get; internal set; }
    public override string ToString() => Caption ?? string.Empty;
}
