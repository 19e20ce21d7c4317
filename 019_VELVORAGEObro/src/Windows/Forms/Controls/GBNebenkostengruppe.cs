/*
 * Builds the Nebenkostengruppe view by passing the grid view model and grid control registered
 * under ViewTypes.Nebenkostengruppe, with a fixed identifier string, to DefaultGridControlView.
 */
using System.Windows.Forms;
using VELVORA.GEObüro.ViewModels;
using VELVORA.Core.Forms.EventParameters;
using VELVORA.GEObüro.Contracts;
using Autofac.Features.AttributeFilters;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBNebenkostengruppe : DefaultGridControlView
    {
        public GBNebenkostengruppe([KeyFilter(ViewTypes.Nebenkostengruppe)] GridViewModel viewModel, [KeyFilter(ViewTypes.Nebenkostengruppe)] DefaultGridControl control) : base(viewModel, control, "67D25C91-238C-49B5-9A73-B13F4DEAE0E7") { }
    }
}
