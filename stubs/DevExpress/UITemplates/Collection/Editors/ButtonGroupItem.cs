// Stand-in for DevExpress (DevExpress.UITemplates.Collection.Editors.ButtonGroupItem): plain Windows Forms, no look and feel of its own.

namespace DevExpress.UITemplates.Collection.Editors;

public class ButtonGroupItem {
    public ButtonGroupItem(object value, string caption) { Value = value; Caption = caption; }
    public object Value { get; set; }
    public string Caption { get; set; }
}
