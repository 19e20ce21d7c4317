// Stand-in for DevExpress (DevExpress.XtraEditors.TableLayout.TableDefinitionLength): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.TableLayout;

public class TableDefinitionLength {
    public double Value { get; set; }
}
