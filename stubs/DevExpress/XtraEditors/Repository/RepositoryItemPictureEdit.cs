// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemPictureEdit : RepositoryItem {
    public ContentAlignment PictureAlignment { get; set; }
    public PictureSizeMode SizeMode { get; set; }
    public bool ShowMenu { get; set; } = true;
    public CameraMenuItemVisibility ShowCameraMenuItem { get; set; }
    protected override BaseEdit CreateEditorCore() => new PictureEdit();
}
