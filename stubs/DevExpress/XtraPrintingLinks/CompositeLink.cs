// Stand-in for DevExpress (DevExpress.XtraPrintingLinks.CompositeLink): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraPrinting;

namespace DevExpress.XtraPrintingLinks;

/// <summary>Prints its links one after the other into its printing system.</summary>
public class CompositeLink : PrintableComponentLink {
    public CompositeLink(PrintingSystemBase printingSystem) : base(printingSystem) { }
    public List<LinkBase> Links { get; } = new List<LinkBase>();
    protected override void CreatePages(PrintingSystemBase ps) {
        foreach (var link in Links) {
            link.PrintingSystem = ps;
            link.Landscape = Landscape;
            link.Margins = Margins;
            link.AddPagesTo(ps);
        }
    }
}
