// Stand-in for DevExpress (DevExpress.UITemplates.Collection.Editors.ButtonGroupItemCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;

namespace DevExpress.UITemplates.Collection.Editors;

public class ButtonGroupItemCollection : Collection<ButtonGroupItem> {
    public void AddRange(ButtonGroupItem[] items) { foreach (var item in items) Add(item); }
}
