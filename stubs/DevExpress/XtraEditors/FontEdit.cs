// Stand-in for DevExpress (DevExpress.XtraEditors.FontEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

/// <summary>Picks a font family by name; the edit value is the name.</summary>
public class FontEdit : ComboBoxEdit {
    public new RepositoryItemFontEdit Properties => (RepositoryItemFontEdit)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemFontEdit();
}
