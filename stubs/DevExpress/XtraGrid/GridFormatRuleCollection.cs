// Stand-in for DevExpress (DevExpress.XtraGrid.GridFormatRuleCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;

namespace DevExpress.XtraGrid;

public class GridFormatRuleCollection : Collection<GridFormatRule> {
}
