/*
 * A list view of addresses. It is a MultiObjektView whose view model and grid control are both
 * resolved under the Adressliste key, so this view receives the parts registered for that list.
 */
using System.Windows.Forms;
using Autofac.Features.AttributeFilters;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views;
using DevExpress.XtraGrid.Views.Grid;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Controller;
using VELVORA.GEObüro.Data;
using DevExpress.XtraBars;
using VELVORA.GEObüro.Forms;


namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBAdresseAdressliste : MultiObjektView<MultiObjektViewModel>
    {
        /// <summary>
        /// Autofac's KeyFilter picks the registrations keyed Adressliste; the GUID text and null go
        /// unchanged to the base view.
        /// </summary>
        public GBAdresseAdressliste([KeyFilter(ViewTypes.Adressliste)] MultiObjektViewModel viewModel, [KeyFilter(ViewTypes.Adressliste)] DefaultGridControl control)
        : base(viewModel, control, "03BC85D4-5CD2-4BDB-87B5-9965936082BE", null)
        {
        }
    }
}
