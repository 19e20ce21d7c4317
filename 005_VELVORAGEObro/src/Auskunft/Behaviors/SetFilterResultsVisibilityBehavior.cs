/*
 * Shows the filter-results layout item only while ResultsExceededLimit is true. Through the base
 * behavior, it refreshes when that property changes and after each load.
 */
using VELVORA.GEObüro.Auskunft.Forms;

namespace VELVORA.GEObüro.Auskunft.Behaviors
{
    public class SetFilterResultsVisibilityBehavior : SetLayoutItemVisibilityBehavior
    {
        public SetFilterResultsVisibilityBehavior(AuskunftViewModel viewModel, AuskunftControl auskunftControl)
            : base(viewModel, auskunftControl.LayoutControlItemFilterResults, nameof(AuskunftViewModel.ResultsExceededLimit), () => viewModel.ResultsExceededLimit)
        {
        }
    }
}
