/*
 * Shows Tätigkeitsart entries in the shared grid view. Autofac's key filter picks the view model
 * and grid control registered under ViewTypes.Tätigkeitsart, and the base class gets a fixed GUID
 * string.
 */
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data.OleDb;
using VELVORA.GEObüro.ViewModels;
using VELVORA.GEObüro.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBTätigkeitsart : DefaultGridControlView
    {
        public GBTätigkeitsart(
            [Autofac.Features.AttributeFilters.KeyFilter(ViewTypes.Tätigkeitsart)]
            GridViewModel viewModel,
            [Autofac.Features.AttributeFilters.KeyFilter(ViewTypes.Tätigkeitsart)]
            DefaultGridControl control) : base(viewModel, control, "C8BEDBA7-4A1C-4521-8705-3C6B29E9FCC3")
        {
        }
    }
}
