/*
 * Grid view whose constructor takes the view model and grid control keyed to
 * ViewTypes.Kraftfahrzeug and passes both, with a fixed identifier, to the base view.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
  using VELVORA.GEObüro.ViewModels;
  using Contracts;
  using Autofac.Features.AttributeFilters;

  public class GBKraftfahrzeug : DefaultGridControlView
  {
    public GBKraftfahrzeug([KeyFilter(ViewTypes.Kraftfahrzeug)] GridViewModel viewModel, 
                           [KeyFilter(ViewTypes.Kraftfahrzeug)] DefaultGridControl control) :
      base(viewModel, control, "5689218D-30AF-4CE2-94BA-DEC316EB6B0F")
    {
    }
  }
}
