using System;
using VELVORA.GEObüro.BL.Policies;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.Gemarkungs
{
    /// <summary>
    /// Parcels of the shown orders can be added, changed and deleted only while the orders are
    /// chosen by the user (see <see cref="IdSelectionsPolicy"/>); the order column stays locked.
    /// </summary>
    public class GemarkungsPolicy : IdSelectionsPolicy
    {
        public GemarkungsPolicy(Lazy<GemarkungsViewModel> viewModel)
            : base(new Lazy<IIdSelections>(() => viewModel.Value))
        {
        }
    }
}
