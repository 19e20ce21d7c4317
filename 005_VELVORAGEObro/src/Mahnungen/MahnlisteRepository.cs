using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using VELVORA.GEObüro.Contracts.Data;
using VELVORA.GEObüro.DAL;

namespace VELVORA.GEObüro.Mahnungen
{
    /// <summary>
    /// The rows of the dunning list as items, and the company of an invoice for the fee booking.
    /// </summary>
    public class MahnlisteRepository : DataRowItemRepository<MahnlisteItem, IMahnlisteItem>
    {
        public MahnlisteRepository(IDbConnector connector, MahnlisteQuery query) : base(connector, query)
        {
        }

        /// <summary>
        /// The company of the order that the invoice belongs to.
        /// </summary>
        public int GetFirmaFromRechnung(int rechnungId)
        {
            return connector.ExecuteScalar<int>(
                "select gbauftrag.#Firma from gbrechnung join gbauftrag on gbauftrag.ID = gbrechnung.#Auftrag where gbrechnung.ID = ?",
                rechnungId);
        }
    }
}
