/*
 * Loads lookup editors as the base loader does, then binds the grid in a popup-container editor's
 * popup to the loader's table.
 */
namespace VELVORA.GEObüro.Editors {
    using DevExpress.XtraEditors.Repository;
    using VELVORA.Core.Forms.Editors;
    using System.Data;
    using System.Windows.Forms;

    public class MultiSelectLoader : DefaultLookUpEditLoader {

        public MultiSelectLoader(DataTableModel dataTableModel, string editorName = null) : base(dataTableModel, editorName) {}

        public override void AddEdit(RepositoryItem editor) {

            base.AddEdit(editor);

            var pce = editor as RepositoryItemPopupContainerEdit;
            if (pce != null) {
                // Expects the popup's first child control to be a grid control, or the cast
                // throws.
                var gc = (DevExpress.XtraGrid.GridControl)pce.PopupControl.Controls[0];
                // A separate DataView per editor keeps each grid's sorting and filtering apart.
                gc.DataSource = new DataView(base.Table);
            }
        }
    }
}
