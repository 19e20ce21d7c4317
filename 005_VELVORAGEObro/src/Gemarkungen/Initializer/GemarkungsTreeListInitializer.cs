/*
 * Keeps the controller's row filter and default column values in step with the node focused in the
 * location tree. The constructor hands the controller to the tree wrapper, initializes the tree,
 * subscribes to focus and tree-change events and then applies the initial state once. A focus
 * change updates the filter and defaults and then sets the controller's current location from the
 * explorer's focused row. A tree change refreshes only the filter and defaults.
 */
using DevExpress.XtraTreeList.Nodes;
using VELVORA.GEObüro.Gemarkungen.Data;
using VELVORA.GEObüro.Gemarkungen.Forms;
using System.Collections.Generic;
using System.Data;

namespace VELVORA.GEObüro.Gemarkungen.Initializer
{
    public class GemarkungsTreeListInitializer
    {
        private readonly IGemarkungsExplorer gemarkungsExplorer;
        private readonly IGemarkungController gemarkungController;
        private readonly GemarkungTreeList gemarkungsTreeList;

        /// <summary>
        /// The controller is assigned before Initialize, so the tree can use it while it builds
        /// itself.
        /// </summary>
        public GemarkungsTreeListInitializer(IGemarkungController gemarkungController, IGemarkungsExplorer gemarkungsExplorer, GemarkungTreeList gemarkungsTreeList)
        {
            this.gemarkungsExplorer = gemarkungsExplorer;
            this.gemarkungController = gemarkungController;
            this.gemarkungsTreeList = gemarkungsTreeList;
            this.gemarkungsTreeList.GemarkungController = this.gemarkungController;
            this.gemarkungsTreeList.Initialize();
            gemarkungsTreeList.TreeList.FocusedNodeChanged += TreeList_FocusedNodeChanged;
            gemarkungsTreeList.TreeListChanged += gemarkungsTreeList_TreeListChanged;
            Refresh();
        }

        /// <summary>
        /// The focus handler is detached while the tree rebuilds, so focus changes during the
        /// rebuild don't set CurrentLocation. A single Refresh then applies the final focused node.
        /// </summary>
        public void RefreshData()
        {
            gemarkungsTreeList.TreeList.FocusedNodeChanged -= TreeList_FocusedNodeChanged;
            gemarkungsTreeList.RefreshTreeList();
            gemarkungsTreeList.TreeList.FocusedNodeChanged += TreeList_FocusedNodeChanged;
            Refresh();
        }

        private void Refresh()
        {
            var node = gemarkungsTreeList.TreeList.FocusedNode;
            SetRowFilterFor(node);
            SetDefaultValuesFor(node);
        }

        /// <summary>
        /// Walks from the node up to, but not including, the root and maps each level's column name
        /// to that node's ID. Example: ID 42 with Typ 3 under ID 7 with Typ 2 under the root gives
        /// {ColumnNames[3]: 42, ColumnNames[2]: 7}. A null node gives an empty map, and two
        /// ancestors of the same type would throw on Add.
        /// </summary>
        private Dictionary<string, int> CreateColumnDefaultValueDict(TreeListNode node)
        {
            var defaultValueDict = new Dictionary<string, int>();
            while (node != null && node.ParentNode != null)
            {
                var nodeData = (GemarkungNodeData)node.Tag;
                var typ = (int)nodeData.Row["Typ"];
                string columnName = gemarkungController.ColumnNames[typ];
                int iD = (int)nodeData.Row["ID"];
                defaultValueDict.Add(columnName, iD);
                node = node.ParentNode;
            }
            return defaultValueDict;
        }

        private void SetDefaultValuesFor(TreeListNode node)
        {
            var dict = CreateColumnDefaultValueDict(node);
            gemarkungController.SetDefaultValues(dict);
        }

        /// <summary>
        /// With no focused node, the filter is set from null.
        /// </summary>
        private void SetRowFilterFor(TreeListNode node)
        {
            var dataRow = node != null ? GetRowFrom(node) : null;
            gemarkungController.SetGemarkungFilter(dataRow);
        }

        /// <summary>
        /// An empty tree or a node without a Tag gives null, so the filter is cleared.
        /// </summary>
        private DataRow? GetRowFrom(TreeListNode node)
        {
            DataRow? row = null;
            if (gemarkungsTreeList.TreeList.Nodes.Count > 0 && node.Tag != null)
            {
                row = ((GemarkungNodeData)node.Tag).Row;
            }
            return row;
        }

        private void gemarkungsTreeList_TreeListChanged(object? sender, System.EventArgs e)
        {
            Refresh();
        }

        private void TreeList_FocusedNodeChanged(object? sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            SelectionChange();
        }

        /// <summary>
        /// Refresh runs before CurrentLocation is set, so the filter and defaults already match the
        /// new focus when the location changes.
        /// </summary>
        private void SelectionChange()
        {
            Refresh();
            gemarkungController.CurrentLocation = gemarkungsExplorer.GetFocusedDataRow();
        }
    }
}
