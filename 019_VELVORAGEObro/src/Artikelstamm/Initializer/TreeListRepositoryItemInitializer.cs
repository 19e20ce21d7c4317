/*
 * Sets the manager's repository item for one field as the column's editor and loads its data with
 * the filter once at setup. Afterwards, whenever an editor opens in an editable column with a
 * named repository, that repository's data is loaded again with the filter. Lookup editors also
 * get the manager's appearance.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Container;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using VELVORA.Core.Forms;
using System;

namespace VELVORA.GEObüro.Artikelstamm.Initializer
{
    internal class TreeListRepositoryItemInitializer
    {
        private readonly AutoGridColumnManager manager;

        public TreeListRepositoryItemInitializer(TreeList treeList, TreeListColumn column, AutoGridColumnManager manager, string fieldName)
        {
            this.manager = manager;

            var repository = manager.GetRepositoryItem(fieldName);
            manager.LoadDataWithFilter(repository.Name);
            treeList.RepositoryItems.Add(repository);

            column.ColumnEdit = repository;
            // The handler is attached to the whole tree, so each instance on the same tree reacts
            // to every editor that opens.
            treeList.ShownEditor += treeList1_ShownEditor;
        }

        private void treeList1_ShownEditor(object sender, EventArgs e)
        {
            var tree = sender as TreeList;

            // The data is not reloaded when there is no active editor, the column is not editable,
            // or the editor's repository has no name.
            if(tree != null && tree.FocusedColumn.OptionsColumn.AllowEdit && tree.ActiveEditor != null && !string.IsNullOrEmpty(tree.ActiveEditor.Properties.Name))
            {
                var repositoryName = tree.ActiveEditor.Properties.Name;
                manager.LoadDataWithFilter(repositoryName);

                if(tree.ActiveEditor is LookUpEditBase)
                {
                    manager.SetAppearance(tree.ActiveEditor.Properties);
                }
            }
        }
    }
}
