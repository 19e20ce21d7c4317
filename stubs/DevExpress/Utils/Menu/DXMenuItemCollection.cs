// Stand-in for DevExpress (DevExpress.Utils.Menu.DXMenuItemCollection): plain Windows Forms, no look and feel of its own.
using System.Collections.ObjectModel;

namespace DevExpress.Utils.Menu;

public class DXMenuItemCollection : Collection<DXMenuItem> {
    /// <summary>The first item with the caption, or null.</summary>
    public DXMenuItem this[string caption] => this.FirstOrDefault(i => i.Caption == caption);
    /// <summary>Windows Forms items for the menu, with separators where an item begins a group.</summary>
    internal ToolStripItem[] ToToolStripItems() { var list = new List<ToolStripItem>(); foreach (var i in this) { if (i.BeginGroup && list.Count > 0) list.Add(new ToolStripSeparator()); list.Add(i.ToToolStripItem()); } return list.ToArray(); }
}
