/*
 * Rebuilds the tree each time the reader raises BuiltTree. The tree is cleared, the reader is
 * reset and walked with Next until it returns null, and each top-level item becomes a root node
 * showing only its name. Its children are appended beneath it with six column values. Every node
 * keeps its item as Tag, which the editing and deletion handlers read back.
 */
using DevExpress.XtraTreeList;
using VELVORA.GEObüro.Artikelstamm.Data;

namespace VELVORA.GEObüro.Artikelstamm.Initializer
{
    internal class TreeListLoaderInitializer
    {
        private readonly TreeItemReader treeItemReader;
        private readonly TreeList treeList;
        private readonly TreeController controller;

        public TreeListLoaderInitializer(TreeList treeList, TreeController controller)
        {
            treeItemReader = controller.TreeItemReader;

            this.treeList = treeList;
            this.controller = controller;

            controller.TreeItemReader.BuiltTree += (sender, e) =>
            {
                InitializeTreeList();
            };
        }

        private void InitializeTreeList()
        {
            treeList.ClearNodes();
            LoadItems();
        }

        private void LoadItems()
        {
            treeList.BeginUnboundLoad();
            // Reset before the first Next so every rebuild walks from the first top-level item
            // again.
            treeItemReader.Reset();

            var treeItem = treeItemReader.Next();

            while (treeItem != null)
            {
                var name = treeItem.Name;
    
                var parentNode = treeList.AppendNode(new object[]{name, }, null, treeItem);

                var children = treeItemReader.ChildrenFrom(treeItem);
                while (children.MoveNext())
                {
                    var childItem = children.Current;
                    treeList.AppendNode(new object[] { childItem.Name, childItem.Konto, childItem.Buchungstyp, childItem.Ausblenden, childItem.Kurzname, childItem.Abschlagskonto }, parentNode, childItem);
                }

                // Every root except the main group item is expanded fully; the main group node
                // stays collapsed.
                if (!(treeItem is MainArtikelgruppenItem))
                {
                    parentNode.ExpandAll();
                }

                treeItem = treeItemReader.Next();
            }

            // Closes the unbound load opened before the walk.
            treeList.EndUnboundLoad();
        }
    }
}
