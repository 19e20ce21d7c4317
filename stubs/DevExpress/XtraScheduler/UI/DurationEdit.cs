// Stand-in for DevExpress (DevExpress.XtraScheduler.UI.DurationEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors;

namespace DevExpress.XtraScheduler.UI;

/// <summary>Picks a reminder time from a list of durations; the edit value is the TimeSpan.</summary>
public class DurationEdit : LookUpEdit {
    public DurationEdit() {
        Properties.DisplayMember = nameof(DurationItem.Text);
        Properties.ValueMember = nameof(DurationItem.Duration);
        Properties.DataSource = Durations;
    }
    public static List<DurationItem> Durations { get; } = new List<DurationItem> {
        new DurationItem("0 Minuten", TimeSpan.Zero), new DurationItem("5 Minuten", TimeSpan.FromMinutes(5)), new DurationItem("10 Minuten", TimeSpan.FromMinutes(10)),
        new DurationItem("15 Minuten", TimeSpan.FromMinutes(15)), new DurationItem("30 Minuten", TimeSpan.FromMinutes(30)), new DurationItem("1 Stunde", TimeSpan.FromHours(1)),
        new DurationItem("2 Stunden", TimeSpan.FromHours(2)), new DurationItem("4 Stunden", TimeSpan.FromHours(4)), new DurationItem("12 Stunden", TimeSpan.FromHours(12)),
        new DurationItem("1 Tag", TimeSpan.FromDays(1)), new DurationItem("2 Tage", TimeSpan.FromDays(2)), new DurationItem("1 Woche", TimeSpan.FromDays(7)), new DurationItem("2 Wochen", TimeSpan.FromDays(14)) };
    public int SelectedIndex { get => Combo.SelectedIndex; set => Combo.SelectedIndex = value; }
    public TimeSpan Duration { get => EditValue is TimeSpan t ? t : TimeSpan.Zero; set => EditValue = value; }
    public class DurationItem {
        public DurationItem(string text, TimeSpan duration) { Text = text; Duration = duration; }
        public string Text { get; }
        public TimeSpan Duration { get; }
        public override string ToString() => Text;
    }
}
