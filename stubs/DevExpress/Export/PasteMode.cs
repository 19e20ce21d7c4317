// Stand-in for DevExpress (DevExpress.Export.PasteMode): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Export;

public enum PasteMode {
    Default, Update, None
}
