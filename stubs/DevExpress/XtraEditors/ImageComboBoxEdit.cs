// Stand-in for DevExpress (DevExpress.XtraEditors.ImageComboBoxEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class ImageComboBoxEdit : ComboBoxEdit {
    bool listing;
    ComboBox Combo => (ComboBox)Inner;
    /// <summary>Choosing an item sets its value, not the item.</summary>
    protected override Control CreateInner() { var c = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList }; c.SelectedIndexChanged += (s, e) => { if (!listing && c.SelectedItem is ImageComboBoxItem item) EditValue = item.Value; }; return c; }
    public new RepositoryItemImageComboBox Properties => (RepositoryItemImageComboBox)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemImageComboBox();
    protected override void OnPropertiesChanged() { listing = true; Combo.Items.Clear(); Combo.Items.AddRange(Properties.Items.ToArray()); listing = false; }
    protected override void OnEditValueShown() { listing = true; Combo.SelectedItem = Properties.Items.GetItem(EditValue); listing = false; }
}
