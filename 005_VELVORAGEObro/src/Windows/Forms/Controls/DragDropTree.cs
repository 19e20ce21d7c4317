using System;
using System.Drawing;
using System.Windows.Forms;


namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    #region DragDropTree
    /// <summary>
    /// Tree that lets nodes be moved by drag and drop; subclasses supply the node identity and the
    /// actual move in NodeID and OnDragDrop.
    /// </summary>
    public class DragDropTree : SelectableTree
    {
        /// <summary>
        /// True only while ItemDrag runs DoDragDrop in this control, so DragDrop can tell a drop
        /// from its own tree apart from one coming from elsewhere.
        /// </summary>
        private bool dragging = false;

        /// <summary>
        /// entscheidet, ob ein DragDrop aktiv oder inaktiv ist
        /// </summary>
        protected bool enableDragDrop = true;
        /// <summary>
        /// der Type der Tree transportiert
        /// </summary>
        protected System.Type nodeType = typeof(TreeNode);
        /// <summary>
        /// entscheidet, ob nach einem Drag und Drop die Nodes neu geladen werden sollen
        /// </summary>
        protected bool reloadAfterDragDrop = true;
        public DragDropTree()
        {

            treeView1.DragOver += new DragEventHandler(treeView1_DragOver);
            treeView1.ItemDrag += new ItemDragEventHandler(treeView1_ItemDrag);
            treeView1.DragDrop += new DragEventHandler(treeView1_DragDrop);
        }
        #region DragDrop
        private void treeView1_DragOver(object sender, DragEventArgs e)
        {
            if (enableDragDrop == false)
                return;
            // Screen coordinates from the event must be converted to client coordinates before hit
            // testing; the node is null over empty space.
            TreeNode n = treeView1.GetNodeAt(treeView1.PointToClient(new Point(e.X, e.Y)));
            // Start from the allowed effect so OnDragOver only has to veto; a subclass may reset
            // it to None.
            e.Effect = e.AllowedEffect;

            OnDragOver(n, e);
            // Expanding the hovered node lets the user reach deeper targets during the same drag,
            // but only where a drop is allowed.
            if (e.Effect != DragDropEffects.None && n != null && n.IsExpanded == false)
                n.Expand();
        }
        /// <summary>
        /// Hier wird das DragDrop implementiert
        /// </summary>
        /// <param name="dropOverNode">der Node auf dem gerade gedropt wird</param>
        /// <param name="e">der DragDrop-Event</param>
        protected virtual void OnDragOver(TreeNode dropOverNode, DragEventArgs e)
        {
            // Only data of nodeType can be dropped; anything else is refused before the cast
            // below.
            if (!e.Data.GetDataPresent(nodeType))
            {
                e.Effect = DragDropEffects.None;
                return;
            }
            TreeNode d = (TreeNode)e.Data.GetData(nodeType);
            // Walks from the target up to the root: dropping a node onto itself or any of its
            // descendants would create a cycle.
            for (TreeNode check = dropOverNode; check != null; check = check.Parent)
                if (NodeID(check).Equals(NodeID(d)))
                {
                    e.Effect = DragDropEffects.None;
                    break;
                }
            if (dropOverNode == null)
            {
                // Empty space means the root level, so a node that is already top level would not
                // move.
                if (d.Parent == null)
                {
                    e.Effect = DragDropEffects.None;
                    return;
                }
            }
            else
            {
                // Dropping onto the current parent would not change anything. NodeID(d.Parent) is
                // called with null for a top-level node.
                if (NodeID(dropOverNode).Equals(NodeID(d.Parent)))
                {
                    e.Effect = DragDropEffects.None;
                }
            }
        }
        /// <summary>
        /// gibt für einen Node die ID zurück
        /// </summary>
        /// <param name="n">der Node</param>
        /// <returns>die ID</returns>
        protected virtual object NodeID(TreeNode n)
        {
            // Default identity is the node reference itself; override when nodes are rebuilt and
            // must be compared by a key.
            return n;
        }

        private void treeView1_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Effect != DragDropEffects.None)
            {
                // Hit test again here, because DragOver's node is not stored.
                TreeNode dropNode = treeView1.GetNodeAt(treeView1.PointToClient(new Point(e.X, e.Y)));
                if (OnDragDrop(dropNode, e.Data))
                {
                    FormDetail form = (FormDetail)FindForm();
                    // A foreign drop of tree data clears the nodes and reassigns form.ID to make
                    // the form reload; a drop from this tree only refreshes the object controller,
                    // since ItemDrag reloads the tree itself.
                    if (dragging == false && e.Data.GetDataPresent(nodeType))
                    {
                        ClearNodes();
                        if (form != null)
                            form.ID = form.ID;
                    }
                    else
                    {
                        form.ObjektController.OnAktualisieren();
                    }
                }
                else
                {
                    e.Effect = DragDropEffects.None;
                }
            }

        }
        /// <summary>
        /// entfernt alle Nodes aus der Tree
        /// </summary>
        protected void ClearNodes()
        {
            treeView1.Nodes.Clear();
        }
        /// <summary>
        /// wird aufgerufen, wenn ein Node auf einem anderen gedropt wird
        /// </summary>
        /// <param name="dropOverNode">der Node, auf den gedropt wird</param>
        /// <param name="dropData">die Daten der DragDropEvents</param>
        /// <returns><c>true</c>, wenn die operation erfolgreich abgeschlossen wird</returns>
        protected virtual bool OnDragDrop(TreeNode dropOverNode, IDataObject dropData)
        {
            // Base class accepts no drop; returning false resets the effect to None.
            return false;
        }
        #endregion

        private void treeView1_ItemDrag(object sender, ItemDragEventArgs e)
        {
            dragging = true;
            // DoDragDrop blocks until the drop finishes, so the reload happens after the target's
            // DragDrop handler.
            if (DoDragDrop(e.Item, DragDropEffects.Move) != DragDropEffects.None && reloadAfterDragDrop)
            {
                ClearNodes();
                Requery();
            }
            // Reset afterwards so later drops from other controls are treated as foreign.
            dragging = false;
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // treeView1
            // 
            this.treeView1.LineColor = Color.Black;
            // 
            // DragDropTree
            // 
            this.Name = "DragDropTree";
            this.ResumeLayout(false);

        }
        #endregion
    }
    #endregion
}
