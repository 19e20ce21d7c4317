// Stand-in for DevExpress (DevExpress.Utils.FormatType): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Utils;

public enum FormatType {
    None, Numeric, DateTime, Custom
}
