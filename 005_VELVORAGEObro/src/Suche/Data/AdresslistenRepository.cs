/*
 * Creates an address list row in GBAdressliste and returns the identity the database assigned to
 * it.
 */
using VELVORA.Core.Contracts.Data;
using VELVORA.Core.Data;

namespace VELVORA.GEObüro.Suche.Data
{
    public class AdresslistenRepository
    {
        private readonly IDbConnector dbConnector;

        public AdresslistenRepository(IDbConnector dbConnector)
        {
            this.dbConnector = dbConnector;
        }

        public int New(string adresslisteName)
        {
            var sql =
                    "insert into GBAdressliste (Name) values('" + adresslisteName?.Replace("'", "''") +
                    "');select coalesce(Scope_Identity(),@@IDENTITY);"
                ;

            return dbConnector.ExecuteScalar<int>(sql);
        }
    }
}
