// Stand-in for DevExpress (DevExpress.XtraGrid.Views.Grid.FilterItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraGrid.Views.Grid;

/// <summary>An entry of a column's filter list: its text and the value it filters on.</summary>
public class FilterItem {
    public FilterItem(string text, object value) { Text = text; Value = value; }
    public string Text { get; set; }
    public object Value { get; set; }
    public override string ToString() => Text;
}
