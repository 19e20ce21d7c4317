/*
 * Declares a grid view for expense types that pairs the view model and control chosen by Autofac's
 * Auslagenart key with a fixed identifier string.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;


namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    internal class GBAuslagenart : DefaultGridControlView
    {
        public GBAuslagenart(
            [KeyFilter(ViewTypes.Auslagenart)] GridViewModel viewModel,
            [KeyFilter(ViewTypes.Auslagenart)] DefaultGridControl control)
            : base(viewModel, control, "DB7CF430-C2C9-43E1-B961-95217C8B4A69")
        {
        }
    }
}
