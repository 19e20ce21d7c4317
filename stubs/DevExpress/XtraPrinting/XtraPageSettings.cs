// Stand-in for DevExpress (DevExpress.XtraPrinting.XtraPageSettings): plain Windows Forms, no look and feel of its own.
using System.Drawing.Printing;

namespace DevExpress.XtraPrinting;

/// <summary>The page of a printing system: A4, portrait or landscape, with margins, in 1/100 inch.</summary>
public class XtraPageSettings {
    public bool Landscape { get; set; }
    public Margins Margins { get; set; } = new Margins(100, 100, 100, 100);
    public SizeF PageSize => Landscape ? new SizeF(1169, 827) : new SizeF(827, 1169);
    /// <summary>The page without its margins, in pixels at 96 dpi.</summary>
    public SizeF UsablePageSizeInPixels => new SizeF((PageSize.Width - Margins.Left - Margins.Right) * 0.96f, (PageSize.Height - Margins.Top - Margins.Bottom) * 0.96f);
}
