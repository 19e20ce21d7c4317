// Stand-in for DevExpress (DevExpress.XtraScheduler.Xml.ReminderInfoCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraScheduler.Xml;

public class ReminderInfoCollection : List<ReminderInfo> {
}
