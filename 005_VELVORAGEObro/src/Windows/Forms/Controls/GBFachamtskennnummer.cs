/*
 * Binds the Fachamtskennnummer view model and grid control, both picked by the same view-type key,
 * to the shared grid view base under a fixed settings key.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBFachamtskennnummer : DefaultGridControlView
    {
        public GBFachamtskennnummer([KeyFilter(ViewTypes.Fachamtskennnummer)] GridViewModel viewModel, [KeyFilter(ViewTypes.Fachamtskennnummer)] DefaultGridControl control)
            : base(viewModel, control, "DA16A9D9-69E2-4941-AE24-ABA19FEB3D9D")
        {
        }
    }
}
