// Stand-in for DevExpress (DevExpress.Drawing.Printing.DXPaperKind): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Drawing.Printing;

public enum DXPaperKind {
    Custom = 0,
    Letter = 1,
    A4 = 9,
    A3 = 8,
    A5 = 11
}
