// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemZoomTrackBar): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemZoomTrackBar : RepositoryItemTrackBar {
    protected override BaseEdit CreateEditorCore() => new ZoomTrackBarControl();
}
