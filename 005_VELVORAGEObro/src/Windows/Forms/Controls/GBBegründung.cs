/*
 * Grid view for the GridBegründung view type. Autofac injects the view model and grid control
 * keyed to it, and the base receives them with a fixed identifier string.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls {
  /// <summary>
  /// Summary description for GBBegründung.
  /// </summary>
  public class GBBegründung : DefaultGridControlView {

    public GBBegründung(
      [Autofac.Features.AttributeFilters.KeyFilter(GEObüro.Contracts.ViewTypes.GridBegründung)] GEObüro.ViewModels.GridViewModel viewModel,
      [Autofac.Features.AttributeFilters.KeyFilter(GEObüro.Contracts.ViewTypes.GridBegründung)] DefaultGridControl control)
      : base(viewModel, control, "3BBC7CE1-7AA8-48EA-BFB7-F6EA9DE0FE77") { }
  }
}
