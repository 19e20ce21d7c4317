// Stand-in for DevExpress (DevExpress.XtraLayout.OptionsTableLayoutGroup): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout;

public class OptionsTableLayoutGroup {
    public List<ColumnDefinition> ColumnDefinitions { get; } = new List<ColumnDefinition>();
    public List<RowDefinition> RowDefinitions { get; } = new List<RowDefinition>();
}
