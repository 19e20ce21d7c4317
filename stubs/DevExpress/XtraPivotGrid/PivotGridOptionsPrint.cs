// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotGridOptionsPrint): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraPivotGrid;

public class PivotGridOptionsPrint {
    public bool PrintColumnAreaOnEveryPage { get; set; }
    public bool PrintRowAreaOnEveryPage { get; set; }
    public DefaultBoolean PrintColumnHeaders { get; set; }
    public DefaultBoolean PrintDataHeaders { get; set; }
    public DefaultBoolean PrintFilterHeaders { get; set; }
    public DefaultBoolean PrintRowHeaders { get; set; }
}
