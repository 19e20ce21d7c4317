// Stand-in for DevExpress (DevExpress.XtraPrinting.TextExportMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraPrinting;

/// <summary>Value writes the cell values, Text the text the cells show.</summary>
public enum TextExportMode { Value, Text }
