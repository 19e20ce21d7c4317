/*
 * Grid view for the Konto view type: the constructor receives the view model and grid control
 * keyed by ViewTypes.Konto and passes them to DefaultGridControlView with a fixed identifier
 * string.
 */
using Autofac.Features.AttributeFilters;
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Windows.Forms.Controls {

    /// <summary>
    /// Summary description for GBKonto.
    /// </summary>

    public class GBKonto : DefaultGridControlView {

        public GBKonto([KeyFilter(ViewTypes.Konto)] GridViewModel viewModel, [KeyFilter(ViewTypes.Konto)] DefaultGridControl control) : base(viewModel, control, "8829ED15-C293-47FA-AA3A-75A850C90209")
        {
        }
    }
}
