// Stands in for VELVORA.GEOgraf.Forms.FlurstücksImportForm, the dialog of the parcel import from GEOgraf: a plain form
// (its controller cannot be created while GEOgraf is not started).
using System.Windows.Forms;

namespace VELVORA.GEOgraf.Forms
{
    public class FlurstücksImportForm : DevExpress.XtraEditors.XtraForm
    {
        public FlurstücksImportForm(FlurstücksImportController controller)
        {
            Text = "Flurstücksimport";
        }
    }
}
