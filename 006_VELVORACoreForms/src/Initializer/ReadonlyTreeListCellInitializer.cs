/*
 * Gives a TreeList the same policy-based read-only behavior as the grid. ShowingEditor cancels
 * editing of the focused cell when the policy chosen by the node's Tag says the field is not
 * editable, and NodeCellStyle colors such cells. Nodes are never treated as new-item rows here,
 * because false is always passed.
 */
using DevExpress.XtraTreeList;
using VELVORA.Core.Contracts;

namespace VELVORA.Core.Forms.Initializer
{
    public class ReadonlyTreeListCellInitializer
    {
        readonly IPolicyManager policyManager;

        public ReadonlyTreeListCellInitializer(TreeList treeList, IPolicyManager policyManager)
        {
            this.policyManager = policyManager;
            treeList.ShowingEditor += treeList_ShowingEditor;
            treeList.NodeCellStyle += treeList_NodeCellStyle;
        }

        void treeList_ShowingEditor(object sender, System.ComponentModel.CancelEventArgs e)
        {
            var treeList = (TreeList)sender;
            var focusedNode = treeList.FocusedNode;

            // Assumes a focused node exists whenever an editor is about to show. The policy is
            // chosen by the node's Tag, and IsEditable receives that Tag as well.
            var policy = policyManager.GetPolicyBy(focusedNode.Tag);
            e.Cancel = !policy.IsEditable(focusedNode.Tag, treeList.FocusedColumn.FieldName, false);
        }

        /// <summary>
        /// Nodes whose Tag is null get no styling. Selected nodes get the selection color without a
        /// policy check. Editable cells keep their appearance unchanged, unlike the grid, which
        /// sets a default color.
        /// </summary>
        void treeList_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            if (e.Node.Tag != null)
            {
                if (e.Node.Selected)
                {
                    AppearanceHelper.SetSelectedColor(e.Appearance);
                }
                else
                {
                    var policy = policyManager.GetPolicyBy(e.Node.Tag);

                    if (!policy.IsEditable(e.Node.Tag, e.Column.FieldName, false))
                    {
                        AppearanceHelper.SetReadOnlyColor(e.Appearance);
                    }
                }
            }
        }
    }
}
