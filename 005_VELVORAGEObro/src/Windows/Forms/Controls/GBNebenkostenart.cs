/*
 * Grid view for incidental cost types. Autofac's KeyFilter resolves the view model and grid
 * control keyed by ViewTypes.Nebenkostenart, which reach the base with a fixed GUID.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBNebenkostenart
        : DefaultGridControlView
    {
        public GBNebenkostenart(
                [KeyFilter(ViewTypes.Nebenkostenart)]
                GridViewModel viewModel,
                [KeyFilter(ViewTypes.Nebenkostenart)]
                DefaultGridControl control
            )
            : base(
                viewModel, control,
                "5F650281-E25C-4684-86E7-CE392B09592F"
                )
        {
        }
    }
}
