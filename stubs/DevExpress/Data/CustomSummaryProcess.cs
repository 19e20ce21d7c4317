// Stand-in for DevExpress (DevExpress.Data.CustomSummaryProcess): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Data;

public enum CustomSummaryProcess {
    Start,
    Calculate,
    Finalize
}
