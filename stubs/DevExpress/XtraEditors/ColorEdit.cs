// Stand-in for DevExpress (DevExpress.XtraEditors.ColorEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class ColorEdit : PopupBaseEdit {
    public new RepositoryItemColorEdit Properties => (RepositoryItemColorEdit)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemColorEdit();
    /// <summary>Opens the Windows Forms color dialog.</summary>
    public override void ShowPopup() { using var dialog = new ColorDialog { Color = Color }; if (dialog.ShowDialog(this) == DialogResult.OK) Color = dialog.Color; }
    public Color Color { get => EditValue is int argb ? Color.FromArgb(argb) : EditValue is Color c ? c : Color.Empty; set => EditValue = Properties.StoreColorAsInteger ? (object)value.ToArgb() : value; }
}
