// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.LookUpColumnInfoCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Controls;

public class LookUpColumnInfoCollection : Collection<LookUpColumnInfo> {
    public void AddRange(LookUpColumnInfo[] columns) { foreach (var c in columns) Add(c); }
    public LookUpColumnInfo this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
}
