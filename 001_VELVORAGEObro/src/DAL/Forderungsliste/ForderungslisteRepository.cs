/*
 * Supplies the receivables list as IForderungslisteItem objects by passing the connector and the
 * injected ForderungslisteQuery to the generic DataRowItemRepository base.
 */
using VELVORA.Core.Contracts.DI;
using VELVORA.Core.Data;
using VELVORA.Core.Contracts.Data;
using VELVORA.GEObüro.Contracts.Data;

namespace VELVORA.GEObüro.DAL.Forderungsliste
{
    [ComponentService(typeof(ForderungslisteRepository))]
    public class ForderungslisteRepository : DataRowItemRepository<ForderungslisteItem, IForderungslisteItem>
    {
        public ForderungslisteRepository(IDbConnector connector, ForderungslisteQuery query) : base(connector, query)
        {
        }
    }
}
