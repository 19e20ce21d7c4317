// Stand-in for DevExpress (DevExpress.XtraEditors.HyperLinkEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

/// <summary>A text edit whose value is a link; a click (or a double click) opens it.</summary>
public class HyperLinkEdit : TextEdit {
    public new RepositoryItemHyperLinkEdit Properties => (RepositoryItemHyperLinkEdit)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemHyperLinkEdit();
    protected override void OnClick(EventArgs e) { base.OnClick(e); if (Properties.SingleClick) Properties.RaiseOpenLink(this, EditValue); }
    protected override void OnDoubleClick(EventArgs e) { base.OnDoubleClick(e); if (!Properties.SingleClick) Properties.RaiseOpenLink(this, EditValue); }
}
