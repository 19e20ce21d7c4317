/*
 * Gives one tree column the repository editor that the AutoGridColumnManager supplies for a field
 * name, and loads that editor's data once at setup. Each time any editor is shown in the tree, it
 * reloads the data for the active editor by name and applies the manager's appearance to lookup
 * editors.
 */
using System;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using VELVORA.Core.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraTreeList.Nodes;

namespace VELVORA.GEObüro.Artikelstamm.Initializer
{
    class TreeListRepositoryItemInitializer
    {
        private readonly AutoGridColumnManager manager;
        public TreeListRepositoryItemInitializer(TreeList treeList, TreeListColumn column, AutoGridColumnManager manager, string fieldName)
        {
            this.manager = manager;
            var repositoryItem = manager.GetRepositoryItem(fieldName);
            // Loads data for the editor once here, before it is ever shown.
            manager.LoadDataWithFilter(repositoryItem.Name);
            treeList.RepositoryItems.Add(repositoryItem);
            column.ColumnEdit = repositoryItem;
            // Attached to the whole tree, so each instance adds another handler that runs for
            // every shown editor, not just this column's.
            treeList.ShownEditor += treeList1_ShownEditor;
        }

        void treeList1_ShownEditor(object sender, EventArgs e)
        {
            TreeList tree = sender as TreeList;
            // Skips read-only columns and editors without a name, because the name is the key the
            // manager filters by.
            if (tree != null 
                && tree.FocusedColumn.OptionsColumn.AllowEdit
                && tree.ActiveEditor != null 
                && !string.IsNullOrEmpty(tree.ActiveEditor.Properties.Name))
            {
                string name = tree.ActiveEditor.Properties.Name;
                manager.LoadDataWithFilter(name);
                if (tree.ActiveEditor is LookUpEditBase)
                {
                    manager.SetAppearance(tree.ActiveEditor.Properties);
                }
            }
        }
    }
}
