/*
 * Grid view for the GridBlz view type. The view model and grid control are resolved through
 * Autofac keyed registrations and passed to the base with a fixed identifier string.
 */
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
  /// <summary>
  /// Summary description for GBBlz.
  /// </summary>
  public class GBBlz : DefaultGridControlView {

    public GBBlz(
    [Autofac.Features.AttributeFilters.KeyFilter(GEObüro.Contracts.ViewTypes.GridBlz)] GEObüro.ViewModels.GridViewModel viewModel,
    [Autofac.Features.AttributeFilters.KeyFilter(GEObüro.Contracts.ViewTypes.GridBlz)] DefaultGridControl control)
      : base(viewModel, control, "207F3391-4D99-4A2D-BDAD-55418CEF776B") { }
  }
}
