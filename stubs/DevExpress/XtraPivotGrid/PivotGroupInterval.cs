// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotGroupInterval): plain Windows Forms, no look and feel of its own.
namespace DevExpress.XtraPivotGrid;

public enum PivotGroupInterval { Default, Date, DateDay, DateDayOfWeek, DateDayOfYear, DateWeekOfMonth, DateWeekOfYear, DateMonth, DateQuarter, DateYear, YearAge, MonthAge, WeekAge, DayAge, Alphabetical, Numeric, Hour, Minute, Second, DateMonthYear, DateQuarterYear, DateHour, DateHourMinute, DateHourMinuteSecond }
