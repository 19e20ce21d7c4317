/*
 * Department grid view whose view model and grid control Autofac resolves by the GBAbteilung key;
 * the GUID string goes to the base class.
 */
using Autofac.Features.AttributeFilters;

using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBAbteilung : DefaultGridControlView
    {
        public GBAbteilung(
            [KeyFilter(ViewTypes.GBAbteilung)]
            GridViewModel viewModel,
            [KeyFilter(ViewTypes.GBAbteilung)]
            DefaultGridControl control)
            : base(viewModel, control, "B2208C45-550F-407E-A9EB-A02E949376C6")
        {
        }
    }
}
