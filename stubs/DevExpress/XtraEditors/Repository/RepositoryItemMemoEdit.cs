// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemMemoEdit): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemMemoEdit : RepositoryItemTextEdit {
    protected override BaseEdit CreateEditorCore() => new MemoEdit();
}
