/*
 * Defines a grid view that takes the view model and grid control registered under the
 * GBUebersichtReiseartGrid key and hands both, with a fixed identifier string, to its base class.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ML;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBReiseart: DefaultGridControlView
    {
        public GBReiseart(
            [KeyFilter(ViewTypes.GBUebersichtReiseartGrid)] GridViewModel viewModel,
            [KeyFilter(ViewTypes.GBUebersichtReiseartGrid)] DefaultGridControl control) : base(viewModel, control, "491034D8-4D35-445D-A622-F0EAFAB151C5")
        {
        }
    }
}
