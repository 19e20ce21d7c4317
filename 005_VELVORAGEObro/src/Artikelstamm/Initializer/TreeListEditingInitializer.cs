/*
 * Writes every edited tree cell back to the item in the node's Tag and saves through the
 * controller without reloading the tree. Any single cell change copies all six column values, not
 * just the changed one.
 */
using DevExpress.XtraTreeList;
using VELVORA.GEObüro.Artikelstamm.Data;
using DevExpress.XtraTreeList.Nodes;
using System.ComponentModel.DataAnnotations;
namespace VELVORA.GEObüro.Artikelstamm.Initializer
{
    class TreeListEditingInitializer
    {
        public TreeListEditingInitializer(TreeList tree, RechnungsmodulController controller)
        {
            tree.CellValueChanged +=
                (object sender, CellValueChangedEventArgs e) =>
                    {
                        (e.Node.Tag as ITreeItem).Buchungstyp = GetValue(e.Node, "Buchungsart") as int?;
                        (e.Node.Tag as ITreeItem).Konto = GetValue(e.Node, "Konto") as int?;
                        (e.Node.Tag as ITreeItem).Abschlagskonto = GetValue(e.Node, "Abschlagskonto") as int?;
                        (e.Node.Tag as ITreeItem).Name = GetValue(e.Node, "Name") as string;
						(e.Node.Tag as ITreeItem).Kurzname = GetValue(e.Node, "Kurzname") as string;
                        // Guarded because unboxing a null to bool would throw. A null checkbox
                        // cell leaves the item's flag unchanged.
                        if (GetValue(e.Node, "Ausblenden") != null)
                        {
                            (e.Node.Tag as ITreeItem).Ausblenden = (bool)GetValue(e.Node, "Ausblenden");
                        }
                        controller.SaveWithoutReload();
                    };
        }

        object GetValue(TreeListNode node, string fieldName)
        {
            // Maps the field name to a column, then reads that column's cell by its absolute
            // index.
            return node.GetValue(node.TreeList.Columns[fieldName].AbsoluteIndex);
        }
        
    }
}
