/*
 * Lists the tables that have a Farbe column, without GBArtikelstamm.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Data
{
    public class TabellenMitFarbenRepository : TabellenMitColumnRepository
    {
        public TabellenMitFarbenRepository(IDbConnector connector)
            : base(connector, "Farbe")
        {
        }
    }
}
