// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.FormatInfo): plain Windows Forms, no look and feel of its own.
using DevExpress.Utils;

namespace DevExpress.XtraEditors.Repository;

public class FormatInfo {
    public FormatType FormatType { get; set; }
    public string FormatString { get; set; } = "";
    public string Format(object value) => value is IFormattable f && FormatString != "" ? f.ToString(FormatString, null) : Convert.ToString(value);
}
