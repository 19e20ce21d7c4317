// Stand-in for DevExpress (DevExpress.XtraPrinting.LinkBase): plain Windows Forms, no look and feel of its own.
using System.Drawing.Printing;
using DevExpress.Drawing.Printing;

namespace DevExpress.XtraPrinting;

/// <summary>Prints its content through a printing system: CreateDocument makes the pages.</summary>
public abstract class LinkBase : Component {
    PrintingSystemBase printingSystem;
    protected LinkBase() { }
    protected LinkBase(PrintingSystemBase printingSystem) { this.printingSystem = printingSystem; }
    public PrintingSystemBase PrintingSystem { get => printingSystem ??= FindPrintingSystem() ?? new PrintingSystem(); set => printingSystem = value; }
    /// <summary>The printing system that lists this link, if any.</summary>
    internal PrintingSystemBase Owner { get; set; }
    PrintingSystemBase FindPrintingSystem() => Owner;
    public DXPaperKind PaperKind { get; set; } = DXPaperKind.A4;
    public bool Landscape { get; set; }
    public Margins Margins { get; set; } = new Margins(100, 100, 100, 100);
    public Margins MinMargins { get; set; } = new Margins(0, 0, 0, 0);
    /// <summary>Makes the pages of the printing system anew.</summary>
    public void CreateDocument() {
        var ps = PrintingSystem;
        ps.PageSettings.Landscape = Landscape;
        ps.PageSettings.Margins = Margins;
        ps.Pages.Clear();
        CreatePages(ps);
    }
    protected abstract void CreatePages(PrintingSystemBase ps);
    /// <summary>Adds the pages of this link to another printing system, as a composite link does.</summary>
    internal void AddPagesTo(PrintingSystemBase ps) => CreatePages(ps);
    public void ShowPreview() { if (PrintingSystem.Pages.Count == 0) CreateDocument(); (PrintingSystem as PrintingSystem ?? new PrintingSystem()).PreviewFormEx.Show(PrintingSystem); }
    /// <summary>The stand-in's preview is modal either way.</summary>
    public void ShowPreviewDialog() => ShowPreview();
    public void ExportToPdf(string filePath) { CreateDocument(); PrintingSystem.ExportToPdf(filePath); }
}
