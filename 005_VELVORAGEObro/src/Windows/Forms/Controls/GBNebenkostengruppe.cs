/*
 * Grid view for incidental cost groups. The view model and grid control are resolved through
 * KeyFilter under ViewTypes.Nebenkostengruppe and passed to the base with a fixed GUID string.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBNebenkostengruppe
        : DefaultGridControlView
    {


        public GBNebenkostengruppe(
                [KeyFilter(ViewTypes.Nebenkostengruppe)]
                GridViewModel viewModel,
                [KeyFilter(ViewTypes.Nebenkostengruppe)]
                DefaultGridControl control
            )
            : base(
                viewModel, control,
                "67D25C91-238C-49B5-9A73-B13F4DEAE0E7"
                )
        {
        }
    }
}
