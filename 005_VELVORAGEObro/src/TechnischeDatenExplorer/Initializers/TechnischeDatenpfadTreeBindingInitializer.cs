/*
 * Binds a DevExpress TreeList to the view model's flat path list and keeps the selection in sync
 * both ways. Focusing a node writes SelectedPathNode. A view-model change to that property
 * refocuses the matching node, and a change to the data source rebinds the tree. Rebinding saves
 * the expand and focus state before replacing the data source and restores it afterwards. It then
 * hides the path column and expands the root.
 */
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using VELVORA.Core.Forms;
using VELVORA.GEObüro.TechnischeDatenExplorer.Models;
using VELVORA.GEObüro.Views;

namespace VELVORA.GEObüro.TechnischeDatenExplorer.Initializers
{
    public class TechnischeDatenpfadTreeBindingInitializer
    {
        private readonly TreeList treeList;
        private readonly TechnDatenExplorerViewModel viewModel;
        private TreeListViewState treeListViewState;

        public TechnischeDatenpfadTreeBindingInitializer(TreeList treeList, TechnDatenExplorerViewModel viewModel)
        {
            this.viewModel = viewModel;
            this.treeList = treeList;
            // Rows form a hierarchy through their ID and ParentId properties; the tree builds the
            // parent-child links from these two field names.
            this.treeList.KeyFieldName = "ID";
            this.treeList.ParentFieldName = "ParentId";

            BindToViewModel();
            BindTreeList();

            // The state helper is created after the first BindTreeList, so during that first call
            // the null-conditional save and load do nothing; later rebinds use it.
            this.treeListViewState = new TreeListViewState(treeList);
        }

        private void BindToViewModel()
        {
            treeList.FocusedNodeChanged += TreeList_FocusedNodeChanged_SetSelectedTechnischeDatenpfad;

            viewModel.PropertyChanged += (sender, args) =>
            {
                switch (args.PropertyName)
                {
                    case nameof(TechnDatenExplorerViewModel.SelectedPathNode):
                        SelectNodeInTreeList();
                        break;

                    case nameof(TechnDatenExplorerViewModel.TechnischePfadeDataSource):
                        BindTreeList();
                        break;
                }
            };
        }

        private void SelectNodeInTreeList()
        {
            try
            {
                treeList.BeginUpdate();
                // When nothing is selected the key -1 is searched, which matches no node unless
                // some row carries that ID. EndUpdate sits in finally so the tree is unlocked for
                // redraw even if the lookup throws.
                TreeListNode node = treeList.FindNodeByKeyID(viewModel.SelectedPathNode?.ID ?? -1);
                treeList.SetFocusedNode(node);
            }
            finally
            {
                treeList.EndUpdate();
            }
        }

        protected void BindTreeList()
        {
            if (ExistsData())
            {
                SaveExpandAndSelectedNodeState();
            }
            
            SetDataSource();

            // With no columns yet, the column setup, state restore and root expansion below are
            // all skipped.
            if (!ExistsColumns())
            {
                return;
            }

            MakeColumnsReadOnly();
            HidePfadImTree();

            if (ExistsData())
            {
                RestoreExpandAndSelectedNodeState();
            }

            ExpandRootNode();
        }

        private void RestoreExpandAndSelectedNodeState()
        {
            treeListViewState?.LoadState();
        }

        private void SaveExpandAndSelectedNodeState()
        {
            treeListViewState?.SaveState();
        }

        private void SetDataSource()
        {
            treeList.DataSource = viewModel.TechnischePfadeDataSource;
        }

        private void MakeColumnsReadOnly()
        {
            foreach (TreeListColumn column in treeList.Columns)
            {
                column.OptionsColumn.AllowEdit = false;
            }
        }

        private bool ExistsData()
        {
            return treeList.DataSource != null;
        }

        private bool ExistsColumns()
        {
            return treeList.Columns.Count > 0;
        }

        private bool ExistsNotes()
        {
            return treeList.Nodes.Count > 0;
        }

        private void HidePfadImTree()
        {
            // Relies on the data source exposing a Pfad column. The column is only hidden, so the
            // tooltip can still read the full path from the node.
            treeList.Columns["Pfad"].Visible = false;
        }

        private void ExpandRootNode()
        {
            if (!ExistsNotes())
            {
                return;
            }

            // Only the first top-level node is expanded; any other top-level nodes keep their
            // current state.
            TreeListNode rootNode = (TreeListNode)treeList.Nodes[0];

            if (!rootNode.Expanded)
            {
                rootNode.Expand(false);
            }
        }
        
        private void TreeList_FocusedNodeChanged_SetSelectedTechnischeDatenpfad(object sender, FocusedNodeChangedEventArgs e)
        {
            // If the focused row is of another type, or there is no focused row, the view model's
            // selection becomes null.
            viewModel.SelectedPathNode = treeList.GetFocusedRow() as TechnischeDatenpfadNode;
        }
    }
}
