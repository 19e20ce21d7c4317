using Autofac.Features.AttributeFilters;
using DevExpress.XtraEditors;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Windows.Forms.Controls {

    /// <summary>
    /// Summary description for GBInstrument.
    /// </summary>
    internal class GBInstrument : DefaultGridControlView {


        /// <summary>
        /// Initializes a new instance of the <see cref="GBInstrument"/> class.
        /// </summary>
        /// <param name="viewModel">The view model.</param>
        /// <param name="control">The control.</param>
        public GBInstrument([KeyFilter(ViewTypes.Instrument)] GridViewModel viewModel, [KeyFilter(ViewTypes.Instrument)] DefaultGridControl control) : base(viewModel, control, "F2F6C9D1-A40D-47C9-934A-75609F5E8DFD")
        {
        }
    }
}
