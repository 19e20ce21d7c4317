// Stand-in for DevExpress (DevExpress.XtraBars.BarEditItemLink): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraBars;

public class BarEditItemLink : BarItemLink {
    public BarEditItemLink(BarEditItem item) : base(item) { Width = item.EditWidth; }
    public int Width { get; set; }
    public void CancelEditor() { }
}
