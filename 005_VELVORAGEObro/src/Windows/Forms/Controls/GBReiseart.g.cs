using Autofac.Features.AttributeFilters;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ML;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
  public class GBReiseart : DefaultGridControlView
  {
    public GBReiseart([KeyFilter(ViewTypes.Reiseart)] GridViewModel viewModel, [KeyFilter(ViewTypes.Reiseart)] DefaultGridControl control) : base(viewModel, control, "491034D8-4D35-445D-A622-F0EAFAB151C5") { }
  }
}
