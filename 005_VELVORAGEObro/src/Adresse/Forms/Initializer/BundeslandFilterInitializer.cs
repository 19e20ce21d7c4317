/*
 * Limits the state lookup list to the selected country while the state editor has focus, and
 * empties the state value whenever the country changes. Entering the state editor sets a RowFilter
 * on the lookup's DataView, and leaving it removes the filter. The country change handler is added
 * on Enter and removed on Leave, so only edits made while the country editor has focus reset the
 * state.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Forms.Editors;
using System.Data;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Adresse.Forms.Initializer
{
    internal class BundeslandFilterInitializer
    {
        private readonly EditorWrapperControl editorWrapperControlBundesland;
        private readonly EditorWrapperControl editorWrapperControlLand;

        public BundeslandFilterInitializer(EditorWrapperControl editorWrapperControlBundesland, EditorWrapperControl editorWrapperControlLand)
        {
            this.editorWrapperControlLand = editorWrapperControlLand;
            this.editorWrapperControlBundesland = editorWrapperControlBundesland;

            // The cast throws if the state editor is not a LookUpEditBase. GetDataView also
            // requires its DataSource to be a DataView.
            Control bundeslandControl = (LookUpEditBase)editorWrapperControlBundesland.Edit;
            bundeslandControl.Leave += (_, __) => ClearFilter();
            bundeslandControl.Enter += (_, __) => SetBundeslandFilterByLand();

            Control land = editorWrapperControlLand.Edit;
            land.Enter += Land_Enter;
            land.Leave += Land_Leave;
        }

        private DataView GetDataView()
        {
            return (DataView)((LookUpEditBase)editorWrapperControlBundesland.Edit).Properties.DataSource;
        }

        private void ClearFilter()
        {
            DataView dv = GetDataView();
            dv.RowFilter = "";
        }

        private void SetBundeslandFilterByLand()
        {
            DataView dv = GetDataView();
            // A country value of 3 gives "LandId=3". A null or DBNull value gives an empty filter,
            // which shows all rows.
            dv.RowFilter = editorWrapperControlLand.Edit.EditValue is null || editorWrapperControlLand.Edit.EditValue is System.DBNull
                        ? ""
                        : string.Format("LandId={0}", editorWrapperControlLand.Edit.EditValue);
        }

        private void Land_Leave(object sender, System.EventArgs e)
        {
            editorWrapperControlLand.Edit.EditValueChanged -= Land_EditValueChanged;
        }

        private void Land_EditValueChanged(object sender, System.EventArgs e)
        {
            // The state is set to DBNull so that a state from the previous country is not left
            // selected.
            editorWrapperControlBundesland.Edit.EditValue = System.DBNull.Value;
        }

        private void Land_Enter(object sender, System.EventArgs e)
        {
            editorWrapperControlLand.Edit.EditValueChanged += Land_EditValueChanged;
        }
    }
}
