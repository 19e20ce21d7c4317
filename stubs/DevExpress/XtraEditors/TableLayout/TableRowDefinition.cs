// Stand-in for DevExpress (DevExpress.XtraEditors.TableLayout.TableRowDefinition): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.TableLayout;

public class TableRowDefinition {
    public TableDefinitionLength Length { get; } = new TableDefinitionLength();
    public bool AutoHeight { get; set; }
}
