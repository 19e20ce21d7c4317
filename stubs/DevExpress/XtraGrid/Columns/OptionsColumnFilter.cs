// Stand-in for DevExpress (DevExpress.XtraGrid.Columns.OptionsColumnFilter): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Columns;

public class OptionsColumnFilter {
    public DefaultBoolean AllowFilter { get; set; }
}
