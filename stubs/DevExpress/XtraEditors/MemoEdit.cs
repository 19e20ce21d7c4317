// Stand-in for DevExpress (DevExpress.XtraEditors.MemoEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors;

public class MemoEdit : TextEdit {
    public MemoEdit() { MaskBox.Multiline = true; MaskBox.ScrollBars = ScrollBars.Vertical; MaskBox.AcceptsReturn = true; }
    public new RepositoryItemMemoEdit Properties => (RepositoryItemMemoEdit)base.Properties;
    protected override RepositoryItem CreateRepositoryItem() => new RepositoryItemMemoEdit();
    public event QueryProcessKeyEventHandler QueryProcessKey { add => Properties.QueryProcessKey += value; remove => Properties.QueryProcessKey -= value; }
}
