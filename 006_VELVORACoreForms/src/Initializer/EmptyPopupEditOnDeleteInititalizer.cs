/*
 * Makes the Delete key clear a popup editor's value to null, but only when the editor is enabled
 * and not read-only and no text is selected. With a selection, Delete keeps its normal
 * text-editing behaviour.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using System.Windows.Forms;

namespace VELVORA.Core.Forms.Initializer {
    public class EmptyPopupEditOnDeleteInititalizer {
        public EmptyPopupEditOnDeleteInititalizer(RepositoryItemPopupBase popUpEdit) {
            popUpEdit.KeyDown += (object sender, KeyEventArgs e) => {
                var edit = (ButtonEdit)sender;
                if (e.KeyCode == Keys.Delete &&
                    !edit.ReadOnly &&
                    edit.Enabled &&
                    string.IsNullOrEmpty(edit.SelectedText)) {
                    edit.EditValue = null;
                }
            };
        }
    }
}
