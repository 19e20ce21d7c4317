// Stand-in for DevExpress (DevExpress.XtraPrinting.HtmlExportOptions): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPrinting;

/// <summary>How a control is written as HTML.</summary>
public class HtmlExportOptions {
    /// <summary>Whether images go into the page itself (as data URIs) rather than into files beside it.</summary>
    public bool EmbedImagesInHTML { get; set; }
}
