// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.EditorClassInfoCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Controls;

public class EditorClassInfoCollection : Collection<EditorClassInfo> {
    public EditorClassInfo this[string name] => this.FirstOrDefault(i => i.Name == name);
}
