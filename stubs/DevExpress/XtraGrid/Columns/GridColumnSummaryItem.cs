// Stand-in for DevExpress (DevExpress.XtraGrid.Columns.GridColumnSummaryItem): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;

namespace DevExpress.XtraGrid.Columns;

public class GridColumnSummaryItem {
    public SummaryItemType SummaryType { get; set; }
    public string FieldName { get; set; }
    public string DisplayFormat { get; set; }
    public object SummaryValue { get; set; }
}
