/*
 * Extends the default lookup loader for popup-container editors. After the base setup, it binds
 * the popup's grid to a new DataView over the loader's Table. The popup must already hold a
 * GridControl as its first child, as MultiSelectEdit arranges. Other editor types get only the
 * base behaviour.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using VELVORA.Core.Forms.Editors;
using System.Data;

namespace VELVORA.GEObüro.Editors
{
    public class MultiSelectLoader : DefaultLookUpEditLoader
    {
        public MultiSelectLoader(DataTableModel dataTableModel) : base(dataTableModel)
        {
        }

        public override void AddEdit(DevExpress.XtraEditors.Repository.RepositoryItem editor)
        {
            base.AddEdit(editor);
            var popupEdit = editor as RepositoryItemPopupContainerEdit;
            if (popupEdit != null)
            {
                var popupControl = (GridControl)popupEdit.PopupControl.Controls[0];
                // Each call creates a separate unsorted, unfiltered view, which keeps row
                // positions aligned with the table for MultiSelectConfigurator.
                popupControl.DataSource = new DataView(Table);
            }
        }
    }
}
