// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.CalendarView): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Repository;

public enum CalendarView {
    Default
}
