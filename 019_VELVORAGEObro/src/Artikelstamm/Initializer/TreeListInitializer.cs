/*
 * Allows dropping onto the tree, limits it to single selection and starts it with no nodes.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Repository;

namespace VELVORA.GEObüro.Artikelstamm.Initializer
{
    internal class TreeListInitializer
    {
        public TreeListInitializer(TreeList treeList)
        {
            treeList.AllowDrop = true;
            treeList.OptionsSelection.MultiSelect = false;

            treeList.ClearNodes();
        }
    }
}
