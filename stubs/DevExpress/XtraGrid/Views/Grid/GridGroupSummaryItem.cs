// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.GridGroupSummaryItem): plain Windows Forms, no look and feel of its own.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid;

public class GridGroupSummaryItem {
    public SummaryItemType SummaryType { get; set; }
    public string FieldName { get; set; }
    public GridColumn ShowInGroupColumnFooter { get; set; }
    public string DisplayFormat { get; set; }
}
