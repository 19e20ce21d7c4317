/*
 * Sets up the order-list view as a multi-object view: its view model and grid control are both
 * resolved under the Auftragsliste key, and the base receives a fixed GUID.
 */
using Autofac;
using Autofac.Features.AttributeFilters;
using Autofac.Features.Metadata;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;
using VELVORA.GEObüro.DAL;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public class GBAuftragAuftragsliste : MultiObjektView<MultiObjektViewModel>
{
    public GBAuftragAuftragsliste([KeyFilter(ViewTypes.Auftragsliste)] MultiObjektViewModel viewModel,
        [KeyFilter(ViewTypes.Auftragsliste)] DefaultGridControl control) : base(viewModel, control, "8C345C23-6BBB-4110-9F61-6F92E5D2C5BC")
    {
    }
}
