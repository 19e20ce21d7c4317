// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemLookUpEditBase): plain Windows Forms, no look and feel of its own.
using System.Collections;
using DevExpress.Data;
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemLookUpEditBase : RepositoryItemPopupBaseAutoSearchEdit {
    object dataSource;
    string displayMember, valueMember;
    public object DataSource { get => dataSource; set => Set(ref dataSource, value); }
    public string DisplayMember { get => displayMember; set => Set(ref displayMember, value); }
    public string ValueMember { get => valueMember; set => Set(ref valueMember, value); }
    public BestFitMode BestFitMode { get; set; }
    /// <summary>The rows of the data source.</summary>
    internal IList Rows => DataSourceHelper.GetList(DataSource, "");
    static object Member(object row, string member) => string.IsNullOrEmpty(member) || row == null ? row : TypeDescriptor.GetProperties(row)[member]?.GetValue(row);
    internal object GetKeyValue(object row) => Member(row, ValueMember);
    public object GetRowByKeyValue(object keyValue) => Rows.Cast<object>().FirstOrDefault(r => Equals(GetKeyValue(r), keyValue));
    public int GetIndexByKeyValue(object keyValue) { var rows = Rows; for (var i = 0; i < rows.Count; i++) if (Equals(GetKeyValue(rows[i]), keyValue)) return i; return -1; }
    public override string GetDisplayText(object value) { var row = GetRowByKeyValue(value); return base.GetDisplayText(row == null ? value : Member(row, DisplayMember)); }
    public event ProcessNewValueEventHandler ProcessNewValue;
    internal void RaiseProcessNewValue(object sender, ProcessNewValueEventArgs e) => ProcessNewValue?.Invoke(sender, e);
    public bool ImmediatePopup { get; set; }
}
