/*
 * Builds a grid view from a view model and grid control that Autofac resolves under the
 * ViewTypes.GBAuslagenart key.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    internal class GBAuslagenart : DefaultGridControlView
    {
        /// <summary>
        /// The fixed identifier string is handed unchanged to the base constructor.
        /// </summary>
        public GBAuslagenart([KeyFilter(ViewTypes.GBAuslagenart)] GridViewModel viewModel,
                             [KeyFilter(ViewTypes.GBAuslagenart)] DefaultGridControl control) : base(viewModel, control, "DB7CF430-C2C9-43E1-B961-95217C8B4A69") { }
    }
} 
