// Stand-in for DevExpress (DevExpress.XtraPrinting.CsvExportOptionsEx): plain Windows Forms, no look and feel of its own.
using System.Text;

namespace DevExpress.XtraPrinting;

public class CsvExportOptionsEx {
    public CsvExportOptionsEx() { }
    public CsvExportOptionsEx(string separator, Encoding encoding, TextExportMode textExportMode, bool quoteStringsWithSeparators, bool skipEmptyRows) {
        Separator = separator; Encoding = encoding; TextExportMode = textExportMode; QuoteStringsWithSeparators = quoteStringsWithSeparators; SkipEmptyRows = skipEmptyRows;
    }
    /// <summary>
    /// A fixed comma here; DevExpress defaults to the current culture's list separator.
    /// </summary>
    public string Separator { get; set; } = ",";
    public Encoding Encoding { get; set; } = Encoding.UTF8;
    public TextExportMode TextExportMode { get; set; } = TextExportMode.Text;
    public bool QuoteStringsWithSeparators { get; set; } = true;
    public bool SkipEmptyRows { get; set; }
}
