// Stand-in for DevExpress (DevExpress.XtraPrinting.PrintableComponentLink): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPrinting;

/// <summary>Prints one IPrintable: its "Detail" area makes a page.</summary>
public class PrintableComponentLink : LinkBase {
    public PrintableComponentLink() { }
    public PrintableComponentLink(PrintingSystemBase printingSystem) : base(printingSystem) { }
    public IPrintable Component { get; set; }
    protected override void CreatePages(PrintingSystemBase ps) {
        if (Component == null) return;
        Component.Initialize(ps, this);
        var graphics = new BrickGraphics();
        Component.CreateArea("Detail", graphics);
        ps.Pages.Add(graphics);
        Component.Finalize(ps, this);
    }
}
