// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemZoomTrackBar): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemZoomTrackBar : RepositoryItemTrackBar {
    protected override BaseEdit CreateEditorCore() => new ZoomTrackBarControl();
    /// <summary>The value in the middle of the scale.</summary>
    public int Middle { get; set; }
    public Orientation Orientation { get; set; }
    public ScrollThumbStyle ScrollThumbStyle { get; set; }
    public bool ShowValueToolTip { get; set; }
}
