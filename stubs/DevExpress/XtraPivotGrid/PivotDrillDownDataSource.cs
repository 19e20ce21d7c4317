// Stand-in for DevExpress (DevExpress.XtraPivotGrid.PivotDrillDownDataSource): plain Windows Forms, no look and feel of its own.
using System.Collections;

namespace DevExpress.XtraPivotGrid;

/// <summary>The rows of the data source behind one cell of a pivot grid.</summary>
public class PivotDrillDownDataSource : IEnumerable {
    readonly List<PivotDrillDownDataRow> rows;
    public PivotDrillDownDataSource(IEnumerable<object> rows) { this.rows = rows.Select(r => new PivotDrillDownDataRow(r)).ToList(); }
    public int RowCount => rows.Count;
    public PivotDrillDownDataRow this[int index] => rows[index];
    public IEnumerator GetEnumerator() => rows.GetEnumerator();
}
