// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemLookUpEdit): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemLookUpEdit : RepositoryItemLookUpEditBase {
    public LookUpColumnInfoCollection Columns { get; } = new LookUpColumnInfoCollection();
    public bool ShowHeader { get; set; } = true;
    public int SortColumnIndex { get; set; }
    public bool ShowFooter { get; set; } = true;
    public bool ShowLines { get; set; } = true;
    public bool UseDropDownRowsAsMaxCount { get; set; }
    public bool ShowEmptyItem { get; set; } = true;
    public string DisabledStateText { get; set; }
    public LookUpEditValueType EditValueType { get; set; }
    public SearchMode SearchMode { get; set; }
    public DevExpress.Utils.DefaultBoolean EnableEditValueCollectionEditing { get; set; }
    protected override BaseEdit CreateEditorCore() => new LookUpEdit();
}
