/*
 * Data-table repository over MitarbeiterSollStundenQuery; SetMitarbeiterId writes the id into that
 * shared query object, so it must be called before loading for the id to reach the compiled
 * select.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Stundennachweis.Dal
{
    public class MitarbeiterSollStundenRepository : DataTableRepository
    {
        public MitarbeiterSollStundenQuery StundennachweisSollStundenQuery => (MitarbeiterSollStundenQuery)Query;

        public MitarbeiterSollStundenRepository(IDbConnector connector, MitarbeiterSollStundenQuery query) : base(connector, query)
        {
        }

        public void SetMitarbeiterId(int mitarbeiterId)
        {
            StundennachweisSollStundenQuery.MitarbeiterId = mitarbeiterId;
        }
    }
}
