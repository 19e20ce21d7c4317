using Autofac.Features.AttributeFilters;
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.Windows.Forms.ViewModels;

namespace VELVORA.GEObüro.Windows.Forms.Controls {

    /// <summary>
    /// Summary description for GBKonto.
    /// </summary>

    public class GBKonto : DefaultGridControlView {

        public GBKonto([KeyFilter(ViewTypes.KompetenzenGrid)] GridViewModel viewModel, [KeyFilter(ViewTypes.KompetenzenGrid)] DefaultGridControl control) : base(viewModel, control, "8829ED15-C293-47FA-AA3A-75A850C90209")
        {
        }
    }
}
