using System.Windows.Forms;

namespace VELVORA.Core.Forms.Controls
{
    /// <summary>
    /// The tree view of GEObüro's controls, drawn double-buffered.
    /// </summary>
    public class GBTreeView : TreeView
    {
        public GBTreeView()
        {
            DoubleBuffered = true;
        }
    }
}
