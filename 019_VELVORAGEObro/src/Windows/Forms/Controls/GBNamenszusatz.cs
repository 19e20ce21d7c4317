/*
 * Grid view that passes the Projektarten-keyed view model and grid control, resolved through
 * Autofac key filters, to DefaultGridControlView with a fixed identifier.
 */
namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    using Autofac.Features.AttributeFilters;
    using VELVORA.GEObüro.Contracts;
    using VELVORA.GEObüro.ViewModels;

    public class GBNamenszusatz : DefaultGridControlView
    {
        #region Ctor

        public GBNamenszusatz
        (
            [KeyFilter(ViewTypes.Projektarten)]GridViewModel viewModel,
            [KeyFilter(ViewTypes.Projektarten)]DefaultGridControl control
        )
            : base(viewModel, control, "77960B55-DB29-4E6C-976D-8E039D5C2247")
        {
        }
        #endregion 
    }
}
