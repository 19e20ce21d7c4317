using System.Windows.Forms;

namespace VELVORA.Core.Forms
{
    /// <summary>
    /// An entry of a tree list view: a list view row that stands in a tree.
    /// </summary>
    public class TreeListViewItem : ListViewItem
    {
    }
}
