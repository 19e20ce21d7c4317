// Stand-in for DevExpress (DevExpress.XtraVerticalGrid.DefaultEditorsCollection): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraVerticalGrid;

/// <summary>The editor a property grid uses for each property type; the Windows Forms property grid keeps its own editors.</summary>
public class DefaultEditorsCollection {
    readonly Dictionary<Type, RepositoryItem> editors = new Dictionary<Type, RepositoryItem>();
    public void Add(Type type, RepositoryItem editor) => editors[type] = editor;
    public RepositoryItem this[Type type] => editors.TryGetValue(type, out var editor) ? editor : null;
    public int Count => editors.Count;
}
