// Stand-in for DevExpress (DevExpress.XtraScheduler.RecurrenceRange): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraScheduler;

/// <summary>How a series of appointments ends.</summary>
public enum RecurrenceRange {
    NoEndDate,
    OccurrenceCount,
    EndByDate,
}
