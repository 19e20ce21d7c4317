/*
 * Grid view for name suffixes. KeyFilter picks the view model and grid control registered under
 * ViewTypes.Namenszusatz, and the base receives them with a fixed GUID string.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBNamenszusatz
        : DefaultGridControlView
    {
        public GBNamenszusatz(
            [KeyFilter(ViewTypes.Namenszusatz)]
            GridViewModel viewModel,
            [KeyFilter(ViewTypes.Namenszusatz)]
            DefaultGridControl control
            )
            : base(
                viewModel,
                  control, "77960B55-DB29-4E6C-976D-8E039D5C2247")
        {

        }
    }
}
