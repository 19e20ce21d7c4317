/*
 * After any cell change, copies the values of six named columns from the changed row into the
 * ITreeItem held in the node's Tag, then saves through the controller.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using VELVORA.GEObüro.Artikelstamm.BL;
using VELVORA.GEObüro.Artikelstamm.Data;

namespace VELVORA.GEObüro.Artikelstamm.Initializer
{
    internal class TreeListEditingInitializer
    {
        public TreeListEditingInitializer(TreeList tree, RechnungsmodulController controller)
        {
            tree.CellValueChanged += (sender, e) =>
            {
                ((ITreeItem)e.Node.Tag).Buchungstyp = GetValue(e.Node, "Buchungsart") as int?;
                ((ITreeItem)e.Node.Tag).Konto = GetValue(e.Node, "Konto") as int?;
                ((ITreeItem)e.Node.Tag).Abschlagskonto = GetValue(e.Node, "Abschlagskonto") as int?;
                ((ITreeItem)e.Node.Tag).Name = GetValue(e.Node, "Name") as string;
                ((ITreeItem)e.Node.Tag).Kurzname = GetValue(e.Node, "Kurzname") as string;

                // Ausblenden is assigned only when the cell holds a value, so an empty cell leaves
                // the item's previous flag unchanged.
                if(GetValue(e.Node, "Ausblenden") != null)
                {
                    ((ITreeItem)e.Node.Tag).Ausblenden = (bool)GetValue(e.Node, "Ausblenden");
                }
                controller.Save();
            };
        }

        private object GetValue(TreeListNode node, string fieldName)
        {
            // The column is found by field name, and the node's value is read at that column's
            // absolute index.
            return node.GetValue(node.TreeList.Columns[fieldName].AbsoluteIndex);
        }
    }
}
