/*
 * Company selection controller whose loader comes from the main form adapter under the key
 * "GBFirma", the same string FirmaLoaderQuery uses as its table name.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Controls;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.Firmen.Data;
using VELVORA.GEObüro.Firmen.Models;
using VELVORA.GEObüro.Data.Models;
using VELVORA.Core.Forms.Editors;

namespace VELVORA.GEObüro.Firmen.Forms
{
    public class FirmaSelectionController : SelectionController<FirmaItem>
    {
        public FirmaSelectionController(IRepositoryItemAdapter mainFormAdapter)
            : base(mainFormAdapter.GetLoader("GBFirma"))
        {
        }
    }
}
