// Stand-in for DevExpress (DevExpress.Data.SummaryItemType): plain Windows Forms, no look and feel of its own.

namespace DevExpress.Data;

public enum SummaryItemType {
    Sum, Count, Average, Custom
}
