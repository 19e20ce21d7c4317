/*
 * Configures the path tree's look: read-only single-row selection with auto-created columns,
 * folder icons from a two-image state list, and bold text for the focused node.
 */
using DevExpress.XtraTreeList;
using VELVORA.GEObüro.TechnischeDatenExplorer.Models;
using VELVORA.Ressource;
using System.Drawing;
using System.Windows.Forms;

namespace VELVORA.GEObüro.TechnischeDatenExplorer.Initializers
{
    internal class TechnischeDatenpfadTreeStyleInitializer
    {
        private readonly TreeList treeList;

        public TechnischeDatenpfadTreeStyleInitializer(TreeList treeList)
        {
            this.treeList = treeList;
            this.treeList.OptionsBehavior.AutoPopulateColumns = true;
            this.treeList.OptionsSelection.MultiSelect = false;
            this.treeList.OptionsSelection.MultiSelectMode = TreeListMultiSelectMode.RowSelect;
            this.treeList.OptionsBehavior.ReadOnly = true;
            this.treeList.OptionsBehavior.Editable = false;

            SetImageList();
            this.treeList.GetStateImage += TreeList_GetStateImage;
            this.treeList.NodeCellStyle += TreeList_NodeCellStyle;
        }

        private void SetImageList()
        {
            var imageList = new ImageList();
            // Index 0 is the closed folder and index 1 the open one; the state-image handler
            // depends on this order.
            imageList.Images.Add(Icons16.Folder_Closed_16x16);
            imageList.Images.Add(Icons16.Folder_Open_16x16);
            treeList.StateImageList = imageList;
        }

        private void TreeList_GetStateImage(object sender, DevExpress.XtraTreeList.GetStateImageEventArgs e)
        {
            // Top-level nodes get no folder icon from this handler. Child nodes show an open or
            // closed folder according to their expansion state.
            if (e.Node.ParentNode != null)
            {
                e.NodeImageIndex = e.Node.Expanded ? 1 : 0;
            }
        }

        private void TreeList_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            if (e.Node.Focused)
            {
                // The bold font is derived from the current appearance font, so only the style
                // changes, not the face or size.
                e.Appearance.Font = new Font(e.Appearance.Font, FontStyle.Bold);
            }
        }
    }
}
