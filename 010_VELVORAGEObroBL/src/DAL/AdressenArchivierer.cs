/*
 * Marks addresses as archived by setting Archiviert = 1 on each GBAdresse row whose ID is in the
 * array; the ids form a literal list such as "IN (3,8)", and the connector runs it as a single
 * command.
 */
using System.Data.OleDb;
using System.Linq;
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.DAL {
    public class AdressenArchivierer {
        private readonly IDbConnector connector;

        public AdressenArchivierer(IDbConnector connector) {
            this.connector = connector;
        }

        public void Archiviere(int[] adressIds) {
            string inAdressIds = " IN (" + string.Join(",", adressIds) + ")";

            string sql = $@"
UPDATE GBAdresse
SET
Archiviert = 1
WHERE ID {inAdressIds};
			";

            connector.CreateCommand(sql).ExecuteNonQuery();
        }
    }
}
