// Stand-in for DevExpress (DevExpress.Data.CurrencyDataController): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.Data;

public class CurrencyDataController : DataController {
    public CurrencyDataController(ColumnView view) : base(view) { }
}
