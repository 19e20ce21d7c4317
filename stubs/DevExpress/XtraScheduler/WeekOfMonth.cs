// Stand-in for DevExpress (DevExpress.XtraScheduler.WeekOfMonth): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraScheduler;

/// <summary>The week of the month on which a monthly or yearly series recurs.</summary>
public enum WeekOfMonth {
    None = 0,
    First = 1,
    Second = 2,
    Third = 3,
    Fourth = 4,
    Last = 5,
}
