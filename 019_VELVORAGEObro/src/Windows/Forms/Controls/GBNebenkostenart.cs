/*
 * Builds the Nebenkostenart view by passing the grid view model and grid control registered under
 * ViewTypes.Nebenkostenart, with a fixed identifier string, to DefaultGridControlView.
 */
using System.Windows.Forms;
using VELVORA.GEObüro.ViewModels;
using VELVORA.Core.Forms.EventParameters;
using VELVORA.GEObüro.Contracts;
using Autofac.Features.AttributeFilters;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBNebenkostenart : DefaultGridControlView
    {
        public GBNebenkostenart([KeyFilter(ViewTypes.Nebenkostenart)] GridViewModel viewModel, [KeyFilter(ViewTypes.Nebenkostenart)] DefaultGridControl control) : base(viewModel, control, "5F650281-E25C-4684-86E7-CE392B09592F") { }
    }
}
