// Stand-in for DevExpress (DevExpress.XtraScheduler.WeekDays): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraScheduler;

/// <summary>The days of the week on which a series recurs.</summary>
[Flags]
public enum WeekDays {
    Sunday = 1,
    Monday = 2,
    Tuesday = 4,
    Wednesday = 8,
    Thursday = 16,
    Friday = 32,
    Saturday = 64,
    WeekendDays = Sunday | Saturday,
    WorkDays = Monday | Tuesday | Wednesday | Thursday | Friday,
    EveryDay = WeekendDays | WorkDays,
}
