/*
 * Joins the Funktion view model and grid control, both chosen by the container through the
 * Funktion view-type key, in the shared grid view base together with a fixed settings key.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ViewModels;
using System.Resources;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBFunktion : DefaultGridControlView
    {
        public GBFunktion([KeyFilter(ViewTypes.Funktion)] GridViewModel viewModel, [KeyFilter(ViewTypes.Funktion)] DefaultGridControl control)
            : base(viewModel, control, "B9393282-EE42-4D99-AED7-F3E2D72B0519")
        {
        }
    }
}
