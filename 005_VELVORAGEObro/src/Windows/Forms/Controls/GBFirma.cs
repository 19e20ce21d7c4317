/*
 * Joins the Firma view model and grid control, which the container selects by the Firma view-type
 * key, in the shared grid view base, which also receives a fixed settings key.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.Contracts.Settings;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.Data;
using VELVORA.GEObüro.ViewModels;
using System.Resources;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBFirma : DefaultGridControlView
    {
        public GBFirma([KeyFilter(ViewTypes.Firma)] GridViewModel viewModel, [KeyFilter(ViewTypes.Firma)] DefaultGridControl control)
            : base(viewModel, control, "E089C0B9-5209-4BAA-8CAB-F66152DAFA08")
        {
        }
    }
}
