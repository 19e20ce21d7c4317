// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemProgressBar): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemProgressBar : RepositoryItem {
    int minimum, maximum = 100, step = 10;
    public int Minimum { get => minimum; set => Set(ref minimum, value); }
    public int Maximum { get => maximum; set => Set(ref maximum, value); }
    public int Step { get => step; set => Set(ref step, value); }
    public Color StartColor { get; set; }
    public Color EndColor { get; set; }
    public DevExpress.XtraEditors.Controls.ProgressViewStyle ProgressViewStyle { get; set; }
    public DevExpress.LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new DevExpress.LookAndFeel.UserLookAndFeel();
    protected override BaseEdit CreateEditorCore() => new ProgressBarControl();
}
