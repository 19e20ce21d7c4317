/*
 * Restricts the DataView behind a wrapped GridLookUpEdit or SearchLookUpEdit to the rows of the
 * selected Firma. The filter is set once at construction from Firma.Id and again each time
 * Firma.FirmaIdSelected fires. When the control is disposed, the static event subscription is
 * removed, so the handler does not keep the control alive.
 */
using DevExpress.XtraEditors;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.GEObüro.Windows.Forms.Initializer
{
    public class EditorWrapperControlFirmaInitializer
    {
        private readonly EditorWrapperControl control;

        public EditorWrapperControlFirmaInitializer(EditorWrapperControl control)
        {
            this.control = control;
            Firma.FirmaIdSelected += SetFirmaIdFilter;
            control.Disposed += (_, __) => Firma.FirmaIdSelected -= SetFirmaIdFilter;
            SetFirmaIdFilter(Firma.Id);
        }

        private string GetFirmaFilter(int? id)
        {
            // Null or -1 means no restriction: an empty filter shows all rows. Id 7 gives
            // "[#Firma]= 7".
            if (id.HasValue && id != -1)
            {
                return "[#Firma]= " + id;
            }
            return "";
        }

        private void SetFirmaIdFilter(int? id)
        {
            var firmaFilter = GetFirmaFilter(id);
            // The wrapped editor must be one of the two lookup types, with a DataView as its data
            // source.
            GetViewBy(control).RowFilter = firmaFilter;
        }

        private System.Data.DataView GetViewBy(EditorWrapperControl wrapper)
        {
            if (wrapper.Edit is GridLookUpEdit glue)
            {
                return (System.Data.DataView)glue.Properties.DataSource;
            }
            else if (wrapper.Edit is SearchLookUpEdit slue)
            {
                return (System.Data.DataView)slue.Properties.DataSource;
            }
            return null;
        }
    }
}
