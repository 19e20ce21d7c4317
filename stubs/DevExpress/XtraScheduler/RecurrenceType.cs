// Stand-in for DevExpress (DevExpress.XtraScheduler.RecurrenceType): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraScheduler;

/// <summary>The unit in which a series of appointments repeats.</summary>
public enum RecurrenceType {
    Daily,
    Weekly,
    Monthly,
    Yearly,
    Minutely,
    Hourly,
}
