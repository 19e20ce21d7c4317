// Stand-in for DevExpress (DevExpress.XtraScheduler.AppointmentStatusType): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraScheduler;

/// <summary>How an appointment shows the owner's time.</summary>
public enum AppointmentStatusType {
    Free,
    Tentative,
    Busy,
    OutOfOffice,
    WorkingElsewhere,
    Custom,
}
