/*
 * Grid view of the GEOgraf history: the view model and grid control registered under
 * ViewTypes.GEOgrafHistorie go to MultiObjektView with a fixed GUID and no policy.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.GEObüro.Auftrag.LagerortHistorie;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public class GBGEOgrafHistorie : MultiObjektView<MultiObjektViewModel>
{
    public GBGEOgrafHistorie(
        [KeyFilter(ViewTypes.GEOgrafHistorie)] MultiObjektViewModel viewModel,
        [KeyFilter(ViewTypes.GEOgrafHistorie)] DefaultGridControl control
        ) : base(viewModel,
            control,
            "46C80E92-43A5-4648-88B4-44AD53016B58",
            null)
    {


    }
}
