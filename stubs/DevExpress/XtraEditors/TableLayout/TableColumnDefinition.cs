// Stand-in for DevExpress (DevExpress.XtraEditors.TableLayout.TableColumnDefinition): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.TableLayout;

public class TableColumnDefinition {
    public TableDefinitionLength Length { get; } = new TableDefinitionLength();
}
