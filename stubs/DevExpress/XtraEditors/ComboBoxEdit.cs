// Stand-in for DevExpress (DevExpress.XtraEditors.ComboBoxEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class ComboBoxEdit : PopupBaseEdit {
    bool listing;
    ComboBox Combo => (ComboBox)Inner;
    protected override Control CreateInner() { var c = new ComboBox { DropDownStyle = ComboBoxStyle.DropDown }; c.SelectedIndexChanged += (s, e) => { if (!listing && c.SelectedIndex >= 0) EditValue = c.SelectedItem; }; return c; }
    public new RepositoryItemComboBox Properties => (RepositoryItemComboBox)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemComboBox();
    protected override bool ShowsButton(EditorButton button) => base.ShowsButton(button) && button.Kind != ButtonPredefines.Combo;
    protected override void OnPropertiesChanged() { listing = true; Combo.Items.Clear(); Combo.Items.AddRange(Properties.Items.ToArray()); Combo.DropDownStyle = Properties.TextEditStyle == TextEditStyles.Standard ? ComboBoxStyle.DropDown : ComboBoxStyle.DropDownList; listing = false; }
    public override bool IsPopupOpen => Combo.DroppedDown;
    /// <summary>
    /// This drops down the inner Windows Forms ComboBox list, not a DevExpress popup form.
    /// </summary>
    public override void ShowPopup() => Combo.DroppedDown = true;
    public override void ClosePopup() => Combo.DroppedDown = false;
}
