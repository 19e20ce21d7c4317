// Stand-in for DevExpress (DevExpress.XtraEditors.Repository.RepositoryItemRadioGroup): plain Windows Forms, no look and feel of its own.
using DevExpress.XtraEditors.Controls;

namespace DevExpress.XtraEditors.Repository;

public class RepositoryItemRadioGroup : RepositoryItem {
    public RepositoryItemRadioGroup() { Items.Changed += (s, e) => OnChanged(); }
    public RadioGroupItemCollection Items { get; } = new RadioGroupItemCollection();
    int columns;
    public int Columns { get => columns; set => Set(ref columns, value); }
    protected override BaseEdit CreateEditorCore() => new RadioGroup();
}
