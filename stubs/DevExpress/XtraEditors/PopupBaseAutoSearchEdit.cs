// Stand-in for DevExpress (DevExpress.XtraEditors.PopupBaseAutoSearchEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class PopupBaseAutoSearchEdit : PopupBaseEdit {
    public string AutoSearchText { get; set; } = "";
    public new RepositoryItemPopupBaseAutoSearchEdit Properties => (RepositoryItemPopupBaseAutoSearchEdit)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemPopupBaseAutoSearchEdit();
}
