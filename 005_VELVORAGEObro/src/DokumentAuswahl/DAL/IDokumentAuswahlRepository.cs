using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DokumentAuswahl.DAL
{
    /// <summary>
    /// The documents that can be chosen, as items.
    /// </summary>
    public interface IDokumentAuswahlRepository : IDataRowItemRepository<IDokumentAuswahlItem>
    {
    }
}
