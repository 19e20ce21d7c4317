/*
 * Grid view whose constructor takes the view model and grid control keyed to
 * ViewTypes.Kostenstelle and passes both, with a fixed identifier, to the base view.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
  using VELVORA.GEObüro.ViewModels;

  using Contracts;
  using Autofac.Features.AttributeFilters;

  public class GBKostenstelle : DefaultGridControlView
  {
    public GBKostenstelle([KeyFilter(ViewTypes.Kostenstelle)] GridViewModel viewModel, 
                          [KeyFilter(ViewTypes.Kostenstelle)] DefaultGridControl control) :
      base(viewModel, control, "F2F67F64-649A-4676-9B3C-2F390F17CF5C") {}
  }
}
