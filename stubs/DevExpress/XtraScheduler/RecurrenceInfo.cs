// Stand-in for DevExpress (DevExpress.XtraScheduler.RecurrenceInfo): plain Windows Forms, no look and feel of its own.
using System.Globalization;
using System.Xml.Linq;

namespace DevExpress.XtraScheduler;

/// <summary>The rule of a series of appointments; ToXml writes it as the scheduler stores it in the database.</summary>
public class RecurrenceInfo {
    public DateTime Start { get; set; } = DateTime.Today;
    public DateTime End { get; set; } = DateTime.Today;
    public RecurrenceRange Range { get; set; } = RecurrenceRange.NoEndDate;
    public RecurrenceType Type { get; set; } = RecurrenceType.Daily;
    /// <summary>Every how many units (days, weeks, months, years) the series recurs.</summary>
    public int Periodicity { get; set; } = 1;
    /// <summary>No day until set: a weekly series adds its days one by one.</summary>
    public WeekDays WeekDays { get; set; }
    /// <summary>The day of the month of a monthly or yearly series.</summary>
    public int DayNumber { get; set; } = 1;
    /// <summary>The month (1 to 12) of a yearly series.</summary>
    public int Month { get; set; } = 1;
    public WeekOfMonth WeekOfMonth { get; set; } = WeekOfMonth.None;
    public int OccurrenceCount { get; set; } = 1;

    /// <summary>One element with the rule as attributes; dates as month/day/year with the time.</summary>
    public string ToXml() {
        string Date(DateTime value) => value.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        return new XElement("RecurrenceInfo",
            new XAttribute("Start", Date(Start)),
            new XAttribute("End", Date(End)),
            new XAttribute("WeekDays", (int)WeekDays),
            new XAttribute("OccurrenceCount", OccurrenceCount),
            new XAttribute("Range", (int)Range),
            new XAttribute("Type", (int)Type),
            new XAttribute("Periodicity", Periodicity),
            new XAttribute("DayNumber", DayNumber),
            new XAttribute("WeekOfMonth", (int)WeekOfMonth),
            new XAttribute("Month", Month),
            new XAttribute("Version", 1)).ToString(SaveOptions.DisableFormatting);
    }
}
