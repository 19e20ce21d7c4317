/*
 * Hooks KeyDown on a tree list. When the pressed key matches, no inline editor is open and at
 * least one node is selected, it runs the command through Command.Execute and marks the key
 * handled. The argument is getCommandObject(), or the row objects of the selected nodes when no
 * delegate is given.
 */
using DevExpress.XtraTreeList;
using VELVORA.Core.Commands;
using VELVORA.Core.Contracts.Commands;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer
{
    public class TreeListKeyCommandInitializer
    {
        private readonly Keys pressedKey;

        public TreeListKeyCommandInitializer(TreeList treeList, Keys pressedKey, IDefaultCommand command, Func<Object> getCommandObject = null)
        {
            this.pressedKey = pressedKey;
            treeList.KeyDown += (sender, e) =>
            {
                if (IsCorrectKey(e) && IsEditorClosed(treeList) && IsSingleRowSelected(treeList))
                {
                    // The selected-row sequence is a deferred LINQ query, evaluated only when the
                    // command enumerates it.
                    var executionObject = getCommandObject != null ? getCommandObject() : GetSelectedRowObjects(treeList);
                    Command.Execute(command, executionObject);
                    e.Handled = true;
                }
            };
        }

        private Boolean IsCorrectKey(KeyEventArgs e)
        {
            return e.KeyCode == pressedKey;
        }

        private Boolean IsEditorClosed(TreeList treeList)
        {
            // An open editor means the key belongs to editing, so the command does not run.
            return treeList.ActiveEditor == null;
        }

        private Boolean IsSingleRowSelected(TreeList treeList)
        {
            // In either select mode a selected node is needed.
            return treeList.Selection.Count > 0;
        }

        private IEnumerable<Object> GetSelectedRowObjects(TreeList treeList)
        {
            // Each selected node's Id is mapped to its data row object.
            return treeList.Selection.Select(s => treeList.GetRow(s.Id));
        }
    }
}
