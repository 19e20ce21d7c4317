/*
 * Declares a document-remark grid view. It passes a view model and a grid control, both picked by
 * the DokumentBemerkung key filter, and a fixed identifier string to the base view.
 */
using Autofac.Features.AttributeFilters;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using VELVORA.Core.BL;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBDokumentBemerkung : DefaultGridControlView
    {
        public GBDokumentBemerkung([KeyFilter(ViewTypes.DokumentBemerkung)] GridViewModel viewModel, [KeyFilter(ViewTypes.DokumentBemerkung)] DefaultGridControl control) : base(viewModel, control, "FDD62BD8-D276-468D-ACDF-E7593559A4C1") { }
    }

}
