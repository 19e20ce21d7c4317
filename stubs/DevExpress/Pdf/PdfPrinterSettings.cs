// Stand-in for DevExpress (DevExpress.Pdf.PdfPrinterSettings): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Pdf;

/// <summary>The printer and the pages a PDF is printed with.</summary>
public class PdfPrinterSettings {
    public System.Drawing.Printing.PrinterSettings Settings { get; } = new System.Drawing.Printing.PrinterSettings();
    /// <summary>The pages to print, counted from 1; empty prints them all.</summary>
    public int[] PageNumbers { get; set; } = new int[0];
}
