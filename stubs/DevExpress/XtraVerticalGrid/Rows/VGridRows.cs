// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.Rows.VGridRows): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraVerticalGrid.Rows;

/// <summary>The rows of a vertical grid by field name; a row asked for is made once and kept, so its settings stay.</summary>
public class VGridRows {
    readonly Dictionary<string, BaseRow> rows = new Dictionary<string, BaseRow>();
    public BaseRow this[string fieldName] => rows.TryGetValue(fieldName, out var row) ? row : rows[fieldName] = new PGridEditorRow(fieldName);
}
