/*
 * A grid view whose view model and grid control are both injected by Autofac under the
 * ViewTypes.Tagegeldtarif key, with a fixed GUID string passed to the base view.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public class GBTagegeldtarif : DefaultGridControlView {
  public GBTagegeldtarif([KeyFilter(ViewTypes.Tagegeldtarif)] GridViewModel viewModel,
    [KeyFilter(ViewTypes.Tagegeldtarif)] DefaultGridControl control) : base(viewModel, control, "55094629-E735-405F-9C76-77A081E12B60") {
  }
}
