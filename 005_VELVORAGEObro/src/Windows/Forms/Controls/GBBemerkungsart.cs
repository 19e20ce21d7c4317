/*
 * Grid view for the GridBemerkungsart view type. The KeyFilter attributes make Autofac inject the
 * view model and grid control registered under that key, together with a fixed identifier string.
 */
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
  /// <summary>
  /// Summary description for GBBemerkungsart.
  /// </summary>
  public class GBBemerkungsart : DefaultGridControlView {

    public GBBemerkungsart(
      [Autofac.Features.AttributeFilters.KeyFilter(GEObüro.Contracts.ViewTypes.GridBemerkungsart)] GEObüro.ViewModels.GridViewModel viewModel,
      [Autofac.Features.AttributeFilters.KeyFilter(GEObüro.Contracts.ViewTypes.GridBemerkungsart)] DefaultGridControl control)
      : base(viewModel, control, "03BF2F13-57B2-4813-B9B6-829D2F5B9961") { }
  }
}
