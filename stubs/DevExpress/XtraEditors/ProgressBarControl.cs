// Stand-in for DevExpress (DevExpress.XtraEditors.ProgressBarControl): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class ProgressBarControl : BaseEdit {
    readonly ProgressBar bar = new ProgressBar { Dock = DockStyle.Fill };
    public ProgressBarControl() { Controls.Add(bar); }
    public new RepositoryItemProgressBar Properties => (RepositoryItemProgressBar)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemProgressBar();
    protected override void OnPropertiesChanged() { bar.Minimum = Properties.Minimum; bar.Maximum = Properties.Maximum; bar.Step = Properties.Step; }
    /// <summary>
    /// Only the drawn bar is clamped, so Position can keep 150 under Maximum 100; DevExpress limits
    /// Position itself.
    /// </summary>
    protected override void OnEditValueShown() => bar.Value = Math.Max(bar.Minimum, Math.Min(bar.Maximum, Convert.ToInt32(EditValue ?? 0)));
    public int Position { get => Convert.ToInt32(EditValue ?? 0); set => EditValue = value; }
    public void PerformStep() => Position += Properties.Step;
    public void Increment(int value) => Position += value;
}
