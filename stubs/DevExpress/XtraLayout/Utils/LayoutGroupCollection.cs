// Stand-in for DevExpress (DevExpress.XtraLayout.Utils.LayoutGroupCollection): plain Windows Forms, no look and feel of its own.

namespace DevExpress.XtraLayout.Utils;

/// <summary>The pages of a tabbed group.</summary>
public class LayoutGroupCollection : List<LayoutGroup> {
    public LayoutGroup FindByName(string name) => this.FirstOrDefault(g => g.Name == name);
    /// <summary>Adds the groups among the items (a tabbed group's pages are groups).</summary>
    public void AddRange(BaseLayoutItem[] items) { foreach (var item in items) if (item is LayoutGroup group) Add(group); }
}
