// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemTrackBar): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemTrackBar : RepositoryItem {
    int minimum, maximum = 10;
    public int Minimum { get => minimum; set => Set(ref minimum, value); }
    public int Maximum { get => maximum; set => Set(ref maximum, value); }
    public int SmallChange { get; set; } = 1;
    public int LargeChange { get; set; } = 5;
    protected override BaseEdit CreateEditorCore() => new TrackBarControl();
}
