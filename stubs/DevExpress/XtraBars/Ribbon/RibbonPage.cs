// Stand-in for DevExpress (DevExpress.XtraBars.Ribbon.RibbonPage): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars.Ribbon;

public class RibbonPage : Component {
    public RibbonPage() { }
    public RibbonPage(string text) { Text = text; }
    public string Name { get; set; }
    public string Text { get; set; }
    public bool Visible { get; set; } = true;
    public List<RibbonPageGroup> Groups { get; } = new List<RibbonPageGroup>();
}
