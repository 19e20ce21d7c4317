// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemFontEdit): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Repository;

/// <summary>A combo box of the installed font families.</summary>
public class RepositoryItemFontEdit : RepositoryItemComboBox {
    public RepositoryItemFontEdit() { using (var fonts = new System.Drawing.Text.InstalledFontCollection()) foreach (var f in fonts.Families) Items.Add(f.Name); }
    protected override BaseEdit CreateEditorCore() => new FontEdit();
}
