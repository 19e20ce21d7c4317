// Stand-in for DevExpress (DevExpress.XtraScheduler.Xml.ReminderInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraScheduler.Xml;

/// <summary>When an appointment's reminder comes.</summary>
public class ReminderInfo {
    public DateTime AlertTime { get; set; }
    public TimeSpan TimeBeforeStart { get; set; }
}
