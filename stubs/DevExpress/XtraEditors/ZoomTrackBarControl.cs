// Stand-in for DevExpress (DevExpress.XtraEditors.ZoomTrackBarControl): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class ZoomTrackBarControl : TrackBarControl {
    public new RepositoryItemZoomTrackBar Properties => (RepositoryItemZoomTrackBar)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemZoomTrackBar();
}
