/*
 * Sets up the tree for drag and drop, single selection and editors that open on mouse-up, then
 * clears its nodes. It also makes a check box flip on the first click.
 */
using System;
using DevExpress.XtraTreeList;
using VELVORA.GEObüro.Artikelstamm.Data;
using DevExpress.XtraTreeList.Nodes;

namespace VELVORA.GEObüro.Artikelstamm.Initializer
{
    class TreeListInitializer
    {
        public TreeListInitializer(TreeList treeList)
        {
            treeList.AllowDrop = true;
            treeList.OptionsSelection.MultiSelect = false;
            treeList.OptionsBehavior.EditorShowMode = DevExpress.XtraTreeList.TreeListEditorShowMode.MouseUp;
            treeList.ShownEditor += TreeList_ShownEditor_OneClickForCheckEdit;
            treeList.ClearNodes();
        }

        private void TreeList_ShownEditor_OneClickForCheckEdit(object sender, EventArgs e)
        {
            var editor = ((TreeList)sender).ActiveEditor as DevExpress.XtraEditors.CheckEdit;
            if (editor != null)
            {
                // Toggles the value as soon as the check editor opens, so the click that opened it
                // also changes it.
                editor.EditValue = !editor.Checked;
            }
        }
    }
}
