/*
 * Grid view of the Lagerort history: the view model and grid control registered under
 * ViewTypes.LagerortHistorie go to MultiObjektView with a fixed GUID and a LagerortHistoriePolicy.
 */
using Autofac.Features.AttributeFilters;
using VELVORA.GEObüro.Auftrag.LagerortHistorie;
using VELVORA.GEObüro.BL.ViewModel;
using VELVORA.GEObüro.Contracts;

namespace VELVORA.GEObüro.Windows.Forms.Controls;

public class GBLagerortHistorie : MultiObjektView<MultiObjektViewModel>
{
    public GBLagerortHistorie(
        [KeyFilter(ViewTypes.LagerortHistorie)] MultiObjektViewModel viewModel,
        [KeyFilter(ViewTypes.LagerortHistorie)]DefaultGridControl control,
        LagerortHistoriePolicy policy
        ) : base(viewModel,
            control,
            "8BDFAC87-1D1E-481E-9422-A5FD49FC116F",
            policy)
    {


    }

}
