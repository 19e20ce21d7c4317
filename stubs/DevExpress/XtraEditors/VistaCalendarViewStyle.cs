// Stand-in for DevExpress (DevExpress.XtraEditors.VistaCalendarViewStyle): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors;

[Flags]
public enum VistaCalendarViewStyle {
    Default = 0, MonthView = 1, YearView = 2, YearsGroupView = 4, CenturyView = 8, QuarterView = 16, All = MonthView | YearView | YearsGroupView | CenturyView
}
