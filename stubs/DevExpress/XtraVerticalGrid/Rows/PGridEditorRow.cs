// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.Rows.PGridEditorRow): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraVerticalGrid.Rows;

public class PGridEditorRow : BaseRow {
    public PGridEditorRow(string fieldName) : base(fieldName) { }
}
