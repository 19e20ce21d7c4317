// Stand-in for DevExpress (DevExpress.XtraEditors.TrackBarControl): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

/// <summary>A track bar whose edit value is its position.</summary>
public class TrackBarControl : BaseEdit {
    /// <summary>
    /// The edit value is the bar position; a null EditValue leaves the bar where it was, and other
    /// values are clamped between Minimum and Maximum.
    /// </summary>
    readonly TrackBar bar = new TrackBar { Dock = DockStyle.Fill, TickStyle = TickStyle.None };
    bool showing;
    public TrackBarControl() { Controls.Add(bar); Height = 45; HookInner(bar); bar.ValueChanged += (s, e) => { if (!showing) EditValue = bar.Value; }; }
    public new RepositoryItemTrackBar Properties => (RepositoryItemTrackBar)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemTrackBar();
    protected override void OnPropertiesChanged() { bar.Minimum = Properties.Minimum; bar.Maximum = Math.Max(Properties.Minimum, Properties.Maximum); bar.SmallChange = Properties.SmallChange; bar.LargeChange = Properties.LargeChange; OnEditValueShown(); }
    protected override void OnEditValueShown() {
        if (EditValue == null) return;
        showing = true;
        bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, Convert.ToInt32(EditValue)));
        showing = false;
    }
    public int Value { get => bar.Value; set => EditValue = value; }
}
