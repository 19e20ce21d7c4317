// Stand-in for DevExpress (DevExpress.XtraEditors.Controls.EditorClassInfo): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors.Controls;

public class EditorClassInfo {
    public EditorClassInfo(string name, Type editorType, Type propertiesType) { Name = name; PropertiesType = propertiesType; }
    public string Name { get; }
    public Type PropertiesType { get; }
    internal RepositoryItem CreateRepositoryItem() => (RepositoryItem)Activator.CreateInstance(PropertiesType);
}
