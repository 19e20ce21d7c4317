// Stand-in for DevExpress (DevExpress.XtraEditors.PictureEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class PictureEdit : BaseEdit {
    readonly PictureBox pictureBox = new PictureBox { Dock = DockStyle.Fill, SizeMode = PictureBoxSizeMode.Zoom };
    public PictureEdit() { Controls.Add(pictureBox); HookInner(pictureBox); }
    public new RepositoryItemPictureEdit Properties => (RepositoryItemPictureEdit)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPictureEdit();
    protected override void OnEditValueShown() => pictureBox.Image = EditValue as Image;
    public Image Image { get => EditValue as Image; set => EditValue = value; }
    public DevExpress.XtraEditors.Controls.BorderStyles BorderStyle { get; set; }
    readonly System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();
    /// <summary>The text shown while the mouse rests on the picture.</summary>
    public string ToolTip { get => toolTip.GetToolTip(pictureBox); set => toolTip.SetToolTip(pictureBox, value); }
}
