// Stand-in for DevExpress (DevExpress.Data.CurrencyDataController): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.Data;

public class CurrencyDataController : DataController {
    public CurrencyDataController(ColumnView view) : base(view) { }
}
