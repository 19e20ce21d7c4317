/*
 * Raises the korrespondenznr counter of one gbauftrag row and returns its new value in one batch.
 * The update runs before the select, so the value read is the incremented one. With no matching
 * row, nothing is updated and the select finds no row.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;
using System.Data.SqlClient;

namespace VELVORA.GEObüro.DAL.Auftrag
{
    public class AuftragKorrespondenz
    {
        private readonly IDbConnector connector;

        public AuftragKorrespondenz(IDbConnector connector)
        {
            this.connector = connector;
        }

        public long Increase(int auftragId)
        {
            var sql = $@"
update gbauftrag
set korrespondenznr=korrespondenznr+1
where id={auftragId};

select korrespondenznr
from gbauftrag
where id={auftragId};
";
            return connector.ExecuteScalar<long>(sql);
        }
    }
}
