// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.LookUpColumnInfo): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraEditors.Controls;

public class LookUpColumnInfo {
    public LookUpColumnInfo() { }
    public LookUpColumnInfo(string fieldName) { FieldName = fieldName; }
    public LookUpColumnInfo(string fieldName, string caption) : this(fieldName) { Caption = caption; }
    public string FieldName { get; set; }
    public string Caption { get; set; }
    public DevExpress.Data.ColumnSortOrder SortOrder { get; set; }
}
