// Stand-in for DevExpress (DevExpress.XtraBars.Ribbon.RibbonPageGroup): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Ribbon;

public class RibbonPageGroup : Component {
    public RibbonPageGroup() { }
    public RibbonPageGroup(string text) { Text = text; }
    public string Name { get; set; }
    public string Text { get; set; }
    public bool Visible { get; set; } = true;
    public RibbonPageGroupItemLinkCollection ItemLinks { get; } = new RibbonPageGroupItemLinkCollection();
}
