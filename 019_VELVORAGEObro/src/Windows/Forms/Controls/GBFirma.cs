/*
 * A grid view for the Firma view type. Autofac's key filter selects both the view model and the
 * DefaultGridControl registered under ViewTypes.Firma, and the base receives them with a fixed
 * GUID-formatted string.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.Core.BL.Collections;
using VELVORA.Core.BL.Configuration;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.ViewModels;
using System.Windows.Forms;

namespace VELVORA.GEObüro.Windows.Forms.Controls
{
    public class GBFirma : DefaultGridControlView
    {
        public GBFirma([KeyFilter(ViewTypes.Firma)] GridViewModel viewModel, [KeyFilter(ViewTypes.Firma)] DefaultGridControl control) : base(viewModel, control, "E089C0B9-5209-4BAA-8CAB-F66152DAFA08")
        {
        }
    }
}
