/*
 * Grid view for the GridBeginnEndeOrt view type. Autofac picks the view model and grid control
 * registered under that key and passes them to the base class along with a fixed identifier
 * string.
 */
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls {
  /// <summary>
  /// Summary description for GBBeginnEndeOrt.
  /// </summary>
  public class GBBeginnEndeOrt : DefaultGridControlView {
    public GBBeginnEndeOrt(
      [Autofac.Features.AttributeFilters.KeyFilter(GEObüro.Contracts.ViewTypes.GridBeginnEndeOrt)] GEObüro.ViewModels.GridViewModel viewModel,
      [Autofac.Features.AttributeFilters.KeyFilter(GEObüro.Contracts.ViewTypes.GridBeginnEndeOrt)] DefaultGridControl control) :
    base(viewModel, control, "B631397D-4F60-4EFB-A993-83EC9AFBB08C") { }
  }
}
